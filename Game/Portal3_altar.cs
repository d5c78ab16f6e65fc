/*
 * Keeps the glasses on an altar: the player takes them with TakeGlasses or returns them with
 * PlaceGlasses, and manager_save.gotGlasses plus the gotGlasses PlayerPrefs key record that the
 * player carries them. While the glasses sit on the altar, Update raises the altar light's
 * material alpha by 1 per second. While they are carried, it lowers the alpha by 2 per second and
 * clamps it at 0. Returning the glasses also resets manager_state.gameState to 0.
 */
using UnityEngine;

[System.Serializable]
public class portal3_altar:MonoBehaviour{
	
	public GameObject[] ui_button;
	public GameObject glasses;
	public GameObject altarLight;
	public bool holdingGlasses;
	public bool canInteract;
	
	public GameObject soundManager;

	public virtual void  Start (){
		ui_button[0].GetComponent<Renderer>().enabled = false;
		ui_button[1].GetComponent<Renderer>().enabled = false;
		ui_button[2].GetComponent<Renderer>().enabled = false;
		
		if (PlayerPrefs.GetInt("gotGlasses") == 1) {
			holdingGlasses = false;
		} else {
			holdingGlasses = true;
		}
	}
	
	public virtual void  Update (){
		if (holdingGlasses == true) {
			this.glasses.SetActive(true);
			
			// At 60 frames per second each step adds about 0.017, so fading in from 0 takes about
			// one second.
			if (altarLight.GetComponent<Renderer>().material.color.a < 1){
				Color newColor;
				newColor = altarLight.GetComponent<Renderer>().material.color;
				newColor.a = altarLight.GetComponent<Renderer>().material.color.a + (1 * Time.deltaTime);
				altarLight.GetComponent<Renderer>().material.color = newColor;
			}
		} else {
			this.glasses.SetActive(false);
			
			if (altarLight.GetComponent<Renderer>().material.color.a > 0){
				Color newColor;
				newColor = altarLight.GetComponent<Renderer>().material.color;
				// Fading out from full takes about half a second, and the next check pulls any
				// step below 0 back to 0.
				newColor.a = altarLight.GetComponent<Renderer>().material.color.a - (2 * Time.deltaTime);
				altarLight.GetComponent<Renderer>().material.color = newColor;
			}
			
			if (altarLight.GetComponent<Renderer>().material.color.a < 0){
				Color newColor;
				newColor = altarLight.GetComponent<Renderer>().material.color;
				newColor.a = 0;
				altarLight.GetComponent<Renderer>().material.color = newColor;
			}
		}
		
		if (canInteract == true) {
			if (Input.GetButtonDown("Interact")) {
				// The same button toggles: if the player carries the glasses, they are returned;
				// otherwise they are taken.
				if (manager_save.gotGlasses == 1) {
					PlaceGlasses();
				} else {
					TakeGlasses();
				}
			}
		} else {
			ui_button[0].GetComponent<Renderer>().enabled = false;
			ui_button[1].GetComponent<Renderer>().enabled = false;
			ui_button[2].GetComponent<Renderer>().enabled = false;
			canInteract = false;
		}
	}
	
	public virtual void  OnTriggerStay ( Collider other  ){
		if (manager_state.gameState < 3){
			ui_button[manager_save.layout].GetComponent<Renderer>().enabled = true;
			canInteract = true;
		} else {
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
	
	public virtual void  PlaceGlasses (){
		manager_state.gameState = 0;
		
		manager_save.gotGlasses = 0;
		PlayerPrefs.SetInt("gotGlasses", 0);
		holdingGlasses = true;
		
		soundManager.GetComponent<manager_sound2D>().Panel();
	}
	
	public virtual void  TakeGlasses (){
		manager_save.gotGlasses = 1;
		PlayerPrefs.SetInt("gotGlasses", 1);
		holdingGlasses = false;
		
		soundManager.GetComponent<manager_sound2D>().ObjectTake();
	}
}
