/*
 * Lets the player leave the pillar puzzle view with Back or right click, which plays the camera's
 * End animation and hands control back after one second.
 */
using System.Collections;
using UnityEngine;

public class mistGarden_pillars : MonoBehaviour {
    
    public GameObject controller;
    public GameObject fade;
    public GameObject puzzleCamera;
    public GameObject soundManager;
    
    
    public void Update () {
        if (manager_state.gameState == 6) {
            if (Input.GetButtonDown ("Back") || Input.GetMouseButtonDown(1)) {
                StartCoroutine(EndPuzzle());
            }
        }
    }
    
    
	public IEnumerator EndPuzzle() {
		soundManager.GetComponent<manager_sound2D>().PuzzleCamera();
		
		puzzleCamera.GetComponent<Animation>().Play("End");
		// Moving to state 5 at once makes Update ignore further Back presses during the one-second
		// wait.
		manager_state.gameState = 5;
		
		yield return new WaitForSeconds(1);
		
	    puzzleCamera.SetActive(false);
	    manager_state.gameState = 0;
		controller.SetActive(true);
		this.fade.GetComponent<fade>().FadeOut();
	}
}
