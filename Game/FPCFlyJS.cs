using System;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class Rocket2Values
{
    [Tooltip("Maximum speed when going up using the rocket button.")]
    public float maxSpeed;

    [Tooltip("Maximum acceleration when using the rocket.")]
    public float maxAcceleration;

    public Rocket2Values()
    {
        maxSpeed = 6f;
        maxAcceleration = 2f;
    }
}

[Serializable]
public class Behavior
{
    [Tooltip("Disable the Fly mode when touching ground.")]
    public bool detectGround;

    [Tooltip("Disable Fly mode when detecting any kind of collision at all (walls, ceiling, etc).")]
    public bool detectAllCollisions;

    public Behavior()
    {
        detectGround = true;
    }
}

[Serializable]
public class CameraRoll
{
    [Tooltip("Activate/deactivate the camera roll.")]
    public bool isCameraRolling;

    [Tooltip("Camera's angle change velocity.")]
    public float rollSpeed;

    [Tooltip("Maximum angle the camera will roll.")]
    public float rollAngle;

    [Tooltip("Roll changes depending on fly direction variation. You can change the sensitivity if you want the camera to roll more degrees even if the direction has changed only a bit.\nNOTE:  A very low value (close to zero) will cause that the camera will roll only a few degrees ever, even if your Roll Angle has a high value.")]
    public float rollSensitivity;

    public CameraRoll()
    {
        isCameraRolling = true;
        rollSpeed = 0.5f;
        rollAngle = 45f;
        rollSensitivity = 6f;
    }
}

/// <summary>
/// Moves a CharacterController in a free-flight mode that replaces FPCCharacterMotorJS while
/// active. SetFlyActive disables the motor and seeds lastMoveDirection from its velocity on entry,
/// then hands the last flight velocity back on exit. Each frame Update or FixedUpdate, chosen by
/// useFixedUpdate, drains or refills the fuel slider, rolls the camera and runs UpdateFunction.
/// UpdateFunction builds a velocity from input, the camera pitch and the previous velocity, and
/// applies gravity. It exits flight on ground contact, on an empty tank or on water. The static
/// FPCStatusJS flags are shared with other scripts to report flying, stop and walking states.
/// </summary>
[Serializable]
[RequireComponent(typeof(CharacterController))]
public class FPCFlyJS : MonoBehaviour
{
    [Tooltip("It defines if the FPC Pro can flight at all. If false the FPC Fly script code will not be executed at all. Fly mode cannot be activated if CanFly is false.")]
    [Header("Fly activation variables")]
    public bool canFly;

    [Tooltip("It will enable the fly mode if CanFly parameter is true.")]
    public bool isActive;

    [Tooltip("Detects the key used to enter fly mode and activate fly mode (setting isActive to True). Notice that if CanFly is false, the key detection will be ignored.")]
    public bool useKeyActivation;

    [Tooltip("Define the fly mode to use.\n\nFlow: Using the movement keys to fly. Using the forward button the FPC Pro will fly in the current camera's direction. To go 'up' you have to look at the sky.\nRocket: Use the Rocket Button (mouse secondary button) to go forward in the camera's direction. The direction keys has no effect (you cannot fly laterally).\nRocket2: Use the direction keys to move in the horizontal plane (you can't go 'up'). The rocket Button will push up the FPC Pro.")]
    [Header("Fly main Configuration")]
    public FlyingType flyType;

    [Tooltip("Fly mode can be executed in Unity's Update or FixedUpdate functions, it's up to you.")]
    public bool useFixedUpdate;

    [Tooltip("Play a rocket sound the pressing the direction keys or the rocket button? (depending on the Fly Mode selected).")]
    public bool playRocketSound;

    [Tooltip("You can configure the maximum velocity and acceleration when flying.")]
    public Movement movement;

    [Tooltip("This fly mode needs to more parameters to configure the rocket that push you up.")]
    public Rocket2Values rocket2Values;

    [Space(5f)]
    [Tooltip("Will the FPCFly make any kind of gravity calculations?.")]
    public bool useGravity;

    [Tooltip("The gravity value that will push the FPC Pro down.")]
    public float gravity;
    /// <summary>
    /// Gravity actually applied this frame; it eases toward gravity while coasting and toward zero
    /// while thrusting, so falling starts and stops gradually.
    /// </summary>
    private float currentGravity;

