/*
 * Shows this object only in game state 2 and within 25 units of the main camera, and turns it
 * every frame to face away from the assigned camera.
 */
using UnityEngine;

public class interactable : MonoBehaviour {

	private float distance;

	public Transform mainCamera;

	//------------------

	void Update () {

		distance = Vector3.Distance(Camera.main.transform.position, transform.position);

		if (manager_state.gameState == 2 && distance < 25) {

			transform.GetComponent<Renderer> ().enabled = true;
			// Looking at this position mirrored through the camera makes the forward axis point
			// directly away from it.
			transform.LookAt(2 * transform.position - mainCamera.transform.position);
		
		}else {

			transform.GetComponent<Renderer> ().enabled = false;
		}
	}

	//------------------
}
