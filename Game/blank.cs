/*
 * Waits half a second after starting, then loads the World1 scene in Single mode, which replaces
 * all currently loaded scenes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

[Serializable]
public class blank : UnityEngine.MonoBehaviour
{
	public virtual void Start()
	{
		StartCoroutine(LoadScene());
	}
	
	public virtual IEnumerator LoadScene()
	{
		yield return new UnityEngine.WaitForSeconds(0.5f);
		UnityEngine.SceneManagement.SceneManager.LoadScene("World1", UnityEngine.SceneManagement.LoadSceneMode.Single);
	}
	public virtual void Main() { }
}
