/*
 * Handles picking up the glasses. While the player is inside the trigger and the game state is 0,
 * the prompt for the current input layout is shown and the Interact button is armed. Pressing it
 * starts a short delayed coroutine that records the pickup in manager_save and PlayerPrefs, sets a
 * checkpoint and plays the item sound. Update then hides the object whenever the shared flag says
 * the glasses were collected.
 */
using UnityEngine;
using System.Collections;

public class glasses : MonoBehaviour {

	public GameObject[] ui_button;

	public GameObject glassesObject;

	public bool canInteract = false;

	public GameObject ui_collected_glasses;

	public GameObject soundManager;

	//------------------

	void Start () {

		// All three layout prompts start hidden; ui_button is indexed by manager_save.layout, so
		// it needs an entry for every layout value.
		ui_button[0].GetComponent<Renderer> ().enabled = false;
		ui_button[1].GetComponent<Renderer> ().enabled = false;
		ui_button[2].GetComponent<Renderer> ().enabled = false;
	}

	//------------------
	
	// Update is called once per frame
	void Update () {

		if (canInteract == true && Input.GetButtonDown("Interact") && manager_state.gameState < 2) {
			
			StartCoroutine (GlassesMessage());
		}

		// Checked every frame, so the object is hidden whenever the flag is 1, not only right
		// after a pickup here.
		if (manager_save.gotGlasses == 1) glassesObject.SetActive (false);
	}
	//------------------

	void OnTriggerStay (Collider other)	{

		if (manager_state.gameState == 0) {
			
			// The prompt shown is chosen by the saved layout, so a layout of 1 lights
			// ui_button[1].
			ui_button [manager_save.layout].GetComponent<Renderer> ().enabled = true;
			canInteract = true;
		}else {
			
			ui_button [manager_save.layout].GetComponent<Renderer> ().enabled = false;
			canInteract = false;
		}
	}

	//------------------

	void OnTriggerExit (Collider other)	{
		
		ui_button [manager_save.layout].GetComponent<Renderer> ().enabled = false;
		canInteract = false;
	}

	//------------------

	IEnumerator GlassesMessage()	{

		yield return new WaitForSeconds (0.15f);

		// State 3 fails the below-2 test in Update and the state-0 test here, so a second press
		// cannot start the coroutine again.
		manager_state.gameState = 3;
		ui_collected_glasses.SetActive (true);
		manager_save.gotGlasses = 1; PlayerPrefs.SetInt ("gotGlasses", 1);
		manager_save.checkpoint = 4; PlayerPrefs.SetInt ("checkpoint", 4);
		soundManager.GetComponent<manager_sound2D>().GotItem();
	}

	//------------------
}
