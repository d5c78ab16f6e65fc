/*
 * Collects every AudioSource under this object's parent once at Start, then sets each one's volume
 * to masterVolume every frame unless DisableMasterVolumeInpector has switched that off.
 */
using System;
using UnityEngine;

[Serializable]
public class FPCSoundManagerJS : MonoBehaviour
{
	[Tooltip("Volume applied to every sound of the player.")]
	public float masterVolume = 1;
	private bool isMasterVolumeDisabled;
	private AudioSource[] sources;

	public virtual void Start()
	{
		sources = transform.parent.GetComponentsInChildren<AudioSource>();
	}

	public virtual void Update()
	{
		if (isMasterVolumeDisabled)
			return;
		foreach (AudioSource source in sources)
			source.volume = masterVolume;
	}

	public virtual void DisableMasterVolumeInpector(bool _disabled)
	{
		isMasterVolumeDisabled = _disabled;
	}
}
