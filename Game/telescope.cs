/*
 * Keeps the telescope's moving part, ks, in the position saved in PlayerPrefs. It fades a movement
 * sound in while ks moves and fades it out after ks stops. Trigger callbacks show the interact
 * prompt chosen by manager_save.layout, and Update turns an Interact press into game state 9.
 */
using UnityEngine;
using System;

[Serializable]
public class telescope : MonoBehaviour {
	public GameObject ks;
	public GameObject[] interactable;
	public GameObject[] ui_button;
	public bool canInteract;
	public bool isMoving;
	public bool isPlayingAudio;
	private Vector3 lastPosition;

	public virtual void Start () {
		ui_button[0].GetComponent<Renderer>().enabled = false;
		ui_button[1].GetComponent<Renderer>().enabled = false;
		ui_button[2].GetComponent<Renderer>().enabled = false;
		ks.GetComponent<AudioSource>().volume = 0;
		// GetInt returns 0 for a missing key, so the first interactable is used before any
		// position has been saved.
		ks.transform.position = this.interactable[PlayerPrefs.GetInt("telescopePosition")].transform.position;
		lastPosition = ks.transform.position;
	}

	public virtual void Update () {
		// Movement is detected by comparing the position with the previous frame's, so any frame
		// without a position change counts as stopped.
		if (lastPosition != ks.transform.position) {
			isMoving = true;
			lastPosition = ks.transform.position;
		} else {
			isMoving = false;
		}

		if (isMoving) {
			if(isPlayingAudio == false) {
				ks.GetComponent<AudioSource>().Play();
				isPlayingAudio = true;
			}
		}

		if (isMoving && isPlayingAudio) {
			// Volume rises by 3.5 per second and reaches full in about 0.29 seconds. AudioSource
			// clamps volume to the 0 to 1 range.
			if (ks.GetComponent<AudioSource>().volume < 1)
				ks.GetComponent<AudioSource>().volume = ks.GetComponent<AudioSource>().volume + 3.5f * Time.deltaTime;
		}

		if (isMoving == false && isPlayingAudio) {
			// The clip stops only once the volume has reached 0, and the flag is cleared so the
			// next movement restarts it.
			if (ks.GetComponent<AudioSource>().volume > 0) {
				ks.GetComponent<AudioSource>().volume = ks.GetComponent<AudioSource>().volume - 3.5f * Time.deltaTime;
			} else {
				ks.GetComponent<AudioSource>().Stop();
				isPlayingAudio = false;
			}
		}

		if (canInteract && manager_state.gameState < 3) {
			if(Input.GetButtonDown("Interact")) {
				manager_state.gameState = 9;
			}
		}
	}

	public virtual void OnTriggerStay(Collider other) {
		if (manager_state.gameState < 3) {
			// Only the prompt indexed by layout is shown. The other prompts are hidden by the else
			// branch or by OnTriggerExit.
			ui_button[manager_save.layout].GetComponent<Renderer>().enabled = true;
			canInteract = true;
		} else {
			ui_button[0].GetComponent<Renderer>().enabled = false;
			ui_button[1].GetComponent<Renderer>().enabled = false;
			ui_button[2].GetComponent<Renderer>().enabled = false;
			canInteract = false;
		}
	}


	public virtual void OnTriggerExit(Collider other) {
		ui_button[0].GetComponent<Renderer>().enabled = false;
		ui_button[1].GetComponent<Renderer>().enabled = false;
		ui_button[2].GetComponent<Renderer>().enabled = false;
		canInteract = false;
	}
}
