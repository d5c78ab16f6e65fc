/*
 * Runs a lever for the gear temple puzzle. While something stays in the trigger and gameState is
 * below 3, the prompt shows unless the lever is still animating. Pressing Interact tells the
 * gearTemple manager to turn the inner circle, the outer circle or both, depending on the flags.
 * It then plays the lever animation and sound and locks the lever for six seconds.
 */
using UnityEngine;
using System.Collections;

public class gearTemple_lever : MonoBehaviour {
	public GameObject[] ui_button;
	public bool canInteract, playingAnimation, innerCircle, outerCircle;
	public GameObject lever; 
	public GameObject puzzleManager;

	// Use this for initialization
	void Start () {
		ui_button[0].GetComponent<Renderer>().enabled = false;
		ui_button[1].GetComponent<Renderer>().enabled = false;
		ui_button[2].GetComponent<Renderer>().enabled = false;
	}
	
	// Update is called once per frame
	void Update () {
		if (canInteract == true && Input.GetButtonDown("Interact"))
		{
		// The two flags are checked separately, so a lever with both set turns both circles with
		// one press.
		if (innerCircle == true)
		puzzleManager.GetComponent<gearTemple>().ActivateInnerCircle();
		if (outerCircle == true)
		puzzleManager.GetComponent<gearTemple>().ActivateOuterCircle();
		
		// Until Activate clears playingAnimation, OnTriggerStay hides the prompts and clears
		// canInteract, which blocks repeat presses.
		StartCoroutine(Activate());
		}

	}
	
	void OnTriggerStay(Collider other)
	{
	
	if (manager_state.gameState < 3 && !playingAnimation)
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
	
	void OnTriggerExit(Collider other)
	{
	ui_button[0].GetComponent<Renderer>().enabled = false;
	ui_button[1].GetComponent<Renderer>().enabled = false;
	ui_button[2].GetComponent<Renderer>().enabled = false;
	canInteract = false;
	}
	
	IEnumerator Activate()
	{
	playingAnimation = true;
	gameObject.GetComponent<Animation>().Play();
	lever.GetComponent<AudioSource>().Play();
	yield return new WaitForSeconds(6);
	playingAnimation = false;
	}
}
