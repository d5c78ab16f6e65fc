/*
 * Turns to face target each frame, then zeroes the x and z quaternion components so that mostly
 * yaw is kept.
 */
using UnityEngine;

public class compass : MonoBehaviour {
	public Transform target;
	
	
	// Update is called once per frame
	void Update () {
	transform.LookAt(target);
	Quaternion rotation = transform.localRotation;
	rotation.x = 0;
	transform.localRotation = rotation;
	rotation = transform.localRotation;
	rotation.z = 0;
	transform.localRotation = rotation;
	}
}
