/*
 * A floor step that switches between unlit and lit each time something enters its trigger. Each
 * switch changes the trial component's stepsActivated by one and plays the matching sound.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System;
 
[Serializable]
public class trial_step : MonoBehaviour
{
	public GameObject puzzleManager;
	public GameObject stepUnlit;
	public GameObject stepLit;
	public int state;
	public GameObject soundManager;
	
	public void Start ()
	{
		stepUnlit.SetActive(true);
		stepLit.SetActive(false);
	}
	
	public void OnTriggerEnter ()
	{
		// Once the trial's complete flag is set, entries no longer change the count or the
		// visuals.
		if(puzzleManager.GetComponent<trial>().complete == false)
		{
			if(state == 0)
			{
				state = 1;
				// Two entries bring state and the count back to where they were, so with steps
				// starting at 0 the count equals the lit steps.
				puzzleManager.GetComponent<trial>().stepsActivated = puzzleManager.GetComponent<trial>().stepsActivated + 1;
				stepUnlit.SetActive(false);
				stepLit.SetActive(true);
				soundManager.GetComponent<manager_sound2D>().StepEnable();
			}
		
			else
			{
				state = 0;
				puzzleManager.GetComponent<trial>().stepsActivated = puzzleManager.GetComponent<trial>().stepsActivated - 1;
				stepUnlit.SetActive(true);
				stepLit.SetActive(false);
				soundManager.GetComponent<manager_sound2D>().StepDisable();
			}
		}
	}
}