    [Tooltip("Detection behavior used to exit fly mode automatically.")]
    public Behavior behavior;

    [Tooltip("The fly mode can use a camera roll to make the fly mode more convincing. It will roll the camera 'looking' the FPC Pro movement direction, simulating a sort of 'camera roll inertia effect'.")]
    [Header("Fly visual Configuration")]
    public CameraRoll cameraRoll;
    /// <summary>
    /// Smoothed roll sent to the camera; it follows lateralAngleRaw at rollSpeed per second.
    /// </summary>
    private float lateralAngle;
    private float lateralAngleRaw;

    [Tooltip("The GUITexture that shows the gas  the FPC Pro has (UI Rocket Bar).")]
    public Slider FlyGUI;

    [Tooltip("Time the FPC pro can be flying (if time reaches zero when flying the Fly mode will be deactivate).")]
    public float flyTime;

    [Tooltip("'Rocket' gas recovery ratio when NOT flying.")]
    public float recoveryRatio;

    [Tooltip("FadeIn the UI Rocket bar when entering in fly mode (FadeOut when leaving it).")]
    public bool isFlyFadeable;

    [Tooltip("Rocket bar FadeIn/FadeOut speed.")]
    public float guiFadeSpeed;

    [Tooltip("Time to wait to perform the fadeOut when the FPC Pro exits the Fly mode.")]
    public float guiWaitTimeFadeout;
    private FPCSliderFaderJS FlyScript;
    /// <summary>
    /// Remaining fuel in seconds, between 0 and flyTime; the slider's maxValue is flyTime so the
    /// bar shows this value directly.
    /// </summary>
    private float flyInternalTime;

    /// <summary>
    /// Becomes true the first frame nothing is found below while flying; ground and collision exits
    /// wait for it, so activating flight while standing does not end it at once.
    /// </summary>
    private bool isInAir_FirstTime;

    [NonSerialized]
    public Vector3 inputMoveDirection;
    private float currentAccel;
    private Vector3 moveDirection;
    /// <summary>
    /// Velocity used on the previous flight frame; each new frame adds its thrust to this, which
    /// gives the flight its inertia.
    /// </summary>
    private Vector3 lastMoveDirection;
    private float angle;
    private float anglePrev;
    private CollisionFlags flags;
    /// <summary>
    /// Mouse axis values from the previous flight frame, compared in UpdateFunction to detect a
    /// sudden look change.
    /// </summary>
    private float MouseX;
    private float MouseY;
    private CharacterController controller;
    private FPCCharacterMotorJS motor;
    private FPCStatusJS FPCStatusScript;
    private FPCSoundManagerJS SoundMngrScr;
    private FPCSoundPlayerJS FPCSoundScript;
    private bool isRocketOn;
    /// <summary>
    /// Tracks whether FlyRocket was started, so StopRocket is called once on release rather than
    /// every idle frame.
    /// </summary>
    private bool isRocketSoundPlaying;

    /// <summary>
    /// Time.time before which FlyRollCamera does nothing, giving the jump camera effect time to
    /// finish.
    /// </summary>
    private float internalWaitRollTime;

    public FPCFlyJS()
    {
        canFly = true;
        useKeyActivation = true;
        flyType = FlyingType.FLOW;
        playRocketSound = true;
        movement = new Movement();
        rocket2Values = new Rocket2Values();
        useGravity = true;
        gravity = 0.5f;
        behavior = new Behavior();
        cameraRoll = new CameraRoll();
        flyTime = 20f;
        recoveryRatio = 3f;
        isFlyFadeable = true;
        guiFadeSpeed = 2f;
        guiWaitTimeFadeout = 2f;
        inputMoveDirection = Vector3.zero;
        moveDirection = Vector3.zero;
        lastMoveDirection = Vector3.zero;
    }

    public virtual bool IsRocketActive()
    {
        return isRocketOn;
    }

    public virtual void CanFly(bool _enabled)
    {
        canFly = _enabled;
    }

