/*
 * While the player stays in this trigger holding the compass and gameState is below 3, one prompt
 * from ui_button is shown, and the Interact button starts CompletePuzzle. That coroutine uses up
 * the compass, writes the respawn and checkpoint to the static manager_save fields and to
 * PlayerPrefs, and shows the compass object. After a short sound and delay it opens the gate and
 * records gardenGateOpen. Start replays the gate opening when PlayerPrefs already marks it open.
 */
using System;
using UnityEngine;
using System.Collections;

[Serializable]
public class garden_gate : MonoBehaviour {
	public GameObject cutsceneCamera;
	public GameObject controller;
	public GameObject[] ui_button;
	public bool canInteract;
	public GameObject gate;
	public GameObject compass;
	public GameObject fade;
	public GameObject soundManager;

	public virtual void Start () {
		// ui_button must hold at least three entries, because indices 0 to 2 are used here and on
		// every hide.
		ui_button[0].GetComponent<Renderer>().enabled = false;
		ui_button[1].GetComponent<Renderer>().enabled = false;
		ui_button[2].GetComponent<Renderer>().enabled = false;

		if(PlayerPrefs.GetInt("gardenGateOpen") == 1)
		{
			this.compass.SetActive(true);
			gate.GetComponent<Animation>().Play();
			gate.GetComponent<AudioSource>().Play();
		}
	}

	public virtual void Update () {
		if(canInteract == true)
		{
			// manager_save.layout picks which prompt to show, so it must stay within 0 to 2.
			ui_button[manager_save.layout].GetComponent<Renderer>().enabled = true;
			// GetButton is true on every frame the button is held. A repeat start is avoided only
			// because CompletePuzzle clears canInteract and gotCompass before its first yield.
			if(Input.GetButton("Interact"))
				StartCoroutine(CompletePuzzle());
		}
		// A gameState of 3 or more hides every prompt and blocks interaction, even while the
		// player is inside the trigger.
		if(manager_state.gameState > 2)
		{
			ui_button[0].GetComponent<Renderer>().enabled = false;
			ui_button[1].GetComponent<Renderer>().enabled = false;
			ui_button[2].GetComponent<Renderer>().enabled = false;
			canInteract = false;
		}
	}

	public virtual void OnTriggerStay (Collider other) {
		// This is re-evaluated on every physics step, so gotCompass dropping to 0 keeps
		// canInteract false from then on.
		if(manager_save.gotCompass == 1 && manager_state.gameState < 3)
		{
			canInteract = true;
		}
		else
		{
			canInteract = false;
		}
	}

	public virtual void OnTriggerExit (Collider other) {
		ui_button[0].GetComponent<Renderer>().enabled = false;
		ui_button[1].GetComponent<Renderer>().enabled = false;
		ui_button[2].GetComponent<Renderer>().enabled = false;
		canInteract = false;
	}

	public virtual IEnumerator CompletePuzzle () {
		manager_save.gotCompass = 0;
		PlayerPrefs.SetInt("respawn", 6);
		manager_save.checkpoint = 3;

		PlayerPrefs.SetInt("gotCompass", 0);
		PlayerPrefs.SetInt("respawn", 6);
		PlayerPrefs.SetInt("checkpoint", 3);
		canInteract = false;
		ui_button[0].GetComponent<Renderer>().enabled = false;
		ui_button[1].GetComponent<Renderer>().enabled = false;
		ui_button[2].GetComponent<Renderer>().enabled = false;

		this.compass.SetActive(true);
		soundManager.GetComponent<manager_sound2D>().ObjectPlace();
		// The gate opens 0.6 seconds after the compass appears and the place sound plays.
		yield return new WaitForSeconds(0.6f);
		gate.GetComponent<Animation>().Play();
		gate.GetComponent<AudioSource>().Play();
		manager_save.gardenGateOpen = 1;
		PlayerPrefs.SetInt("gardenGateOpen", 1);
	}
}
