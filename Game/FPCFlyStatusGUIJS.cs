/*
 * Draws a draggable IMGUI window that shows the character controller's speed and lets the player
 * pick a flight mode on the FPCFlyJS on the same object. While the character is not flying, the
 * window also lets the player tune gravity, top speed and acceleration. Start caches that
 * component, the controller and the cursor manager on the object named Cursor. F8 in Update
 * toggles the window, and the cursor follows it when manageMouseCursor is set. OnGUI builds the
 * label style once and hands drawing to DoMyFPCWindowStatus, which writes toolbar and slider
 * values straight back into FPCFlyJS.
 */
using System;
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.UI;

[Serializable]
public class FPCFlyStatusGUIJS : MonoBehaviour {
	   public bool showFPCProFlyStatusWindow = true;	
	   public bool showOnlyWhenFlying;
	   public bool manageMouseCursor;
	   /// <summary>
	   /// Window position and size; OnGUI stores the rect that GUI.Window returns, so a drag by the
	   /// player persists here.
	   /// </summary>
	   public Rect FPCProFlyStatusGUIRect = new Rect(14,240,230,325);
	   private Color GUIColor = Color.white;
	   private GUIStyle style;
	   private FPCFlyJS myFPCFlyStatus;
	   private CharacterController controller;
	   /// <summary>
	   /// Toolbar index: 0 is Flow, 1 is Rocket and 2 is Rocket2, matching the order of
	   /// toolbarStrings and the switch that maps the index to FlyingType.
	   /// </summary>
	   private int toolbarInt;
	   private String[] toolbarStrings = new String[] {"Flow", "Rocket", "Rocket2"};
	   private FPCCursorManagerJS cursorMngr;
	   
		public void Start () {
			controller = (CharacterController) this.GetComponent(typeof(CharacterController));
			myFPCFlyStatus = (FPCFlyJS) this.GetComponent(typeof(FPCFlyJS));
			// Seeds the toolbar from the current flight mode.
			toolbarInt = (int) myFPCFlyStatus.flyType;
				
			cursorMngr = (FPCCursorManagerJS) GameObject.Find("Cursor").GetComponent(typeof(FPCCursorManagerJS));
			
			if (manageMouseCursor)
				cursorMngr.ShowCursor = showFPCProFlyStatusWindow?true:false;
		}
		
		public void Update () {
			if (Input.GetKeyDown(KeyCode.F8)) 
			{
				showFPCProFlyStatusWindow = !showFPCProFlyStatusWindow;
				if (manageMouseCursor)
					cursorMngr.ShowCursor = showFPCProFlyStatusWindow?true:false;
			}
		}
		
		private void OnGUI () {
			if (!showFPCProFlyStatusWindow)
				return;
			
			// When manageMouseCursor is set, the cursor is hidden while the window is suppressed
			// when not flying, and shown again with the window.
			if ( showOnlyWhenFlying && !FPCStatusJS.isFlying ) {
				if (manageMouseCursor)
					cursorMngr.ShowCursor = false;
				return;
			}
			if (manageMouseCursor)
				cursorMngr.ShowCursor = true;

        	// Built on the first OnGUI call because GUI.skin is only usable inside OnGUI, then
        	// reused.
        	if (style == null) {
        		style = new GUIStyle(GUI.skin.label);
        		style.normal.textColor = Color.white;
        		style.alignment = TextAnchor.MiddleLeft; 
        	}
			
			// Window id 4 must differ from the ids of any other GUI.Window drawn in the same
			// frame.
			FPCProFlyStatusGUIRect = GUI.Window (4,FPCProFlyStatusGUIRect, DoMyFPCWindowStatus, string.Empty);
		}

