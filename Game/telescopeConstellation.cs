/*
 * Each frame, puts the constellation sprite at the saved telescope position onto this object's
 * Image.
 */
using UnityEngine;
using System;
 
[Serializable]
public class telescopeConstellation : MonoBehaviour
{
	public Sprite[] constellation;
	
	public void Update ()
	{
	    gameObject.GetComponent<UnityEngine.UI.Image>().sprite = constellation[manager_save.telescopePosition];
	}
}
