/*
 * Ramps an ambience source's volume. Start silences it and raises it at 1 per second until it
 * reaches 1. FadeIn lowers it at 0.6 per second until it reaches 0, which manager_pauseMenu uses
 * before loading the menu, and FadeOut raises it again.
 */
using System;
using UnityEngine;

[Serializable]
public class manager_soundAmbience : MonoBehaviour
{
	public AudioSource myAudioSource;

	public bool fadeIn;

	public bool fadeOut;

	public virtual void Start()
	{
		myAudioSource.volume = 0f;
		fadeOut = true;
	}

	public virtual void Update()
	{
		if (fadeIn)
		{
			myAudioSource.volume -= 0.6f * Time.deltaTime;
		}
		if (fadeOut)
		{
			myAudioSource.volume += 1f * Time.deltaTime;
		}
		if (fadeIn && !(myAudioSource.volume > 0f))
		{
			fadeIn = false;
		}
		if (fadeOut && !(myAudioSource.volume < 1f))
		{
			fadeOut = false;
		}
	}

	public virtual void FadeIn()
	{
		fadeOut = false;
		fadeIn = true;
	}

	public virtual void FadeOut()
	{
		fadeIn = false;
		fadeOut = true;
	}

	public virtual void Main()
	{
	}
}
