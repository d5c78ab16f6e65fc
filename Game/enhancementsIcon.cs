/*
 * Shows its crystal only while the player has the glasses and manager_save.energyRecoveryBonus is
 * at least this icon's ID.
 */
using UnityEngine;

[System.Serializable]
public class enhancementsIcon : MonoBehaviour
{
	public GameObject crystal;
	public float ID;
	
	public virtual void  Update (){
		if (manager_save.energyRecoveryBonus >= ID && manager_save.gotGlasses == 1) {
			crystal.SetActive(true);
		} else {
			crystal.SetActive(false);
		}
	}
}
