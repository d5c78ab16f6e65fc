/*
 * Runs a chest the player can open once. While something stays in the trigger, the prompt for the
 * current input layout is shown if gameState is below 3 and the chest is still closed. Pressing
 * Interact starts OpenChest. OpenChest plays the animation and sound and waits one second. It then
 * sets gameState 3, shows the collected panel and plays the pickup sound. Last, it raises the
 * saved energy recovery bonus by one step and writes that bonus and this chest's trialID to
 * PlayerPrefs.
 */
using UnityEngine;
using System.Collections;

public class chest : MonoBehaviour {
	public GameObject[] ui_button;
	public bool canInteract;
	public GameObject ui_collected_enhancement;
	public bool chestOpen;
	public string trialID;
	public GameObject soundManager;
	
	
	// Use this for initialization
	void Start () {
		// Slots 0 to 2 hold one prompt per input layout, and manager_save.layout picks which slot
		// is shown, so all three are hidden at start.
		ui_button[0].GetComponent<Renderer>().enabled = false;
		ui_button[1].GetComponent<Renderer>().enabled = false;
		ui_button[2].GetComponent<Renderer>().enabled = false;
	}
	
	// Update is called once per frame
	void Update () {
		if (canInteract == true && Input.GetButtonDown("Interact"))
		{
		StartCoroutine(OpenChest());
		}

	}
	
	void OnTriggerStay(Collider other)
	{
	
	// This runs every physics step while something overlaps, so the prompt also disappears as soon
	// as the chest opens or another interaction raises gameState.
	if (manager_state.gameState < 3 && !chestOpen)
	{
	ui_button[manager_save.layout].GetComponent<Renderer>().enabled = true;
	canInteract = true;
	}
	else
	{
	ui_button[manager_save.layout].GetComponent<Renderer>().enabled = false;
	canInteract = false;
	}
	}
	
	void OnTriggerExit(Collider other)
	{
	ui_button[manager_save.layout].GetComponent<Renderer>().enabled = false;
	canInteract = false;
	}
	
	IEnumerator OpenChest()
	{
	//Energy Recovery Bonus Accumulated
	GetComponent<Animation>().Play();
	GetComponent<AudioSource>().Play();
	chestOpen = true;
	yield return new WaitForSeconds(1);
	// The other interactables here only show prompts below state 3, so this blocks them until
	// something lowers the state again.
	manager_state.gameState = 3;
	ui_collected_enhancement.SetActive(true);
	soundManager.GetComponent<manager_sound2D>().GotItem();
	// Each chest adds 0.1 and the bonus stops at 1, e.g. 0.3f becomes 0.4f. Each comparison uses
	// the same float literal that was stored, so the steps match exactly. Any other value,
	// including 1, is left unchanged.
	if (manager_save.energyRecoveryBonus == 0)
	manager_save.energyRecoveryBonus = 0.1f;
	
	else if (manager_save.energyRecoveryBonus == 0.1f)
	manager_save.energyRecoveryBonus = 0.2f;
	
	else if (manager_save.energyRecoveryBonus == 0.2f)
	manager_save.energyRecoveryBonus = 0.3f;
	
	else if (manager_save.energyRecoveryBonus == 0.3f)
	manager_save.energyRecoveryBonus = 0.4f;
	
	else if (manager_save.energyRecoveryBonus == 0.4f)
	manager_save.energyRecoveryBonus = 0.5f;
	
	else if (manager_save.energyRecoveryBonus == 0.5f)
	manager_save.energyRecoveryBonus = 0.6f;
	
	else if (manager_save.energyRecoveryBonus == 0.6f)
	manager_save.energyRecoveryBonus = 0.7f;
	
	else if (manager_save.energyRecoveryBonus == 0.7f)
	manager_save.energyRecoveryBonus = 0.8f;
	
	else if (manager_save.energyRecoveryBonus == 0.8f)
	manager_save.energyRecoveryBonus = 0.9f;
	
	else if (manager_save.energyRecoveryBonus == 0.9f)
	manager_save.energyRecoveryBonus = 1;
	
	// Storing trialID as 1 records this chest as collected under its own key.
	PlayerPrefs.SetFloat("energyRecoveryBonus",manager_save.energyRecoveryBonus);
	PlayerPrefs.SetInt(trialID,1);
	
	}
}
