/*
 * Opens a gate into the scene named by trialToLoad when Interact is pressed inside its trigger:
 * the gate animates, the screen and ambience fade, then that scene loads. Start reads the same
 * name as a PlayerPrefs key, and a stored 1 marks the entrance as used and enables block. The
 * prompt follows the stay and exit trigger calls, showing the renderer chosen by
 * manager_save.layout.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System;
using System.Collections;
 
[Serializable]
public class trial_entrance : MonoBehaviour
{
	public GameObject[] ui_button;
	public bool canInteract;
	public bool activated;
	public String trialToLoad;
	public int trialID;
	public GameObject gate;
	public GameObject block;
	public GameObject fade;
	public GameObject soundManager_ambience;
	
	public void Start ()
	{
		ui_button[0].GetComponent<Renderer>().enabled = false;
		ui_button[1].GetComponent<Renderer>().enabled = false;
		ui_button[2].GetComponent<Renderer>().enabled = false;
		
		// GetInt returns 0 for a missing key, so a trial with no saved value starts unactivated
		// with block hidden.
		if(PlayerPrefs.GetInt(trialToLoad) == 1)
		{
			activated = true;
        	block.SetActive(true);
    	}
	
        else
		{
			activated = false;
			block.SetActive(false);
		}
	}
	
	public void Update ()
	{
		if(canInteract)
		{	
			if(Input.GetButtonDown("Interact"))
			{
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
    	// The prompt shows only when gameState is exactly 2 and this entrance is unused.
    	if (manager_state.gameState == 2 && activated == false)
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
		gate.GetComponent<Animation>().Play();
		gate.GetComponent<AudioSource>().Play();
		yield return new WaitForSeconds(2);
		fade.GetComponent<fade>().FadeIn();
		soundManager_ambience.GetComponent<manager_soundAmbience>().FadeIn();
		yield return new WaitForSeconds(2.5f);
		// This trialID is saved under lastTrial just before the scene change, 4.5 seconds after
		// the press.
		PlayerPrefs.SetInt("lastTrial", trialID);
		SceneManager.LoadScene(trialToLoad);
	}
}
