/*
 * Moves a CharacterController from axis input each frame. Horizontal velocity steps toward the
 * input direction times a speed chosen by forward, backward or sideways motion. Vertical velocity
 * is zeroed on ground, set by a jump or reduced by gravity. Ground contact comes from
 * FPCStatusJS.GetObjectBelow, so that component must sit on the same object, and its static run
 * flag multiplies the speed.
 */
using System;
using UnityEngine;

[Serializable]
public class CharacterMotorJumping
{
	[Tooltip("Vertical speed given by a jump.")]
	public float jumpSpeed;

	// True from the jump until landing.
	[NonSerialized]
	public bool jumping;

	public CharacterMotorJumping()
	{
		jumpSpeed = 6f;
	}
}

[Serializable]
[RequireComponent(typeof(CharacterController))]
public class FPCCharacterMotorJS : MonoBehaviour
{
	public bool canControl = true;
	public Movement movement = new Movement();
	public CharacterMotorJumping jumping = new CharacterMotorJumping();

	[Tooltip("Speed multiplier while running.")]
	public float runMultiplier = 1.5f;
	public float gravity = 20f;
	private CharacterController controller;
	private FPCStatusJS status;

	public virtual void Awake()
	{
		controller = GetComponent<CharacterController>();
		status = GetComponent<FPCStatusJS>();
	}

	public virtual void SetVelocity(Vector3 velocity)
	{
		movement.velocity = velocity;
	}

	public virtual void Update()
	{
		Vector3 input = Vector3.zero;
		if (canControl)
			input = new Vector3(Input.GetAxis("Horizontal"), 0, Input.GetAxis("Vertical"));
		// Normalizing keeps diagonal input such as (1,1) at length 1 instead of about 1.41, so
		// moving diagonally is not faster.
		if (input.magnitude > 1)
			input.Normalize();

		// Any forward input picks the forward speed even while strafing; the sideways speed
		// applies only when z is exactly zero.
		float speed = input.z > 0 ? movement.maxForwardSpeed : input.z < 0 ? movement.maxBackwardsSpeed : movement.maxSidewaysSpeed;
		if (FPCStatusJS.isRunning)
			speed *= runMultiplier;
		Vector3 velocity = movement.velocity;
		// Velocity changes by at most maxAcceleration times deltaTime per frame, e.g. 10 × 0.02 s
		// = 0.2 units per second each frame.
		Vector3 horizontal = Vector3.MoveTowards(new Vector3(velocity.x, 0, velocity.z), transform.TransformDirection(input) * speed, movement.maxAcceleration * Time.deltaTime);

		float vertical = velocity.y;
		// The vertical <= 0 test lets a jump's upward speed carry the player off the ground while
		// the ray still hits.
		if (status.GetObjectBelow() != null && vertical <= 0)
		{
			vertical = 0;
			jumping.jumping = false;
			if (canControl && Input.GetButtonDown("Jump"))
			{
				vertical = jumping.jumpSpeed;
				jumping.jumping = true;
			}
		}
		else
			vertical -= gravity * Time.deltaTime;

		movement.velocity = horizontal + Vector3.up * vertical;
		controller.Move(movement.velocity * Time.deltaTime);
	}
}
