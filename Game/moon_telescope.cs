/*
 * Each frame, slides the telescope toward the interactable chosen by
 * manager_save.telescopePosition, and in the puzzle view lets Back or right click play the
 * camera's End animation, returning control after one second.
 */
using System.Collections;
using UnityEngine;

public class moon_telescope : MonoBehaviour {
	
	public GameObject puzzleCamera;
	public GameObject controller;
	public Transform telescope;
	public Transform[] interactable;
	public GameObject fade;
	public GameObject soundManager;
	
	public void Update () {
		
		// MoveTowards caps each step and stops exactly on the target; at 60 fps a frame moves at
		// most about 0.033 units.
		telescope.transform.position = Vector3.MoveTowards(telescope.transform.position, interactable[manager_save.telescopePosition].position, 2 * Time.deltaTime);
		
	    if (manager_state.gameState == 6) {
		    if (Input.GetButtonDown ("Back") || Input.GetMouseButtonDown(1)) {
		        StartCoroutine(EndPuzzle());
		    }
	    }
	}

	public IEnumerator EndPuzzle() {

		puzzleCamera.GetComponent<Animation>().Play("End");
	    manager_state.gameState = 5;

		soundManager.GetComponent<manager_sound2D>().PuzzleCamera();
		yield return new WaitForSeconds(1);

	    puzzleCamera.SetActive(false);
	    manager_state.gameState = 0;
	    controller.SetActive(true);
		this.fade.GetComponent<fade>().FadeOut();
	}
}
