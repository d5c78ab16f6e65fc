/*
 * Holds the tunable settings and defaults for three kick moves: a kick started by pressing jump
 * twice quickly, a side kick and a kick from above. Each class is plain data, and its constructor
 * supplies the starting values. Because each class is marked Serializable, Unity can show it and
 * save it as a nested field of a component. When Unity loads saved inspector values, they replace
 * these defaults.
 */
using System;
using UnityEngine;

[Serializable]
public class KickOptions
{
	[Tooltip("Enable/Disable the kick feature.")]
	public bool canKick;
	[Tooltip("Tap interval needed to perform a kick (pressing jump button twice quickly).")]
	public float tapSpeed;
	[Tooltip("Velocity the FPC Pro will go in the opposite direction to actual movement.")]
	public float backwardsVelocity;
	[Tooltip("Velocity the FPC Pro will go in upwards direction after kicking.")]
	public float upVelocity;
	[Tooltip("Minimum distance to the object/enemy to perform a kick.")]
	public float minDistance;
	[Tooltip("Minimum distance to the floor needed to perform a high kick.")]
	public float height;
	[Tooltip("Multiplies the velocity of the FPC Pro in high kicks.")]
	public float heightVelMultiplier;
	[Tooltip("Enable/disable the push functionality using kicks.")]
	public bool canPush;
	[Tooltip("Force applied to an object when kicked.")]
	public float pushPower;
	[Tooltip("Force applied to an enemy when it's kicked.")]
	public float pushPowerEnemy;
	[Tooltip("Damage applied to an enemy when it get kicked.")]
	public float kickDamage;


	/// <summary>
	/// A new instance starts with kicking and kick pushing enabled. Saved inspector values take
	/// precedence over these defaults.
	/// </summary>
	public KickOptions ()
	{
		canKick = true;
		// Per its tooltip, this is the interval between the two jump presses, so they must be
		// about 0.2 apart to count as a kick.
		tapSpeed = 0.2f;
		backwardsVelocity = 10.0f;
		upVelocity = 8.0f;
		// The integer literal converts implicitly to 2.0f.
		minDistance = 2;
		height = 3.0f;
		heightVelMultiplier = 1.5f;
		canPush = true;
		pushPower = 10.0f;
		// Enemies are pushed with six times the force used on objects (60 against 10).
		pushPowerEnemy = 60.0f;
		kickDamage = 33.0f;
	}
}

[Serializable]
public class SideKickOptions
{
	[Tooltip("Enable/Disable the side Kick.")]
	public bool canSideKick;
	[Tooltip("Velocity the FPC Pro will go in the opposite direction (to the actual lateral movement).")]
	public float sideVelocity;
	[Tooltip("Velocity the FPC Pro will go upwards after kicking.")]
	public float upVelocity;
	[Tooltip("Minimum distance to an object to perform a side kick.")]
	public float minDistance;
	[Tooltip("Enable/disable the push functionality using side kicks.")]
	public bool canPush;
	[Tooltip("Force applied to an object when side kicked.")]
	public float pushPower;


	/// <summary>
	/// Defaults give a stronger sideways push than the normal kick's backward velocity (12 against
	/// 10), with the same upward velocity of 8.
	/// </summary>
	public SideKickOptions ()
	{
		canSideKick = true;
		sideVelocity = 12.0f;
		upVelocity = 8.0f;
		minDistance = 1.0f;
		canPush = true;
		pushPower = 6.0f;
	}
}

[Serializable]
public class AboveKickOptions
{
	[Tooltip("Enable/Disable the Above Kick.")]
	public bool canAboveKick;
	[Tooltip("Velocity the FPC Pro will continue going in the direction of movement.")]
	public float forwardVelocity;
	[Tooltip("Velocity the FPC Pro will go in upwards direction after kicking.")]
	public float upVelocity;
	[Tooltip("Damage applied to the kicked enemy.")]
	public float kickDamage;
	[Tooltip("Minimum distance to an enemy to perform an above kick.")]
	public float minDistance;
	[Tooltip("Auto test time ratio to check if an above kick is being performing.")]
	public float checkRatio;


	public AboveKickOptions ()
	{
		// The above kick moves forward at 18 and upward at 12, faster than the other kicks in both
		// directions.
		canAboveKick = true;
		forwardVelocity = 18.0f;
		upVelocity = 12.0f;
		kickDamage = 33.0f;
		minDistance = 2.0f;
		// Per its tooltip, this ratio is a time value for repeated checks of whether an above kick
		// is under way.
		checkRatio = 0.1f;
	}
}
