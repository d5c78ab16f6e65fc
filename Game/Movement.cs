/*
 * Holds the motor's speed limits, its acceleration and its current velocity. Only velocity is left
 * out of serialization, and it starts at zero.
 */
using System;
using UnityEngine;

[Serializable]
public class Movement
{
	[Tooltip("Maximum speed when moving forward.")]
	public float maxForwardSpeed;

	[Tooltip("Maximum speed when moving sideways.")]
	public float maxSidewaysSpeed;

	[Tooltip("Maximum speed when moving backwards.")]
	public float maxBackwardsSpeed;

	[Tooltip("Maximum acceleration.")]
	public float maxAcceleration;

	[NonSerialized]
	public Vector3 velocity;

	public Movement()
	{
		maxForwardSpeed = 6f;
		maxSidewaysSpeed = 5f;
		maxBackwardsSpeed = 4f;
		maxAcceleration = 10f;
		velocity = Vector3.zero;
	}
}
