/*
 * Shows this object's renderer only in game state 2. Because only the renderer is toggled, the
 * object stays active and Update keeps running.
 */
using UnityEngine;

public class invisible_simple : MonoBehaviour {

	//------------------

	void Update()	{
		
		if (manager_state.gameState == 2) {

			this.gameObject.GetComponent<Renderer> ().enabled = true;

		}else {

			this.gameObject.GetComponent<Renderer> ().enabled = false;
		}
	}

	//------------------
}
