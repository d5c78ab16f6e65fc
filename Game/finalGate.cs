/*
 * Any collider entering starts a screen fade-in and an ambience fade, and sets gameState 8. After
 * 2.5 seconds it saves respawn to PlayerPrefs and loads levelToLoad, because Unity runs an
 * IEnumerator trigger handler as a coroutine.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class finalGate : MonoBehaviour
{
	public string levelToLoad;
	public int respawn;
	public GameObject fade;
	public GameObject soundManager_ambience;
	
	IEnumerator OnTriggerEnter(Collider other)
	{
	fade.GetComponent<fade>().FadeIn();
	manager_state.gameState = 8;
	soundManager_ambience.GetComponent<manager_soundAmbience>().FadeIn();
	yield return new WaitForSeconds(2.5f);
	PlayerPrefs.SetInt("respawn",respawn);
	SceneManager.LoadScene(levelToLoad);
	}
}
