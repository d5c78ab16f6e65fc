/*
 * The chest is hidden at start and shown once stepsActivated equals steps. The complete flag makes
 * this happen once.
 */
using System;
using UnityEngine;

[Serializable]
public class trial : MonoBehaviour
{
	public bool complete;
	public int stepsActivated;
	public int steps;
	public GameObject chest;

	public virtual void Start()
	{
		chest.SetActive(false);
	}

	public virtual void Update()
	{
		if (!complete && stepsActivated == steps)
		{
			complete = true;
			chest.SetActive(true);
		}
	}
}
