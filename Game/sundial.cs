/*
 * Turns a sundial in 15-degree steps and opens or closes a door once the dial's angle and a
 * sphere's location both match. The Rotate methods change only the target angle. Update eases the
 * visible rotation toward that target, and it compares the target and the sphere location against
 * the completion flag held in manager_save and saved in PlayerPrefs. When the flag has to change,
 * Update starts a cutscene coroutine. Start plays the door's open animation again when the saved
 * flag is already set.
 */
using UnityEngine;
using System.Collections;
using System;

[Serializable]
public class sundial : MonoBehaviour {
	public GameObject glassesDoor;
	public GameObject puzzleCamera;
	public GameObject cutsceneCamera_animated;
	public GameObject cutsceneCamera_static;
	public GameObject controller;
	public int lastState;
	public GameObject fade;
	/// <summary>
	/// Target angle in degrees, kept between -90 and 90 by the Rotate methods; y is the displayed
	/// angle that chases it.
	/// </summary>
	public float sundialRotation;
	public float y;
	public float rotationSpeed = 5;

	public virtual void Start () {
		if(PlayerPrefs.GetInt("gardenSundialComplete") == 1) {
			sundialRotation = -30;
			y = -30;
			transform.localRotation = Quaternion.Euler(0, -30, 0);
			glassesDoor.GetComponent<Animation>().Play("Open");
			glassesDoor.GetComponent<AudioSource>().Play();
			glassesDoor.GetComponent<Collider>().enabled = false;
		}
	}

	public virtual void Update () {
		// y moves toward the target by rotationSpeed times deltaTime each frame. At 5 degrees per
		// second, one 15-degree step takes about 3 seconds.
		if(y < sundialRotation ) 
			y += rotationSpeed * Time.deltaTime;

		if(y > sundialRotation ) 
			y -= rotationSpeed * Time.deltaTime;

		this.transform.localRotation = Quaternion.Euler ( 0, y , 0);

		if(manager_save.gardenSundialComplete == 0) {
			if (manager_state.gameState == 0 || manager_state.gameState == 6) {
				// Two anticlockwise steps from 0 give exactly -30. Multiples of 15 are exact in
				// float, so the equality test can succeed.
				if (sundialRotation == -30 && manager_save.gardenSphereLocation == 5) {
			 		StartCoroutine(UnlockDoor());
			 		// The flag is set on the same frame the coroutine starts, so the next frame
			 		// fails the outer check and the cutscene starts only once.
			 		manager_save.gardenSundialComplete = 1;
					PlayerPrefs.SetInt("gardenSundialComplete", 1);
				}
			}
		}

		if(manager_save.gardenSundialComplete == 1) {
			if (manager_state.gameState == 0 || manager_state.gameState == 6) {
				// This is the reverse of the unlock test. Moving the dial or the sphere away from
				// the matching pair closes the door again.
				if (sundialRotation != -30 || manager_save.gardenSphereLocation != 5) {
			 		StartCoroutine(LockDoor());
			 		manager_save.gardenSundialComplete = 0;
					PlayerPrefs.SetInt("gardenSundialComplete", 0);
				}
			}
		}
	}

	public virtual void RotateACW () {
		// From -90 the guard fails, so nothing changes and no sound plays. The same holds for
		// RotateCW at 90.
		if(sundialRotation > -90) {
			sundialRotation -= 15;
			gameObject.GetComponent<AudioSource>().Play();
		}
	}

	public virtual void RotateCW () {
		if(sundialRotation < 90) {
			sundialRotation += 15;
			gameObject.GetComponent<AudioSource>().Play();
		}
	}

	public virtual IEnumerator UnlockDoor () {
		// The state is read on the frame Update starts this coroutine, so it is always 0 or 6.
		// That decides which cutscene plays and which state is restored.
		lastState = manager_state.gameState;

		if (lastState == 0) {
			yield return new WaitForSeconds(0.5f);
			manager_state.gameState = 5;
			controller.SetActive(false);
			cutsceneCamera_static.SetActive(true);
			fade.GetComponent<fade>().FadeOut();
			glassesDoor.GetComponent<Animation>().Play("Open");
			glassesDoor.GetComponent<AudioSource>().Play();
			yield return new WaitForSeconds(4);
			cutsceneCamera_static.SetActive(false);
			manager_state.gameState = 0;
			controller.SetActive(true);
			fade.GetComponent<fade>().FadeOut();
		}

		if (lastState == 6) {
			// State 5 holds for the whole sequence. Because Update acts only in states 0 and 6,
			// the dial cannot toggle the door again during it.
			manager_state.gameState = 5;
			puzzleCamera.SetActive(false);
			cutsceneCamera_animated.SetActive(true);
			cutsceneCamera_animated.GetComponent<Animation>().Play("Start");
			yield return new WaitForSeconds(2);
			glassesDoor.GetComponent<Animation>().Play("Open");
			glassesDoor.GetComponent<AudioSource>().Play();
			yield return new WaitForSeconds(4);
			cutsceneCamera_animated.GetComponent<Animation>().Play("End");
			yield return new WaitForSeconds(2);
			cutsceneCamera_animated.SetActive(false);
			manager_state.gameState = 6;
			puzzleCamera.SetActive(true);
		}

		// The collider is disabled only after the cutscene ends, so the door keeps blocking until
		// then.
		glassesDoor.GetComponent<Collider>().enabled = false;
	}

	public virtual IEnumerator LockDoor () {
		lastState = manager_state.gameState;

		if (lastState == 0) {
			yield return new WaitForSeconds(0.5f);
			manager_state.gameState = 5;
			controller.SetActive(false);
			cutsceneCamera_static.SetActive(true);
			fade.GetComponent<fade>().FadeOut();
			glassesDoor.GetComponent<Animation>().Play("Close");
			glassesDoor.GetComponent<AudioSource>().Play();
			yield return new WaitForSeconds(4);
			cutsceneCamera_static.SetActive(false);
			manager_state.gameState = 0;
			controller.SetActive(true);
			fade.GetComponent<fade>().FadeOut();
		}

		if (lastState == 6) {
			manager_state.gameState = 5;
			puzzleCamera.SetActive(false);
			cutsceneCamera_animated.SetActive(true);
			cutsceneCamera_animated.GetComponent<Animation>().Play("Start");
			yield return new WaitForSeconds(2);
			glassesDoor.GetComponent<Animation>().Play("Close");
			glassesDoor.GetComponent<AudioSource>().Play();
			yield return new WaitForSeconds(4);
			cutsceneCamera_animated.GetComponent<Animation>().Play("End");
			yield return new WaitForSeconds(2);
			cutsceneCamera_animated.SetActive(false);
			manager_state.gameState = 6;
			puzzleCamera.SetActive(true);
		}

		// The collider is enabled again after the close animation ends.
		glassesDoor.GetComponent<Collider>().enabled = true;
	}
}
