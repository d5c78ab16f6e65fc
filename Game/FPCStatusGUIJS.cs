/*
 * Shows the character's current movement state as text in a draggable window, and can also log
 * that state to the console every frame. Update toggles the window with F6 and, while
 * showConsoleStatus is set, calls ShowStatus. OnGUI draws the window through DoMyFPCWindowStatus,
 * which turns the static flags on FPCStatusJS into Velocity, Position and Action rows, plus the
 * name of the object below. Several flags can hold at once, and labels written later to the same
 * rectangle are drawn on top of earlier ones, so the order of the checks decides what stays
 * readable.
 */
using System;

[Serializable]
public class FPCStatusGUIJS : UnityEngine.MonoBehaviour
{
	/// <summary>
	/// When true, Update logs a block of lines every frame.
	/// </summary>
	public bool showConsoleStatus = false;
	public bool showFPCProStatusWindow = true;
	/// <summary>
	/// Stored back from GUI.Window each frame so a dragged window keeps its place.
	/// </summary>
	public UnityEngine.Rect FPCProStatusGUIRect = new UnityEngine.Rect(14, 65, 230, 165);
	private UnityEngine.Color GUIColor = UnityEngine.Color.white;
	private UnityEngine.GUIStyle style;
	private FPCStatusJS myFPCStatus;

	/// <summary>
	/// Cached for the object-below query and the sustained-mode toggle. Both dereference it in
	/// DoMyFPCWindowStatus, so the component must sit on the same GameObject.
	/// </summary>
	public virtual void Start()
	{
		myFPCStatus = ((FPCStatusJS) this.gameObject.GetComponent(typeof(FPCStatusJS)));
	}
	
	public virtual void Update()
	{			
		if (UnityEngine.Input.GetKeyDown(UnityEngine.KeyCode.F6))
		{
			showFPCProStatusWindow = !showFPCProStatusWindow;
		}
		// Logging runs every frame, whether or not the window is shown.
		if (showConsoleStatus)
		{
			ShowStatus();
		}
	}	
	void OnGUI()
	{
		if (!showFPCProStatusWindow) return;
		// Built on the first visible OnGUI call, where GUI.skin can be read, and reused after
		// that.
		if (style == null)
		{
			style = new UnityEngine.GUIStyle(UnityEngine.GUI.skin.label);
			style.normal.textColor = UnityEngine.Color.white;
			style.alignment = UnityEngine.TextAnchor.MiddleLeft;
		}
    	// Window id 1 keeps this window apart from the info window's id 3.
    	FPCProStatusGUIRect = UnityEngine.GUI.Window(1, FPCProStatusGUIRect, DoMyFPCWindowStatus, string.Empty);
	}
	
