/*
 * Holds the settings for sliding, going prone and crouching, plus a sprint-specific acceleration
 * group. ProneOptions and CrouchOptions each create their own SlideOptions instance, so changing
 * the acceleration of one does not change the other. Their camera timing fields are excluded from
 * serialization.
 */
using System;
using UnityEngine;

[Serializable]
public class SlideOptions
{
	[Tooltip("Can slide at all?")]
	public bool canSlide;
	[Tooltip("FPC Pro's minimum velocity to start sliding.")]
	public float mimimunVelocityRequired;
	[Tooltip("Extra forward push when entering in slide mode.")]
	public float initialSlidePush;
	[Tooltip("Ground acceleration when sliding.")]
	public float maxGroundAcceleration;
	[Tooltip("Air acceleration when sliding.")]
	public float maxAirAcceleration;
	[Tooltip("Time the slide status will be active. After time is finished the acceleration values will be changed to the usual default ones.")]
	public float slideTime;


	public SlideOptions()
	{
		canSlide = true;
		// The spelling of this field name is its serialized key. Renaming the field would lose
		// values already saved in the inspector.
		mimimunVelocityRequired = 7;
		initialSlidePush = 0.5f;
		maxGroundAcceleration = 0.15f;
		maxAirAcceleration = 0.5f;
		slideTime = 1;
	}
}

[Serializable]
public class ProneOptions
{
	[Tooltip("Enable/Disable prone functionality.")]
	public bool canProne;
	[Tooltip("Prone key needs to be pressed all the time?.")]
	public bool isSustained;
	[Tooltip("The height the charactercontroller will have when it's proned.")]
	public float height;
	[Tooltip("CharacterController's height velocity change.")]
	public float proneSpeed;
	[Tooltip("Walk speed when proned.")]
	public float walkSpeed;
	[Tooltip("Ground & Air CharacterMotor's acceleration values when proned. Used to slide when proning after running.")]
	public SlideOptions proneSlideOptions;
	/// <summary>
	/// Because of NonSerialized, this field is neither saved nor shown in the inspector. It always
	/// returns to the constructor's 1.0 when the object is created.
	/// </summary>
	[NonSerialized]
	public float cameraMovTime;


	public ProneOptions()
	{
		canProne = true;
		isSustained = true;
		height = 1.0f;
		proneSpeed = 3.0f;
		walkSpeed = 2f;
		// The new instance takes the SlideOptions defaults: a minimum velocity of 7, a push of
		// 0.5, a ground acceleration of 0.15 and an air acceleration of 0.5, all active for 1
		// second.
		proneSlideOptions = new SlideOptions();
		cameraMovTime = 1.0f;
	}
}

[Serializable]
public class CrouchOptions
{
	[Tooltip("Enable/Disable crouch functionality.")]
	public bool canCrouch;
	[Tooltip("Crouch key needs to be pressed always?.")]
	public bool isSustained;
	[Tooltip("The height the charactercontroller will have when it's crouched.")]
	public float height;
	[Tooltip("Change Velocity of the CharacterController's height.")]
	public float crouchSpeed;
	[Tooltip("Walk speed when crouched.")]
	public float walkSpeed;
	[Tooltip("Ground & Air CharacterMotor's acceleration values when crouched.")]
	public SlideOptions crouchSlideOptions;
	[NonSerialized]
	public float cameraMovTime;


	public CrouchOptions()
	{
		canCrouch = true;
		isSustained = true;
		// The crouched height of 0.1 is lower than the prone height of 1.0.
		height = 0.1f;
		crouchSpeed = 10.0f;
		walkSpeed = 1.0f;
		// This is a separate instance from the prone one, although it starts with identical slide
		// defaults.
		crouchSlideOptions = new SlideOptions();
		cameraMovTime = 1.0f;
	}
}

[Serializable]
public class SlideOptions1
{
	[Tooltip("Can slide at all when running?")]
	public bool canSlide;
	[Tooltip("Ground acceleration when sprinting.")]
	public float maxGroundAcceleration;
	[Tooltip("Air acceleration when sprinting.")]
	public float maxAirAcceleration;
	[Tooltip("Time the Slide will be active. After time is finished the acceleration values will be changed to the usual default ones.")]
	public float slideTime;


	public SlideOptions1()
	{
		canSlide = true;
		maxGroundAcceleration = 10.0f;
		maxAirAcceleration = 5.0f;
		slideTime = 0.5f;
	}
}
