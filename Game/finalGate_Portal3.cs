/*
 * Entering fades the screen and ambience and sets gameState 8. After 2.5 seconds it loads "Ending"
 * when gotGlasses is 0, and "Portal3" otherwise.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class finalGate_Portal3 : MonoBehaviour
{
	public GameObject fade;
	public GameObject soundManager_ambience;
	
	IEnumerator OnTriggerEnter(Collider other)
	{
	fade.GetComponent<fade>().FadeIn();
	manager_state.gameState = 8;
	soundManager_ambience.GetComponent<manager_soundAmbience>().FadeIn();
	yield return new WaitForSeconds(2.5f);
	if (manager_save.gotGlasses == 0)
	SceneManager.LoadScene("Ending");
	else
	SceneManager.LoadScene("Portal3");
	}
}