    /// <summary>
    /// Tells the main camera to clear its roll, then switches only when the motor state disagrees
    /// with the request, so a repeated call with the same value changes nothing. Example:
    /// SetFlyActive(true) while the motor is already disabled skips the entry block.
    /// </summary>
    public virtual void SetFlyActive(bool _active)
    {
        if (canFly)
        {
            Camera.main.SendMessage("RollFlying", (object)0f);
            isActive = _active;
            if (isActive && motor.enabled)
            {
                // Keeps the walking momentum so flight starts with the same velocity instead of
                // stopping dead.
                lastMoveDirection = motor.movement.velocity;
                motor.enabled = false;
                motor.jumping.jumping = false;
                FPCStatusJS.isFlying = true;
                FPCStatusJS.isJumping = false;
                SoundMngrScr.DisableMasterVolumeInpector(true);
                if (isFlyFadeable && FlyScript)
                {
                    FlyScript.StartFadeIn(guiFadeSpeed);
                }
                isInAir_FirstTime = false;
                if (FPCStatusScript.cameraJumpEffects.enableEffects)
                {
                    // Example: a JumpTime of 0.5 delays camera roll until 0.6 seconds after
                    // entering flight.
                    internalWaitRollTime = Time.time + FPCStatusScript.cameraJumpEffects.JumpTime + 0.1f;
                }
            }
            else if (!isActive && !motor.enabled)
            {
                motor.enabled = true;
                // Returns the last flight velocity to the motor so leaving flight keeps the
                // momentum.
                motor.movement.velocity = lastMoveDirection;
                FPCStatusJS.isFlying = false;
                if (isFlyFadeable && FlyScript)
                {
                    StartCoroutine(FlyScript.StartFadeOut(guiFadeSpeed, guiWaitTimeFadeout));
                }
                if (FPCSoundScript.GetFlyAirAS() != null)
                {
                    FPCSoundScript.GetFlyAirAS().pitch = 1f;
                    FPCSoundScript.StopFlyAir();
                }
                FPCSoundScript.StopRocket();
                FPCSoundScript.ReleaseFlyAS();
                SoundMngrScr.DisableMasterVolumeInpector(false);
                isInAir_FirstTime = false;
            }
        }
    }

    /// <summary>
    /// Refills fuel at recoveryRatio per second while not flying and drains it at one per second
    /// while flying with thrust on. Example: flyTime 20 and recoveryRatio 3 refill an empty tank in
    /// about 6.7 seconds. Both branches need the slider's fader component, and without it the fuel
    /// stays at its start value.
    /// </summary>
    private void UpdateFlyTank()
    {
        if (!FPCStatusJS.isFlying && FlyScript && flyInternalTime < flyTime)
        {
            flyInternalTime += recoveryRatio * Time.deltaTime;
            if (flyInternalTime >= flyTime)
            {
                flyInternalTime = flyTime;
            }
            FlyGUI.value = flyInternalTime;
        }
        if (FPCStatusJS.isFlying && IsRocketActive() && FlyScript && flyInternalTime > 0f)
        {
            flyInternalTime -= Time.deltaTime;
            if (flyInternalTime <= 0f)
            {
                // Clamped to exactly zero so the equality test in UpdateFunction sees an empty
                // tank.
                flyInternalTime = 0f;
            }
            FlyGUI.value = flyInternalTime;
        }
    }

    public virtual void Start()
    {
        controller = (CharacterController)GetComponent(typeof(CharacterController));
        motor = (FPCCharacterMotorJS)GetComponent(typeof(FPCCharacterMotorJS));
        FPCStatusScript = (FPCStatusJS)GetComponent(typeof(FPCStatusJS));
        SoundMngrScr = (FPCSoundManagerJS)GetComponentInChildren(typeof(FPCSoundManagerJS));
        FPCSoundScript = (FPCSoundPlayerJS)GetComponentInChildren(typeof(FPCSoundPlayerJS));
        isActive = false;
        flyInternalTime = flyTime;
        if (FlyGUI)
        {
            FlyScript = (FPCSliderFaderJS)FlyGUI.GetComponent(typeof(FPCSliderFaderJS));
            FlyGUI.maxValue = flyTime;
            FlyGUI.value = flyInternalTime;
            if (isFlyFadeable && FlyScript)
            {
                // A fade speed of 15 with no wait hides the bar almost at once when the scene
                // starts.
                StartCoroutine(FlyScript.StartFadeOut(15f, 0f));
            }
        }
    }

