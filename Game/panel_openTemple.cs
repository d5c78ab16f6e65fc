/*
 * Runs a temple panel that accepts a carried artifact. Update marks the panel activated when any
 * of the four saved artifact locations equals its panelID. An activated panel shows the artifact
 * with the blue crystal; an empty one shows the red crystal. Activate records panelID for
 * whichever artifact artifacts.lastArtifactTaken names, in both PlayerPrefs and manager_save, so
 * the panel loads as activated in later sessions.
 */
using UnityEngine;

[System.Serializable]
public class panel_openTemple : MonoBehaviour
{
	public GameObject[] ui_button;
	public GameObject artifact;
	/// <summary>
	/// Compared against the four saved artifact locations to decide whether this panel is filled.
	/// </summary>
	public int panelID = 0;
	public bool canInteract;
	/// <summary>
	/// Nothing in this class sets this back to false, so a filled panel stays filled for the rest
	/// of the session.
	/// </summary>
	public bool activated;
	public GameObject crystal_red;
	public GameObject crystal_blue;
	public GameObject soundManager;


	public virtual void Start()
	{
		ui_button[0].GetComponent<Renderer>().enabled = false;
		ui_button[1].GetComponent<Renderer>().enabled = false;
		ui_button[2].GetComponent<Renderer>().enabled = false;
	}
	public virtual void Update()
	{
		if (manager_save.artifact1Location == panelID || manager_save.artifact2Location == panelID || manager_save.artifact3Location == panelID || manager_save.artifact4Location == panelID) activated = true;
		if (activated)
		{
			artifact.SetActive(true);
			crystal_blue.SetActive(true);
			crystal_red.SetActive(false);
		}
		else
		{
			artifact.SetActive(false);
			crystal_blue.SetActive(false);
			crystal_red.SetActive(true);
		}

		// Placing requires being inside the trigger, holding an artifact, gameState below 3 and an
		// unfilled panel.
		if (canInteract && manager_state.gotArtifact == 1 && manager_state.gameState < 3 && activated == false && Input.GetButtonDown("Interact")) Activate();
	}
	public virtual void OnTriggerStay(Collider other)
	{
		if (manager_state.gotArtifact == 1 && manager_state.gameState < 3 && activated == false)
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
	public virtual void Activate()
	{

		activated = true;
		// Placing clears the shared artifact hand flag, so OnTriggerStay on every panel stops
		// offering a prompt until another artifact is taken.
		manager_state.gotArtifact = 0;
		soundManager.GetComponent<manager_sound2D>().ObjectPlace();
		// Only lastArtifactTaken values 1 to 4 pick a save key. For example, 3 on a panel with
		// panelID 5 stores 5 as artifact3Location, and the next session's Update reactivates panel
		// 5. Any other value still fills the panel and empties the hand but saves nothing.
		if (artifacts.lastArtifactTaken == 1)
		{
			PlayerPrefs.SetInt("artifact1Location", panelID);
			manager_save.artifact1Location = panelID;
		}
		if (artifacts.lastArtifactTaken == 2)
		{
			PlayerPrefs.SetInt("artifact2Location", panelID);
			manager_save.artifact2Location = panelID;
		}
		if (artifacts.lastArtifactTaken == 3)
		{
			PlayerPrefs.SetInt("artifact3Location", panelID);
			manager_save.artifact3Location = panelID;
		}
		if (artifacts.lastArtifactTaken == 4)
		{
			PlayerPrefs.SetInt("artifact4Location", panelID);
			manager_save.artifact4Location = panelID;
		}
	}
}
