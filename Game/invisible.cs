/*
 * Every frame, switches a group on or off from the game state. With invert off the group is active
 * only in state 2; with invert on it is active in every other state.
 */
using UnityEngine;

public class invisible : MonoBehaviour {

	public GameObject glassesGroup;

	public bool invert = false;

	//------------------
	
	// Update is called once per frame
	void Update()	{
	
		if (invert == false) {

			if (manager_state.gameState == 2) {
				
				glassesGroup.SetActive (true);

			} else {

				glassesGroup.SetActive (false);
			}
		}

		if (invert == true) {

			if (manager_state.gameState == 2) {

				glassesGroup.SetActive (false);

			} else {

				glassesGroup.SetActive (true);
			}
		}
	}

	//------------------
}
