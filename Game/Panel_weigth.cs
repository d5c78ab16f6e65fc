/*
 * Holds one artifact on a stand that the player can take off and put back.
 * manager_state.gotArtifact (0 or 1) records whether the player carries an artifact, and
 * artifacts.lastArtifactTaken records which one. Start reads this stand's artifactNLocation
 * PlayerPrefs key, where a positive value means the artifact is elsewhere. Update mirrors
 * holdingArtifact onto the artifact and light ray, and calls TakeArtifact or PlaceArtifact on an
 * Interact press after the trigger enables interaction. All interaction stops once gameState
 * reaches 3.
 */
using UnityEngine;

[System.Serializable]
public class panel_weigth:MonoBehaviour{
	
	public GameObject[] ui_button;
	public GameObject artifact;
	public GameObject lightRay;
	public bool holdingArtifact;
	
	public int artifactID;
	
	public bool canInteract;
	
	public GameObject soundManager;
	
	public virtual void  Start (){
		if (artifactID == 1) {
			// An unset key reads as 0, so a fresh save starts with the artifact on its stand; an
			// artifactID outside 1–4 leaves holdingArtifact at its inspector value.
			if (PlayerPrefs.GetInt("artifact1Location") > 0) {
				holdingArtifact = false;
			} else {
				holdingArtifact = true;
			}
		} 
		if (artifactID == 2) {
			if (PlayerPrefs.GetInt("artifact2Location") > 0) {
				holdingArtifact = false;
			} else {
				holdingArtifact = true;
			}
		} 
		if (artifactID == 3) {
			if (PlayerPrefs.GetInt("artifact3Location") > 0) {
				holdingArtifact = false;
			} else {
				holdingArtifact = true;
			}
		}  
		if (artifactID == 4){
			if (PlayerPrefs.GetInt("artifact4Location") > 0) {
				holdingArtifact = false;
			} else {
				holdingArtifact = true;
			}
		}
		
		ui_button[0].GetComponent<Renderer>().enabled = false;
		ui_button[1].GetComponent<Renderer>().enabled = false;
		ui_button[2].GetComponent<Renderer>().enabled = false;
	}
	
	public virtual void  Update (){
		if (holdingArtifact == true) {
			artifact.SetActive(true);
		} else {
			artifact.SetActive(false);
		}
		
		if (canInteract == true) {
			if (manager_state.gotArtifact == 0 && manager_state.gameState < 3 && holdingArtifact == true) {
				if (Input.GetButtonDown("Interact")) {
					TakeArtifact();
				}
			} else if (manager_state.gotArtifact == 1 && manager_state.gameState < 3 && holdingArtifact == false) {
				if (Input.GetButtonDown("Interact")) {
					PlaceArtifact();
				}
			}
		}
		
		// The light ray is shown only in gameState 2 while the artifact sits on the stand.
		if (manager_state.gameState == 2 && holdingArtifact == true) {
			lightRay.SetActive(true);
		} else {
			lightRay.SetActive(false);
		}
	}
	
	public virtual void  OnTriggerStay ( Collider other  ){
		// Taking also needs gotCompass and gotMoonStone to be 0, while placing back does not check
		// them.
		if (manager_state.gotArtifact == 0 && manager_state.gameState < 3 && holdingArtifact == true && manager_save.gotCompass == 0 && manager_state.gotMoonStone == 0){
			ui_button[manager_save.layout].GetComponent<Renderer>().enabled = true;
			canInteract = true;
		} else if(manager_state.gotArtifact == 1 && manager_state.gameState < 3 && holdingArtifact == false) {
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
		ui_button[0].GetComponent<Renderer>().enabled = false;
		ui_button[1].GetComponent<Renderer>().enabled = false;
		ui_button[2].GetComponent<Renderer>().enabled = false;
		canInteract = false;
	}
	
	public virtual void  TakeArtifact (){
		manager_state.gotArtifact = 1;
		artifacts.lastArtifactTaken = artifactID;
		holdingArtifact = false;
		canInteract = false;
		
		soundManager.GetComponent<manager_sound2D>().ArtifactTake();
	}
	
	public virtual void  PlaceArtifact (){
		manager_state.gotArtifact = 0;
		// The stand adopts the carried artifact's ID, so any carried artifact fits any empty
		// stand, and a later take from this stand reports the new ID.
		artifactID = artifacts.lastArtifactTaken;
		holdingArtifact = true;
		canInteract = false;
		
		soundManager.GetComponent<manager_sound2D>().ObjectPlace();
	}
}
