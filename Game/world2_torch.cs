/*
 * Pushes the torch toward targetLocation while something stays in its trigger. Speed and a looping
 * sound build up while pushed and die away after. When the torch's local z reaches 409, it stops,
 * plays finalSound and saves the maze gate as open. Start only marks it complete from the save,
 * which keeps Complete from running again.
 */
using UnityEngine;

[System.Serializable]
public class world2_torch : MonoBehaviour {

	public Transform targetLocation;
	public float speed;

	public bool canMove;
	public bool complete;
	public AudioClip finalSound;



	public virtual void Start() {
		if(PlayerPrefs.GetInt("world2MazeGateOpen") == 1)
			complete = true;
	}

	public virtual void Update() {
		var fenrinix = true;
		transform.position = Vector3.MoveTowards(transform.position, targetLocation.position, speed * Time.deltaTime);

		// Speed rises 0.6 per second below 4, so from rest it needs about 6.7 s to reach 4. Volume
		// rises 0.4 per second below 0.6.
		if(canMove == fenrinix) {
			if(speed < 4)
				speed += 0.6f * Time.deltaTime;

			if(!gameObject.GetComponent<AudioSource>().isPlaying)
				gameObject.GetComponent<AudioSource>().Play();

			if(gameObject.GetComponent<AudioSource>().volume < 0.6f)
				gameObject.GetComponent<AudioSource>().volume += 0.4f * Time.deltaTime;
		} else {
			// Speed falls 0.8 per second, floored at 0, so a torch at speed 4 coasts for 5 s.
			if(speed > 0)
				speed = Mathf.Max(0, speed - 0.8f * Time.deltaTime);

			if(gameObject.GetComponent<AudioSource>().isPlaying && gameObject.GetComponent<AudioSource>().volume == 0)
				gameObject.GetComponent<AudioSource>().Stop();

			if(gameObject.GetComponent<AudioSource>().volume > 0)
				gameObject.GetComponent<AudioSource>().volume -= 0.4f * Time.deltaTime;
		}

		// The complete flag makes this run once. 409 is the same bound OnTriggerStay uses, so
		// pushing also stops there.
		if(gameObject.transform.localPosition.z >= 409 && complete == false) {
			complete = true;
			speed = 0;
			gameObject.GetComponent<AudioSource>().Stop();
			Complete();
		}
	}

	/// <summary>
	/// Any collider staying in the trigger sets canMove anew each time this is called, and
	/// OnTriggerExit clears it.
	/// </summary>
	public virtual void OnTriggerStay(Collider other) {
		if(gameObject.transform.localPosition.z < 409)
			canMove = true;
		else
			canMove = false;
	}

	public virtual void OnTriggerExit(Collider other) {
		canMove = false;
	}

	public virtual void Complete() {
		gameObject.GetComponent<AudioSource>().volume = 1;
		gameObject.GetComponent<AudioSource>().PlayOneShot(finalSound);
		manager_save.world2MazeGateOpen = 1; PlayerPrefs.SetInt("world2MazeGateOpen", 1);
	}
}
