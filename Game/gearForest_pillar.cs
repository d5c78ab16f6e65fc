/*
 * Runs a floor pillar that toggles each time any collider enters it, but only while
 * gearForestGateOpen is 0. Update swaps between this renderer and activatedPillar to match
 * isActivated. Each toggle plays an enable or disable step sound. It adds or subtracts 1 on the
 * gearForest static counter for every group flag set here, using the True counter if isTrue is set
 * and the Fake counter if not.
 */
using UnityEngine;

public class gearForest_pillar : MonoBehaviour {
	public bool isJournal, isWall1, isWall2, isWall3, isStep, isTrue;
	public bool isActivated;
	public GameObject activatedPillar;
	public GameObject soundManager;
	
	// Update is called once per frame
	void Update () {
	// These two checks re-apply visibility every frame, so isActivated alone decides which mesh
	// shows.
	if (isActivated == false)
	{
	gameObject.GetComponent<Renderer>().enabled = true;
	activatedPillar.GetComponent<Renderer>().enabled = false;
	}
	
	
	if (isActivated == true)
	{
	gameObject.GetComponent<Renderer>().enabled = false;
	activatedPillar.GetComponent<Renderer>().enabled = true;
	}
	}
	
	void OnTriggerEnter(Collider other)
	{
	
	if (manager_save.gearForestGateOpen == 0)
	{
	// Toggling and then adjusting by the new state pairs every increment with a later decrement.
	// Each counter therefore rises and falls with the number of active pillars of its kind.
	isActivated = !isActivated;
	
	if (isActivated == true)
	{
	soundManager.GetComponent<manager_sound2D>().StepEnable();
	
		// For example, an isTrue pillar with isWall2 set adds 1 to wall2True when it turns on and
		// removes it when it turns off. Several group flags on one pillar each count.
		if (isTrue == true)
		{
		if (isJournal == true)
		gearForest.journalTrue += 1;
		if (isWall1 == true)
		gearForest.wall1True += 1;
		if (isWall2 == true)
		gearForest.wall2True += 1;
		if (isWall3 == true)
		gearForest.wall3True += 1;
		if (isStep == true)
		gearForest.stepTrue += 1;
		}
		
		if (!isTrue)
		{
		if (isJournal == true)
		gearForest.journalFake += 1;
		if (isWall1 == true)
		gearForest.wall1Fake += 1;
		if (isWall2 == true)
		gearForest.wall2Fake += 1;
		if (isWall3 == true)
		gearForest.wall3Fake += 1;
		if (isStep == true)
		gearForest.stepFake += 1;
		}
	}
	
	if (isActivated == false)
	{
	soundManager.GetComponent<manager_sound2D>().StepDisable();
	
		if (isTrue == true)
		{
		if (isJournal == true)
		gearForest.journalTrue -= 1;
		if (isWall1 == true)
		gearForest.wall1True -= 1;
		if (isWall2 == true)
		gearForest.wall2True -= 1;
		if (isWall3 == true)
		gearForest.wall3True -= 1;
		if (isStep == true)
		gearForest.stepTrue -= 1;
		}
		
		if (!isTrue)
		{
		if (isJournal == true)
		gearForest.journalFake -= 1;
		if (isWall1 == true)
		gearForest.wall1Fake -= 1;
		if (isWall2 == true)
		gearForest.wall2Fake -= 1;
		if (isWall3 == true)
		gearForest.wall3Fake -= 1;
		if (isStep == true)
		gearForest.stepFake -= 1;
		}
	}
	}
	}
}