	/// <summary>
	/// Builds text rows at y 35, 55 and 75, with captions at x 10 and values at x 68. The
	/// object-below row follows at y 95, and an optional toggle at y 140. GUI.color is reset to
	/// white before each caption because it tints every GUI call that follows.
	/// </summary>
	public virtual void DoMyFPCWindowStatus(int windowID)
	{		
		UnityEngine.Rect titleRect = new UnityEngine.Rect(75, 5, 150, 50);
		UnityEngine.GUI.Label(titleRect, "FPC Pro Status", style);
		UnityEngine.Rect labelRect;
		labelRect = new UnityEngine.Rect(10, 35, 200, 50);
		UnityEngine.GUI.Label(labelRect, "Velocity:", style);
		labelRect = new UnityEngine.Rect(68, 35, 150, 50);
		// Without sliding, the three checks are independent, so if more than one flag holds, their
		// texts print over each other. With sliding, else-if keeps only the first match, in the
		// order stop, walking, running.
		if (!FPCStatusJS.isSliding)
		{
			if (FPCStatusJS.isStop)
			{
				UnityEngine.GUI.color = UnityEngine.Color.green;
				UnityEngine.GUI.Label(labelRect, "Is Stop", style);
			}
			if (FPCStatusJS.isWalking)
			{
				UnityEngine.GUI.color = UnityEngine.Color.blue;
				UnityEngine.GUI.Label(labelRect, "Is Walking", style);
			}
			if (FPCStatusJS.isRunning)
			{
				UnityEngine.GUI.color = UnityEngine.Color.red;
				UnityEngine.GUI.Label(labelRect, "Is Runing", style);
			}
		}
		else
		{
			if (FPCStatusJS.isStop)
			{
				UnityEngine.GUI.color = UnityEngine.Color.green;
				UnityEngine.GUI.Label(labelRect, "Is Stop and Sliding", style);
			}
			else if (FPCStatusJS.isWalking)
			{
				UnityEngine.GUI.color = UnityEngine.Color.blue;
				UnityEngine.GUI.Label(labelRect, "Is Walking and Sliding", style);
			}
			else if (FPCStatusJS.isRunning)
			{
				UnityEngine.GUI.color = UnityEngine.Color.red;
				UnityEngine.GUI.Label(labelRect, "Is Runing and Sliding", style);
			}
		}
		UnityEngine.GUI.color = UnityEngine.Color.white;
		UnityEngine.Rect positionRect = new UnityEngine.Rect(10, 55, 200, 50);
		UnityEngine.GUI.Label(positionRect, "Position:", style);
		positionRect = new UnityEngine.Rect(68, 55, 170, 50);
		// Ground and water combine into three exclusive cases: green for dry ground, and red for
		// water with or without ground. In each case a ladder outranks the other attachment. With
		// neither ground nor water, the row stays empty unless the air check below fills it.
		if (FPCStatusJS.isInGround && !FPCStatusJS.isInWater)
		{
			UnityEngine.GUI.color = UnityEngine.Color.green;
			if (!FPCStatusJS.isInLadder && !FPCStatusJS.isInLowLedge)
			{
				UnityEngine.GUI.Label(positionRect, "Is Grounded", style);
			}
			else
			{
				if (FPCStatusJS.isInLadder)
				{
					UnityEngine.GUI.Label(positionRect, "Is Grounded and Ladder", style);
				}
				else
				{
					if (FPCStatusJS.isInLowLedge)
					{
						UnityEngine.GUI.Label(positionRect, "Is Grounded and LowLedge", style);
					}
				}
			}
		}
		else
		{
			if (!FPCStatusJS.isInGround && FPCStatusJS.isInWater)
			{
				UnityEngine.GUI.color = UnityEngine.Color.red;
				if (!FPCStatusJS.isInLadder && !FPCStatusJS.isInLedge)
				{
					UnityEngine.GUI.Label(positionRect, "Is In Water", style);
				}
				else
				{
					if (FPCStatusJS.isInLadder)
					{
						UnityEngine.GUI.Label(positionRect, "Is In Water and Ladder", style);
					}
					else
					{
						if (FPCStatusJS.isInLedge)
						{
							UnityEngine.GUI.Label(positionRect, "Is In Water and Ledge", style);
						}
					}
				}
			}
			else
			{
				if (FPCStatusJS.isInGround && FPCStatusJS.isInWater)
				{
					UnityEngine.GUI.color = UnityEngine.Color.red;
					if (!FPCStatusJS.isInLadder && !FPCStatusJS.isInLedge)
					{
						UnityEngine.GUI.Label(positionRect, "Is Grounded InWater", style);
					}
					else
					{
						if (FPCStatusJS.isInLadder)
						{
							UnityEngine.GUI.Label(positionRect, "Is Grounded InWater and Ladder", style);
						}
						else
						{
							if (FPCStatusJS.isInLedge)
							{
								UnityEngine.GUI.Label(positionRect, "Is Grounded InWater and Ledge", style);
							}
						}
					}
				}
			}
		}
		// The in-air text goes into the same rectangle after the ground and water text, in blue,
		// so it is drawn over any of them.
		if (FPCStatusJS.isInAir)
		{
			UnityEngine.GUI.color = UnityEngine.Color.blue;
			if (!FPCStatusJS.isInLadder && !FPCStatusJS.isInLedge)
			{
				UnityEngine.GUI.Label(positionRect, "Is In Air", style);
			}
			else
			{
				if (FPCStatusJS.isInLadder)
				{
					UnityEngine.GUI.Label(positionRect, "Is In Air and Ladder", style);
				}
				else
				{
					if (FPCStatusJS.isInLedge)
					{
						UnityEngine.GUI.Label(positionRect, "Is In Air and Ledge", style);
					}
				}
			}
		}
		UnityEngine.GUI.color = UnityEngine.Color.white;
		UnityEngine.Rect actionRect = new UnityEngine.Rect(10, 75, 200, 50);
		UnityEngine.GUI.Label(actionRect, "Action:", style);
		actionRect = new UnityEngine.Rect(68, 75, 175, 50);
		// Wall running replaces the whole jump and stance chain. While jumping, the first match
		// wins in the order proned, proning, crouched, crouching, climbing; otherwise the text is
		// plain jumping.
		if (FPCStatusJS.isWallRunning)
		{ 
			UnityEngine.GUI.color = UnityEngine.Color.red;
			UnityEngine.GUI.Label(actionRect, "Is Wall Running.", style);
		}
		else
		{
			if (FPCStatusJS.isJumping)
			{
				UnityEngine.GUI.color = UnityEngine.Color.red;
				if (FPCStatusJS.isProned)
				{
					UnityEngine.GUI.Label(actionRect, "Is Jumping and Proned.", style);
				}
				else
				{
					if (FPCStatusJS.isPerformingProne)
					{
						UnityEngine.GUI.Label(actionRect, "Is Jumping and Proning.", style);
					}
					else
					{
						if (FPCStatusJS.isCrouched)
						{
							UnityEngine.GUI.Label(actionRect, "Is Jumping and Crouched.", style);
						}
						else
						{
							if (FPCStatusJS.isPerformingCrouch)
							{
								UnityEngine.GUI.Label(actionRect, "Is Jumping and Crouching.", style);
							}
							else
							{
								if(FPCStatusJS.isClimbing || FPCStatusJS.isLowClimbing)
								{
									string climbTxt = FPCStatusJS.isClimbing ? "Is Climbing." : "Is Climbing LowLedge.";
									UnityEngine.GUI.Label(actionRect, climbTxt, style);
								}
								else
								{
									UnityEngine.GUI.Label(actionRect, "Is Jumping", style);
								}
							}
						}
					}
				}
			}
			else
			{
				// Off the jump, the order is sliding, crouched, crouching, proned, proning, and
				// nothing is drawn when none of them holds.
				UnityEngine.GUI.color = UnityEngine.Color.magenta;
				if (FPCStatusJS.isSliding)
				{
					UnityEngine.GUI.Label(actionRect, "Is Sliding", style);
				}
				else
				{
					if (FPCStatusJS.isCrouched)
					{
						UnityEngine.GUI.Label(actionRect, "Is Crouched", style);
					}
					else
					{
						if (FPCStatusJS.isPerformingCrouch)
						{
							UnityEngine.GUI.Label(actionRect, "Is Crouching.", style);
						}
						else
						{
							if (FPCStatusJS.isProned)
							{
								UnityEngine.GUI.Label(actionRect, "Is Proned", style);
							}
							else
							{
								if (FPCStatusJS.isPerformingProne)
								{
									UnityEngine.GUI.Label(actionRect, "Is Proning.", style);
								}
							}
						}
					}
				}
			}
		}
		// The checks from here on are independent and draw into the same action rectangle. Kick,
		// climbing, swimming, diving, flying and idle text therefore print over whatever the chain
		// above drew.
		UnityEngine.GUI.color = UnityEngine.Color.red;
		if (FPCStatusJS.isSimpleKicking)
		{
			UnityEngine.GUI.Label(actionRect, "Is Kicking", style);
		}
		if (FPCStatusJS.isSideKicking)
		{
			UnityEngine.GUI.Label(actionRect, "Is Side Kicking", style);
		}
		// Climbing text is only added outside water and away from a low ledge. The swim and dive
		// checks below mention climbing in their own text.
		if (FPCStatusJS.isClimbing || FPCStatusJS.isLowClimbing)
		{
			if (!FPCStatusJS.isInWater && !FPCStatusJS.isInLowLedge)
			{
				string climbTxt = FPCStatusJS.isClimbing ? "Is Climbing." : "Is Climbing LowLedge.";
				UnityEngine.GUI.Label(actionRect, climbTxt, style);
			}
		}
		UnityEngine.GUI.color = UnityEngine.Color.blue;
		if (FPCStatusJS.isSwimming)
		{
			if (FPCStatusJS.isClimbing || FPCStatusJS.isLowClimbing)
			{
				UnityEngine.GUI.Label(actionRect, "Is Swiming and Climbing", style);
			}
			else
			{
				UnityEngine.GUI.Label(actionRect, "Is Swiming", style);
			}
		}
		if (FPCStatusJS.isDiving)
		{
			if (FPCStatusJS.isClimbing || FPCStatusJS.isLowClimbing)
			{
				UnityEngine.GUI.Label(actionRect, "Is Diving and Climbing", style);
			}
			else
			{
				UnityEngine.GUI.Label(actionRect, "Is Diving", style);
			}
		}
		if (FPCStatusJS.isFlying)
		{
			UnityEngine.GUI.Label(actionRect, "Is Flying", style);
		}		
		// The idle text is refined in the order sliding, ledge, low ledge.
		if (FPCStatusJS.isDoingNothing)
		{
			UnityEngine.GUI.color = UnityEngine.Color.green;
			if (!FPCStatusJS.isInLedge && !FPCStatusJS.isInLowLedge && !FPCStatusJS.isSliding)
			{
				UnityEngine.GUI.Label(actionRect, "Is Doing Nothing", style);
			}
			else
			{
				if (FPCStatusJS.isSliding)
				{
					UnityEngine.GUI.Label(actionRect, "Is Sliding", style);
				}
				else
				{
					if (FPCStatusJS.isInLedge)
					{
						UnityEngine.GUI.Label(actionRect, "Is Hanging from a Ledge", style);
					}
					else
					{
						if (FPCStatusJS.isInLowLedge)
						{
							UnityEngine.GUI.Label(actionRect, "Is Behind a LowLedge", style);
						}
					}
				}
			}
		}
		UnityEngine.GUI.color = UnityEngine.Color.white;
		UnityEngine.Rect objBelowRect = new UnityEngine.Rect(10, 95, 200, 50);
		UnityEngine.GUI.Label(objBelowRect, "Obj Below:", style);
		objBelowRect = new UnityEngine.Rect(75, 95, 200, 50);
		// Shows the name of the object GetObjectBelow reports, or a red Nothing when it returns
		// null.
		if (myFPCStatus.GetObjectBelow() != null)
		{
			UnityEngine.GUI.color = UnityEngine.Color.green;
			UnityEngine.GUI.Label(objBelowRect, myFPCStatus.GetObjectBelow().name, style);
		}
		else
		{
			UnityEngine.GUI.color = UnityEngine.Color.red;
			UnityEngine.GUI.Label(objBelowRect, "Nothing", style);
		}
		// The toggle appears only when useSustainedKey is set. GUI.Toggle returns the clicked
		// state, which is written straight back to GUISustainedMode each frame.
		if (myFPCStatus.useSustainedKey)
		{
			UnityEngine.GUI.color = UnityEngine.Color.white;
			UnityEngine.Rect sustainedRect = new UnityEngine.Rect(10, 140, 200, 50);
			myFPCStatus.GUISustainedMode = UnityEngine.GUI.Toggle(sustainedRect, myFPCStatus.GUISustainedMode, " Sustained Mode.(Key 'F8')");
		}
		// Covering the whole screen makes every point of the window a drag handle.
		UnityEngine.GUI.DragWindow(new UnityEngine.Rect(0, 0, UnityEngine.Screen.width, UnityEngine.Screen.height));
	}
	
