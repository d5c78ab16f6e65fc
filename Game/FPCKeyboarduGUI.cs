/*
 * Pressing F5 flips a flag and enables or disables this object's UI Image to match, so the first
 * press shows it.
 */
using System;
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.UI;

[Serializable]
public class FPCKeyboarduGUI : MonoBehaviour {
	private bool isActive = false;


	public void Update () {
		//Toggle WASD Controls on and off with the "F5" key.
		if (Input.GetKeyDown(KeyCode.F5)){
			isActive = !isActive;
			GetComponent<Image>().enabled = isActive;
			
		}
	}
	public void Main() {}
}
