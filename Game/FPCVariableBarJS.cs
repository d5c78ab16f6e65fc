/*
 * Sizes a GUITexture bar to a value and fades it in or out together with a sibling backing bar.
 * Awake records the bar's original inset and alpha and finds the backing bar among the parent's
 * GUITexture children. Inicialize and SetCurrentValue scale the bar's width against the stored
 * maximum. StartFadeIn and StartFadeOut only set flags, and Update eases both alphas toward their
 * target each frame until they snap to it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

		[Serializable]
		public class FPCVariableBarJS : MonoBehaviour {
			/// <summary>
			/// The bar's drawn width is CurrentValue/MaximunValue of the original inset width;
			/// Inicialize sets both to the same value, so the bar starts full.
			/// </summary>
			private float MaximunValue = 100;
			private float CurrentValue = 100;
			/// <summary>
			/// Captured in Awake; every resize keeps its x, y and height and scales only the width.
			/// </summary>
			private Rect OrigPixelInset = new Rect (0, 0, 0, 0);
			/// <summary>
			/// Lerp rate shared by both fades and set by whichever fade was started last.
			/// </summary>
			private float speed = 1;
			private bool fadeIn = false;
			private bool fadeOut = false;
			private GUITexture behindBar;
			private float barOrigAlpha = 0.5f;
			private float behindBarOrigAlpha = 0.5f;

			public void Awake () {
				// Get the original position and size of the bar
				OrigPixelInset = GetComponent<GUITexture>().pixelInset;

				// Get the original Color of the Bar
				barOrigAlpha = GetComponent<GUITexture>().color.a;
				
				// Looking for the BehindBar
				Component[] GUI_ChildeNodes = transform.parent.GetComponentsInChildren (typeof(GUITexture));
				// Exactly two GUITextures are expected under the parent, this bar and the backing
				// bar; any other count leaves behindBar null, and the fades then change only this
				// bar.
				if (GUI_ChildeNodes.Length != 2)
					Debug.LogWarning ("Something its' wrong with some GUI Bar Inset. Not getting the two bars inside the GUI");
				else {
					// We are now assuming that one of the components is 'this'
					behindBar = (GUI_ChildeNodes [0].GetComponent (typeof(FPCVariableBarJS)) == null) ? 
                        GUI_ChildeNodes [0].GetComponent<GUITexture>() : GUI_ChildeNodes [1].GetComponent<GUITexture>();			
					
					if (behindBar)	// Get the original behindBar alpha
						behindBarOrigAlpha = behindBar.color.a;
				}

			}
			
			public void Update () {
				// Make the bar changes of Alpha (interpolating) to achieve nice FadeIn and when someone takes damage
				if (fadeIn) {
					if (behindBar) {
						Color behindColor = behindBar.color;
						// Lerp by speed times deltaTime closes that fraction of the remaining gap
						// each frame, e.g. speed 1 at 0.02 s per frame moves 2%, so the alpha only
						// approaches its target.
						behindColor.a = Mathf.Lerp(behindBar.color.a, behindBarOrigAlpha, speed * Time.deltaTime);
						behindBar.color = behindColor;
					}

					Color barColor = GetComponent<GUITexture>().color;
					barColor.a = Mathf.Lerp(GetComponent<GUITexture>().color.a, barOrigAlpha, speed * Time.deltaTime);
					GetComponent<GUITexture>().color = barColor;
					// The ease never lands exactly, so once within 0.05 both alphas are snapped to
					// their originals and the fade ends.
					if ( Mathf.Abs(GetComponent<GUITexture>().color.a - barOrigAlpha) < 0.05f ) {
						// Force to an original value	
						barColor = GetComponent<GUITexture>().color;
						barColor.a = barOrigAlpha;
						GetComponent<GUITexture>().color = barColor;
						if (behindBar) {
							Color behindColor = behindBar.color;
							behindColor.a = behindBarOrigAlpha;
							behindBar.color = behindColor;
						}

						fadeIn = false;
					}
				}
				// Let's Fade out the bar of life
				if (fadeOut) {
					if (behindBar) {
						Color behindColor = behindBar.color;
						behindColor.a = Mathf.Lerp(behindBar.color.a, 0, speed * Time.deltaTime);
						behindBar.color = behindColor;
					}

					Color barColor = GetComponent<GUITexture>().color;
					barColor.a = Mathf.Lerp(GetComponent<GUITexture>().color.a, 0, speed * Time.deltaTime);
					GetComponent<GUITexture>().color = barColor;
					// Same snap for the fade out: below 0.05 both alphas become zero and the flag
					// clears.
					if (GetComponent<GUITexture>().color.a < 0.05f) {
						// Force to zero
						barColor = GetComponent<GUITexture>().color;
						barColor.a = 0;
						GetComponent<GUITexture>().color = barColor;
						if (behindBar) {
							Color behindColor = behindBar.color;
							behindColor.a = 0;
							behindBar.color = behindColor;
						}
						fadeOut = false;
					}
				}
			}
			
			public void Inicialize ( float _value ){
				// Set the current Value and Maximun Value to fit the passed function arguments
				CurrentValue = _value;
				MaximunValue = _value;
				GetComponent<GUITexture>().pixelInset = new Rect(OrigPixelInset.x, OrigPixelInset.y, CurrentValue * OrigPixelInset.width/MaximunValue, OrigPixelInset.height);
			}
			
			public void SetCurrentValue ( float _value  ){
				CurrentValue = _value;
				// Example: with an original width of 200 and a maximum of 100, a value of 25 gives
				// a width of 25*200/100 = 50.
				GetComponent<GUITexture>().pixelInset = new Rect(OrigPixelInset.x, OrigPixelInset.y, CurrentValue * OrigPixelInset.width/MaximunValue, OrigPixelInset.height);
			}
			
			
			public void StartFadeIn( float _speed){
				// Start the fadeIn, without waiting
				speed = _speed;
				fadeIn = true;
				fadeOut = false;
			}
			
			/// <summary>
			/// Runs as a coroutine and must be started with StartCoroutine; a StartFadeIn during
			/// the wait doesn't stop it, and fadeOut is still set once the delay ends.
			/// </summary>
			public IEnumerator StartFadeOut ( float _speed , float _timeToWait){
				// Start the fadeOut, after _timeToWait
				speed = _speed;
				// This assure that the fadeIn will be canceled
				fadeIn = false;
				// We wait the delay time
				yield return new WaitForSeconds (_timeToWait);
				// Start the fadeOut itself
				fadeOut = true;
			}
		public void Main() {}
}
