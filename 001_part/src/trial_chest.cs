using UnityEngine;
using System;
 
[Serializable]
public class trial_chest : MonoBehaviour
{
	public int trialID;
	
	public void CompleteTrial()
	{
	if(trialID == 1)
	PlayerPrefs.SetInt("trial1", 1);
	if(trialID == 2)
	PlayerPrefs.SetInt("trial2", 1);
	if(trialID == 3)
	PlayerPrefs.SetInt("trial3", 1);
	if(trialID == 4)
	PlayerPrefs.SetInt("trial4", 1);
	if(trialID == 5)
	PlayerPrefs.SetInt("trial5", 1);
	if(trialID == 6)
	PlayerPrefs.SetInt("trial6", 1);
	if(trialID == 7)
	PlayerPrefs.SetInt("trial7", 1);
	if(trialID == 8)
	PlayerPrefs.SetInt("trial8", 1);
	if(trialID == 9)
	PlayerPrefs.SetInt("trial9", 1);
	if(trialID == 10)
	PlayerPrefs.SetInt("trial10", 1);
	}
}
