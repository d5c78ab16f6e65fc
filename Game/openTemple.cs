using System;
using UnityEngine;

[Serializable]
public class openTemple : MonoBehaviour
{
	// True while a temple platform is turning.
	[NonSerialized]
	public static bool waitingRotation;

	public virtual void Start()
	{
		waitingRotation = false;
	}
}
