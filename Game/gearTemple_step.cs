/*
 * Runs a step of the gear temple. While standing on a step, the player can move the gear block to
 * it if the artifact is held, the gate is closed and the block sits at one of the step's three
 * linked locations or on this step. When isAnimated, the step also watches its circle's static
 * rotation. It descends when that rotation equals circleRotation and rises when the rotation moves
 * away.
 */
using UnityEngine;
using System.Collections;

public class gearTemple_step : MonoBehaviour {
	public int stepID, location1, location2, location3;
	public GameObject puzzleManager;
	public bool innerCircleSymbol, outerCircleSymbol;
	public float circleRotation;
	public bool isAnimated;
	public int state;
	public bool isPlayingAnimation;
	
	// Update is called once per frame
	void Update () {
	if (isAnimated == true)
	{
	if (innerCircleSymbol == true)
	{
	// state works as a latch, so each match or mismatch starts only one coroutine. The rotation is
	// compared by exact float equality.
	if (circleRotation == gearTemple.innerCircleRotation && state == 0)
	{
	StartCoroutine(Descend());
	state = 1;
	}
	
	if (circleRotation != gearTemple.innerCircleRotation && state == 1)
	{
	StartCoroutine(Rise());
	state = 0;
	}
	}
	
	if (outerCircleSymbol == true)
	{
	if (circleRotation == gearTemple.outerCircleRotation && state == 0)
	{
	StartCoroutine(Descend());
	state = 1;
	}
	
	if (circleRotation != gearTemple.outerCircleRotation && state == 1)
	{
	StartCoroutine(Rise());
	state = 0;
	}
	}
	
	}
	
	
	}
	
	
	
	void OnTriggerStay(Collider other)
	{
	
	// canMove and locationToMove are shared statics, so the last step checked in a physics step
	// decides where the block goes.
	if (manager_state.gotGearArtifact == 1 && manager_save.gearGateOpen == 0)
	{
	if (manager_save.gearBlockPosition == location1 || manager_save.gearBlockPosition == location2 || manager_save.gearBlockPosition == location3 || manager_save.gearBlockPosition == stepID)
	{
	gearTemple.canMove = true;
	gearTemple.locationToMove = stepID;
	}
	else
	gearTemple.canMove = false;
	}
	else
	gearTemple.canMove = false;
	}
	
	void OnTriggerExit(Collider other)
	{
	gearTemple.canMove = false;
	}
	
	
	IEnumerator Descend()
	{
	// The 5.5 second wait lets the circle settle. If it has turned away meanwhile, Update has
	// reset state to 0 and the descent is skipped.
	yield return new WaitForSeconds(5.5f);
	if (state == 0)
	yield break;
	GetComponent<Animation>().Play("Descend");
	GetComponent<AudioSource>().Play();
	isPlayingAnimation = true;
	yield return new WaitForSeconds(4);
	isPlayingAnimation = false;
	}
	
	IEnumerator Rise()
	{
	// A rise waits 4 seconds while a descent animation is still playing, and 0.5 seconds
	// otherwise.
	if (isPlayingAnimation == false)
	yield return new WaitForSeconds(0.5f);
	else
	yield return new WaitForSeconds(4);
	GetComponent<Animation>().Play("Rise");
	GetComponent<AudioSource>().Play();
	}
}