    /// <summary>
    /// Key detection stays in Update in both modes because Unity reports button-down events per
    /// rendered frame, and they can be missed in FixedUpdate.
    /// </summary>
    public virtual void Update()
    {
        if (!useFixedUpdate)
        {
            UpdateFlyTank();
            FlyRollCamera();
        }
        if (canFly)
        {
            if (useKeyActivation)
            {
                DetectKeyActivation();
            }
            if (isActive && !useFixedUpdate)
            {
                UpdateFunction();
            }
        }
    }

    /// <summary>
    /// Inside FixedUpdate, Unity's Time.deltaTime returns the fixed step, so the per-second rates
    /// used below keep their meaning.
    /// </summary>
    public virtual void FixedUpdate()
    {
        if (useFixedUpdate)
        {
            UpdateFlyTank();
            FlyRollCamera();
        }
        if (canFly && isActive && useFixedUpdate)
        {
            UpdateFunction();
        }
    }

    public virtual void DetectKeyActivation()
    {
        if (canFly && !FPCStatusJS.isSwimming && !FPCStatusJS.isDiving && useKeyActivation && Input.GetButtonDown("Fly"))
        {
            // Toggled here and then passed on; SetFlyActive writes the same value back and does
            // the motor swap.
            isActive = !isActive;
            SetFlyActive(isActive);
        }
    }

