/*
 * Shows an interact prompt while something stays in its trigger and, on Interact, fades out and
 * loads the World1 scene. The trigger callbacks set canInteract, Update reads it for input, and
 * OpenDoor runs the timed fade, sound and scene change. The prompt is whichever of three renderers
 * manager_save.layout selects.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System;
using System.Collections;
 
[Serializable]
public class trial_door : MonoBehaviour
{
	public GameObject[] ui_button;
	public bool canInteract;
	public bool activated;
	public GameObject fade;
	public GameObject soundAmbience;
	
	public void Start ()
	{
		// All three prompts start hidden. Later only the one for the current layout is shown.
		ui_button[0].GetComponent<Renderer>().enabled = false;
		ui_button[1].GetComponent<Renderer>().enabled = false;
		ui_button[2].GetComponent<Renderer>().enabled = false;
	}
	
	public void Update ()
	{
		if(canInteract)
		{	
			if(Input.GetButtonDown("Interact"))
			{
				// Once activated is set, the next OnTriggerStay clears canInteract and hides the
				// prompt, so later presses do not start OpenDoor again.
				activated = true;
				StartCoroutine(OpenDoor());
			}
		}
		
		if(manager_state.gameState > 2)
		{
			ui_button[0].GetComponent<Renderer>().enabled = false;
			ui_button[1].GetComponent<Renderer>().enabled = false;
			ui_button[2].GetComponent<Renderer>().enabled = false;
		}
	}

    public void OnTriggerStay (Collider other)
    {
    	// The prompt appears only while gameState is below 3 and the door is unused.
    	if (manager_state.gameState < 3 && activated == false)
		{
			ui_button[manager_save.layout].GetComponent<Renderer>().enabled = true;
			canInteract = true;
		}
 
		else
		{
			canInteract = false;
			ui_button[0].GetComponent<Renderer>().enabled = false;
			ui_button[1].GetComponent<Renderer>().enabled = false;
			ui_button[2].GetComponent<Renderer>().enabled = false;
		}
	} 
	
	public void OnTriggerExit (Collider other) 
	{
		ui_button[manager_save.layout].GetComponent<Renderer>().enabled = false;
		canInteract = false;
	}
	
	public IEnumerator OpenDoor ()
	{
		fade.GetComponent<fade>().FadeIn();
		yield return new WaitForSeconds(1);
		gameObject.GetComponent<AudioSource>().Play();
		soundAmbience.GetComponent<manager_soundAmbience>().FadeIn();
		yield return new WaitForSeconds(1.5f);
		// The scene loads 2.5 seconds after the press.
		SceneManager.LoadScene("World1");
	}
}
