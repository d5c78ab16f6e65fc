/*
 * Shows the Interact prompt for the current control layout while the player stands in this
 * trigger. It does so only for the frame whose frameID equals manager_save.crystalPosition and
 * only while gameState is below 3. Pressing Interact waits 0.15 s, then sets gameState to 3 and
 * opens the frame UI. Once gameState is above 2, Update hides all three prompts.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class openFrame : MonoBehaviour
{
	public GameObject[] ui_button;
	public bool canInteract;
	public GameObject ui_frameBackground;
	public GameObject ui_frame;
	public int frameID = 0;

	public virtual void Start()
	{
		// All three layout prompts start hidden, so ui_button needs at least three entries.
		ui_button[0].GetComponent<Renderer>().enabled = false;
		ui_button[1].GetComponent<Renderer>().enabled = false;
		ui_button[2].GetComponent<Renderer>().enabled = false;
	}
	public virtual void Update()
	{
		// canInteract is set only by OnTriggerStay, so input counts only while the player is
		// inside the trigger.
		if (canInteract && Input.GetButtonDown("Interact")) StartCoroutine(ShowFrame());

		if (manager_state.gameState > 2)
		{
			ui_button[0].GetComponent<Renderer>().enabled = false;
			ui_button[1].GetComponent<Renderer>().enabled = false;
			ui_button[2].GetComponent<Renderer>().enabled = false;
			canInteract = false;
		}
	}
	public virtual void OnTriggerStay(Collider other)
	{
		if (manager_state.gameState < 3 && frameID == manager_save.crystalPosition)
		{
			// manager_save.layout indexes ui_button, so only the prompt for the chosen layout is
			// shown.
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
		ui_button[manager_save.layout].GetComponent<Renderer>().enabled = false;
		canInteract = false;
	}
	public virtual IEnumerator ShowFrame()
	{
		yield return new WaitForSeconds(0.15f);
		// Setting gameState to 3 both opens the frame and makes Update and OnTriggerStay hide the
		// prompt from then on.
		manager_state.gameState = 3;
		ui_frameBackground.SetActive(true);
		ui_frame.SetActive(true);
	}
}
