/*
 * Runs the moon gate socket puzzle: holding Interact inside the trigger opens a puzzle camera,
 * Back or right click closes it, and Update mirrors the socket array onto the moonStone objects
 * every frame. Completion is read from the static socketValid and socketInvalid counters, which
 * this class only reads. Four valid and no invalid sockets start CompletePuzzle, which breaks any
 * carried stone, opens the gate and disables the puzzle. If the gate was already opened, Start
 * replays the opening straight away.
 */
using UnityEngine;
using System.Collections;

public class moon_gate : MonoBehaviour {

	public GameObject puzzleCamera;
	public GameObject puzzleCamera_stone;
	public GameObject puzzleCamera_stone_broken;
	public GameObject controller;
    public GameObject[] ui_button;
	public GameObject gate;
	public GameObject puzzleManager;
    public bool canInteract;
	public bool gateInteraction;
	
	public GameObject[] moonStone;
	/// <summary>
	/// Update reads entries 1 to 16, so socket and moonStone need at least 17 entries; 0 hides a
	/// stone, 1 shows it, and any other value leaves it as it is.
	/// </summary>
	public int[] socket;
	public static int socketValid;
	public static int socketInvalid;
	
	public GameObject fade;
	public GameObject soundManager;
	
	public void Start () {
        ui_button[0].GetComponent<Renderer>().enabled = false;
        ui_button[1].GetComponent<Renderer>().enabled = false;
        ui_button[2].GetComponent<Renderer>().enabled = false;
	    
	    puzzleCamera_stone_broken.SetActive(false);
	    
	    // Restores an opened gate by showing four fixed stones, replaying the gate animation and
	    // sound, and disabling the puzzle manager so the puzzle cannot be entered again.
	    if (manager_save.moonGateOpen == 1) {
			moonStone[4].SetActive(true);
			moonStone[6].SetActive(true);
			moonStone[9].SetActive(true);
			moonStone[15].SetActive(true);
			gate.GetComponent<Animation>().Play();
			gate.GetComponent<AudioSource>().Play();
			puzzleManager.SetActive(false);
		}
    }
    
	public void Update () {
		
		if (manager_state.gotMoonStone == 0) {
			puzzleCamera_stone.SetActive(false);
		}
		if (manager_state.gotMoonStone == 1) {
			puzzleCamera_stone.SetActive(true);
		}
		
		for (int i = 1; i < 17; i++) {
			if (socket[i] == 0) {
				moonStone[i].SetActive(false);
			}
			if (socket[i] == 1) {
				moonStone[i].SetActive(true);
			}
		}
		
		if (manager_state.gameState == 6 && gateInteraction) {
			if (Input.GetButtonDown ("Back") || Input.GetMouseButtonDown(1)) {
				StartCoroutine(EndPuzzle());
			}
		}
		
		if (manager_state.gameState > 2) {
			ui_button[0].GetComponent<Renderer>().enabled = false;
			ui_button[1].GetComponent<Renderer>().enabled = false;
			ui_button[2].GetComponent<Renderer>().enabled = false;
		}
		
		// CompletePuzzle sets moonGateOpen to 1 before its first yield, so this check fails on the
		// next frame and the coroutine starts once; the PlayerPrefs key keeps the result for later
		// loads.
		if (socketValid == 4 && socketInvalid == 0 && manager_save.moonGateOpen == 0) {
			PlayerPrefs.SetInt("moonGateOpen", 1);
			StartCoroutine(CompletePuzzle());
		}
	}
	
	public void OnTriggerStay (Collider other) {
		if (manager_state.gameState < 3) {
	        // manager_save.layout indexes ui_button, so it must be 0, 1 or 2.
	        ui_button[manager_save.layout].GetComponent<Renderer>().enabled = true;
			// GetButton fires on every frame the button is held, but StartPuzzle sets state 5
			// before yielding, so the state check above stops a second start.
			if (Input.GetButton ("Interact")) {
				StartCoroutine(StartPuzzle());
			}
		}
	}
	
	public void OnTriggerExit (Collider other) {
        ui_button[0].GetComponent<Renderer>().enabled = false;
        ui_button[1].GetComponent<Renderer>().enabled = false;
        ui_button[2].GetComponent<Renderer>().enabled = false;
	}
	
	public IEnumerator StartPuzzle() {
        
	    // Turning off the trigger collider stops these trigger callbacks while the view is open;
	    // EndPuzzle turns it back on after 0.3 seconds.
	    puzzleManager.GetComponent<Collider>().enabled = false;
	    puzzleCamera.SetActive(true);
	    
		soundManager.GetComponent<manager_sound2D>().Panel();

		manager_state.gameState = 5;
		
		yield return new WaitForSeconds(0.2f);
		
		// Back is only accepted once both this flag and state 6 are set, after the 0.2 second
		// delay.
		gateInteraction = true;
		
		manager_state.gameState = 6;
	}

	public IEnumerator EndPuzzle() {

	    puzzleCamera.SetActive(false);
		manager_state.gameState = 0;
		controller.SetActive(true);
		this.fade.GetComponent<fade>().FadeOut();
		
		yield return new WaitForSeconds(0.3f);
		
		gateInteraction = false;
	    puzzleManager.GetComponent<Collider>().enabled = true;
	}
	
	public IEnumerator CompletePuzzle() {
		
		manager_state.gameState = 5;
		
		manager_save.moonGateOpen = 1;
		
		yield return new WaitForSeconds(0.5f);
		
		// The broken-stone effect only plays when a stone is carried.
		if (manager_state.gotMoonStone == 1) {
			
			manager_state.gotMoonStone = 0;
			
			puzzleCamera_stone.SetActive(false);
			puzzleCamera_stone_broken.SetActive(true);
			puzzleCamera_stone_broken.GetComponent<explosion>().Explode();
		}
		
		gate.GetComponent<Animation>().Play();
		gate.GetComponent<AudioSource>().Play();
		
		// Seven seconds lets the gate animation play out before control returns.
		yield return new WaitForSeconds(7);
		
	    puzzleCamera.SetActive(false);
		manager_state.gameState = 0;
		
		manager_state.gotMoonStone = 0;
		
		puzzleCamera_stone_broken.SetActive(false);
		
		controller.SetActive(true);
		puzzleManager.SetActive(false);
	}
}