		public void DoMyFPCWindowStatus (int windowID) {
			
				// *************************** General values show *************************************
				Rect titleRect = new Rect(75,5,150,50);
				GUI.Label(titleRect, "FPC Pro Fly Status", style);
				
				Rect velocityRect = new Rect(10,50,65,20);
				GUI.Label(velocityRect, "Velocity:", style);
				// Velocity: 
        		velocityRect = new Rect(68,50,150,20);
        		// Only the speed value is green; the color is reset to white before the mode
        		// label.
        		GUI.color = Color.green;
        		GUI.Label(velocityRect, controller.velocity.magnitude.ToString(), style);				
				
				// *************************** Fly Mode *************************************
				GUI.color = Color.white;  // Recover to original color
				Rect flyModeRect = new Rect(10,70,200,20);
				switch ( toolbarInt ) {
					case 0 :
						GUI.Label(flyModeRect, "Fly Mode: Flow");
						break;
					case 1 :
						GUI.Label(flyModeRect, "Fly Mode: Rocket");
						break;
					case 2 :
						GUI.Label(flyModeRect, "Fly Mode: Rocket2");
						break;
				}

				flyModeRect = new Rect(20,90,180,20);
				toolbarInt = GUI.Toolbar(flyModeRect, toolbarInt, toolbarStrings);
				// This runs on every GUI event while the window is shown, so the toolbar's choice
				// overrides any flyType set elsewhere.
				switch ( toolbarInt ) {
					case 0 :
						myFPCFlyStatus.flyType = FlyingType.FLOW;												
						break;
					case 1 :
						myFPCFlyStatus.flyType = FlyingType.ROCKET;
						break;
					case 2 :
						myFPCFlyStatus.flyType = FlyingType.ROCKET2;
						break;
				}
								
								
				// *************************** Gravity *************************************
				if ( !FPCStatusJS.isFlying ) {
					
					// The tuning controls appear only while FPCStatusJS reports not flying, so
					// these values can't be changed from this panel mid-flight.
					GUI.color = Color.white;  
					Rect settingRect = new Rect(10,120,200,20);
					myFPCFlyStatus.useGravity = GUI.Toggle(settingRect, myFPCFlyStatus.useGravity, " Use Gravity");
					
					settingRect = new Rect(10,140,200,20);
					GUI.Label(settingRect, "Gravity: " + myFPCFlyStatus.gravity.ToString());
					
					settingRect = new Rect(20,160,180,10);
					// Sliders clamp to their ranges: gravity runs from 0 to 2, and speeds and
					// accelerations from 1 to 10.
					myFPCFlyStatus.gravity = GUI.HorizontalSlider(settingRect, myFPCFlyStatus.gravity, 0.0F, 2.0F);
					
					// *************************** Max Speed *************************************
					GUI.color = Color.white; 
					settingRect = new Rect(10,170,200,20);
					GUI.Label(settingRect, "Max Speed: " + myFPCFlyStatus.movement.maxForwardSpeed.ToString());
					
					settingRect = new Rect(20,190,180,10);
					myFPCFlyStatus.movement.maxForwardSpeed = GUI.HorizontalSlider(settingRect, myFPCFlyStatus.movement.maxForwardSpeed, 1.0F, 10.0F);

					// *************************** Acceleration *************************************
					GUI.color = Color.white; 
					settingRect = new Rect(10,200,200,20);
					GUI.Label(settingRect, "Max Accel: " + myFPCFlyStatus.movement.maxAcceleration.ToString());
					
					settingRect = new Rect(20,220,180,10);
					myFPCFlyStatus.movement.maxAcceleration = GUI.HorizontalSlider(settingRect, myFPCFlyStatus.movement.maxAcceleration, 1.0F, 10.0F);
					
					// *************************** Rocket2 *************************************
					if ( myFPCFlyStatus.flyType == FlyingType.ROCKET2 ) {
						GUI.color = Color.white; 
						// The extra Rocket2 limits sit below the shared ones and fill the rows
						// down to y 300, inside the 325-high window.
						settingRect = new Rect(10,240,200,20);
						GUI.Label(settingRect, "Rocket2 Max Speed: " + myFPCFlyStatus.rocket2Values.maxSpeed.ToString());
						
						settingRect = new Rect(20,260,180,10);
						myFPCFlyStatus.rocket2Values.maxSpeed = GUI.HorizontalSlider(settingRect, myFPCFlyStatus.rocket2Values.maxSpeed, 1.0F, 10.0F);
						
						GUI.color = Color.white; 
						settingRect = new Rect(10,280,200,20);
						GUI.Label(settingRect, "Rocket2 Max Accel: " + myFPCFlyStatus.rocket2Values.maxAcceleration.ToString());
						
						settingRect = new Rect(20,300,180,10);
						myFPCFlyStatus.rocket2Values.maxAcceleration = GUI.HorizontalSlider(settingRect, myFPCFlyStatus.rocket2Values.maxAcceleration, 1.0F, 10.0F);
					}
				}
				// A drag rect covering the whole screen is clipped to the window, so any empty
				// part of the window works as a drag handle.
				GUI.DragWindow (new Rect (0, 0, Screen.width, Screen.height));
		}
	public void Main() {}
}
