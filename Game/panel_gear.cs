/*
 * Runs one of the altars that can hold the gear artifact, which the player carries from altar to
 * altar. The static manager_state.gotGearArtifact is the shared hand flag. Interact takes the
 * artifact when this altar holds it and the hand is empty, and places it when the altar is empty
 * and the hand is full. Placing it on the forest altar saves gearForestSecret. From then on every
 * altar stops offering prompts, and on the next load only the forest altar holds the artifact.
 */
using UnityEngine;

[System.Serializable]
public class panel_gear : MonoBehaviour
{
	public GameObject[] ui_button;
	public GameObject artifact;
	/// <summary>
	/// Drives the artifact's visibility each frame and decides whether this altar offers a take or
	/// a place.
	/// </summary>
	public bool holdingArtifact;
	public bool canInteract;
	public bool isForest;
	public GameObject soundManager;


	public virtual void Start()
	{
		ui_button[0].GetComponent<Renderer>().enabled = false;
		ui_button[1].GetComponent<Renderer>().enabled = false;
		ui_button[2].GetComponent<Renderer>().enabled = false;
		// With the saved flag, the forest altar holds the artifact and every other altar is empty,
		// whatever the inspector says; without it, holdingArtifact keeps its inspector value.
		if (PlayerPrefs.GetInt("gearForestSecret") == 1)
		{
			if (isForest) holdingArtifact = true;
			else holdingArtifact = false;
		}
	}
	public virtual void Update()
	{
		if (holdingArtifact) artifact.SetActive(true);
		else artifact.SetActive(false);
		if (canInteract)
		{
			// These conditions repeat OnTriggerStay's except for gearForestSecret. The
			// OnTriggerStay check alone keeps canInteract false after the forest placement.
			if (manager_state.gotGearArtifact == 0 && manager_state.gameState < 3 && holdingArtifact && Input.GetButtonDown("Interact")) TakeArtifact();
			else if (manager_state.gotGearArtifact == 1 && manager_state.gameState < 3 && holdingArtifact == false && Input.GetButtonDown("Interact")) PlaceArtifact();
		}
	}
	public virtual void OnTriggerStay(Collider other)
	{
		// The first case offers a take and the second a place; any other combination hides all
		// three prompts.
		if (manager_state.gotGearArtifact == 0 && manager_state.gameState < 3 && holdingArtifact && manager_save.gearForestSecret == 0)
		{
			ui_button[manager_save.layout].GetComponent<Renderer>().enabled = true;
			canInteract = true;
		}
		else if (manager_state.gotGearArtifact == 1 && manager_state.gameState < 3 && holdingArtifact == false && manager_save.gearForestSecret == 0)
		{
			ui_button[manager_save.layout].GetComponent<Renderer>().enabled = true;
			canInteract = true;
		}
		else
		{
			ui_button[0].GetComponent<Renderer>().enabled = false;
			ui_button[1].GetComponent<Renderer>().enabled = false;
			ui_button[2].GetComponent<Renderer>().enabled = false;
			canInteract = false;
		}
	}
	public virtual void OnTriggerExit(Collider other)
	{
		ui_button[0].GetComponent<Renderer>().enabled = false;
		ui_button[1].GetComponent<Renderer>().enabled = false;
		ui_button[2].GetComponent<Renderer>().enabled = false;
		canInteract = false;
	}
	public virtual void TakeArtifact()
	{
		// Taking changes only the in-memory hand flag and this altar's field; nothing is written
		// to PlayerPrefs.
		manager_state.gotGearArtifact = 1;
		holdingArtifact = false;
		canInteract = false;
		soundManager.GetComponent<manager_sound2D>().ArtifactTake();
	}
	public virtual void PlaceArtifact()
	{
		manager_state.gotGearArtifact = 0;
		holdingArtifact = true;
		canInteract = false;
		soundManager.GetComponent<manager_sound2D>().ObjectPlace();
		// Only a placement on the forest altar is saved; placements elsewhere write nothing to
		// PlayerPrefs.
		if (isForest)
		{
			PlayerPrefs.SetInt("gearForestSecret", 1);
			manager_save.gearForestSecret = 1;
		}
	}
}
