/*
 * Any collider entering the trigger starts both fades, waits two seconds, then loads World3.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class world3Respawn : MonoBehaviour {
	public GameObject fade;
	public GameObject soundManager_ambience;
	/// <summary>
	/// Returning IEnumerator makes Unity run this as a coroutine, so the wait works.
	/// </summary>
	public IEnumerator OnTriggerEnter (Collider other) {
		fade.GetComponent<fade> ().FadeIn ();
		soundManager_ambience.GetComponent<manager_soundAmbience> ().FadeIn ();
		yield return new WaitForSeconds (2);
		SceneManager.LoadScene ("World3", LoadSceneMode.Single);
	}
}
