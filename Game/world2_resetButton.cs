/*
 * Animates a pressure button and holds the shared world2 reset flag true from trigger entry to
 * exit.
 */
using UnityEngine;

[System.Serializable]
public class world2_resetButton : MonoBehaviour {

	public int state;
	public GameObject button;
	public AudioClip buttonEnable;
	public AudioClip buttonDisable;

	public virtual void Update() {
		if(state == 0) {
			if(button.transform.localPosition.y < 0)
				button.transform.localPosition = new Vector3(button.transform.localPosition.x, button.transform.localPosition.y + 1 * Time.deltaTime, button.transform.localPosition.z);
		}

		// Pressed, it sinks at 1.5 per second to -0.14, taking about 0.09 seconds; released, it
		// rises at 1 per second back to 0, about 0.14 seconds.
		if(state == 1) {
			if(button.transform.localPosition.y > -0.14f)
				button.transform.localPosition = new Vector3(button.transform.localPosition.x, button.transform.localPosition.y - 1.5f * Time.deltaTime, button.transform.localPosition.z);
		}
	}

	public virtual void OnTriggerEnter(Collider other) {
		world2.reset = true;
		state = 1;
		gameObject.GetComponent<AudioSource>().PlayOneShot(buttonEnable);
	}

	public virtual void OnTriggerExit(Collider other) {
		world2.reset = false;
		state = 0;
		gameObject.GetComponent<AudioSource>().PlayOneShot(buttonDisable);
	}
}
