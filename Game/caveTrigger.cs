/*
 * Fades the sound manager's AudioSource volume by 0.5 per second. It lowers the volume to 0.5
 * after any collider enters a trigger marked caveEnter, and raises it to 1 after any collider
 * leaves a trigger marked caveExit.
 */
using UnityEngine;

public class caveTrigger : MonoBehaviour
{
	public bool caveEnter, caveExit, fadeIn, fadeOut;
	public GameObject soundManager;
	
	void Update()
	{
	if (fadeIn == true)
	{
	if (soundManager.GetComponent<AudioSource>().volume >= 1)
	{
	fadeIn = false;
	}
	else
	{
	soundManager.GetComponent<AudioSource>().volume += 0.5f * Time.deltaTime;
	}
	}
	
	
	if (fadeOut == true)
	{
	if (soundManager.GetComponent<AudioSource>().volume <= 0.5f)
	{
	fadeOut = false;
	}
	else
	{
	soundManager.GetComponent<AudioSource>().volume -= 0.5f * Time.deltaTime;
	}
	}
	}
	
	void OnTriggerEnter(Collider other)
	{
	if (caveEnter == true)
	{
	// Clearing the opposite flag stops a half-finished ramp, so the two ramps never both run.
	fadeOut = true;
	fadeIn = false;
	}
	
	
	}
	void OnTriggerExit(Collider other)
	{
	if (caveExit == true)
	{
	fadeIn = true;
	fadeOut = false;
	}
	}
}
