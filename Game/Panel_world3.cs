/*
 * Drives one crystal panel that, once activated, lights its crystal and plays a bridge animation;
 * activation is saved per panel in the PlayerPrefs keys world3_panel1 to world3_panel4. Start
 * restores a saved activation at once, without delays. A live activation runs ActivateBridge,
 * which plays the panel sound, waits 1.5 s, swaps in the lit crystal and plays its sound, waits 1
 * s, plays the bridge animation and then saves. The trigger enables interaction only while
 * gameState is below 3 and the panel is not yet activated.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class panel_world3:MonoBehaviour{
	
	public int panelID;
	
	public GameObject[] ui_button;
public bool canInteract;
	public bool activated;
	
	public GameObject bridge;
	public GameObject crystalNormal;
	public GameObject crystalLit;
	public GameObject crystal;
	
	public GameObject soundManager;

	public virtual void  Start (){
		ui_button[0].GetComponent<Renderer>().enabled = false;
		ui_button[1].GetComponent<Renderer>().enabled = false;
		ui_button[2].GetComponent<Renderer>().enabled = false;
		
		if (panelID == 1) {
			// Only the value 1 counts as activated; an unset key reads as 0 and shows the unlit
			// crystal.
			if (PlayerPrefs.GetInt("world3_panel1") == 1) {
				crystalNormal.SetActive(false);
				crystalLit.SetActive(true);
				bridge.GetComponent<Animation>().Play();
				
				activated = true;
			} else {
				crystalNormal.SetActive(true);
				crystalLit.SetActive(false);
			}
		} 
		
		if (panelID == 2) {
			if (PlayerPrefs.GetInt("world3_panel2") == 1) {
				crystalNormal.SetActive(false);
				crystalLit.SetActive(true);
				bridge.GetComponent<Animation>().Play();
				
				activated = true;
			} else {
				crystalNormal.SetActive(true);
				crystalLit.SetActive(false);
			}
		} 
		
		if (panelID == 3) {
			if (PlayerPrefs.GetInt("world3_panel3") == 1) {
				crystalNormal.SetActive(false);
				crystalLit.SetActive(true);
				bridge.GetComponent<Animation>().Play();
				
				activated = true;
			} else {
				crystalNormal.SetActive(true);
				crystalLit.SetActive(false);
			}
		} 
		
		if (panelID == 4) {
			if (PlayerPrefs.GetInt("world3_panel4") == 1) {
				crystalNormal.SetActive(false);
				crystalLit.SetActive(true);
				bridge.GetComponent<Animation>().Play();
				
				activated = true;
			} else {
				crystalNormal.SetActive(true);
				crystalLit.SetActive(false);
			}
		}
	}
	
	public virtual void  Update (){		
		if (canInteract == true && Input.GetButtonDown("Interact")) {
			// Setting activated here makes the next OnTriggerStay clear canInteract and hide the
			// prompt, so the sequence cannot be started again.
			activated = true;
			
			StartCoroutine(ActivateBridge());
		}
			
		if (manager_state.gameState > 2) {
			ui_button[0].GetComponent<Renderer>().enabled = false;
			ui_button[1].GetComponent<Renderer>().enabled = false;
			ui_button[2].GetComponent<Renderer>().enabled = false;
		}
	}
	
	public virtual void  OnTriggerStay ( Collider other  ){
			if (manager_state.gameState < 3 && !activated){
				ui_button[manager_save.layout].GetComponent<Renderer>().enabled = true;
				canInteract = true;
			} else {
				canInteract = false;
				ui_button[0].GetComponent<Renderer>().enabled = false;
				ui_button[1].GetComponent<Renderer>().enabled = false;
				ui_button[2].GetComponent<Renderer>().enabled = false;
			}
	}
	
	public virtual void  OnTriggerExit ( Collider other  ){
		ui_button[manager_save.layout].GetComponent<Renderer>().enabled = false;
		canInteract = false;
	}

	public virtual IEnumerator ActivateBridge (){
		soundManager.GetComponent<manager_sound2D>().Panel();
		yield return new WaitForSeconds (1.5f);
		
		crystalNormal.SetActive(false);
		crystalLit.SetActive(true);
		
		crystal.GetComponent<AudioSource>().Play();
		
		yield return new WaitForSeconds (1);
		
		bridge.GetComponent<Animation>().Play();
		
		// The save is written only after both waits, so if the object goes away mid-sequence, the
		// panel loads unlit next time.
		if (panelID == 1) {
			PlayerPrefs.SetInt("world3_panel1", 1);
		}
		if (panelID == 2) {
			PlayerPrefs.SetInt("world3_panel2", 1);
		}
		if (panelID == 3) {
			PlayerPrefs.SetInt("world3_panel3", 1);
		}
		if (panelID == 4) {
			PlayerPrefs.SetInt("world3_panel4", 1);
		}
	}
}
