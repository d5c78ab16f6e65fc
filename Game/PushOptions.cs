/*
 * Holds the settings and defaults for pushing objects by walking into them or by pressing a key.
 */
using System;
using UnityEngine;


[Serializable]
public class PushOptions
{
	[Tooltip("Enable/Disable pushing objects.")]
	public bool canPush;
	[Tooltip("Use a key to push the object or do it just walking towards it.")]
	public bool useKey;
	[Tooltip("Force applied to the object when pushed.")]
	public float pushPower;

	public PushOptions()
	{
		// useKey is not assigned here, so it starts false, which means walking into an object
		// pushes it.
		canPush = true;
		pushPower = 6.0f;
	}
}
