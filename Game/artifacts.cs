/*
 * Opens the temple gate once all four artifacts have a positive saved location: it plays the gate
 * animation and sound, sets openTempleEntranceOpen and sets the checkpoint to 6, storing both in
 * PlayerPrefs.
 */
using UnityEngine;

[System.Serializable]
public class artifacts : MonoBehaviour
{
	[System.NonSerialized]
	public static int lastArtifactTaken;
	
	public GameObject gate;
	
	public virtual void  Start (){
		// On load, a gate saved as open replays its animation and sound.
		if (PlayerPrefs.GetInt("openTempleEntranceOpen") == 1) {
			gate.GetComponent<Animation>().Play();
			gate.GetComponent<AudioSource>().Play();
		}
	}
	
	public virtual void  Update (){
		if (manager_save.artifact1Location > 0 && manager_save.artifact2Location > 0 && manager_save.artifact3Location > 0 && manager_save.artifact4Location > 0 && manager_save.openTempleEntranceOpen == 0) {
			manager_save.openTempleEntranceOpen = 1;
			
			PlayerPrefs.SetInt("openTempleEntranceOpen", 1);
			
			gate.GetComponent<Animation>().Play();
			gate.GetComponent<AudioSource>().Play();
			
			manager_save.checkpoint = 6;
			PlayerPrefs.SetInt("checkpoint",6);
		}
	}
}
