/*
 * Tracks player movement state in static flags that other components read, such as the run flag
 * used by FPCCharacterMotorJS. Each Update reads the sprint button in hold or toggle mode and aims
 * FPCFlyJS by the movement axes when that component is present. It also tests ground contact with
 * a downward ray and derives the stop, jump, run and walk flags from the motor's velocity. Other
 * callers can enable or disable sprint, or reset it to canSprint.
 */
using System;
using UnityEngine;

[Serializable]
public class CameraJumpEffects
{
	[Tooltip("Enable/Disable the camera effects when jumping.")]
	public bool enableEffects;

	[Tooltip("Duration of the camera jump effect.")]
	public float JumpTime;

	public CameraJumpEffects()
	{
		enableEffects = true;
		JumpTime = 0.5f;
	}
}

[Serializable]
public class FPCStatusJS : MonoBehaviour
{
	[NonSerialized]
	public static bool isStop, isWalking, isRunning, isJumping, isInGround, isInAir, isInWater, isSwimming, isDiving, isFlying;

	// Only read by the status GUIs.
	[NonSerialized]
	public static bool isSliding, isCrouched, isPerformingCrouch, isProned, isPerformingProne, isClimbing, isLowClimbing, isSimpleKicking, isSideKicking, isWallRunning, isDoingNothing, isOverPlatform, isInLadder, isInLedge, isInLowLedge, isJumpDetected, isSimpleKickDetected, isSideKickDetected;

	[NonSerialized]
	public static int health = 100;

	public CameraJumpEffects cameraJumpEffects = new CameraJumpEffects();

	[Tooltip("Enable/Disable sprinting.")]
	public bool canSprint = true;

	[Tooltip("Lets the F8 key switch between holding and toggling the sprint button.")]
	public bool useSustainedKey;

	[Tooltip("Sprint while the Sprint button is held (otherwise each press toggles it).")]
	public bool GUISustainedMode = true;

	private bool isSprintEnabled;
	private bool sprintToggled;
	private CharacterController controller;
	private FPCCharacterMotorJS motor;
	private FPCFlyJS fly;

	public virtual void Awake()
	{
		// Static fields keep their values across scene loads, so health is set back to 100 here.
		health = 100;
		controller = GetComponent<CharacterController>();
		motor = GetComponent<FPCCharacterMotorJS>();
		fly = GetComponent<FPCFlyJS>();
		isSprintEnabled = canSprint;
	}

	public virtual void Update()
	{
		if (useSustainedKey && Input.GetKeyDown(KeyCode.F8))
			GUISustainedMode = !GUISustainedMode;
		// In toggle mode each press flips sprintToggled, and StopRunning clears it.
		if (!GUISustainedMode && Input.GetButtonDown("Sprint"))
			sprintToggled = !sprintToggled;

		if (fly != null)
			fly.inputMoveDirection = transform.TransformDirection(new Vector3(Input.GetAxis("Horizontal"), 0, Input.GetAxis("Vertical")));

		isInGround = GetObjectBelow() != null;
		isInAir = !isInGround && !isInWater;

		// While the motor is disabled, the stop and jump flags keep their last values.
		if (motor.enabled)
		{
			Vector3 velocity = motor.movement.velocity;
			isStop = new Vector3(velocity.x, 0, velocity.z).magnitude < 0.1f;
			isJumping = motor.jumping.jumping;
		}
		bool sprintInput = GUISustainedMode ? Input.GetButton("Sprint") : sprintToggled;
		// Running needs sprint enabled, the button held or toggled, and a horizontal speed of at
		// least 0.1.
		isRunning = isSprintEnabled && sprintInput && !isStop;
		if (motor.enabled)
			isWalking = !isStop && !isRunning;
	}

	// The object straight below the player's feet, or null when in the air.
	public virtual GameObject GetObjectBelow()
	{
		RaycastHit hit;
		// The ray reaches half the controller height plus 0.1 from the object's origin. With
		// height 2 that is 1.1 units, just past the feet when the origin is at the capsule's
		// centre.
		if (Physics.Raycast(transform.position, Vector3.down, out hit, controller.height * 0.5f + 0.1f))
			return hit.collider.gameObject;
		return null;
	}

	public virtual bool CheckSprint()
	{
		return isSprintEnabled;
	}

	public virtual void ResetSprint()
	{
		isSprintEnabled = canSprint;
	}

	public virtual void EnableSprint(bool _enabled)
	{
		isSprintEnabled = _enabled;
	}

	public virtual void SetSprint(bool _enabled)
	{
		isSprintEnabled = _enabled;
	}

	public virtual void StopRunning()
	{
		isRunning = false;
		sprintToggled = false;
	}
}
