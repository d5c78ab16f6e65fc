/*
 * Every frame, dims a slider's arrow image to alpha 0.05 when the slider is at its max
 * (isMaxValue) or its min (isMinValue), and restores full alpha otherwise.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class arrow : MonoBehaviour
{
	public Image myArrow;
	public Slider mySlider;
	
	public bool isMaxValue;
	public bool isMinValue;
	
	public virtual void  Update (){
		if (isMaxValue == true) {
			if (mySlider.value == mySlider.maxValue) {
				Color tempColor;
				tempColor = myArrow.color;
				tempColor.a = 0.05f;
				myArrow.color = tempColor;
			} else {
				Color tempColor;
				tempColor = myArrow.color;
				tempColor.a = 1;
				myArrow.color = tempColor;
			}
		}
		// With both flags set, this min check runs last and decides the alpha.
		if (isMinValue == true) {
			if (mySlider.value == mySlider.minValue) {
				Color tempColor;
				tempColor = myArrow.color;
				tempColor.a = 0.05f;
				myArrow.color = tempColor;
			} else {
				Color tempColor;
				tempColor = myArrow.color;
				tempColor.a = 1;
				myArrow.color = tempColor;
			}
		}
	}
}
