/*
 * Lets the player place or take back one shared sphere on one of several panels, using the static
 * manager_save.gardenSphereLocation as the owner: 0 means no panel holds it, and any other value
 * is the panelID of the panel that does. Each frame, every panel shows its sphere only when it is
 * the owner. It handles an Interact press while the player is inside its trigger and writes the
 * new location to PlayerPrefs. The prompt arrays need three entries, indexed by
 * manager_save.layout.
 */
using UnityEngine;

[System.Serializable]
public class panel_sphere:MonoBehaviour{
	public GameObject[] ui_button;
public bool canInteract;
	
	public GameObject sphere;
	/// <summary>
	/// panelID must be nonzero because 0 means the sphere is unplaced; for example, panel 3 placing
	/// the sphere sets the location to 3, so only panel 3 shows it.
	/// </summary>
	public int panelID;
	
	public GameObject soundManager;

	public virtual void  Start (){
		
		ui_button[0].GetComponent<Renderer>().enabled = false;
		ui_button[1].GetComponent<Renderer>().enabled = false;
		ui_button[2].GetComponent<Renderer>().enabled = false;
	}
	
	public virtual void  Update (){
		if (manager_save.gardenSphereLocation == panelID) {
			sphere.SetActive(true);
		} else {
			sphere.SetActive(false);
		}
		
		if (canInteract == true && Input.GetButtonDown("Interact")) {
			if (manager_save.gardenSphereLocation == 0) {
				manager_save.gardenSphereLocation = panelID;
				PlayerPrefs.SetInt("gardenSphereLocation", panelID);
				soundManager.GetComponent<manager_sound2D>().ObjectPlace();
			} else if (manager_save.gardenSphereLocation == panelID) {
				manager_save.gardenSphereLocation = 0;
				PlayerPrefs.SetInt("gardenSphereLocation", 0);
				soundManager.GetComponent<manager_sound2D>().ObjectTake();
			}
		}
			
		if (manager_state.gameState > 2) {
			canInteract = false;
			ui_button[0].GetComponent<Renderer>().enabled = false;
			ui_button[1].GetComponent<Renderer>().enabled = false;
			ui_button[2].GetComponent<Renderer>().enabled = false;
		}
	}
	
	public virtual void  OnTriggerStay ( Collider other  ){
		if (manager_state.gameState == 0 && panelID == manager_save.gardenSphereLocation && manager_save.gotGlasses == 0){
			ui_button[manager_save.layout].GetComponent<Renderer>().enabled = true;
			canInteract = true;
		} else if (manager_state.gameState == 0 && manager_save.gardenSphereLocation == 0){
			ui_button[manager_save.layout].GetComponent<Renderer>().enabled = true;
			canInteract = true;
		} else {
			ui_button[manager_save.layout].GetComponent<Renderer>().enabled = false;
			canInteract = false;
		}
	}
	
	public virtual void  OnTriggerExit ( Collider other  ){
		ui_button[manager_save.layout].GetComponent<Renderer>().enabled = false;
		canInteract = false;
	}
}
