/*
 * Animates the alpha of a screen image. FadeOut snaps it opaque and then clears it at 0.5 per
 * second. FadeIn snaps it transparent and fills it at 1 per second, and FadeInSlow does the same
 * at 0.5 per second. Each starter sets one flag and clears the others, so only one ramp moves the
 * alpha, and Update drops a flag once the alpha reaches its end.
 */
using UnityEngine;
using UnityEngine.UI;

public class fade : MonoBehaviour {
	
	public Image gp;
	public bool fadeIn, fadeInSlow, fadeOut;
	
	
	public void  Awake (){
		gp.color = new Color(gp.color.r, gp.color.g, gp.color.b, 1);
	}
	void  Start (){
		// Awake has already made the image opaque, so each scene opens covered and fades clear in
		// about two seconds.
		FadeOut();
	}
	
	
	void  Update (){	// fading in effect
		
		if (gp.color.a > 0 && fadeOut == true)
			gp.color = new Color(gp.color.r, gp.color.g, gp.color.b, gp.color.a - 0.5f * Time.deltaTime);
		else
			fadeOut = false;
		
		if (gp.color.a < 1 && fadeIn == true)
			gp.color = new Color(gp.color.r, gp.color.g, gp.color.b, gp.color.a + 1 * Time.deltaTime);
		else
			fadeIn = false;
		
		if (gp.color.a < 1 && fadeInSlow == true)
			gp.color = new Color(gp.color.r, gp.color.g, gp.color.b, gp.color.a + 0.5f * Time.deltaTime);
		else
			fadeInSlow = false;
	}
	
	public void  FadeIn (){	// fading in
		
		gp.color = new Color(gp.color.r, gp.color.g, gp.color.b, 0);
		fadeIn = true;
		fadeInSlow = false;
		fadeOut = false;
		
	}
	
	public void FadeOut (){ // fading out
		
		gp.color = new Color(gp.color.r, gp.color.g, gp.color.b, 1);
		fadeIn = false;
		fadeInSlow = false;
		fadeOut = true;
	}
	
	public void  FadeInSlow (){	// fading in slow
		
		gp.color = new Color(gp.color.r, gp.color.g, gp.color.b, 0);
		fadeIn = false;
		fadeInSlow = true;
		fadeOut = false;
	}
}
