/*
 * Marks a trial as finished by setting the PlayerPrefs flag named after its number to 1.
 */
using UnityEngine;
using System;
 
[Serializable]
public class trial_chest : MonoBehaviour
{
	public int trialID;
	
	public void CompleteTrial()
	{
	// Only IDs 1 to 10 write a flag. For example, 3 sets Trial3, while any other trialID writes
	// nothing.
	if(trialID == 1)
	PlayerPrefs.SetInt("Trial1", 1);
	if(trialID == 2)
	PlayerPrefs.SetInt("Trial2", 1);
	if(trialID == 3)
	PlayerPrefs.SetInt("Trial3", 1);
	if(trialID == 4)
	PlayerPrefs.SetInt("Trial4", 1);
	if(trialID == 5)
	PlayerPrefs.SetInt("Trial5", 1);
	if(trialID == 6)
	PlayerPrefs.SetInt("Trial6", 1);
	if(trialID == 7)
	PlayerPrefs.SetInt("Trial7", 1);
	if(trialID == 8)
	PlayerPrefs.SetInt("Trial8", 1);
	if(trialID == 9)
	PlayerPrefs.SetInt("Trial9", 1);
	if(trialID == 10)
	PlayerPrefs.SetInt("Trial10", 1);
	}
}
