/*
 * Holds the sprint settings: running speed, a stamina budget drained by sprinting and jumping,
 * acceleration overrides, and the change to the camera field of view.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class SprintOptions
{
	[Tooltip("Enable/Disable sprint functionality.")]
	public bool canSprint;
	[Tooltip("Sprint key needs to be pressed always?.")]
	public bool isSustained;
	[Tooltip("The velocity of the FPC pro when running.")]
	public float runSpeed;
	[Tooltip("Ground & Air CharacterMotor's acceleration values when sprinting.")]
	public SlideOptions1 sprintSlideOptions;
	[Tooltip("Time the FPC Pro can stay running.")]
	public float sprintTime;
	[Tooltip("Recovery ratio of sprint time.")]
	public float recoveryRatio;
	[Tooltip("Minimum sprint time needed to start or keep running.")]
	public float minSprintValue;
	[Tooltip("Sprint bar GUITexture (sprint time) in  screen.")]
	public Slider SprintGUI;
	[Tooltip("Time to subtract to sprint time when the FPC Pro jumps.")]
	public float jumpSustractTime;
	[Tooltip("Minimum sprint time needed to be able to jump.")]
	public float minJumpValue;
	[Tooltip("Can the FPC sprint when it's in the air?")]
	public bool canSprintInAir;
	[Tooltip("Change the camera Fov when sprinting?")]
	public bool cameraFovChange;
	[Tooltip("Value of the camera Fov when sprinting.")]
	public float cameraFovValue;
	[Tooltip("The changing speed of the camera Fov value.")]
	public float cameraFovSpeed;
	[Tooltip("Target position (Z axis) of the DirtyLens Plane, when Fov is active. It has to be done by trial & error when playing the scene. Depending on the amount of FOV, you'll need to move the Dirty Lens plane more or less towards the main camera.")]
	public float dirtyLensFovCompensation;


	public SprintOptions()
	{
		canSprint = true;
		isSustained = true;
		runSpeed = 8f;
		sprintSlideOptions = new SlideOptions1();
		// Per the tooltips, with 50 units of sprint time and 2 units taken per jump, about 24
		// jumps would exhaust the budget before the minimum of 2 is reached, ignoring recovery.
		sprintTime = 50;
		recoveryRatio = 1;
		minSprintValue = 2.0f;
		jumpSustractTime = 2.0f;
		minJumpValue = 2.0f;
		canSprintInAir = true;
		cameraFovValue = 68;
		cameraFovSpeed = 2;
		dirtyLensFovCompensation = 0.25f;
	}
}
