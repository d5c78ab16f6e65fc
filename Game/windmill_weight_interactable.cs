/*
 * While gameState is 6 and manager_save.windmillWeight is 0, hovering hides the plain windmill
 * stone's renderer and shows this object's renderer instead. A click or Interact then starts the
 * windmill_weight coroutine Stone1, Stone2 or Stone3, chosen by stoneID. Update restores the plain
 * stone outside state 6 and copies its rotation every frame.
 */
using UnityEngine;

[System.Serializable]
public class windmill_weight_interactable : MonoBehaviour
{
	public GameObject windmill;
	public GameObject windmillStone;
	public int stoneID = 0;

	public virtual void Update()
	{
		if (manager_state.gameState != 6)
		{
			// This resets the renderers even without mouse events, so leaving state 6 while
			// hovering does not leave the swap on screen.
			gameObject.GetComponent<Renderer>().enabled = false;
			windmillStone.GetComponent<Renderer>().enabled = true;
		}
		// The copied rotation keeps this overlay aligned with the stone as the windmill turns it.
		gameObject.transform.rotation = windmillStone.transform.rotation;
	}
	public virtual void OnMouseOver()
	{
		if (manager_state.gameState == 6 && manager_save.windmillWeight == 0)
		{
			gameObject.GetComponent<Renderer>().enabled = true;
			windmillStone.GetComponent<Renderer>().enabled = false;

			if (Input.GetButtonDown("Interact")) OnMouseDown();
		}

		else
		{
			gameObject.GetComponent<Renderer>().enabled = false;
			windmillStone.GetComponent<Renderer>().enabled = true;
		}
	}
	public virtual void OnMouseExit()
	{
		gameObject.GetComponent<Renderer>().enabled = false;
		windmillStone.GetComponent<Renderer>().enabled = true;
	}
	public virtual void OnMouseDown()
	{
		if (manager_state.gameState == 6 && manager_save.windmillWeight == 0)
		{
			// Only stoneID 1, 2 or 3 starts a coroutine; any other value does nothing.
			if (stoneID == 1) StartCoroutine(windmill.GetComponent<windmill_weight>().Stone1());
			if (stoneID == 2) StartCoroutine(windmill.GetComponent<windmill_weight>().Stone2());
			if (stoneID == 3) StartCoroutine(windmill.GetComponent<windmill_weight>().Stone3());
		}
	}
}