	/// <summary>
	/// Writes a separator and then one console line for each flag that is set. The checks are not
	/// exclusive, so one frame can log several states.
	/// </summary>
	private void ShowStatus()
	{
		UnityEngine.Debug.Log("---=====================---.");
		if (FPCStatusJS.isStop)
		{
			UnityEngine.Debug.Log("FPCPro is Stop.");
		}
		if (FPCStatusJS.isWalking)
		{
			UnityEngine.Debug.Log("FPCPro is Walking.");
		}
		if (FPCStatusJS.isRunning)
		{
			UnityEngine.Debug.Log("FPCPro is Running.");
		}		
		if (FPCStatusJS.isSliding)
		{
			UnityEngine.Debug.Log("FPCPro is isSliding.");
		}
		if (FPCStatusJS.isInAir)
		{
			UnityEngine.Debug.Log("FPCPro is In Air.");
		}
		if (FPCStatusJS.isJumping)
		{
			UnityEngine.Debug.Log("FPCPro is Jumping.");
		}
		if (FPCStatusJS.isCrouched)
		{
			UnityEngine.Debug.Log("FPCPro is Crouched.");
		}
		if (FPCStatusJS.isPerformingCrouch)
		{
			UnityEngine.Debug.Log("FPCPro is Crouching.");
		}
		if (FPCStatusJS.isProned)
		{
			UnityEngine.Debug.Log("FPCPro is Proned.");
		}
		if (FPCStatusJS.isPerformingProne)
		{
			UnityEngine.Debug.Log("FPCPro is Proning.");
		}
		if (FPCStatusJS.isSimpleKicking)
		{
			UnityEngine.Debug.Log("FPCPro is Kicking.");
		}
		if (FPCStatusJS.isSideKicking)
		{
			UnityEngine.Debug.Log("FPCPro is Side Jumping.");
		}
		if(FPCStatusJS.isClimbing || FPCStatusJS.isLowClimbing)
		{
			UnityEngine.Debug.Log("FPCPro is  Climbing.");
		}
		if (FPCStatusJS.isSwimming)
		{
			UnityEngine.Debug.Log("FPCPro is Swiming.");
		}
		if (FPCStatusJS.isDiving)
		{
			UnityEngine.Debug.Log("FPCPro is Diving.");
		}
		if (FPCStatusJS.isOverPlatform)
		{
			UnityEngine.Debug.Log("FPCPro is Over a Platform.");
		}
		if (FPCStatusJS.isInLadder)
		{
			UnityEngine.Debug.Log("FPCPro is in Ladder.");
		}
		if (FPCStatusJS.isInLedge)
		{
			UnityEngine.Debug.Log("FPCPro is in Ledge.");
		}
		if (FPCStatusJS.isInLowLedge)
		{
			UnityEngine.Debug.Log("FPCPro is inLowLedge.");
		}		
	}
	
	/// <summary>
	/// Logs which of the jump, simple kick and side kick detection flags are set.
	/// </summary>
	private void ShowKeyStatus()
	{
		if(FPCStatusJS.isJumpDetected)
		{
			UnityEngine.Debug.Log("Simple Jump Detected.");
		}
		if(FPCStatusJS.isSimpleKickDetected)
		{
			UnityEngine.Debug.Log("Simple Kick Detected.");
		}
		if(FPCStatusJS.isSideKickDetected)
		{
			UnityEngine.Debug.Log("Side Kick Detected.");
		}
	}

	public virtual void Main() { }
}
