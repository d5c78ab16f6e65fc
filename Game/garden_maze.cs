/*
 * While gameState is 6, Back or the right mouse button leaves the puzzle view. EndPuzzle sets
 * gameState to 5 so the exit input is ignored, waits one second for the camera's End animation,
 * then hides the puzzle camera, sets gameState to 0, re-enables the controller and fades out.
 */
using System;
using UnityEngine;
using System.Collections;

[Serializable]
public class garden_maze : MonoBehaviour {
	public GameObject door;
	public GameObject controller;
	public GameObject fade;
	public GameObject puzzleCamera;
	public GameObject soundManager;

	public virtual void Update () {
		if(manager_state.gameState == 6)
        {
			if(Input.GetButtonDown("Back") || Input.GetMouseButtonDown(1))
				StartCoroutine(EndPuzzle());
		}
	}
	public virtual IEnumerator EndPuzzle() {
		puzzleCamera.GetComponent<Animation>().Play("End");
		soundManager.GetComponent<manager_sound2D>().PuzzleCamera();
		manager_state.gameState = 5;
		yield return new WaitForSeconds(1);
		puzzleCamera.SetActive(false);
        manager_state.gameState = 0;
		controller.SetActive(true);
        this.fade.GetComponent<fade>().FadeOut();
	}
}
