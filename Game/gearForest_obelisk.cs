/*
 * Runs a rotating obelisk. While something stays in the trigger and gearForestGateOpen is 0, the
 * layout's prompt shows unless a turn is locked. Pressing Interact adds 90 degrees to the target
 * obeliskRotation and flags both this script and the gearForest manager as animating for two
 * seconds. Update eases the shown yRotation toward the target at rotationSpeed degrees per second
 * and applies it as a local yaw.
 */
using UnityEngine;
using System.Collections;

public class gearForest_obelisk : MonoBehaviour {
	public GameObject[] ui_button;
	public bool canInteract, playingAnimation;
	public GameObject obelisk;
	public float obeliskRotation;
	public float yRotation;
	public float rotationSpeed = 25;
	public GameObject puzzleManager;
	
	// Use this for initialization
	void Start () {
		ui_button[0].GetComponent<Renderer>().enabled = false;
		ui_button[1].GetComponent<Renderer>().enabled = false;
		ui_button[2].GetComponent<Renderer>().enabled = false;
	}
	
	// Update is called once per frame
	void Update () {
		if (canInteract == true && Input.GetButtonDown("Interact"))
		{
		StartCoroutine(Rotate());
		}
		
		// Once yRotation has caught up and the target has reached 360 or more, both wrap back by
		// 360. For example, a target of 360 becomes 0 and the angle is snapped to 0, which keeps
		// the values small.
		if (yRotation < obeliskRotation)
		yRotation += rotationSpeed * Time.deltaTime;
		else if (obeliskRotation >= 360)
		{
		obeliskRotation -= 360;
		yRotation = obeliskRotation;
		}
		
		obelisk.transform.localRotation = Quaternion.Euler(0, yRotation, 0);

	}
	
	void OnTriggerStay(Collider other)
	{
	// At the default 25 degrees per second a 90 degree turn takes 3.6 seconds, longer than the
	// two-second lock, so a press after the lock simply raises the target further.
	if (manager_state.gameState < 3 && !playingAnimation && manager_save.gearForestGateOpen == 0)
	{
	ui_button[manager_save.layout].GetComponent<Renderer>().enabled = true;
	canInteract = true;
	}
	else
	{
	// All three prompts are hidden rather than only the layout's one, so no slot stays visible.
	ui_button[0].GetComponent<Renderer>().enabled = false;
	ui_button[1].GetComponent<Renderer>().enabled = false;
	ui_button[2].GetComponent<Renderer>().enabled = false;
	canInteract = false;
	}
	}
	
	void OnTriggerExit(Collider other)
	{
	ui_button[0].GetComponent<Renderer>().enabled = false;
	ui_button[1].GetComponent<Renderer>().enabled = false;
	ui_button[2].GetComponent<Renderer>().enabled = false;
	canInteract = false;
	}
	
	IEnumerator Rotate()
	{
	playingAnimation = true;
	puzzleManager.GetComponent<gearForest>().playingAnimation = true;
	obeliskRotation += 90;
	obelisk.GetComponent<AudioSource>().Play();
	yield return new WaitForSeconds(2);
	playingAnimation = false;
	puzzleManager.GetComponent<gearForest>().playingAnimation = false;
	}
}
