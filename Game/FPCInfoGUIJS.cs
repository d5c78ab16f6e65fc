/*
 * Keeps running statistics about the character's movement and shows them in a draggable window
 * that F6 toggles. Once per frame, Update reads the static state flags on FPCStatusJS and adds
 * Time.deltaTime to a timer for each state combination that holds. It also raises a counter on
 * each false-to-true change of a flag, found by comparing the flag with a stored copy from the
 * last frame. OnGUI draws the same fields through DoMyFPCWindowInfo, and the Get methods hand them
 * to other scripts. No code in the class resets them.
 */
using System;

[Serializable]
public class FPCInfoGUIJS : UnityEngine.MonoBehaviour
{
	/// <summary>
	/// Toggled by F6 in Update. While it is false, OnGUI draws nothing, but the timers and counters
	/// keep updating.
	/// </summary>
	public bool showFPCProInfoWindow = true;
	/// <summary>
	/// Screen position and size of the window. GUI.Window returns the dragged rectangle each frame
	/// and it is stored back here, so the window stays where it was dropped.
	/// </summary>
	public UnityEngine.Rect FPCProInfoGUIRect = new UnityEngine.Rect(280, 16, 230, 415);
	private UnityEngine.Color GUIColor = UnityEngine.Color.white;
	private UnityEngine.GUIStyle style;
	private FPCStatusJS myFPCStatus;
	private FPCCharacterMotorJS motor;
	/// <summary>
	/// Seconds built up by summing Time.deltaTime over the frames in which each state held. For
	/// example, 30 frames of 0.02 s on the ground add 0.6 to timeGrounded.
	/// </summary>
	private float timeGrounded = 0;
	private float timeinAir = 0;
	private float timeinWater = 0;
	private float timeStopped = 0;
	private float timeWalking = 0;
	private float timeRunning = 0;
	private float timeSwimming = 0;
	private float timeDiving = 0;
	/// <summary>
	/// Each Prev flag holds the value its FPCStatusJS flag had last frame. The paired Count holds
	/// how many times that flag went from false to true.
	/// </summary>
	private bool isJumpingPrev = false;
	private int isJumpingCount = 0;
	private bool isPronedPrev = false;
	private int isPronedCount = 0;
	private bool isCrouchedPrev = false;
	private int isCrouchedCount = 0;
	private bool isSlidingPrev = false;
	private int isSlidingCount = 0;		
	private bool isInLadderPrev = false;
	private int isInLadderCount = 0;
	private bool isInLedgePrev = false;
	private int isInLedgeCount = 0;
	private bool isInLowLedgePrev = false;
	private int isInLowLedgeCount = 0;
	private bool isLowClimbingPrev = false;
	private int isLowClimbingCount = 0;
	private bool isKickingPrev = false;
	private int isKickingCount = 0;
	private bool isSideKickingPrev = false;
	private int isSideKickingCount = 0;
	/// <summary>
	/// Time.time when the latest jump began. Kicks that start within 0.2 s of it are taken back out
	/// of the jump count.
	/// </summary>
	private float internalJumpTime;
	/// <summary>
	/// Start times of the previous and the latest slide, used to ignore slides that begin within
	/// half a second of one another.
	/// </summary>
	private float internalSlidingTimePrev;
	private float internalSlidingTime;
	/// <summary>
	/// Read-only accessors for the accumulated timers and counters, for use by other components.
	/// </summary>
	public virtual float GetTimeGrounded()
	{
		return timeGrounded;
	}
	
	public virtual float GetTimeInAir()
	{
		return timeinAir;
	}
	
	public virtual float GetTimeInWater()
	{
		return timeinWater;
	}
	
	public virtual float GetTimeStopped()
	{
		return timeStopped;
	}
	
	public virtual float GetTimeWalking()
	{
		return timeWalking;
	}
	
	public virtual float GetTimeRunning()
	{
		return timeRunning;
	}
	
	public virtual float GetTimeSwimming()
	{
		return timeSwimming;
	}
	
	public virtual float GetTimeDiving()
	{
		return timeDiving;
	}
	
	public virtual int GetJumpingCount()
	{
		return isJumpingCount;
	}
	
	public virtual int GetPronedCount()
	{
		return isPronedCount;
	}
	
	public virtual int GetCrouchedCount()
	{
		return isCrouchedCount;
	}	

	public virtual int GetSlidingCount()
	{
		return isSlidingCount;
	}
	