    /// <summary>
    /// Builds the frame's velocity in stages: choose a raw direction and thrust per flyType, add it
    /// to the previous velocity, clamp the speed per mode, decay it when idle, subtract ramped
    /// gravity, clamp the vertical part, then move. Each early exit calls SetFlyActive(false)
    /// before any movement.
    /// </summary>
    public virtual void UpdateFunction()
    {
        if (isInAir_FirstTime && behavior.detectGround && FPCStatusScript.GetObjectBelow() != null)
        {
            SetFlyActive(false);
            return;
        }
        if (flyInternalTime == 0f)
        {
            SetFlyActive(false);
            return;
        }
        if (FPCStatusJS.isSwimming || FPCStatusJS.isDiving)
        {
            SetFlyActive(false);
            return;
        }
        if (!isInAir_FirstTime && FPCStatusScript.GetObjectBelow() == null)
        {
            isInAir_FirstTime = true;
        }
        UpdateFPCMovementStatus();
        CheckRocketStatus();
        float x = Camera.main.transform.localEulerAngles.x;
        // Pitch in degrees, wrapped into -180 to 180 and scaled so 70 degrees gives 1. Example: x
        // of 350, which looks 10 degrees up, gives -0.143, and flying forward then gives a climb
        // of 0.143.
        angle = ((!(x >= 180f)) ? (x / 70f) : ((x - 360f) / 70f));
        // A mouse axis change over 0.2 between frames restarts thrust from zero, so turning
        // sharply bleeds off speed.
        if (Mathf.Abs(MouseX - Input.GetAxis("Mouse X")) > 0.2f || Mathf.Abs(MouseY - Input.GetAxis("Mouse Y")) > 0.2f)
        {
            currentAccel = 0f;
        }
        MouseX = Input.GetAxis("Mouse X");
        MouseY = Input.GetAxis("Mouse Y");
        switch (flyType)
        {
            case FlyingType.FLOW:
                if (Input.GetButtonDown("Horizontal") || Input.GetButtonDown("Vertical"))
                {
                    currentAccel = 0f;
                }
                if (Input.GetAxis("Horizontal") != 0f || Input.GetAxis("Vertical") != 0f)
                {
                    moveDirection = inputMoveDirection;
                    if (Input.GetAxis("Vertical") > 0f)
                    {
                        // Thrust eases toward the speed limit for the pressed direction at a tenth
                        // of maxAcceleration per second, so it builds slowly.
                        currentAccel = Mathf.Lerp(currentAccel, movement.maxForwardSpeed, movement.maxAcceleration * 0.1f * Time.deltaTime);
                    }
                    else if (Input.GetAxis("Vertical") < 0f)
                    {
                        currentAccel = Mathf.Lerp(currentAccel, movement.maxBackwardsSpeed, movement.maxAcceleration * 0.1f * Time.deltaTime);
                    }
                    else if (Input.GetAxis("Horizontal") != 0f)
                    {
                        currentAccel = Mathf.Lerp(currentAccel, movement.maxSidewaysSpeed, movement.maxAcceleration * 0.1f * Time.deltaTime);
                    }
                }
                else
                {
                    currentAccel = 0f;
                }
                if (Input.GetAxis("Vertical") != 0f)
                {
                    // Forward climbs where the camera looks and backward does the opposite; with
                    // no vertical input the last climb value in anglePrev is kept.
                    moveDirection.y = ((!(Input.GetAxis("Vertical") > 0f)) ? angle : (0f - angle));
                    anglePrev = moveDirection.y;
                }
                else
                {
                    moveDirection.y = anglePrev;
                }
                break;
            case FlyingType.ROCKET:
                if (Input.GetButtonDown("Rocket"))
                {
                    currentAccel = 0f;
                }
                moveDirection = Camera.main.transform.TransformDirection(Vector3.forward);
                // The camera's own vertical component is replaced by the scaled pitch value.
                moveDirection.y = 0f - angle;
                if (Input.GetButton("Rocket"))
                {
                    currentAccel = Mathf.Lerp(currentAccel, movement.maxForwardSpeed, movement.maxAcceleration * 0.1f * Time.deltaTime);
                }
                else
                {
                    currentAccel = 0f;
                }
                break;
            case FlyingType.ROCKET2:
                if (Input.GetButtonDown("Horizontal") || Input.GetButtonDown("Vertical") || Input.GetButtonDown("Rocket"))
                {
                    currentAccel = 0f;
                }
                moveDirection = Vector3.zero;
                if (Input.GetAxis("Horizontal") != 0f || Input.GetAxis("Vertical") != 0f)
                {
                    moveDirection += inputMoveDirection;
                    currentAccel = Mathf.Lerp(currentAccel, movement.maxForwardSpeed, movement.maxAcceleration * 0.1f * Time.deltaTime);
                }
                else if (Input.GetButton("Rocket"))
                {
                    moveDirection += Vector3.up;
                    currentAccel = Mathf.Lerp(currentAccel, rocket2Values.maxSpeed, rocket2Values.maxAcceleration * 0.1f * Time.deltaTime);
                }
                else
                {
                    // With no input or rocket, ROCKET2 still points up but has zero thrust, so
                    // only the inherited velocity and gravity act.
                    moveDirection += Vector3.up;
                    currentAccel = 0f;
                }
                break;
        }
        // Thrust speed is the raw direction length times a tenth of currentAccel. Example: a unit
        // direction with currentAccel 5 adds 0.5 to the previous velocity, and the sum's length is
        // then clamped again by mode.
        float speed = moveDirection.magnitude;
        speed *= currentAccel * 0.1f;
        speed = Mathf.Clamp(speed, 0f - movement.maxForwardSpeed, movement.maxForwardSpeed);
        // Unity's Normalize turns a near-zero vector into zero, so an empty direction adds no
        // thrust.
        moveDirection.Normalize();
        moveDirection *= speed;
        moveDirection += lastMoveDirection;
        speed = moveDirection.magnitude;
        switch (flyType)
        {
            case FlyingType.FLOW:
                if (Input.GetAxis("Vertical") > 0f)
                {
                    speed = Mathf.Clamp(speed, 0f - movement.maxForwardSpeed, movement.maxForwardSpeed);
                }
                else if (Input.GetAxis("Vertical") < 0f)
                {
                    speed = Mathf.Clamp(speed, 0f - movement.maxBackwardsSpeed, movement.maxBackwardsSpeed);
                }
                else if (Input.GetAxis("Horizontal") != 0f)
                {
                    speed = Mathf.Clamp(speed, 0f - movement.maxSidewaysSpeed, movement.maxSidewaysSpeed);
                }
                else
                {
                    speed = Mathf.Clamp(speed, 0f - movement.maxForwardSpeed, movement.maxForwardSpeed);
                }
                break;
            case FlyingType.ROCKET:
                speed = Mathf.Clamp(speed, 0f - movement.maxForwardSpeed, movement.maxForwardSpeed);
                break;
            case FlyingType.ROCKET2:
                speed = Mathf.Clamp(speed, 0f - movement.maxForwardSpeed, movement.maxForwardSpeed);
                moveDirection.y = Mathf.Clamp(moveDirection.y, 0f - gravity, rocket2Values.maxSpeed);
                break;
        }
        // With no movement input and no rocket, speed decays toward zero at a tenth of the
        // relevant acceleration per second.
        if (Input.GetAxis("Horizontal") == 0f && Input.GetAxis("Vertical") == 0f && !Input.GetButton("Rocket"))
        {
            switch (flyType)
            {
                case FlyingType.FLOW:
                case FlyingType.ROCKET:
                    speed = Mathf.Lerp(speed, 0f, movement.maxAcceleration * 0.1f * Time.deltaTime);
                    break;
                case FlyingType.ROCKET2:
                    speed = Mathf.Lerp(speed, 0f, rocket2Values.maxAcceleration * 0.1f * Time.deltaTime);
                    break;
            }
        }
        moveDirection.Normalize();
        moveDirection *= speed;
        // With useGravity off or gravity zero, currentGravity keeps its last value, which stays
        // zero unless gravity was in use earlier.
        if (useGravity && gravity != 0f)
        {
            switch (flyType)
            {
                case FlyingType.FLOW:
                    if (Input.GetAxis("Horizontal") == 0f && Input.GetAxis("Vertical") == 0f)
                    {
                        currentGravity = Mathf.Lerp(currentGravity, gravity, movement.maxAcceleration * Time.deltaTime);
                    }
                    else
                    {
                        currentGravity = Mathf.Lerp(currentGravity, 0f, movement.maxAcceleration * Time.deltaTime);
                    }
                    break;
                case FlyingType.ROCKET:
                    if (!Input.GetButton("Rocket"))
                    {
                        currentGravity = Mathf.Lerp(currentGravity, gravity, movement.maxAcceleration * Time.deltaTime);
                    }
                    else
                    {
                        currentGravity = Mathf.Lerp(currentGravity, 0f, movement.maxAcceleration * Time.deltaTime);
                    }
                    break;
                case FlyingType.ROCKET2:
                    if (!Input.GetButton("Rocket"))
                    {
                        currentGravity = Mathf.Lerp(currentGravity, gravity, rocket2Values.maxAcceleration * Time.deltaTime);
                    }
                    else
                    {
                        currentGravity = Mathf.Lerp(currentGravity, 0f, rocket2Values.maxAcceleration * Time.deltaTime);
                    }
                    break;
            }
        }
        // Subtracted every frame on top of a velocity that carries over, so the downward part
        // builds up across frames until the clamps below stop it.
        moveDirection.y -= currentGravity * 0.1f;
        switch (flyType)
        {
            case FlyingType.FLOW:
                if (Input.GetAxis("Horizontal") != 0f || Input.GetAxis("Vertical") != 0f)
                {
                    if (moveDirection.y < -movement.maxForwardSpeed)
                    {
                        moveDirection.y = -movement.maxForwardSpeed;
                    }
                }
                else if (useGravity && gravity != 0f && moveDirection.y < 0f - gravity)
                {
                    // While coasting in FLOW, a fall faster than gravity is eased back toward
                    // -gravity, which works as a soft terminal speed.
                    moveDirection.y = Mathf.Lerp(moveDirection.y, 0f - gravity, movement.maxAcceleration * 0.2f * Time.deltaTime);
                }
                break;
            case FlyingType.ROCKET:
                if (!Input.GetButton("Rocket"))
                {
                    if (useGravity && gravity != 0f && moveDirection.y < 0f - gravity)
                    {
                        moveDirection.y = Mathf.Lerp(moveDirection.y, 0f - gravity, movement.maxAcceleration * Time.deltaTime);
                    }
                }
                else if (moveDirection.y < -movement.maxForwardSpeed)
                {
                    moveDirection.y = -movement.maxForwardSpeed;
                }
                break;
            case FlyingType.ROCKET2:
                // ROCKET2 always holds vertical speed between -gravity and the rocket's maxSpeed,
                // for example between -0.5 and 6 with the defaults.
                moveDirection.y = Mathf.Clamp(moveDirection.y, 0f - gravity, rocket2Values.maxSpeed);
                break;
        }
        lastMoveDirection = moveDirection;
        // Moves by velocity times frame time, so the velocity is in units per second.
        flags = controller.Move(moveDirection * Time.deltaTime);
    }

