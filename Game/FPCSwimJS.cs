/*
 * Moves a CharacterController through water in place of FPCCharacterMotorJS, which is disabled
 * while swimming. Trigger callbacks on objects tagged "Water" and "WaterTrigger" set the static
 * FPCStatusJS flags. SetDivingTime, sent by FPCUnderwaterJS, switches between surface swimming and
 * diving. While either flag is set, Update turns camera-forward input into a speed-scaled move
 * with its own gravity rules. An oxygen timer drains while diving and refills otherwise, shown on
 * a UI slider, and costs health at intervals once it is empty.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class SwimOptions
{
  [Tooltip("Can Swim Backwards? if not, if the player tries it the FPC Pro will not move.")]
  public bool canSwimBackwards;

  [Tooltip("Can Swim Backwards? if not, if the player tries it the FPC Pro will not move.")]
  public SwimType swimStyle;

  [Tooltip("Minimum speed when swimming.")]
  public float minSpeed;

  [Tooltip("Maximum speed when swimming.")]
  public float maxSpeed;

  /// <summary>
  /// In Linear style this is the per-second easing factor toward maxSpeed; in Strokes style it
  /// scales Time.time inside PingPong.
  /// </summary>
  [Tooltip("Acceleration/deceleration ratio.")]
  public float accelRatio;

  /// <summary>
  /// With these defaults, Linear swimming settles near 1 + 3 = 4 units per second, and Strokes
  /// swimming swings between 1 and 4.
  /// </summary>
  public SwimOptions()
  {
    swimStyle = SwimType.Linear;
    minSpeed = 1;
    maxSpeed = 3;
    accelRatio = 3;
  }
}

/// <summary>
/// Used instead of swim whenever FPCStatusJS.isRunning is set and canSprint is true; canSprint is
/// also passed to other components through EnableSprint and SetSprint messages.
/// </summary>
[System.Serializable]
public class SwimSprintOptions
{
  [Tooltip("Sprint when swimming can be deactivated.")]
  public bool canSprint;

  [Tooltip("Minimum speed when sprinting.")]
  public float minSpeed;

  [Tooltip("Maximum speed when sprinting.")]
  public float maxSpeed;

  [Tooltip("Acceleration/deceleration ratio.")]
  public float accelRatio;

  public SwimSprintOptions()
  {
    canSprint = true;
    minSpeed = 2;
    maxSpeed = 4;
    accelRatio = 6;
  }
}

[System.Serializable]
[RequireComponent(typeof(CharacterController))]
public class FPCSwimJS : MonoBehaviour
{
  [Tooltip("The effect  is shown when the FPC Pro's head gets out the water surface. It's a splash of water made with particles. (FPCPro/Prefabs/Water/WaterSplash Particle System)")]
  [Header("Swim visual effects")]
  public GameObject watersplashEffect;

  [Tooltip("The GUITexture that shows the oxygen the FPC Pro has (UI oxygen Bar).")]
  public Slider SwimGUI;

  [Tooltip("The effect type you want to be used (Indie, Pro, Pro-Indie). Those effects are the underwater and waterdrop (when  the FPC gets out a water drop effect is shown). Indie and Pro effects should be chosen depending on your Unity license, BUT now you can use Pro effects in Unity Free.(WARNING: Indie_Pro type it's an expensive task that will drop your frames per second.)")]
  public EffectType SwimEffectType = EffectType.Indie;
  /// <summary>
  /// Copied to the distortion component only in the Pro_Indie effect setup.
  /// </summary>
  private bool flipEffectHor;
  private bool flipEffectVert;

  [Tooltip("FadeIn the UI swim bar when entering into the water.")]
  public bool isSwimFadeable = true;

  [Tooltip("Swim bar FadeIn/FadeOut speed.")]
  public float guiFadeSpeed = 2;

  [Tooltip("Time to wait to perform the fadeOut when the FPC Pro get out the water.")]
  public float guiWaitTimeFadeout = 2;

  [Tooltip("Enable/Disable the WaterDrop effect (performed when the FPC pro get out the water).")]
  public bool isWaterDrop = true;

  [Tooltip("Time to wait until the waterdrop effect is disabled.")]
  public float waterDropFadeTime = 5f;

  // General use
  [Header("Swim configuration")]
  [HideInInspector]
  public FPCDirtyLensEffectJS dirtyLensEffectScript;
  private FPCAnimatedRendererJS dirtyLensAnimatedScript;
  [HideInInspector]
  public GameObject dirtyLensPlane;
  [HideInInspector]
  public GameObject underwaterPlane;
  [HideInInspector]
  public FPCOceanTexMovementJS underwaterTexMovementScript;
  /// <summary>
  /// Set by entering "Water" and by staying in "WaterTrigger", and cleared only by leaving "Water".
  /// </summary>
  private bool isStayingInWater;

  [Tooltip("The speed and acceleration when the FPC pro is swimming (or diving). That's because the FPC pro will not move at a constant speed. It will accelerate the desired time and decelerate again to a minimum speed.")]
  public SwimOptions swim = new SwimOptions();

  [Tooltip("The speed and acceleration when the FPC pro is sprinting when its swimming (or diving). Again, the FPC pro will not run at a constant speed.")]
  public SwimSprintOptions swimSprint = new SwimSprintOptions();

  [Tooltip("If the FPC pro is in the water but not moving at all, the water's gravity will push or pull it into the water. Notice that the gravity can be positive or negative.")]
  [Space(10)]
  public float gravity = 2;

  [Tooltip("Time the FPC Pro will continue moving after the water plane is reached. Default value: 0.2. It is the time to surpase the water surface (for the camera) used to prevent the FPC to go too high over the water surface.")]
  public float waterThresholdTime = 0.2f;

  [Tooltip("Allow the FPC Pro to strafe in the water.")]
  public bool isLateralMovement;

  [Tooltip("Time the FPC pro can be underwater before getting hurt.")]
  public float diveTime = 20;

  [Tooltip("The oxygen ratio recovery (dive time recovery ratio).")]
  public float recoveryRatio = 3;

  [Tooltip("Amount health will be subtracted to the FPC Pro if the dive time is over when diving.")]
  public int healthSubtract = 1;

  [Tooltip("Health subtraction ratio if the FPC pro continues diving.")]
  public float healthRatio = 1;
  /// <summary>
  /// Time.time after which the next drowning damage may be applied; it starts at 0, so the first
  /// hit comes as soon as oxygen reaches 0.
  /// </summary>
  private float healthInternalTime;
  private CharacterController controller;
  private FPCCharacterMotorJS motor;
  private FPCStatusJS FPCStatusScript;

  // Swimming internal variables
  private float swimInternalTime;
  /// <summary>
  /// Until this time, after surfacing, the upward part of the swim direction is still allowed so
  /// the camera can clear the water surface.
  /// </summary>
  private float thresholdInternalTime;
  private FPCSliderFaderJS SwimScript;
  /// <summary>
  /// Last canSprint value seen, so Update can tell when swimSprint.canSprint has changed and notify
  /// the other components once.
  /// </summary>
  private bool canSprintPrev = true;
  /// <summary>
  /// Until this time, one second after EnableSwimStatus, Update adds a fixed sink of 5 units per
  /// second.
  /// </summary>
  private float gravityInternalTime;
  // the part of the Linear swim speed that builds up toward maxSpeed, kept from frame to frame
  private float linearSpeedGain;

  #region Debug variables
  private bool showDebug;
  #endregion

  #region FPCSwimming methods
  public virtual bool isFPCProInsideWater()
  {
    return isStayingInWater;
  }

  /// <summary>
  /// Called with true when the camera goes under the surface and false when it comes back up.
  /// Entering while not yet swimming runs EnableSwimStatus first; its isSwimming = true is then
  /// overwritten below, so diving wins.
  /// </summary>
  public virtual void SetDivingTime(bool isEnteringWater)
  {
    if (isEnteringWater && !FPCStatusJS.isSwimming)
      EnableSwimStatus();

    FPCStatusJS.isDiving = isEnteringWater;
    FPCStatusJS.isSwimming = !isEnteringWater;
    // Surfacing starts the waterThresholdTime window used by Update's surface clamp and by the
    // negative-gravity branch.
    if (!isEnteringWater)
      thresholdInternalTime = Time.time + waterThresholdTime;
  }

  /// <summary>
  /// Clears every water flag, asks for the sprint state to be reset, and fades the oxygen bar out
  /// after guiWaitTimeFadeout seconds.
  /// </summary>
  public virtual void DisableSwimStatus()
  {
    FPCStatusJS.isInWater = false;
    gameObject.SendMessage("ResetSprint");
    gameObject.BroadcastMessage("PlayWaterInOut", false);
    FPCStatusJS.isSwimming = false;
    FPCStatusJS.isDiving = false;

    if (isSwimFadeable && SwimScript)
      StartCoroutine(SwimScript.StartFadeOut(guiFadeSpeed, guiWaitTimeFadeout));
  }
  #endregion

  public virtual void Start()
  {
    // update value
    controller = (CharacterController)GetComponent(typeof(CharacterController));
    motor = (FPCCharacterMotorJS)GetComponent(typeof(FPCCharacterMotorJS));

    // Oxygen starts full.
    swimInternalTime = diveTime;
    // Matching the current value keeps Update from sending SetSprint on the first frame.
    canSprintPrev = swimSprint.canSprint;

    FPCStatusScript = (FPCStatusJS)GetComponent(typeof(FPCStatusJS));

    if (SwimGUI)
    {
      SwimScript = (FPCSliderFaderJS)SwimGUI.GetComponent(typeof(FPCSliderFaderJS));

      // update oxygen gui
      SwimGUI.maxValue = diveTime;
      SwimGUI.value = swimInternalTime;
      // Speed 15 with no wait hides the bar almost at once, so it starts hidden on land.
      if (isSwimFadeable && SwimScript)
        StartCoroutine(SwimScript.StartFadeOut(15, 0));
    }

    // A missing child only logs a warning; the effect setup below checks for null before using
    // these references.
    dirtyLensEffectScript = (FPCDirtyLensEffectJS)GetComponentInChildren(typeof(FPCDirtyLensEffectJS));
    if (dirtyLensEffectScript == null)
      Debug.LogWarning("I can't find the DirtyLens Plane or the FPCDirtyLensEffectJS script is missing.");
    else
      dirtyLensPlane = dirtyLensEffectScript.gameObject;

    dirtyLensAnimatedScript = (FPCAnimatedRendererJS)GetComponentInChildren(typeof(FPCAnimatedRendererJS));
    if (dirtyLensAnimatedScript == null)
      Debug.LogWarning("I can't find the FPCAnimatedRenderer script, is missing.");

    underwaterTexMovementScript = (FPCOceanTexMovementJS)GetComponentInChildren(typeof(FPCOceanTexMovementJS));
    if (underwaterTexMovementScript == null)
      Debug.LogWarning("I can't find the UnderWater Plane or the FPCUnderwaterTexMovementJS script is missing.");
    else
      underwaterPlane = underwaterTexMovementScript.gameObject;

    if (dirtyLensEffectScript != null)
    {
      dirtyLensEffectScript.isWaterDrop = isWaterDrop ? true : false;
      dirtyLensEffectScript.SetFadeTime(waterDropFadeTime);
      if (dirtyLensAnimatedScript != null)
        dirtyLensAnimatedScript.SetFadeTime(waterDropFadeTime);
    }

    // Materials are swapped only when both the lens script and the underwater plane were found;
    // Resources.Load finds them by these exact names.
    if (dirtyLensEffectScript != null && underwaterPlane != null)
    switch (SwimEffectType)
    {
      // That was easy!
      case EffectType.Indie:
        dirtyLensEffectScript.WaterDropsMaterial = (Material)Resources.Load("waterdrop Basic", typeof(Material));
        underwaterPlane.GetComponent<Renderer>().sharedMaterial = (Material)Resources.Load("underwater Basic", typeof(Material));
        break;
      // That was easy! (x2)
      case EffectType.Pro:
        dirtyLensEffectScript.WaterDropsMaterial = (Material)Resources.Load("waterdrop Pro", typeof(Material));
        underwaterPlane.GetComponent<Renderer>().sharedMaterial = (Material)Resources.Load("underwater Pro", typeof(Material));
        break;
      // That was not difficult.
      case EffectType.Pro_Indie:
        // Pro_Indie adds a distortion component to the main camera and fills its first two
        // renderer slots with the lens plane and the underwater plane.
        FPCBumpDistortPreCull distortScript = Camera.main.gameObject.AddComponent<FPCBumpDistortPreCull>();
        distortScript.renderers[0] = dirtyLensPlane.GetComponent<Renderer>();
        distortScript.renderers[1] = underwaterPlane.GetComponent<Renderer>();

        dirtyLensEffectScript.WaterDropsMaterial = (Material)Resources.Load("waterdrop Pro Indie", typeof(Material));
        underwaterPlane.GetComponent<Renderer>().sharedMaterial = (Material)Resources.Load("underwater Pro Indie", typeof(Material));
        distortScript.flipHor = flipEffectHor;
        distortScript.flipVert = flipEffectVert;
        break;
    }
  }

  /// <summary>
  /// Entering "Water" only marks the player as in water; swimming itself starts in OnTriggerStay or
  /// through SetDivingTime.
  /// </summary>
  public virtual void OnTriggerEnter(Collider other)
  {
    if (other.tag == "Water")
    {
      // we are in the water status
      isStayingInWater = true;
      gameObject.BroadcastMessage("PlayWaterInOut", true);
      FPCStatusJS.isInWater = true;

      if (showDebug)
        Debug.Log("Entering the water");
    }
  }
  /// <summary>
  /// Disabling the motor leaves this script as the only mover of the controller. Entry also cancels
  /// any jump and fades the oxygen bar in.
  /// </summary>
  public virtual void EnableSwimStatus()
  {
    gameObject.SendMessage("EnableSprint", swimSprint.canSprint);

    gravityInternalTime = Time.time + 1;

    motor.enabled = false;
    motor.jumping.jumping = false;
    FPCStatusJS.isSwimming = true;
    FPCStatusJS.isDiving = false;

    if (isSwimFadeable && SwimScript)
      SwimScript.StartFadeIn(guiFadeSpeed);
  }

  /// <summary>
  /// Runs on every physics step inside a "WaterTrigger". With nothing below, the player swims or
  /// dives; with ground below while swimming, control goes back to the motor.
  /// </summary>
  public virtual void OnTriggerStay(Collider other)
  {
    if (other.tag == "WaterTrigger")
    {
      // we are in the water status
      isStayingInWater = true;
      // While a jump is in progress the swim state is left unchanged.
      if (FPCStatusJS.isJumping)
        return;

      // No object below means the player is afloat, so sprint permission is re-sent and motor
      // movement and jumping are switched off.
      if (FPCStatusScript.GetObjectBelow() == null)
      {
        // force to stop running
        gameObject.SendMessage("EnableSprint", swimSprint.canSprint);
        if (!swimSprint.canSprint)
          gameObject.SendMessage("StopRunning");

        // disable motor movement
        if (motor.enabled)
          motor.enabled = false;
        if (motor.jumping.jumping)
          motor.jumping.jumping = false;

        // if diving, FPC might be swimming or walking on the water
        if (!FPCStatusJS.isDiving)
        {
          if (showDebug)
            Debug.Log("Swimming");

          if (!FPCStatusJS.isSwimming)
            FPCStatusJS.isSwimming = true;
        }
        else
        {
          if (showDebug)
            Debug.Log("Diving");

          if (FPCStatusJS.isSwimming)
            FPCStatusJS.isSwimming = false;
        }
      }
      else if (FPCStatusJS.isSwimming)
      {
        if (showDebug)
          Debug.Log("Touching the ground");

        // extra condition to allow walking/running
        if (!FPCStatusScript.CheckSprint())
          FPCStatusScript.ResetSprint();

        // The motor is not re-enabled while on a ladder or ledge, so those systems keep control.
        if (!FPCStatusJS.isInLadder && !FPCStatusJS.isInLedge && !motor.enabled)
          motor.enabled = true;
        // Zeroing the velocity keeps no leftover motor velocity when walking resumes.
        motor.SetVelocity(Vector3.zero);

        if (FPCStatusJS.isSwimming)
          FPCStatusJS.isSwimming = false;

        if (FPCStatusJS.isDiving)
          FPCStatusJS.isDiving = false;

        if (isSwimFadeable && SwimScript)
          StartCoroutine(SwimScript.StartFadeOut(guiFadeSpeed, guiWaitTimeFadeout));
      }
    }
  }

  /// <summary>
  /// Leaving "Water" always clears the in-water flags. If a jump is in progress, DisableSwimStatus
  /// is skipped, so the swim and dive flags stay as they were.
  /// </summary>
  public virtual void OnTriggerExit(Collider other)
  {
    if (other.tag == "Water")
    {
      isStayingInWater = false;
      FPCStatusJS.isInWater = false;
      gameObject.BroadcastMessage("PlayWaterInOut", false);

      if (FPCStatusJS.isJumping)
        return;

      DisableSwimStatus();
    }
  }

  /// <summary>
  /// Applies only when oxygen is exactly 0, which UpdateOxygen's clamp makes reachable. With
  /// healthSubtract 1 and healthRatio 1, health drops one point per second and never goes below 0.
  /// </summary>
  private void SubstractHealth()
  {
    if (swimInternalTime == 0 && Time.time >= healthInternalTime)
    {
      // health subtraction
      FPCStatusJS.health = FPCStatusJS.health - healthSubtract;
      gameObject.BroadcastMessage("DrownHurt");

      if (FPCStatusJS.health < 0)
        FPCStatusJS.health = 0;

      healthInternalTime = Time.time + healthRatio;
    }
  }

  /// <summary>
  /// Both branches need the slider's fader script; without it oxygen never changes. Recovery runs
  /// whenever the player is not diving, even on land: with recoveryRatio 3 and diveTime 20, an
  /// empty bar refills in about 6.7 seconds.
  /// </summary>
  private void UpdateOxygen()
  {
    if (!FPCStatusJS.isDiving && SwimScript)
    {
      // recovers oxygen when not diving
      if (swimInternalTime < diveTime)
      {
        swimInternalTime += recoveryRatio * Time.deltaTime;
        if (swimInternalTime >= diveTime)
          swimInternalTime = diveTime;
        SwimGUI.value = swimInternalTime;
      }
    }

    // Out of the water there is nothing left to drain.
    if (!FPCStatusJS.isSwimming && !FPCStatusJS.isDiving)
      return;

    if (FPCStatusJS.isDiving && SwimScript)
    {
      // oxygen consumption when diving
      if (swimInternalTime > 0)
      {
        // Draining one unit per second of game time means diveTime 20 gives 20 seconds underwater
        // before damage starts.
        swimInternalTime -= Time.deltaTime;
        if (swimInternalTime <= 0)
          swimInternalTime = 0;
        SwimGUI.value = swimInternalTime;
      }
    }
  }

  // Update is called once per frame
  public virtual void Update()
  {
    // update oxygen
    UpdateOxygen();

    // Out of water, Update stops after oxygen recovery, so no health is lost and the controller is
    // not moved here.
    if (!FPCStatusJS.isSwimming && !FPCStatusJS.isDiving)
      return;

    SubstractHealth();

    // notice everyone that we can run
    if (canSprintPrev != swimSprint.canSprint)
    {
      gameObject.SendMessage("SetSprint", swimSprint.canSprint);
      if (!swimSprint.canSprint)
        gameObject.SendMessage("StopRunning");
      canSprintPrev = swimSprint.canSprint;
    }

    Vector3 lateralMov = Vector3.zero;
    // Strafing follows the player's own transform, while forward motion follows the camera.
    if (isLateralMovement)
    {
      lateralMov = new Vector3(Input.GetAxis("Horizontal"), 0, 0);
      lateralMov = transform.TransformDirection(lateralMov);
    }

    // Taking the camera's forward vector means looking up or down while swimming moves the player
    // up or down.
    Vector3 swimDirection = Camera.main.transform.TransformDirection(Vector3.forward);

    // check if we are enable to move backwards or should not move
    if (!swim.canSwimBackwards && Input.GetAxis("Vertical") > 0)
      swimDirection *= Input.GetAxis("Vertical");
    else if (swim.canSwimBackwards && Input.GetAxis("Vertical") != 0)
      swimDirection *= Input.GetAxis("Vertical");
    else
      swimDirection = Vector3.zero;

    // wait to surpase the water threshold time or move forward along the water surface
    if (!FPCStatusJS.isDiving && Vector3.Dot(Vector3.up, swimDirection) >= 0)
    {
      // check if gravity is negative, or positive and FPC has passed the threshold time
      if (gravity < 0 || (gravity > 0 && Time.time > thresholdInternalTime))
        swimDirection.y = 0;
    }

    Vector3 moveDirection = lateralMov + swimDirection;
    float swimSpeed = 0;

    // Linear eases linearSpeedGain toward maxSpeed and adds minSpeed. With gain 0, accelRatio 3
    // and deltaTime 0.02, the gain becomes 0.18 and the speed 1.18. The gain is kept between
    // frames and also while idle, and it eases toward the sprint maxSpeed when sprinting.
    switch (swim.swimStyle)
    {
      case SwimType.Linear:
        // can we run?
        if (FPCStatusJS.isRunning && swimSprint.canSprint)
        {
          // linear acceleration
          linearSpeedGain = Mathf.Lerp(linearSpeedGain, swimSprint.maxSpeed, swimSprint.accelRatio * Time.deltaTime);
          swimSpeed = swimSprint.minSpeed + linearSpeedGain;
        }
        else
        {
          // linear acceleration
          linearSpeedGain = Mathf.Lerp(linearSpeedGain, swim.maxSpeed, swim.accelRatio * Time.deltaTime);
          swimSpeed = swim.minSpeed + linearSpeedGain;
        }
        break;
      // Strokes swings speed with Mathf.PingPong. With the defaults, Time.time × 3 bounces between
      // 0 and 3, so speed cycles between 1 and 4 every two seconds.
      case SwimType.Strokes:
        // can we run?
        if (FPCStatusJS.isRunning && swimSprint.canSprint)
        {
          // braces acceleration
          swimSpeed = swimSprint.minSpeed + Mathf.PingPong(Time.time * swimSprint.accelRatio, swimSprint.maxSpeed);
        }
        else
        {
          // braces acceleration
          swimSpeed = swim.minSpeed + Mathf.PingPong(Time.time * swim.accelRatio, swim.maxSpeed);
        }
        break;
    }

    // moveDirection is not normalized, so strafing and forward input together can move faster than
    // swimSpeed.
    Vector3 movement = moveDirection * swimSpeed * Time.deltaTime;

    FPCStatusJS.isStop = false;
    FPCStatusJS.isWalking = false;
    FPCStatusJS.isJumping = false;

    if (moveDirection == Vector3.zero)
      FPCStatusJS.isStop = true;
    else
      FPCStatusJS.isWalking = true;

    // Only the first matching branch applies. Diving and still sinks gravity units per second (2
    // by default); diving while moving sinks 30% of that, 0.6. Swimming with positive gravity
    // sinks only when still. Negative gravity lifts the player only inside the threshold window
    // after surfacing.
    if (Time.time < gravityInternalTime)
      movement.y -= 5 * Time.deltaTime;
    else if (FPCStatusJS.isDiving) // gravity
    {
      if (movement == Vector3.zero)
        movement.y -= gravity * Time.deltaTime;
      else
        movement.y -= (gravity * 0.3f) * Time.deltaTime;
    }
    else if (!FPCStatusJS.isDiving && gravity > 0)
    {
      if (movement == Vector3.zero)
        movement.y -= gravity * Time.deltaTime;
    }
    else if (!FPCStatusJS.isDiving && (Time.time < thresholdInternalTime) && gravity < 0)
    {
      if (movement == Vector3.zero)
        movement.y -= gravity * Time.deltaTime;
      else
        movement.y -= (gravity * 0.3f) * Time.deltaTime;

      if (!FPCStatusJS.isDiving && (Time.time < thresholdInternalTime) && gravity < 0)
        movement.y -= gravity * Time.deltaTime;
    }

    // All swim movement goes through the controller while the motor is disabled.
    CollisionFlags flags = controller.Move(movement);
  }
}
