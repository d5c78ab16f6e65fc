/*
 * Scrolls this object's texture offset for a limited time. StartAnimation sets an end time
 * fadeTime seconds ahead, and each Update shifts the offset by scrollSpeed per second until that
 * time passes or StopAnimation is called.
 */
using System;
using UnityEngine;

[Serializable]
public class FPCAnimatedRendererJS : MonoBehaviour
{
	[Tooltip("Texture offset change per second while animating (the drops run down the lens).")]
	public Vector2 scrollSpeed = new Vector2(0, -0.05f);
	private float fadeTime = 5f;
	private float endTime;
	private bool isAnimating;

	public virtual void Update()
	{
		if (!isAnimating)
			return;
		if (Time.time > endTime)
		{
			isAnimating = false;
			return;
		}
		// Renderer.material gives this renderer its own material instance, so the scroll does not
		// change other objects that share the asset.
		Material material = GetComponent<Renderer>().material;
		material.mainTextureOffset = material.mainTextureOffset + scrollSpeed * Time.deltaTime;
	}

	public virtual void SetFadeTime(float _fadeTime)
	{
		fadeTime = _fadeTime;
	}

	public virtual void StartAnimation()
	{
		isAnimating = true;
		endTime = Time.time + fadeTime;
	}

	public virtual void StopAnimation()
	{
		isAnimating = false;
	}
}
