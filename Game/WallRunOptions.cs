/*
 * Holds the settings for running along walls: which layers count as walls, reduced gravity, an
 * entry speed, a jump-off speed, and a camera offset and tilt while running on a wall.
 */
using System;
using UnityEngine;

[Serializable]
public class WallRunOptions
{
	[Tooltip("Enable/Disable wallrun functionality.")]
	public bool canWallrun;
	[Tooltip("Layer Mask used to detect where the FPC Pro can wallrun.")]
	public LayerMask wallMasks;
	[Tooltip("Jump first is needed to execute a wallrun?.")]
	public bool jumpFirst;
	[Tooltip("Minimum wall distance needed to execute wallrun.")]
	public float minWallDistance;
	[Tooltip("Gravity multiplier used while we are wallrunning. ussually it would be a value lower than 1, so the gravity will be lower.")]
	public float gravityMult;
	[Tooltip("When grounded after a wallrun has done, this is the tie to wait until we can do another wallrun again.")]
	public float wallrunGroundedTime;
	[Tooltip("Initial velocity added to the FPC Pro when starting a wallrun.")]
	public Vector3 initialWallrunSpeed;
	[Tooltip("Jump force applied when jumping while the FPC Pro is wallrunning.")]
	public Vector2 jumpScapeSpeed;
	[Tooltip("Time used to move the camera to the side of the FPC Pro (regarding in which side is the wall).")]
	public float cameraMovTime;
	[Tooltip("Local camera's displacement point in X axis.")]
	public float cameraLateralMov;
	[Tooltip("Fixed camera's rotation angle (in Z axis ) while wallrunning.")]
	public float cameraAngleRotation;


	public WallRunOptions()
	{
		canWallrun = true;
		minWallDistance = 0.5f;
		// With a multiplier of 0.5, gravity during a wall run is half its usual strength.
		gravityMult = 0.5f;
		wallrunGroundedTime = 2.0f;
		initialWallrunSpeed = new Vector3(15, 15, 15);
		// A Vector3 is assigned to a Vector2 field. Unity's implicit conversion keeps x = 8 and y
		// = 12 and drops z.
		jumpScapeSpeed = new Vector3(8, 12);
		cameraMovTime = 1.0f;
		cameraLateralMov = 0.5f;
		cameraAngleRotation = 20.0f;
	}
}
