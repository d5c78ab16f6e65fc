/*
 * While gameState is 6 and manager_save.windmillFire is 0, hovering hides the plain windmill
 * stone's renderer and shows this object's renderer in its place. A click or Interact then starts
 * the windmill_fire coroutine Stone1, Stone2 or Stone3, chosen by stoneID. Every frame this object
 * copies the stone's rotation so the two stay lined up.
 */
using UnityEngine;

[System.Serializable]
public class windmill_fire_interactable : MonoBehaviour
{
	public GameObject windmill;
	public GameObject windmillStone;
	public int stoneID = 0;



	public virtual void Update()
	{
		if (manager_state.gameState != 6)
		{
			// Outside state 6 the plain stone is forced back into view, so a swap made while
			// hovering cannot stay visible after the state changes.
			gameObject.GetComponent<Renderer>().enabled = false;
			windmillStone.GetComponent<Renderer>().enabled = true;
		}
		gameObject.transform.rotation = windmillStone.transform.rotation;
	}
	public virtual void OnMouseOver()
	{
		if (manager_state.gameState == 6 && manager_save.windmillFire == 0)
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
		if (manager_state.gameState == 6 && manager_save.windmillFire == 0)
		{
			// A stoneID outside 1 to 3 starts nothing.
			if (stoneID == 1) StartCoroutine(windmill.GetComponent<windmill_fire>().Stone1());
			if (stoneID == 2) StartCoroutine(windmill.GetComponent<windmill_fire>().Stone2());
			if (stoneID == 3) StartCoroutine(windmill.GetComponent<windmill_fire>().Stone3());
		}
	}
}
