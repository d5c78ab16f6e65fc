/*
 * While gameState is 1 and isRespawning is off, starts the freezing sound and raises its volume by
 * 0.5 per second. Otherwise it lowers the volume at the same rate and stops playback once the
 * volume reaches 0.
 */
using System;
using UnityEngine;

[Serializable]
public class manager_soundFreezing : MonoBehaviour
{
	public AudioSource myAudioSource;

	public bool isPlaying;

	public bool isRespawning;

	public virtual void Update()
	{
		if (manager_state.gameState == 1 && !isRespawning)
		{
			if (!(myAudioSource.volume >= 1f))
			{
				myAudioSource.volume += 0.5f * Time.deltaTime;
			}
			if (!isPlaying)
			{
				myAudioSource.Play();
				isPlaying = true;
			}
		}
		else
		{
			if (!(myAudioSource.volume <= 0f))
			{
				myAudioSource.volume -= 0.5f * Time.deltaTime;
			}
			if (myAudioSource.volume == 0f && isPlaying)
			{
				isPlaying = false;
				myAudioSource.Stop();
			}
		}
	}

	public virtual void Main()
	{
	}
}
