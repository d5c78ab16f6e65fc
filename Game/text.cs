/*
 * Small UI components that redraw text or slider values from the static manager_save settings
 * every frame. They show localized strings chosen by manager_save.language, the energy recovery
 * bonus as a percentage, the current screen resolution, and ON/OFF or name labels for the settings
 * toggles.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class enhancementsText : MonoBehaviour
{
	public string[] customText;
	public Text myText;
	
	public virtual void  Update (){
		// The bonus is stored as a fraction, so 0.25 shows as "+25% " followed by the localized
		// text.
		myText.text = ("+" + ((manager_save.energyRecoveryBonus * 100) + "% ") + customText[manager_save.language]);
	}
}

[System.Serializable]
public class resolutionSlider : MonoBehaviour
{
	public Slider mySlider;

	public virtual void  Awake (){
		// Slider positions index Screen.resolutions, so the max is the last index; for example, 8
		// resolutions give a range ending at 7.
		mySlider.maxValue = (Screen.resolutions.Length - 1);
	}
	
	public virtual void  Update (){
		mySlider.value = manager_save.resolution;
	}
}

[System.Serializable]
public class resolutionText : MonoBehaviour
{
	public Text myText;
	
	public virtual void  Update (){
		myText.text = (Screen.width + " x " + Screen.height);
	}
}

[System.Serializable]
public class text : MonoBehaviour
{
	public string[] customText;
	
	public virtual void  LateUpdate (){
		GetComponent<Text>().text = customText[manager_save.language];
	}
}

[System.Serializable]
public class toggle : MonoBehaviour
{
	public Text myText;
	
	public bool isFullscreen;
	public bool isVsync;
	public bool isLanguage;
	public bool isLayout;
	public bool isShadows;
	public bool isInvert;
	
	public virtual void  Update (){
		// Each flag writes myText on its own, so with several flags set the last one checked wins.
		if (isFullscreen == true) {
			if (manager_save.fullscreen == 0) {
				myText.text = "OFF";
			} else {
				myText.text = "ON";
			}
		}
		
		if (isVsync == true) {
			if (manager_save.vsync == 0) {
				myText.text = "OFF";
			} else {
				myText.text = "ON";
			}
		}
		
		if (isLanguage == true) {
			// Every nonzero language value shows Português.
			if (manager_save.language == 0) {
				myText.text = "English";
			} else {
				myText.text = "Português";
			}
		}
		
		if (isLayout == true) {
			// Layout values other than 0, 1 and 2 leave the text unchanged.
			if (manager_save.layout == 0) {
				if (manager_save.language == 0) {
					myText.text = "Mouse + Keyboard";
				} else {
					myText.text = "Mouse + Teclado";
				}
			} else if (manager_save.layout == 1) {
				if (manager_save.language == 0) {
					myText.text = "Xbox Controller";
				} else {
					myText.text = "Controle de Xbox";
				}
			} else if (manager_save.layout == 2) {
				if (manager_save.language == 0) {
					myText.text = "DualShock Controller";
				} else {
					myText.text = "Controle DualShock";
				}
			}
		}
		
		if (isShadows == true) {
			if (manager_save.shadows == 0) {
				myText.text = "OFF";
			} else {
				myText.text = "ON";
			}
		}
		
		if (isInvert == true) {
			if (manager_save.invert == 0) {
				myText.text = "OFF";
			} else {
				myText.text = "ON";
			}
		}
	}
}
