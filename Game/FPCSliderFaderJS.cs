/*
 * Fades every child Image toward its starting alpha or toward zero. Awake records each starting
 * alpha, and StartFadeIn begins easing back to those values. StartFadeOut cancels a fade in,
 * waits, then starts fading to zero. Update runs the active fade until FadeTowards reports that
 * every image has arrived.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class FPCSliderFaderJS : MonoBehaviour
{
	private Image[] images;
	private float[] origAlphas;
	private float speed = 1;
	private bool fadeIn;
	private bool fadeOut;

	public virtual void Awake()
	{
		images = GetComponentsInChildren<Image>();
		origAlphas = new float[images.Length];
		for (int i = 0; i < images.Length; i++)
			origAlphas[i] = images[i].color.a;
	}

	public virtual void Update()
	{
		if (fadeIn && FadeTowards(true))
			fadeIn = false;
		if (fadeOut && FadeTowards(false))
			fadeOut = false;
	}

	// Eases every image toward its original alpha (or zero), snapping it once within 0.05; true when all have arrived.
	private bool FadeTowards(bool toOriginal)
	{
		bool done = true;
		for (int i = 0; i < images.Length; i++)
		{
			float target = toOriginal ? origAlphas[i] : 0;
			Color color = images[i].color;
			// Each frame closes speed × deltaTime of the remaining gap, e.g. 0.02 of it at speed 1
			// and 50 fps, so without the snap the alpha would only approach the target.
			color.a = Mathf.Lerp(color.a, target, speed * Time.deltaTime);
			if (Mathf.Abs(color.a - target) < 0.05f)
				color.a = target;
			else
				done = false;
			images[i].color = color;
		}
		return done;
	}

	public virtual void StartFadeIn(float _speed)
	{
		speed = _speed;
		fadeIn = true;
		fadeOut = false;
	}

	/// <summary>
	/// As an iterator this does nothing unless it is run with StartCoroutine. The speed change and
	/// fade-in cancel happen at once, and the fade out begins only after the wait.
	/// </summary>
	public virtual IEnumerator StartFadeOut(float _speed, float _timeToWait)
	{
		speed = _speed;
		fadeIn = false;
		yield return new WaitForSeconds(_timeToWait);
		fadeOut = true;
	}
}
