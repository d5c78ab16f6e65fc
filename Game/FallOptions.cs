/*
 * Holds the landing speed thresholds for fall effects and fall damage. The defaults rise in order:
 * 1 for normal effects, 10 for high-speed effects and 18 for damage.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class FallOptions
{
	[Tooltip("Can the FPC Pro get damage when falling from high.")]
	public bool canGetDamage;
	[Tooltip("Minimum speed needed to activate some special camera & sound FX effects.")]
	public int fallMinimunSpeed;
	[Tooltip("High speed falls activates some special camera & sound FX effects (different from 'normal' fall at minimum speed).")]
	public int fallHighSpeed;
	[Tooltip("Minimum Damage speed (in the upwards coordinate) that will trigger some damage when landing.")]
	public int fallDamageSpeed;
	[Tooltip("Amount of damage the FPC Pro gets when landing depending on its velocity.")]
	public float damagePercent;


	public FallOptions()
	{
		canGetDamage = true;
		fallMinimunSpeed = 1;
		fallHighSpeed = 10;
		fallDamageSpeed = 18;
		// Per the tooltip, damage scales with landing velocity, with 0.25 as the scaling factor.
		damagePercent = 0.25f;
	}
}
