/*
 * Inspector settings for crosshair spread, in three groups: base size and limits, growth and
 * recovery rates while firing, and velocity-driven growth with walk and run caps and a recovery
 * rate. These classes only hold values, and nothing here changes them.
 */
using UnityEngine;
[System.Serializable]
public class spreading {
	[Tooltip("Crosshair default spread (when not moving, jumping or firing).")]
	public float spread             = 10.0f;
	[Tooltip("Crosshair maximum spread that can be reached at any time.")]
	public float maxSpread          = 60.0f;
	/// <summary>
	/// Not shown in the Inspector; starts equal to the default spread.
	/// </summary>
	[HideInInspector]
	public float minSpread          = 10.0f;
}
[System.Serializable]
public class fireSpreading {
	[Tooltip("Crosshair spread will expand at this rate when firing.")]
	public float spreadPerSecond    = 30.0f;
	[Tooltip("Crosshair spread will return to the default values at this rate when fire stops.")]
	public float decreasePerSecond  = 25.0f;
}
[System.Serializable]
public class moveSpreading {
	[Tooltip("Crosshair spread expand rate depending on the FPC Pro current velocity.")]
	public float velocitySpread     = 0.8f;
	[Tooltip("Crosshair maximum spread when walking.")]
	public float maxWalkSpread      = 30.0f;
	[Tooltip("Crosshair maximum spread when running.")]
	public float maxRunSpread       = 40.0f;
	[Tooltip("Crosshair spread will return to the default values at this rate when FPC Pro stops.")]
	public float decreasePerSecond  = 20;
}
