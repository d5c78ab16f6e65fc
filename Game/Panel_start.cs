/*
 * Starts or restarts the energy phase: an Interact press inside the trigger sets
 * manager_state.gameState to 2, refills energy.level to 1.0 and plays the panel sound. The prompt
 * appears at gameState 0, or in state 2 once energy has dropped below 0.9, and only while
 * gotGlasses is 0. Above state 2, all prompts are hidden every frame.
 */
using UnityEngine;

[System.Serializable]
public class panel_start:MonoBehaviour{
	public GameObject[] ui_button;
public bool canInteract;
	
	public GameObject soundManager;

	public virtual void  Start (){
		
		ui_button[0].GetComponent<Renderer>().enabled = false;
		ui_button[1].GetComponent<Renderer>().enabled = false;
		ui_button[2].GetComponent<Renderer>().enabled = false;
	}
	
	public virtual void  Update (){
		if (canInteract == true && Input.GetButtonDown("Interact")) {
			manager_state.gameState = 2;
			energy.level = 1.0f;
			ui_button[manager_save.layout].GetComponent<Renderer>().enabled = false;
			canInteract = false;
			
			soundManager.GetComponent<manager_sound2D>().Panel();
		}
		
		if (manager_state.gameState > 2) {
			ui_button[0].GetComponent<Renderer>().enabled = false;
			ui_button[1].GetComponent<Renderer>().enabled = false;
			ui_button[2].GetComponent<Renderer>().enabled = false;
		}
	}
	
	public virtual void  OnTriggerStay ( Collider other  ){
		if (manager_state.gameState == 0 && manager_save.gotGlasses == 0){
			ui_button[manager_save.layout].GetComponent<Renderer>().enabled = true;
			canInteract = true;
		} else if (manager_state.gameState == 2 && manager_save.gotGlasses == 0 && energy.level < 0.9f){
			ui_button[manager_save.layout].GetComponent<Renderer>().enabled = true;
			canInteract = true;
		} else{
			ui_button[0].GetComponent<Renderer>().enabled = false;
			ui_button[1].GetComponent<Renderer>().enabled = false;
			ui_button[2].GetComponent<Renderer>().enabled = false;
			canInteract = false;
		}
	}
	
	public virtual void  OnTriggerExit ( Collider other  ){
		ui_button[manager_save.layout].GetComponent<Renderer>().enabled = false;
		canInteract = false;
	}
}
