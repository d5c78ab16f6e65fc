/*
 * Runs the altar where the moon stone starts. In gameState 0, while the moon gate is closed,
 * Interact picks the stone up when hands are empty, or returns it when the player holds a stone
 * and this altar's stone is gone. colectedMoonStone records whether the altar's stone is gone and
 * controls whether it is visible. Once the gate is open, the lid is shown and the prompt is no
 * longer offered.
 */
using UnityEngine;

[System.Serializable]
public class panel_moonStone : MonoBehaviour
{
	public GameObject[] ui_button;
	public GameObject lid;
	public bool canInteract;
	public GameObject moonStone;
	/// <summary>
	/// Whether this altar's stone has been taken; combined with gotMoonStone, it decides whether a
	/// take or a return is allowed.
	/// </summary>
	public bool colectedMoonStone;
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
			// gotMoonStone is also changed by the moon gate sockets. After the stone goes into a
			// socket, gotMoonStone is 0 while colectedMoonStone stays true, so neither branch
			// fires until the stone is taken back from the socket.
			if (manager_state.gotMoonStone == 0 && colectedMoonStone == false)
			{
				manager_state.gotMoonStone = 1;
				colectedMoonStone = true;
				soundManager.GetComponent<manager_sound2D>().ObjectTake();
			}
			else if (manager_state.gotMoonStone == 1 && colectedMoonStone)
			{
				manager_state.gotMoonStone = 0;
				colectedMoonStone = false;
				soundManager.GetComponent<manager_sound2D>().ObjectPlace();
			}
		}

		if (manager_state.gameState > 2)
		{
			canInteract = false;
			ui_button[0].GetComponent<Renderer>().enabled = false;
			ui_button[1].GetComponent<Renderer>().enabled = false;
			ui_button[2].GetComponent<Renderer>().enabled = false;
		}
		if (colectedMoonStone) moonStone.SetActive(false);
		else moonStone.SetActive(true);

		// The lid follows moonGateOpen every frame; a value other than 0 or 1 leaves it as it was.
		if (manager_save.moonGateOpen == 0) lid.SetActive(false);
		if (manager_save.moonGateOpen == 1) lid.SetActive(true);
	}
	public virtual void OnTriggerStay(Collider other)
	{
		// There is no else branch, so failing conditions do not hide the prompt here; Update or
		// OnTriggerExit does that.
		if (manager_save.moonGateOpen == 0 && manager_state.gameState == 0)
		{
			if (manager_state.gotMoonStone == 0 && colectedMoonStone == false)
			{
				ui_button[manager_save.layout].GetComponent<Renderer>().enabled = true;
				canInteract = true;
			}
			if (manager_state.gotMoonStone == 1 && colectedMoonStone)
			{
				ui_button[manager_save.layout].GetComponent<Renderer>().enabled = true;
				canInteract = true;
			}

		}
	}
	public virtual void OnTriggerExit(Collider other)
	{
		ui_button[manager_save.layout].GetComponent<Renderer>().enabled = false;
		canInteract = false;
	}
}
