/*
 * Lets the player swap a carried moon stone with one socket of the moon gate puzzle while
 * gameState is 6. The socket array on the moon_gate component and the static
 * manager_state.gotMoonStone hand flag change together: placing a stone fills the socket and
 * empties the hand, and taking does the reverse. Each change also moves the static socketValid or
 * socketInvalid tally on moon_gate, depending on which socket it is.
 */
using UnityEngine;

[System.Serializable]
public class moon_interactable2 : MonoBehaviour
{
	public GameObject highlight;
	public GameObject puzzleManager;
	public int stoneID = 0;
	public GameObject soundManager;



	public virtual void Start()
	{
		highlight.SetActive(false);
	}
	public virtual void Update()
	{

	}
	public virtual void OnMouseOver()
	{
		if (manager_state.gameState == 6)
		{

			// The highlight is shown only when a click would act: an empty socket while holding a
			// stone, or a filled socket with empty hands.
			if (puzzleManager.GetComponent<moon_gate>().socket[stoneID] == 0 && manager_state.gotMoonStone == 1) highlight.SetActive(true);
			if (puzzleManager.GetComponent<moon_gate>().socket[stoneID] == 1 && manager_state.gotMoonStone == 0) highlight.SetActive(true);
		}

		if (manager_state.gameState == 6)
		{

			// The Interact button goes through the same handler as a mouse click, so both inputs
			// follow one set of rules.
			if (Input.GetButtonDown("Interact")) OnMouseDown();
		}
		if (manager_state.gameState != 6) highlight.SetActive(false);
	}
	public virtual void OnMouseExit()
	{
		highlight.SetActive(false);
	}
	public virtual void OnMouseDown()
	{
		if (manager_state.gameState == 6)
		{
			if (puzzleManager.GetComponent<moon_gate>().socket[stoneID] == 0 && manager_state.gotMoonStone == 1)
			{
				puzzleManager.GetComponent<moon_gate>().socket[stoneID] = 1;
				manager_state.gotMoonStone = 0;
				soundManager.GetComponent<manager_sound2D>().ObjectPlace();

				// Sockets 4, 6, 9 and 15 count toward socketValid and every other socket toward
				// socketInvalid; taking a stone undoes the same counter, so each place and take
				// cancel out.
				if (stoneID == 4 || stoneID == 6 || stoneID == 9 || stoneID == 15) moon_gate.socketValid += 1;
				else moon_gate.socketInvalid += 1;
			}
			else if (puzzleManager.GetComponent<moon_gate>().socket[stoneID] == 1 && manager_state.gotMoonStone == 0)
			{
				puzzleManager.GetComponent<moon_gate>().socket[stoneID] = 0;
				manager_state.gotMoonStone = 1;
				soundManager.GetComponent<manager_sound2D>().ObjectTake();
				if (stoneID == 4 || stoneID == 6 || stoneID == 9 || stoneID == 15) moon_gate.socketValid -= 1;
				else moon_gate.socketInvalid -= 1;
			}
		}
	}
}
