/*
 * Sets the texture offset to elapsed game time times speed, so the texture scrolls at a steady
 * rate.
 */
using System;
using UnityEngine;

[Serializable]
public class FPCOceanTexMovementJS : MonoBehaviour
{
	[Tooltip("Texture offset change per second.")]
	public Vector2 speed = new Vector2(0.02f, 0.01f);

	public virtual void Update()
	{
		GetComponent<Renderer>().material.mainTextureOffset = speed * Time.time;
	}
}
