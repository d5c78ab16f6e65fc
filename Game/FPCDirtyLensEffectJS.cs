/*
 * Puts a water-drop material on this renderer and fades its alpha to zero over fadeTime seconds,
 * then disables the renderer. ShowGUIWaterDrop restarts the fade from the material's own alpha,
 * and HideGUIWaterDrop ends it at once.
 */
using System;
using UnityEngine;

[Serializable]
public class FPCDirtyLensEffectJS : MonoBehaviour
{
	public bool isWaterDrop = true;
	public Material WaterDropsMaterial;
	private float fadeTime = 5f;
	private float origAlpha;
	// Fade progress, 0 when the drops appear and 1 when they are gone.
	private float i = 1;

	public virtual void Start()
	{
		GetComponent<Renderer>().enabled = false;
	}

	public virtual void Update()
	{
		Renderer lens = GetComponent<Renderer>();
		if (!lens.enabled)
			return;
		if (i < 1)
		{
			// Progress grows by deltaTime/fadeTime. With fadeTime 5 that is 0.2 per second, so the
			// alpha reaches zero after 5 seconds.
			i += Time.deltaTime / fadeTime;
			Color color = lens.material.color;
			color.a = Mathf.Lerp(origAlpha, 0, i);
			lens.material.color = color;
		}
		else
			lens.enabled = false;
	}

	public virtual void SetFadeTime(float _fadeTime)
	{
		fadeTime = _fadeTime;
	}

	public virtual void ShowGUIWaterDrop()
	{
		if (!isWaterDrop)
			return;
		Renderer lens = GetComponent<Renderer>();
		lens.material = WaterDropsMaterial;
		origAlpha = WaterDropsMaterial.color.a;
		i = 0;
		lens.enabled = true;
	}

	public virtual void HideGUIWaterDrop()
	{
		GetComponent<Renderer>().enabled = false;
		i = 1;
	}
}
