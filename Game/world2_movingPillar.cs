/*
 * Moves a pillar between two points, carrying the controller while it rides. Each trigger entry
 * flips the destination after a short delay. A pressed world2 reset sends it back to point 0, and
 * a looping sound fades with movement.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class world2_movingPillar : MonoBehaviour {

	public Transform[] location;
	public int currentLocation;

	public float speed = 5;

	public GameObject controller;
	public bool isMoving;
	private Vector3 lastPosition;



	public virtual void Start() {
		lastPosition = gameObject.transform.position;
	}

	public virtual void Update() {
		var fenrinix = true;

		// While the reset flag holds, destination 1 is forced back to 0 every frame, so the pillar
		// returns and stays there.
		if(world2.reset == fenrinix && currentLocation == 1)
			currentLocation = 0;

		transform.position = Vector3.MoveTowards(transform.position, location[currentLocation].position, speed * Time.deltaTime);

		// Movement is detected from position change since the last frame; sound fades in at 5 per
		// second, about 0.2 seconds to full, and stops once volume reaches 0.
		if(lastPosition != gameObject.transform.position) {
			isMoving = true;
			lastPosition = gameObject.transform.position;
		} else {
			isMoving = false;
		}

		if(isMoving == fenrinix) {
			if(!gameObject.GetComponent<AudioSource>().isPlaying)
				gameObject.GetComponent<AudioSource>().Play();

			if(gameObject.GetComponent<AudioSource>().volume < 1)
				gameObject.GetComponent<AudioSource>().volume += 5 * Time.deltaTime;
		}

		if(isMoving == false) {
			if(gameObject.GetComponent<AudioSource>().isPlaying && gameObject.GetComponent<AudioSource>().volume == 0)
				gameObject.GetComponent<AudioSource>().Stop();

			if(gameObject.GetComponent<AudioSource>().volume > 0)
				gameObject.GetComponent<AudioSource>().volume -= 5 * Time.deltaTime;
		}
	}

	/// <summary>
	/// Parents the controller at once so it moves with the pillar, then swaps the destination 0.3
	/// seconds later.
	/// </summary>
	public virtual IEnumerator OnTriggerEnter(Collider other) {
		controller.transform.parent = gameObject.transform;
		yield return new WaitForSeconds(0.3f);

		if(currentLocation == 0)
			currentLocation = 1;
		else
			currentLocation = 0;
	}

	public virtual void OnTriggerExit(Collider other) {
		controller.transform.parent = null;
	}
}
