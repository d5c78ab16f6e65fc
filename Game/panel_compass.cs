/*
 * Lets the player pick up the compass from its altar in gameState 0, while the compass is
 * unclaimed and the garden gate is closed. The pickup is recorded in manager_save and in
 * PlayerPrefs. Every frame, Update shows the compass either on the altar or with the player
 * according to gotCompass, and hides the player's copy whenever gameState is 3 or more.
 */
using UnityEngine;

[System.Serializable]
public class panel_compass : MonoBehaviour
{
	public GameObject[] ui_button;
	public bool canInteract;
	public GameObject compassAltar;
	public GameObject compassPlayer;
	public GameObject soundManager;

	public virtual void Start()
	{
		ui_button[0].GetComponent<Renderer>().enabled = false;
		ui_button[1].GetComponent<Renderer>().enabled = false;
		ui_button[2].GetComponent<Renderer>().enabled = false;
	}
	public virtual void Update()
	{
		if (canInteract && Input.GetButtonDown("Interact"))
		{
			manager_save.gotCompass = 1;
			// Saving to PlayerPrefs right away keeps the pickup between sessions.
			PlayerPrefs.SetInt("gotCompass", 1);
			soundManager.GetComponent<manager_sound2D>().ObjectTake();
			// After pickup OnTriggerStay never sets canInteract again, because gotCompass is now
			// 1.
			canInteract = false;
			ui_button[manager_save.layout].GetComponent<Renderer>().enabled = false;
		}

		if (manager_state.gameState > 2)
		{
			canInteract = false;
			ui_button[0].GetComponent<Renderer>().enabled = false;
			ui_button[1].GetComponent<Renderer>().enabled = false;
			ui_button[2].GetComponent<Renderer>().enabled = false;
		}
		if (manager_save.gotCompass == 0)
		{
			compassAltar.SetActive(true);
			compassPlayer.SetActive(false);
		}
		if (manager_save.gotCompass == 1)
		{
			compassAltar.SetActive(false);
			if (manager_state.gameState < 3) compassPlayer.SetActive(true);
			else compassPlayer.SetActive(false);
		}
		// Once the garden gate is open, an unclaimed compass is also hidden from the altar; this
		// overrides the line above that showed it.
		if (manager_save.gotCompass == 0 && manager_save.gardenGateOpen == 1) compassAltar.SetActive(false);
	}
	public virtual void OnTriggerStay(Collider other)
	{
		// There is no else branch here, so when these conditions fail the prompt is hidden by
		// Update or OnTriggerExit rather than by this method.
		if (manager_save.gotCompass == 0 && manager_save.gardenGateOpen == 0 && manager_state.gameState == 0)
		{
			ui_button[manager_save.layout].GetComponent<Renderer>().enabled = true;
			canInteract = true;
		}
	}
	public virtual void OnTriggerExit(Collider other)
	{
		ui_button[manager_save.layout].GetComponent<Renderer>().enabled = false;
		canInteract = false;
	}
}
