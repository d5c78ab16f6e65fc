/*
 * Plays the player's fly and water sounds through assigned AudioSources. FlyRocket starts the
 * rocket and air loops without restarting one already running. GetFlyAirAS hands out the air
 * source only while it is marked in use, and ReleaseFlyAS clears that mark. Water sounds are
 * one-shots, so they can overlap on waterAS.
 */
using System;
using UnityEngine;

[Serializable]
public class FPCSoundPlayerJS : MonoBehaviour
{
	[Header("Fly")]
	public AudioClip rocketClip;
	public AudioClip flyAirClip;
	public AudioSource rocketAS;
	public AudioSource flyAirAS;

	[Header("Water")]
	public AudioClip waterInClip;
	public AudioClip waterOutClip;
	public AudioClip drownClip;
	public AudioClip breathClip;
	public AudioClip drownHurtClip;
	public AudioSource waterAS;

	private bool isFlyASInUse;

	// Starts the rocket loop, and the air loop that FPCFlyJS drives by speed until ReleaseFlyAS.
	public virtual void FlyRocket()
	{
		if (!rocketAS.isPlaying)
		{
			rocketAS.clip = rocketClip;
			rocketAS.loop = true;
			rocketAS.Play();
		}
		// The in-use flag, not isPlaying, guards the air loop, so after StopFlyAir it does not
		// start again until ReleaseFlyAS has been called.
		if (!isFlyASInUse)
		{
			flyAirAS.clip = flyAirClip;
			flyAirAS.loop = true;
			flyAirAS.Play();
			isFlyASInUse = true;
		}
	}

	public virtual void StopRocket()
	{
		rocketAS.Stop();
	}

	public virtual AudioSource GetFlyAirAS()
	{
		return isFlyASInUse ? flyAirAS : null;
	}

	public virtual void StopFlyAir()
	{
		flyAirAS.Stop();
	}

	public virtual void ReleaseFlyAS()
	{
		isFlyASInUse = false;
	}

	public virtual void PlayWaterInOut(bool isEntering)
	{
		waterAS.PlayOneShot(isEntering ? waterInClip : waterOutClip);
	}

	public virtual void PlayDrown()
	{
		waterAS.PlayOneShot(drownClip);
	}

	public virtual void PlayBreath()
	{
		waterAS.PlayOneShot(breathClip);
	}

	public virtual void DrownHurt()
	{
		waterAS.PlayOneShot(drownHurtClip);
	}
}
