/*
 * Plays the ending scene. It shows only the map for the saved language, then a timed coroutine
 * shows and hides the text, plays the camera animation, fades in the screen and ambience, shows
 * the developer credit and loads the main menu. The waits add up to 36 seconds.
 */
using UnityEngine;
using System.Collections;

public class manager_ending : MonoBehaviour {

	public GameObject myCamera;

	public GameObject myText;

	public GameObject textDeveloper;

	public GameObject fade;

	public GameObject soundManager_ambience;

	public GameObject[] map;

	//------------------

	void Start () {

		myText.SetActive (false);
		textDeveloper.SetActive (false);

		// Both maps are hidden first, so only the one indexed by the saved language ends up
		// visible.
		map [0].SetActive (false);
		map [1].SetActive (false);

		map [PlayerPrefs.GetInt ("language")].SetActive (true);

		StartCoroutine (Cutscene());
	}

	//------------------
	
	void Update () {

		Cursor.lockState = CursorLockMode.Locked;
		Cursor.visible = false;
	}

	//------------------

	IEnumerator Cutscene() {

		yield return new WaitForSeconds (2);

		myText.SetActive (true);

		yield return new WaitForSeconds (3);

		// The text stays on for 2 more seconds after the camera starts moving.
		myCamera.GetComponent<Animation> ().Play ();

		yield return new WaitForSeconds (2);

		myText.SetActive (false);

		yield return new WaitForSeconds (16);

		// The screen fade and the ambience fade start together, and the remaining 13 seconds of
		// waits count from here.
		fade.GetComponent<fade> ().FadeIn();
		soundManager_ambience.GetComponent<manager_soundAmbience>().FadeIn();

		yield return new WaitForSeconds (5);

		textDeveloper.SetActive (true);

		yield return new WaitForSeconds (5);

		textDeveloper.SetActive (false);

		yield return new WaitForSeconds (3);

		UnityEngine.SceneManagement.SceneManager.LoadScene ("MainMenu");
	}

	//------------------
}
