/*
 * FadeOut snaps the image opaque. Update then lowers its alpha by 0.5 per second, taking about two
 * seconds, and clears the flag at zero.
 */
using UnityEngine;
using UnityEngine.UI;

public class fadeGlasses : MonoBehaviour {
	
	public Image fade;
	public bool fadeOut;

	
	
	void  Update (){
	if (fade.color.a > 0 && fadeOut == true)
			fade.color = new Color(fade.color.r, fade.color.g, fade.color.b, fade.color.a - 0.5f * Time.deltaTime);
		else
			fadeOut = false;
	
	}
	
	public void FadeOut (){
		
		fade.color = new Color(fade.color.r, fade.color.g, fade.color.b, 1);
		fadeOut = true;
	}
}
