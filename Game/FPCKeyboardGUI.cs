/*
 * Pressing F5 flips a flag and enables or disables this object's GUITexture to match, so the first
 * press shows it.
 */
using System;
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.UI;

[Serializable]
public class FPCKeyboardGUI : MonoBehaviour {
	private bool isActive = false;


	public void Update () {
		//Toggle WASD Controls on and off with the "F5" key.
		if (Input.GetKeyDown(KeyCode.F5)){
			isActive = !isActive;
			GetComponent<GUITexture>().enabled = isActive;
			
		}
	}
	public void Main() {}
}
