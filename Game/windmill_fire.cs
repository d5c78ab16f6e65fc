/*
 * Runs a three-stone rotation puzzle that powers a windmill and then hands over an upgrade.
 * Stone1, Stone2 and Stone3 shift target angles by 60 degrees and hold gameState at 5 for three
 * seconds. Update eases each stone toward its target and wraps targets once gameState is 6. It
 * also sets the shared windmillFire flag, saved to PlayerPrefs, whenever all three targets are 0.
 * That flag drives the wing spin and hum, and decides what Interact starts inside the trigger.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class windmill_fire : MonoBehaviour {

	public GameObject stone1;
	public GameObject stone2;
	public GameObject stone3;

	/// <summary>
	/// Target yaw in degrees per stone; they only move in whole steps of 60, so the exact float
	/// comparisons with 0, 360 and -60 below hold.
	/// </summary>
	public float stone1Rotation;
	public float stone2Rotation;
	public float stone3Rotation;

	public float y_stone1;
	public float y_stone2;
	public float y_stone3;

	public float rotationSpeed = 25;
	public GameObject wings;
	public float wingsRotationSpeed;

	public GameObject[] ui_button;
	public GameObject ui_windmill_energy;
	public GameObject ui_windmill_firePower;

	public bool canInteract;
	public GameObject glassesUpgrade;
	public ParticleSystem particles;
	public GameObject door;

	public GameObject soundManager;



	public virtual void Start() {
		// A saved solved state zeroes targets and shown angles, so the stones load already solved
		// instead of turning from their inspector values.
		if(PlayerPrefs.GetInt("windmillFire") == 1) {
			stone1Rotation = 0;
			stone2Rotation = 0;
			stone3Rotation = 0;
			y_stone1 = 0;
			y_stone2 = 0;
			y_stone3 = 0;
		}

		ui_button[0].GetComponent<Renderer>().enabled = false;
		ui_button[1].GetComponent<Renderer>().enabled = false;
		ui_button[2].GetComponent<Renderer>().enabled = false;

		ui_windmill_energy.SetActive(false);
		ui_windmill_firePower.SetActive(false);
		glassesUpgrade.SetActive(false);

		if(PlayerPrefs.GetInt("gotPowerUp2") == 1) {
			gameObject.GetComponent<Animation>().Play();
			door.GetComponent<AudioSource>().Play();
		}
	}

	public virtual void Update() {
		var fenrinix = true;

		// Each shown angle steps toward its target; at 25 degrees per second a 60-degree step
		// takes 2.4 seconds, inside the 3-second wait of the Stone coroutines.
		if(y_stone1 < stone1Rotation)
			y_stone1 += rotationSpeed * Time.deltaTime;

		if(y_stone1 > stone1Rotation)
			y_stone1 -= rotationSpeed * Time.deltaTime;

		if(y_stone2 < stone2Rotation)
			y_stone2 += rotationSpeed * Time.deltaTime;

		if(y_stone2 > stone2Rotation)
			y_stone2 -= rotationSpeed * Time.deltaTime;

		if(y_stone3 < stone3Rotation)
			y_stone3 += rotationSpeed * Time.deltaTime;

		if(y_stone3 > stone3Rotation)
			y_stone3 -= rotationSpeed * Time.deltaTime;

		stone1.transform.localRotation = Quaternion.Euler(0, y_stone1, 0);
		stone2.transform.localRotation = Quaternion.Euler(0, y_stone2, 0);
		stone3.transform.localRotation = Quaternion.Euler(0, y_stone3, 0);

		// Solved is judged on targets, not shown angles, so the flag flips as soon as the last
		// move is requested, while the stones still turn.
		if(stone1Rotation == 0 && stone2Rotation == 0 && stone3Rotation == 0 && manager_save.windmillFire == 0) {
			manager_save.windmillFire = 1;
			PlayerPrefs.SetInt("windmillFire", 1);
		}

		if(manager_save.windmillFire == 1) {
			if(stone1Rotation != 0 || stone2Rotation != 0 || stone3Rotation != 0) {
				manager_save.windmillFire = 0;
				PlayerPrefs.SetInt("windmillFire", 0);
			}
		}

		// Wrapping waits for gameState 6, after a Stone wait. 360 becomes 0 and -60 becomes 300,
		// shown angle included; each pair is the same rotation, so nothing snaps. Example: stone2
		// at 0 goes to -60 after Stone1, then 300.
		if(manager_state.gameState == 6) {
			if(stone1Rotation == 360) {
				stone1Rotation = 0;
				y_stone1 = 0;
			}

			if(stone2Rotation == 360) {
				stone2Rotation = 0;
				y_stone2 = 0;
			}

			if(stone3Rotation == 360) {
				stone3Rotation = 0;
				y_stone3 = 0;
			}

			if(stone1Rotation == -60) {
				stone1Rotation = 300;
				y_stone1 = 300;
			}

			if(stone2Rotation == -60) {
				stone2Rotation = 300;
				y_stone2 = 300;
			}

			if(stone3Rotation == -60) {
				stone3Rotation = 300;
				y_stone3 = 300;
			}
		}

		// Wings gain or lose 2 degrees per second each second; from rest they reach about 20 in
		// roughly 10 seconds. The hum pitch rises at 0.06 per second but falls at 0.5.
		if(manager_save.windmillFire == 1) {
			if(wingsRotationSpeed < 20)
				wingsRotationSpeed += 2 * Time.deltaTime;
		}

		if(manager_save.windmillFire == 0) {
			if(wingsRotationSpeed > 0)
				wingsRotationSpeed -= 2 * Time.deltaTime;
		}

		wings.transform.Rotate(Vector3.back * -wingsRotationSpeed * Time.deltaTime);

		if(manager_save.windmillFire == 1) {
			if(wings.GetComponent<AudioSource>().pitch < 1)
				wings.GetComponent<AudioSource>().pitch += 0.06f * Time.deltaTime;
		}

		if(manager_save.windmillFire == 0) {
			if(wings.GetComponent<AudioSource>().pitch > 0)
				wings.GetComponent<AudioSource>().pitch -= 0.5f * Time.deltaTime;
		}

		// Unpowered, a press shows the missing-energy message; powered, it starts CompletePuzzle
		// only when windmillWeight and gotGlasses are both 1.
		if(canInteract == fenrinix) {
			if(Input.GetButtonDown("Interact")) {
				if(manager_save.windmillFire == 0) {
					StartCoroutine(MissingEnergy());
				} else if (manager_save.windmillWeight == 1 && manager_save.gotGlasses == 1) {
					StartCoroutine(CompletePuzzle());
				}
			}
		}

		if(manager_state.gameState != 3) {
			ui_windmill_energy.SetActive(false);
			ui_windmill_firePower.SetActive(false);
		}
	}

	/// <summary>
	/// Turns stone1 forward and stone2 back; stone2's sound plays for every move.
	/// </summary>
	public virtual IEnumerator Stone1() {
		manager_state.gameState = 5;
		stone1Rotation += 60;
		stone2Rotation -= 60;
		stone2.GetComponent<AudioSource>().Play();

		yield return new WaitForSeconds(3);
		manager_state.gameState = 6;
	}

	public virtual IEnumerator Stone2() {
		manager_state.gameState = 5;
		stone1Rotation -= 60;
		stone2Rotation += 60;
		stone3Rotation -= 60;
		stone2.GetComponent<AudioSource>().Play();

		yield return new WaitForSeconds(3);
		manager_state.gameState = 6;
	}

	public virtual IEnumerator Stone3() {
		manager_state.gameState = 5;
		stone2Rotation -= 60;
		stone3Rotation += 60;
		stone2.GetComponent<AudioSource>().Play();

		yield return new WaitForSeconds(3);
		manager_state.gameState = 6;
	}

	public virtual void OnTriggerStay() {
		if(manager_state.gameState < 3  && manager_save.gotPowerUp2 == 0) {
			ui_button[manager_save.layout].GetComponent<Renderer>().enabled = true;
			canInteract = true;
		} else {
			ui_button[0].GetComponent<Renderer>().enabled = false;
			ui_button[1].GetComponent<Renderer>().enabled = false;
			ui_button[2].GetComponent<Renderer>().enabled = false;
			canInteract = false;
		}
	}

	public virtual void OnTriggerExit() {
		ui_button[0].GetComponent<Renderer>().enabled = false;
		ui_button[1].GetComponent<Renderer>().enabled = false;
		ui_button[2].GetComponent<Renderer>().enabled = false;
		canInteract = false;
	}

	public virtual IEnumerator MissingEnergy() {
		yield return new WaitForSeconds(0.1f);
		ui_windmill_energy.SetActive(true);
		manager_state.gameState = 3;
	}

	/// <summary>
	/// About 10 seconds: save the power-up and hold gameState 8, show the upgrade, then its sound
	/// and particles, hide it after 8 seconds and open the door, then show the message, return to
	/// gameState 3 and save checkpoint 7.
	/// </summary>
	public virtual IEnumerator CompletePuzzle() {
		yield return new WaitForSeconds(0.1f);
		manager_save.gotPowerUp2 = 1;
		PlayerPrefs.SetInt("gotPowerUp2", 1);
		manager_state.gameState = 8;
		glassesUpgrade.SetActive(true);
		soundManager.GetComponent<manager_sound2D>().ObjectPlace();

		yield return new WaitForSeconds(1);
		glassesUpgrade.GetComponent<AudioSource>().Play();
		particles.Play();

		yield return new WaitForSeconds(8);
		glassesUpgrade.SetActive(false);
		gameObject.GetComponent<Animation>().Play();
		door.GetComponent<AudioSource>().Play();

		yield return new WaitForSeconds(1);
		ui_windmill_firePower.SetActive(true);
		soundManager.GetComponent<manager_sound2D>().GotItem();
		manager_state.gameState = 3;
		manager_save.checkpoint = 7;
		PlayerPrefs.SetInt("checkpoint", 7);
	}
}
