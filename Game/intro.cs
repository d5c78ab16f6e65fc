/*
 * Runs at startup. On the first run it writes default settings to PlayerPrefs. It then applies the
 * saved resolution in fullscreen or windowed mode, keeps the cursor locked and hidden, and loads
 * the main menu after one second.
 */
using UnityEngine;
using System.Collections;

public class intro : MonoBehaviour {

	//------------------

	void Start () {

		Resolution[] resolutions = Screen.resolutions;

		// GetInt returns 0 for a missing key, so defaults are written only until firstRun is
		// stored as 1.
		if (PlayerPrefs.GetInt ("firstRun") == 0) {
			
			// The default resolution index is the last entry of Screen.resolutions.
			PlayerPrefs.SetInt ("resolution", resolutions.Length - 1);
			PlayerPrefs.SetInt ("fullscreen", 1);
			PlayerPrefs.SetInt ("vsync", 1);
			PlayerPrefs.SetInt ("language", 0);
			PlayerPrefs.SetInt ("layout", 0);
			PlayerPrefs.SetInt ("shadows", 1);
			PlayerPrefs.SetInt ("invert", 0);
			PlayerPrefs.SetFloat ("sensitivity", 1f);
			PlayerPrefs.SetFloat ("volume", 1f);
			PlayerPrefs.SetInt ("firstRun", 1);
		}

		// The clamp keeps a saved index inside the current list. For example, a saved 12 with 8
		// modes gives 7.
		int resolution = Mathf.Min (PlayerPrefs.GetInt ("resolution"), resolutions.Length - 1);

		// Only the width is compared, so a saved mode that differs only in height is not applied.
		if (Screen.currentResolution.width != resolutions[resolution].width) {

			if (PlayerPrefs.GetInt ("fullscreen") == 1) {

				Screen.SetResolution (resolutions [resolution].width, resolutions [resolution].height, true);
			} else {

				Screen.SetResolution (resolutions [resolution].width, resolutions [resolution].height, false);
			}
		}

		StartCoroutine (StartGame());
	}

	//------------------

	void Update ()	{

		Cursor.lockState = CursorLockMode.Locked;
		Cursor.visible = false;
	}

	//------------------

	IEnumerator StartGame()	{

		yield return new WaitForSeconds (1);
		UnityEngine.SceneManagement.SceneManager.LoadScene ("MainMenu");
	}

	//------------------
}