    public virtual void OnControllerColliderHit(ControllerColliderHit hit)
    {
        // Any controller hit ends flight when enabled, but only after the player has been airborne
        // once.
        if (isInAir_FirstTime && behavior.detectAllCollisions)
        {
            SetFlyActive(false);
        }
    }

    /// <summary>
    /// Uses last frame's velocity; the vertical part is dropped while coasting under gravity so a
    /// slow fall does not count as walking. Speeds under 0.9 report stopped.
    /// </summary>
    public virtual void UpdateFPCMovementStatus()
    {
        Vector3 velocity = lastMoveDirection;
        if (useGravity && gravity != 0f)
        {
            switch (flyType)
            {
                case FlyingType.FLOW:
                    if (Input.GetAxis("Horizontal") == 0f && Input.GetAxis("Vertical") == 0f)
                    {
                        velocity.y = 0f;
                    }
                    break;
                case FlyingType.ROCKET:
                case FlyingType.ROCKET2:
                    if (!Input.GetButton("Rocket"))
                    {
                        velocity.y = 0f;
                    }
                    break;
            }
        }
        FPCStatusJS.isStop = velocity.magnitude < 0.9f;
        FPCStatusJS.isWalking = velocity.magnitude >= 0.9f;
    }

    public virtual void CheckRocketStatus()
    {
        isRocketOn = false;
        switch (flyType)
        {
            case FlyingType.FLOW:
                if (Input.GetAxis("Horizontal") != 0f || Input.GetAxis("Vertical") != 0f)
                {
                    isRocketOn = true;
                }
                break;
            case FlyingType.ROCKET:
            case FlyingType.ROCKET2:
                if (Input.GetButton("Rocket"))
                {
                    isRocketOn = true;
                }
                break;
        }
        if (FPCSoundScript.GetFlyAirAS() != null)
        {
            // Wind sound scales with real controller speed: pitch runs from 0.5 at rest to 1 at
            // maxForwardSpeed, and volume from 0 to 1. Example: speed 3 with a limit of 6 gives
            // pitch 0.75 and volume 0.5.
            FPCSoundScript.GetFlyAirAS().pitch = 0.5f + controller.velocity.magnitude / movement.maxForwardSpeed * 0.5f;
            FPCSoundScript.GetFlyAirAS().volume = controller.velocity.magnitude / movement.maxForwardSpeed;
        }
        if (playRocketSound)
        {
            if (isRocketOn)
            {
                FPCSoundScript.FlyRocket();
                isRocketSoundPlaying = true;
            }
            else if (isRocketSoundPlaying)
            {
                FPCSoundScript.StopRocket();
                isRocketSoundPlaying = false;
            }
        }
    }

