/*
 * Enters a puzzle view: while the player is inside the trigger and gameState is below 3, Update
 * shows the prompt, and an Interact press runs StartPuzzle. That coroutine disables the
 * controller, activates the puzzle camera with its "Start" animation and sets gameState to 5.
 * After waitTime seconds it enables puzzleManager and sets gameState to 6. Any gameState outside
 * 5–6 disables puzzleManager every frame, which closes the puzzle.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class panel_puzzle:MonoBehaviour{
	public GameObject[] ui_button;
public bool canInteract;
	
	public GameObject puzzleCamera;
	public GameObject puzzleManager;
	public GameObject controller;
	public float waitTime = 2.0f;
	
	public GameObject soundManager;

	public virtual void  Start (){
		
		ui_button[0].GetComponent<Renderer>().enabled = false;
		ui_button[1].GetComponent<Renderer>().enabled = false;
		ui_button[2].GetComponent<Renderer>().enabled = false;
		
		puzzleManager.SetActive(false);
	}
	
	public virtual void  Update (){
		if (canInteract == true) {
			// The prompt is shown from Update while canInteract is set, not from the trigger
			// callback.
			ui_button[manager_save.layout].GetComponent<Renderer>().enabled = true;
			
			if (Input.GetButtonDown("Interact")) {
				ui_button[manager_save.layout].GetComponent<Renderer>().enabled = false;
				canInteract = false;
				
				StartCoroutine(StartPuzzle());
			}
		}
		
		if (manager_state.gameState > 2) {
			ui_button[0].GetComponent<Renderer>().enabled = false;
			ui_button[1].GetComponent<Renderer>().enabled = false;
			ui_button[2].GetComponent<Renderer>().enabled = false;
		}
		
		if (manager_state.gameState < 5 || manager_state.gameState > 6) {
			puzzleManager.SetActive(false);
		}
	}
	
	public virtual void  OnTriggerStay ( Collider other  ){
		if (manager_state.gameState < 3){
			canInteract = true;
		}
		if (manager_state.gameState > 2){
			canInteract = false;
		}
	}
	
	public virtual void  OnTriggerExit ( Collider other  ){
		ui_button[0].GetComponent<Renderer>().enabled = false;
		ui_button[1].GetComponent<Renderer>().enabled = false;
		ui_button[2].GetComponent<Renderer>().enabled = false;
		canInteract = false;
	}

	public virtual IEnumerator StartPuzzle (){
		controller.SetActive(false);
		
		puzzleCamera.SetActive(true);
		puzzleCamera.GetComponent<Animation>().Play("Start");
		// State 5 is above 2, so during the wait the trigger keeps interaction off and Update
		// keeps the prompts hidden.
		manager_state.gameState = 5;
		
		soundManager.GetComponent<manager_sound2D>().PuzzleCamera();
		
		yield return new WaitForSeconds (waitTime);

		puzzleManager.SetActive(true);
		manager_state.gameState = 6;
	}
}
