/*
 * Five static pillar states, each 0 or 1, form a toggle puzzle. Each PillarN method flips its own
 * pillar and two neighbours in a ring: 1 flips 5 and 2, 2 flips 1 and 3, 3 flips 2 and 4, 4 flips
 * 3 and 5, and 5 flips 1 and 4. Every frame, Update opens the door once all five are 1 and closes
 * it again if any returns to 0. OpenDoor and CloseDoor hold gameState at 5 for five seconds before
 * setting it to 6, so Back cannot exit the puzzle during the animation. The states are static, so
 * every instance shares them and they outlive this object.
 */
using System;
using UnityEngine;
using System.Collections;

[Serializable]
public class garden_pillars : MonoBehaviour {
	public GameObject door;

	/// <summary>
	/// 0 means closed and 1 means open or opening. It stops the open and close coroutines from
	/// being restarted on every frame.
	/// </summary>
	public int doorState;

	[NonSerialized]
	public static int pillar1_state;

	[NonSerialized]
	public static int pillar2_state;

	[NonSerialized]
	public static int pillar3_state;

	[NonSerialized]
	public static int pillar4_state;

	[NonSerialized]
	public static int pillar5_state;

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

		// This fires only on the frame when all five pillars first read 1 while the door is
		// closed.
		if (doorState == 0 && pillar1_state == 1 && pillar2_state == 1 && pillar3_state == 1 && pillar4_state == 1 && pillar5_state == 1 && doorState == 0) 
		{
			doorState = 1;
			StartCoroutine(OpenDoor());
		}

		if (doorState == 1) 
		{
			// Any pillar flipped back to 0 after opening starts the close sequence.
			if (pillar1_state == 0 || pillar2_state == 0 || pillar3_state == 0 || pillar4_state == 0 || pillar5_state == 0) 
			{
				doorState = 0;
				StartCoroutine(CloseDoor());
			}
		}

	}

	public virtual IEnumerator EndPuzzle() {
		puzzleCamera.GetComponent<Animation>().Play("End");
		// Setting 5 at once makes the gameState == 6 check fail, so repeated presses during the
		// one-second wait start no second EndPuzzle.
		manager_state.gameState = 5;
		soundManager.GetComponent<manager_sound2D>().PuzzleCamera();
		yield return new WaitForSeconds(1);
		puzzleCamera.SetActive(false);
		manager_state.gameState = 0;
		controller.SetActive(true);
		this.fade.GetComponent<fade>().FadeOut();
	}

	public virtual IEnumerator OpenDoor() {
		// The 2-second wait before the animation and the 3-second wait after it add up to five
		// seconds with gameState at 5. The value 6 at the end returns control to the puzzle view.
		manager_state.gameState = 5;
		yield return new WaitForSeconds(2);
		door.GetComponent<Animation>().Play("open");
		door.GetComponent<AudioSource>().Play();
		yield return new WaitForSeconds(3);
		manager_state.gameState = 6;
	}

	public virtual IEnumerator CloseDoor() {
		manager_state.gameState = 5;
		yield return new WaitForSeconds(2);
		door.GetComponent<Animation>().Play("close");
		door.GetComponent<AudioSource>().Play();
		yield return new WaitForSeconds(3);
		manager_state.gameState = 6;
	}



	/// <summary>
	/// Worked example from all 0: Pillar1 gives states 1,1,0,0,1 for pillars 1 to 5. A value other
	/// than 0 or 1 matches neither branch and is left as it is.
	/// </summary>
	public virtual void Pillar1 () {
		if (pillar1_state == 0) {
			pillar1_state = 1;
		} 
		else if (pillar1_state == 1) 
		{
			pillar1_state = 0;
		}
		if (pillar5_state == 0) {
			pillar5_state = 1;
		} 
		else if (pillar5_state == 1) 
		{
			pillar5_state = 0;
		}
		if (pillar2_state == 0) {
			pillar2_state = 1;
		} 
		else if (pillar2_state == 1) 
		{
			pillar2_state = 0;
		}
	}

	public virtual void Pillar2 () {
		if (pillar2_state == 0) {
			pillar2_state = 1;
		} 
		else if (pillar2_state == 1) {
			pillar2_state = 0;
		}
		if (pillar1_state == 0) {
			pillar1_state = 1;
		} 
		else if (pillar1_state == 1) {
			pillar1_state = 0;
		}
		if (pillar3_state == 0) {
			pillar3_state = 1;
		} 
		else if (pillar3_state == 1) {
			pillar3_state = 0;
		}
	}

	public virtual void Pillar3 () {
		if (pillar3_state == 0) 
		{
			pillar3_state = 1;
		} 
		else if (pillar3_state == 1) {
			pillar3_state = 0;
		}
		if (pillar2_state == 0) {
			pillar2_state = 1;
		} 
		else if (pillar2_state == 1) {
			pillar2_state = 0;
		}
		if (pillar4_state == 0) {
			pillar4_state = 1;
		} 
		else if (pillar4_state == 1) {
			pillar4_state = 0;
		}
	}

	public virtual void Pillar4 () {
		if (pillar4_state == 0) {
			pillar4_state = 1;
		} 
		else if (pillar4_state == 1) {
			pillar4_state = 0;
		}
		if (pillar3_state == 0) {
			pillar3_state = 1;
		} 
		else if (pillar3_state == 1) {
			pillar3_state = 0;
		}
		if (pillar5_state == 0) {
			pillar5_state = 1;
		} 
		else if (pillar5_state == 1) {
			pillar5_state = 0;
		}
	}

	public virtual void Pillar5 () {
		if (pillar5_state == 0) {
			pillar5_state = 1;
		} 
		else if (pillar5_state == 1) {
			pillar5_state = 0;
		}
		if (pillar1_state == 0) {
			pillar1_state = 1;
		} 
		else if (pillar1_state == 1) {
			pillar1_state = 0;
		}
		if (pillar4_state == 0) {
			pillar4_state = 1;
		} 
		else if (pillar4_state == 1) {
			pillar4_state = 0;
		}
	}
}
