using System;
using UnityEngine;

[Serializable]
public class world2 : MonoBehaviour
{
	// Held while the reset button is pressed; sends the moving pillars back to their start.
	[NonSerialized]
	public static bool reset;

	public virtual void Start()
	{
		reset = false;
	}
}