    /// <summary>
    /// Rolls the camera against sideways drift. When flight is off, both angles reset so the next
    /// flight starts level.
    /// </summary>
    public virtual void FlyRollCamera()
    {
        if (cameraRoll.isCameraRolling)
        {
            if (!canFly || !isActive)
            {
                lateralAngle = 0f;
                lateralAngleRaw = 0f;
            }
            else
            {
                if (!(Time.time >= internalWaitRollTime))
                {
                    return;
                }
                Vector3 forward = Camera.main.transform.TransformDirection(Vector3.forward);
                forward.Normalize();
                Vector3 right = Camera.main.transform.TransformDirection(Vector3.right);
                right.Normalize();
                float forwardZ = Vector3.Dot(Vector3.forward, forward);
                float rightZ = Vector3.Dot(Vector3.forward, right);
                Vector3 lateralVelocity = Vector3.Project(controller.velocity, right);
                // For a level camera this sum equals the signed speed along the camera's right
                // axis, whatever the yaw. Example: sensitivity 6 and a drift of 2 give 12 degrees,
                // within the 45 degree clamp.
                lateralAngleRaw = cameraRoll.rollSensitivity * (lateralVelocity.x * forwardZ + lateralVelocity.z * rightZ);
                if (Input.GetAxis("Horizontal") != 0f)
                {
                    // Strafing input flips the roll so the camera leans into a deliberate sideways
                    // move instead of away from it.
                    lateralAngleRaw = 0f - lateralAngleRaw;
                }
                lateralAngleRaw = Mathf.Clamp(lateralAngleRaw, 0f - cameraRoll.rollAngle, cameraRoll.rollAngle);
                lateralAngle = Mathf.LerpAngle(lateralAngle, lateralAngleRaw, cameraRoll.rollSpeed * Time.deltaTime);
                Camera.main.SendMessage("RollFlying", lateralAngle);
            }
        }
    }

    public virtual void Main()
    {
    }
}
