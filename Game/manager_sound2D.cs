/*
 * Plays interface and pickup sounds as one-shots on this object's AudioSource, with one public
 * method per clip. Callers such as manager_state can then trigger a sound without holding the
 * clips. PlayOneShot lets clips overlap instead of cutting each other off.
 */
using System;
using UnityEngine;

[Serializable]
public class manager_sound2D : MonoBehaviour
{
	public AudioClip menuSelect;

	public AudioClip gotItem;

	public AudioClip journal;

	public AudioClip panel;

	public AudioClip puzzleCamera;

	public AudioClip object_take;

	public AudioClip object_place;

	public AudioClip artifact_take;

	public AudioClip glasses_on;

	public AudioClip glasses_off;

	public AudioClip recoveryStone;

	public AudioClip ignite;

	public AudioClip step_enable;

	public AudioClip step_disable;

	public virtual void MenuSelect()
	{
		// The AudioSource is looked up on every call rather than cached, so this object must have
		// one whenever a sound is requested.
		GetComponent<AudioSource>().PlayOneShot(menuSelect);
	}

	public virtual void GotItem()
	{
		GetComponent<AudioSource>().PlayOneShot(gotItem);
	}

	public virtual void Journal()
	{
		GetComponent<AudioSource>().PlayOneShot(journal);
	}

	public virtual void Panel()
	{
		GetComponent<AudioSource>().PlayOneShot(panel);
	}

	public virtual void PuzzleCamera()
	{
		GetComponent<AudioSource>().PlayOneShot(puzzleCamera);
	}

	public virtual void ObjectTake()
	{
		GetComponent<AudioSource>().PlayOneShot(object_take);
	}

	public virtual void ObjectPlace()
	{
		GetComponent<AudioSource>().PlayOneShot(object_place);
	}

	public virtual void ArtifactTake()
	{
		GetComponent<AudioSource>().PlayOneShot(artifact_take);
	}

	public virtual void GlassesOn()
	{
		GetComponent<AudioSource>().PlayOneShot(glasses_on);
	}

	public virtual void GlassesOff()
	{
		GetComponent<AudioSource>().PlayOneShot(glasses_off);
	}

	public virtual void RecoveryStone()
	{
		GetComponent<AudioSource>().PlayOneShot(recoveryStone);
	}

	public virtual void Ignite()
	{
		GetComponent<AudioSource>().PlayOneShot(ignite);
	}

	public virtual void StepEnable()
	{
		GetComponent<AudioSource>().PlayOneShot(step_enable);
	}

	public virtual void StepDisable()
	{
		GetComponent<AudioSource>().PlayOneShot(step_disable);
	}

	public virtual void Main()
	{
	}
}