	public virtual int GetInLadderCount()
	{
		return isInLadderCount;
	}	
	
	public virtual int GetInLedgeCount()
	{
		return isInLedgeCount;
	}	
	
	public virtual int GetInLowLedgeCount()
	{
		return isInLowLedgeCount;
	}
	
	public virtual int GetLowClimbingCount()
	{
		return isLowClimbingCount;
	}
	
	public virtual int GetKickingCount()
	{
		return isKickingCount;
	}
	
	public virtual int GetSideKickingCount()
	{
		return isSideKickingCount;
	}
	
	/// <summary>
	/// Looks up sibling components on the same GameObject once. GetComponent returns null when
	/// either one is absent.
	/// </summary>
	public virtual void Start()
	{
		myFPCStatus = ((FPCStatusJS) this.gameObject.GetComponent(typeof(FPCStatusJS)));
		motor = ((FPCCharacterMotorJS) this.GetComponent(typeof(FPCCharacterMotorJS)));
	}
	
	public virtual void Update()
	{		
		// F6 flips the window's visibility. FPCStatusGUIJS listens for the same key, so when both
		// are attached, both windows toggle together.
		if (UnityEngine.Input.GetKeyDown(UnityEngine.KeyCode.F6))
		{
			showFPCProInfoWindow = !showFPCProInfoWindow;
		}
		// Ground time leaves out frames spent climbing or on a ladder.
		if (FPCStatusJS.isInGround && !FPCStatusJS.isClimbing && !FPCStatusJS.isInLadder)
		{
			timeGrounded += UnityEngine.Time.deltaTime;
		}		
		// Walking and running are timed on the ground or in the air, but not while climbing or on
		// a ladder. Both timers can grow in the same frame if both flags are set.
		if (FPCStatusJS.isInGround || FPCStatusJS.isInAir)
		{
			if (!FPCStatusJS.isClimbing && !FPCStatusJS.isInLadder)
			{
				if (FPCStatusJS.isWalking)
				{
					timeWalking += UnityEngine.Time.deltaTime;
				}
				if (FPCStatusJS.isRunning)
				{
					timeRunning += UnityEngine.Time.deltaTime;
				}
			}
		}		
		// Hanging from a ledge is not counted as air time.
		if (FPCStatusJS.isInAir && !FPCStatusJS.isInLedge)
		{
			timeinAir += UnityEngine.Time.deltaTime;
		}		
		// Swimming and diving time are only added in frames that also add water time, so neither
		// can exceed timeinWater.
		if (FPCStatusJS.isInWater)
		{
			timeinWater += UnityEngine.Time.deltaTime;
			if (FPCStatusJS.isSwimming)
			{
				timeSwimming += UnityEngine.Time.deltaTime;
			}			
			if (FPCStatusJS.isDiving)
			{
				timeDiving += UnityEngine.Time.deltaTime;
			}
		}
		// Stopped time counts standing still while not in the air, on a ladder or on a ledge. It
		// also counts any stopped frame while flying, whatever the other flags say.
		if ((FPCStatusJS.isStop && !FPCStatusJS.isInAir && !FPCStatusJS.isInLadder && !FPCStatusJS.isInLedge) || (FPCStatusJS.isStop && FPCStatusJS.isFlying))
		{
			timeStopped += UnityEngine.Time.deltaTime;
		}
		// This branch runs only when the flag differs from Prev, so flipping Prev copies the new
		// value. The count rises only on the false-to-true edge, so a jump flag held across many
		// frames counts once.
		if (FPCStatusJS.isJumping != isJumpingPrev)
		{
			isJumpingPrev = !isJumpingPrev;
			isJumpingCount = (!FPCStatusJS.isJumping ? isJumpingCount : isJumpingCount + 1);
			if (FPCStatusJS.isJumping)
			{
				// Remember when this jump started, for the kick checks below.
				internalJumpTime = UnityEngine.Time.time;
			}
		}
		if (FPCStatusJS.isProned != isPronedPrev)
		{
			isPronedPrev = !isPronedPrev;
			isPronedCount = (!FPCStatusJS.isProned ? isPronedCount : isPronedCount + 1);
		}
		if (FPCStatusJS.isCrouched != isCrouchedPrev)
		{
			isCrouchedPrev = !isCrouchedPrev;
			isCrouchedCount = (!FPCStatusJS.isCrouched ? isCrouchedCount : isCrouchedCount + 1);
		}
		// A slide counts only if it starts more than 0.5 s after the previous slide start: starts
		// at 3.0 s and 3.3 s give one count, since 3.3 − 3.0 = 0.3. The stored time moves on even
		// for an ignored slide, so a chain at 3.0, 3.3 and 3.6 also counts once.
		if (FPCStatusJS.isSliding != isSlidingPrev)
		{
			isSlidingPrev = !isSlidingPrev;
			if (FPCStatusJS.isSliding)
			{
				internalSlidingTimePrev = internalSlidingTime;
				internalSlidingTime = UnityEngine.Time.time;
				if (internalSlidingTime - internalSlidingTimePrev > 0.5f)
				{
					isSlidingCount++;
				}
			}
		}
		if (FPCStatusJS.isInLadder != isInLadderPrev)
		{
			isInLadderPrev = !isInLadderPrev;
			isInLadderCount = (!FPCStatusJS.isInLadder ? isInLadderCount : isInLadderCount + 1);
		}
		if (FPCStatusJS.isInLedge != isInLedgePrev)
		{
			isInLedgePrev = !isInLedgePrev;
			isInLedgeCount = (!FPCStatusJS.isInLedge ? isInLedgeCount : isInLedgeCount + 1);
		}
		if (FPCStatusJS.isInLowLedge != isInLowLedgePrev)
		{
			isInLowLedgePrev = !isInLowLedgePrev;
			isInLowLedgeCount = (!FPCStatusJS.isInLowLedge ? isInLowLedgeCount : isInLowLedgeCount + 1);
		}
		if (FPCStatusJS.isLowClimbing != isLowClimbingPrev)
		{
			isLowClimbingPrev = !isLowClimbingPrev;
			isLowClimbingCount = (!FPCStatusJS.isLowClimbing ? isLowClimbingCount : isLowClimbingCount + 1);
		}
		// A kick that begins less than 0.2 s after a jump began takes that jump back out of the
		// jump count. A jump at 10.00 s followed by a kick at 10.15 s leaves the jump count as it
		// was before the jump and adds one kick. The subtraction happens only on the edge where
		// kicking turns true.
		if (FPCStatusJS.isSimpleKicking != isKickingPrev)
		{
			isKickingPrev = !isKickingPrev;
			isKickingCount = (!FPCStatusJS.isSimpleKicking ? isKickingCount : isKickingCount + 1);
			if (UnityEngine.Time.time < internalJumpTime + 0.2f)
			{
				isJumpingCount = (!FPCStatusJS.isSimpleKicking ? isJumpingCount : isJumpingCount - 1);
			}
		}		
		// Side kicks take a jump back out of the count under the same 0.2 s rule as simple kicks.
		if (FPCStatusJS.isSideKicking != isSideKickingPrev)
		{
			isSideKickingPrev = !isSideKickingPrev;
			isSideKickingCount = (!FPCStatusJS.isSideKicking ? isSideKickingCount : isSideKickingCount + 1);
			if (UnityEngine.Time.time < internalJumpTime + 0.2f)
			{
				isJumpingCount = (!FPCStatusJS.isSideKicking ? isJumpingCount : isJumpingCount - 1);
			}
		}
	}
	/// <summary>
	/// Draws nothing while hidden. The style is built on the first visible call, where GUI.skin can
	/// be read, and is then reused.
	/// </summary>
	void OnGUI()
	{
		if (!showFPCProInfoWindow) return;
		if (style == null)
		{
			style = new UnityEngine.GUIStyle(UnityEngine.GUI.skin.label);
			style.normal.textColor = UnityEngine.Color.white;
			style.alignment = UnityEngine.TextAnchor.MiddleLeft;
		}
    	// Window id 3 keeps this window apart from the status window, which uses id 1. The title
    	// is empty because DoMyFPCWindowInfo draws its own heading.
    	FPCProInfoGUIRect = UnityEngine.GUI.Window(3, FPCProInfoGUIRect, DoMyFPCWindowInfo, string.Empty);
	}
	
	/// <summary>
	/// Lays out one row per statistic, 20 pixels apart from y 35. Each row has a white caption at x
	/// 10 and the value in green at x 110, or at x 140 for the longer captions. GUI.color tints
	/// every later GUI call, so it is set before each label.
	/// </summary>
	public virtual void DoMyFPCWindowInfo(int windowID)
	{
		UnityEngine.Rect titleRect = new UnityEngine.Rect(75, 5, 150, 50);
		UnityEngine.GUI.Label(titleRect, "FPC Pro Info", style);
		UnityEngine.Rect labelRect = new UnityEngine.Rect(10, 35, 200, 50);
		UnityEngine.GUI.color = UnityEngine.Color.white;
		UnityEngine.GUI.Label(labelRect, "Time Grounded:", style);
		labelRect = new UnityEngine.Rect(110, 35, 150, 50);
		UnityEngine.GUI.color = UnityEngine.Color.green;
		UnityEngine.GUI.Label(labelRect, timeGrounded.ToString(), style);
		labelRect = new UnityEngine.Rect(10, 55, 200, 50);
		UnityEngine.GUI.color = UnityEngine.Color.white;
		UnityEngine.GUI.Label(labelRect, "Time in Air:", style);
		labelRect = new UnityEngine.Rect(110, 55, 150, 50);
		UnityEngine.GUI.color = UnityEngine.Color.green;
		UnityEngine.GUI.Label(labelRect, timeinAir.ToString(), style);
		labelRect = new UnityEngine.Rect(10, 75, 200, 50);
		UnityEngine.GUI.color = UnityEngine.Color.white;
		UnityEngine.GUI.Label(labelRect, "Time in Water:", style);
		labelRect = new UnityEngine.Rect(110, 75, 150, 50);
		UnityEngine.GUI.color = UnityEngine.Color.green;
		UnityEngine.GUI.Label(labelRect, timeinWater.ToString(), style);
		labelRect = new UnityEngine.Rect(10, 95, 200, 50);
		UnityEngine.GUI.color = UnityEngine.Color.white;
		UnityEngine.GUI.Label(labelRect, "Time Stopeed:", style);
		labelRect = new UnityEngine.Rect(110, 95, 150, 50);
		UnityEngine.GUI.color = UnityEngine.Color.green;
		UnityEngine.GUI.Label(labelRect, timeStopped.ToString(), style);
		labelRect = new UnityEngine.Rect(10, 115, 200, 50);
		UnityEngine.GUI.color = UnityEngine.Color.white;
		UnityEngine.GUI.Label(labelRect, "Time Walking:", style);
		labelRect = new UnityEngine.Rect(110, 115, 150, 50);
		UnityEngine.GUI.color = UnityEngine.Color.green;
		UnityEngine.GUI.Label(labelRect, timeWalking.ToString(), style);
		labelRect = new UnityEngine.Rect(10, 135, 200, 50);
		UnityEngine.GUI.color = UnityEngine.Color.white;
		UnityEngine.GUI.Label(labelRect, "Time Running:", style);
		labelRect = new UnityEngine.Rect(110, 135, 150, 50);
		UnityEngine.GUI.color = UnityEngine.Color.green;
		UnityEngine.GUI.Label(labelRect, timeRunning.ToString(), style);
		labelRect = new UnityEngine.Rect(10, 155, 200, 50);
		UnityEngine.GUI.color = UnityEngine.Color.white;
		UnityEngine.GUI.Label(labelRect, "Time Swimming:", style);
		labelRect = new UnityEngine.Rect(110, 155, 150, 50);
		UnityEngine.GUI.color = UnityEngine.Color.green;
		UnityEngine.GUI.Label(labelRect, timeSwimming.ToString(), style);
		labelRect = new UnityEngine.Rect(10, 175, 200, 50);
		UnityEngine.GUI.color = UnityEngine.Color.white;
		UnityEngine.GUI.Label(labelRect, "Time Diving:", style);
		labelRect = new UnityEngine.Rect(110, 175, 150, 50);
		UnityEngine.GUI.color = UnityEngine.Color.green;
		UnityEngine.GUI.Label(labelRect, timeDiving.ToString(), style);
		labelRect = new UnityEngine.Rect(10, 195, 200, 50);
		UnityEngine.GUI.color = UnityEngine.Color.white;
		UnityEngine.GUI.Label(labelRect, "Jump Count:", style);
		labelRect = new UnityEngine.Rect(110, 195, 150, 50);
		UnityEngine.GUI.color = UnityEngine.Color.green;
		UnityEngine.GUI.Label(labelRect, isJumpingCount.ToString(), style);
		labelRect = new UnityEngine.Rect(10, 215, 200, 50);
		UnityEngine.GUI.color = UnityEngine.Color.white;
		UnityEngine.GUI.Label(labelRect, "Prone Count:", style);
		labelRect = new UnityEngine.Rect(110, 215, 150, 50);
		UnityEngine.GUI.color = UnityEngine.Color.green;
		UnityEngine.GUI.Label(labelRect, isPronedCount.ToString(), style);
		labelRect = new UnityEngine.Rect(10, 235, 200, 50);
		UnityEngine.GUI.color = UnityEngine.Color.white;
		UnityEngine.GUI.Label(labelRect, "Crouch Count:", style);
		labelRect = new UnityEngine.Rect(110, 235, 150, 50);
		UnityEngine.GUI.color = UnityEngine.Color.green;
		UnityEngine.GUI.Label(labelRect, isCrouchedCount.ToString(), style);
		labelRect = new UnityEngine.Rect(10, 255, 200, 50);
		UnityEngine.GUI.color = UnityEngine.Color.white;
		UnityEngine.GUI.Label(labelRect, "Slide Count:", style);
		labelRect = new UnityEngine.Rect(110, 255, 150, 50);
		UnityEngine.GUI.color = UnityEngine.Color.green;
		UnityEngine.GUI.Label(labelRect, isSlidingCount.ToString(), style);
		labelRect = new UnityEngine.Rect(10, 275, 200, 50);
		UnityEngine.GUI.color = UnityEngine.Color.white;
		UnityEngine.GUI.Label(labelRect, "In Ladder Count:", style);
		labelRect = new UnityEngine.Rect(110, 275, 150, 50);
		UnityEngine.GUI.color = UnityEngine.Color.green;
		UnityEngine.GUI.Label(labelRect, isInLadderCount.ToString(), style);
		labelRect = new UnityEngine.Rect(10, 295, 200, 50);
		UnityEngine.GUI.color = UnityEngine.Color.white;
		UnityEngine.GUI.Label(labelRect, "Ledge Hanging Count:", style);
		labelRect = new UnityEngine.Rect(140, 295, 150, 50);
		UnityEngine.GUI.color = UnityEngine.Color.green;
		UnityEngine.GUI.Label(labelRect, isInLedgeCount.ToString(), style);
		labelRect = new UnityEngine.Rect(10, 315, 200, 50);
		UnityEngine.GUI.color = UnityEngine.Color.white;
		UnityEngine.GUI.Label(labelRect, "Kick Count:", style);
		labelRect = new UnityEngine.Rect(110, 315, 150, 50);
		UnityEngine.GUI.color = UnityEngine.Color.green;
		UnityEngine.GUI.Label(labelRect, isKickingCount.ToString(), style);
		labelRect = new UnityEngine.Rect(10, 335, 200, 50);
		UnityEngine.GUI.color = UnityEngine.Color.white;
		UnityEngine.GUI.Label(labelRect, "SideKick Count:", style);
		labelRect = new UnityEngine.Rect(110, 335, 150, 50);
		UnityEngine.GUI.color = UnityEngine.Color.green;
		UnityEngine.GUI.Label(labelRect, isSideKickingCount.ToString(), style);
		// The two obstacle rows show the low-ledge and low-climbing counters.
		labelRect = new UnityEngine.Rect(10, 355, 200, 50);
		UnityEngine.GUI.color = UnityEngine.Color.white;
		UnityEngine.GUI.Label(labelRect, "Near Obstacle Count:", style);
		labelRect = new UnityEngine.Rect(140, 355, 150, 50);
		UnityEngine.GUI.color = UnityEngine.Color.green;
		UnityEngine.GUI.Label(labelRect, isInLowLedgeCount.ToString(), style);
		labelRect = new UnityEngine.Rect(10, 375, 200, 50);
		UnityEngine.GUI.color = UnityEngine.Color.white;
		UnityEngine.GUI.Label(labelRect, "Jump Obstacle Count:", style);
		labelRect = new UnityEngine.Rect(140, 375, 150, 50);
		UnityEngine.GUI.color = UnityEngine.Color.green;
		UnityEngine.GUI.Label(labelRect, isLowClimbingCount.ToString(), style);
		// A drag area as large as the screen covers the whole window, so the window can be dragged
		// from any point in it.
		UnityEngine.GUI.DragWindow(new UnityEngine.Rect(0, 0, UnityEngine.Screen.width, UnityEngine.Screen.height));
	}


	public virtual void Main() { }
}
