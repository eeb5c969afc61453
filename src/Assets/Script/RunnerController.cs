/*
 * Drives a side-scrolling runner character through a CharacterController. Each Update turns button
 * or touch input into one-frame flags, then runs the movement routines for the current ModeState:
 * running in DEFAULT, or sliding down or climbing up a rope. It then moves the controller by
 * moveVector times deltaTime and clears the flags. The routines and the collision and trigger
 * callbacks share state such as moveVector, the mode, speeds and many bool flags, while ActionMode
 * calls pick animations and sounds and reset the flags each action implies. Notifications
 * registered in Awake reset the character, end the level and change the run animation speed, and
 * LateUpdate pins the character to z = 0.
 */
using UnityEngine;
using System.Collections;
using UnityScript.Lang;
using Boo.Lang.Runtime;

[System.Serializable]
public class RunnerController : MonoBehaviour {

    /// <summary>
    /// Layers hit by the two rays in CastRayWhileLeaning, which decide whether a crouch must be
    /// held.
    /// </summary>
    public LayerMask maskForStillLeaning;
    /// <summary>
    /// Layers hit by HitGround and by the three forward rays in RaycastFromCharacter; the rays in
    /// RaycastWallJumpCheck and SuperLeanDown use no mask.
    /// </summary>
    public LayerMask maskForColliderDetection;
    /// <summary>
    /// Run speed in units per second. Start copies it into stopSpeed, defaultSpeed and
    /// startUpSpeed, and the Default action later restores speed from defaultSpeed after rope grabs
    /// or mode switches change it.
    /// </summary>
    private float speed = 14.0f;
    /// <summary>
    /// Current movement mode. Update, ActionMode and RotateCharacterForward branch on it, and
    /// ModeChanger sets it.
    /// </summary>
    public ModeState characterMode;
    private Transform characterTransform;
    private Animation characterAnimation;
    [HideInInspector]
    public CharacterController character;
    private GameObject characterMesh;
    private float ropeGrabSpeed = 10.0f;
    private float ropeSlideSpeed = 20.0f;
    /// <summary>
    /// Downward amount subtracted from the unit run direction before scaling. On flat ground facing
    /// right, moveVector becomes (1, -0.75, 0) * 14 = (14, -10.5, 0), so running always carries a
    /// downward push.
    /// </summary>
    private float antiBumpFactor = 0.75f;
    private float jumpSpeed = 25.0f;
    private float doubleJumpSpeed = 23.0f;
    private float hoverSpeed = 5.0f;
    /// <summary>
    /// Last action passed to ActionMode. Several routines gate on it; for example, Run returns
    /// early during Rolling or FinishLevelDance.
    /// </summary>
    private ActionState actionMode;
    /// <summary>
    /// Velocity in units per second. Update moves the controller by moveVector * Time.deltaTime,
    /// and the routines overwrite or add to single components of it each frame.
    /// </summary>
    public Vector3 moveVector = Vector3.zero;
    /// <summary>
    /// Facing sign, compared against 1 and -1. It serves as the x sign of every ray, of the look
    /// direction, and of the wall, pull-up and death pushes.
    /// </summary>
    public int rotationDirection = 1;
    public DeathType deathType;
    private bool isJumping;
    private bool canDoubleJumping;
    private bool canLeaning;
    private bool canHovering;
    public bool canRoll;
    private bool canSuperLeanDown;
    private bool isLeaning;
    private bool isStillLeaning;
    public bool isHovering;
    public bool stopping;
    private bool ropeStopping;
    private bool ropeGrabbed;
    public bool onTheWall;
    private bool slideOnTheRope;
    private bool isSlidingOnTheWall;
    public bool onTheHorizontalRope;
    public bool isDeath;
    private bool canPlayDeathSound;
    private bool canPlayRopeSlideSound;
    /// <summary>
    /// Local direction that ModeChanger and Run turn into world space. ModeChanger switches it
    /// between forward, zero (slide down) and up (climb up).
    /// </summary>
    private Vector3 direction = Vector3.forward;
    /// <summary>
    /// Downward acceleration in units per second squared, which ApplyGravity and Death subtract
    /// from moveVector.y each frame. Pull-ups and climbing set it to 0 until defaultGravity is put
    /// back.
    /// </summary>
    private float gravity = 70.0f;
    private float maxFallSpeed = 40.0f;
    /// <summary>
    /// Fall speed cap for the current frame, chosen by ApplyGravity from the hover, wall and
    /// default cases.
    /// </summary>
    private float maxFallSpeedVelocity;
    [HideInInspector]
    public float wallJumpSpeed = 20.0f;
    [HideInInspector]
    public float wallJumpVerticalSpeed;
    private float startingWallSlideSpeed = 3.0f;
    /// <summary>
    /// Wall grab fall cap. It starts at startingWallSlideSpeed whenever the character is off a wall
    /// and grows while it stays on one.
    /// </summary>
    private float maxWallSlideSpeed;
    /// <summary>
    /// Speed that decays while stopping. Run refills it from speed whenever the character moves,
    /// and the RopeGrabbing action sets it to 0.
    /// </summary>
    private float stopSpeed;
    /// <summary>
    /// Rate factor of the exponential stop decay in Run. EndOfLevel halves it to 3, which gives a
    /// longer stop.
    /// </summary>
    private float stopSpeedMult = 6.0f;
    /// <summary>
    /// Only x is used. It holds a rounded, facing-signed slope value taken from roughGround hits
    /// and serves as the y of the look direction. It is zeroed while airborne.
    /// </summary>
    private Vector3 groundNormal;
    [HideInInspector]
    public float platformJump_XSpeed;
    [HideInInspector]
    public float platformJump_YSpeed;
	[HideInInspector]
    public bool isPlatformJumping;
    /// <summary>
    /// SmoothDamp velocity kept between frames for the finish-dance turn.
    /// </summary>
    private float characterYRotVelocity;
    public bool isStillPlatformJumping;
    /// <summary>
    /// Results of RaycastFromCharacter's top, center and bottom rays. ApplyGravity and
    /// FallFromWallToTheGround reuse the center and bottom results later in the frame or in
    /// collision callbacks.
    /// </summary>
    private bool raycastBoolTop;
    private bool raycastBoolCenter;
    private bool raycastBoolBottom;
    /// <summary>
    /// Set by PullUpAction. PullUp acts on it, and the PullUp action clears it inside the same
    /// call, so the pull-up push is applied once.
    /// </summary>
    private bool pullUp;
    /// <summary>
    /// Platform touched downward during the last Move, set from OnControllerColliderHit. Together
    /// with the stored local and global points, it carries the character along with a moving
    /// platform.
    /// </summary>
    private Transform activePlatform;
    private Vector3 activeLocalPlatformPoint;
    private Vector3 activeGlobalPlatformPoint;
    private Vector3 lastPlatformVelocity;
    /// <summary>
    /// Platform displacement over the last frame. Jump also uses it to add the platform's velocity
    /// to a jump.
    /// </summary>
    private Vector3 moveDistance;
    /// <summary>
    /// Feature switches copied from GameManager in Start. EndOfLevel forces allowToStop on.
    /// </summary>
    private bool allowToStop;
    private bool allowToDoubleJump;
    private bool allowToLeanDown;
    private bool allowToHover;
    private bool allowToSlidingOnTheWall;
    private bool allowToSuperLeanDown;
    public bool crackGrabStart;
    /// <summary>
    /// Set from canJumpHorizontal triggers. Both rope routines do nothing while it is false, and
    /// entering any mode trigger clears it.
    /// </summary>
    private bool canJumpHorizontal;
    public bool onTheRope;
    public float defaultSpeed;
    private float startUpSpeed;
    private Vector3 defaultDirection;
    private float defaultMaxFallSpeed;
    private float defaultGravity;
    /// <summary>
    /// Never assigned in this class, so it stays 0. Combined with the zero slide-down direction,
    /// entering slide-down mode leaves moveVector zero, and gravity alone moves the character down.
    /// </summary>
    private float slideDownModeSpeed;
    private Vector3 slideDownModeDirection = Vector3.zero;
    private float slideDownModeMaxFallSpeed = 8.0f;
    private float climbUpModeSpeed = 6.0f;
    private Vector3 climbUpModeDirection = Vector3.up;
    private float climbUpModeMaxFallSpeed = 20.0f;
    /// <summary>
    /// Jump sides allowed on the current vertical rope. They are copied from LeftRightSwitcher when
    /// a rope trigger is entered and cleared when it is left.
    /// </summary>
    private bool toRight = false;
    private bool toLeft = false;
    private Vector2 touchStartPos;
    /// <summary>
    /// Vertical drag distance, in screen pixels, beyond which a downward touch drag counts as
    /// negative_y.
    /// </summary>
    private float touchSwipeThreshold = 35.0f;
    [HideInInspector]
    public bool positive_y = false;
    public bool negative_y = false;

    private bool positive_x = false;
    private bool negative_x = false;

    /// <summary>
    /// tap toggles stopping and rope stops; tapStationary, the held form, drives hovering.
    /// </summary>
    private bool tap = false;
    private bool tapStationary = false;

    /// <summary>
    /// TouchControll compares these two so that a downward swipe fires once per touch. Began sets
    /// both false, and ResetControllVariables sets triggerResetBool true after an input has fired.
    /// </summary>
    private bool triggerBool = false;
    private bool triggerResetBool = false;

    private float tapStartTime;
    private float tapTimeThreshold = 0.2f;
    private float tapStationaryTimeThreshold = 0.1f;
    private float tapStationaryErrorThreshold = 5.0f;

    /// <summary>
    /// Latched by the YPositive, YNegative, TapCheck and TapStationaryCheck callbacks between
    /// frames, then copied into the input flags by ButtonControll.
    /// </summary>
    private bool xPositiveCheck;
    private bool xNegativeCheck;
    private bool yPositiveCheck;
    private bool yNegativeCheck;
    private bool tapCheck;
    private bool tapStationaryCheck;
    /// <summary>
    /// Gates all input reading in Update and the jump itself in Jump. It is cleared on death,
    /// during pull-ups and at the end of the level.
    /// </summary>
    public bool activateButtons;
    private GameManager gameManager;
    private AudioManager audioManager;
    [HideInInspector]
    public Vector3 groundedPosition;
    [HideInInspector]
    public bool groundChecking;
    /// <summary>
    /// Vertical movement hints set by the ground checks. They mark downward for slow wall jumps and
    /// slide-down mode and upward for fast wall jumps and climb-up mode, and are cleared on the
    /// ground and by cameraToDefault triggers.
    /// </summary>
    public bool runningUpward;
    public bool runningDownward;
    public bool wallCheck;
    [HideInInspector]
    public bool ropeCheck;
    [HideInInspector]
    public bool slideDownMode;
    [HideInInspector]
    public bool climbUpMode;
    [HideInInspector]
    public bool beginToRun;
    /// <summary>
    /// Time of the last soul shard pickup, used to tell pickups less than one second apart.
    /// </summary>
    public float collectTime;
    /// <summary>
    /// Registers for four notifications whose names match handler methods below, then caches
    /// components. The audio manager is looked up only when an object named _AudioManager exists.
    /// Controls start disabled until a reset or pull-up turns them on.
    /// </summary>
    public virtual void Awake () {

        NotificationCenter.DefaultCenter().AddObserver( this, "ResetCharacter" );
        NotificationCenter.DefaultCenter().AddObserver(this, "EndOfLevel");
        NotificationCenter.DefaultCenter().AddObserver(this, "SpeedUp");
        NotificationCenter.DefaultCenter().AddObserver(this, "SpeedDown");
        character = (CharacterController)GetComponent(typeof(CharacterController));
        characterMesh = GameObject.FindGameObjectWithTag("characterMesh");
        gameManager = (GameManager)GameObject.FindGameObjectWithTag("gameManager").GetComponent(typeof(GameManager));
        if (GameObject.Find("_AudioManager")) { audioManager = (AudioManager)GameObject.Find("_AudioManager").GetComponent(typeof(AudioManager)); };
        characterTransform = transform;
        characterAnimation = characterMesh.animation;
        activateButtons = false;
    }
    /// <summary>
    /// Captures the starting values that mode changes, actions and resets restore later. It also
    /// copies the feature switches from GameManager and sets animation speeds and loop modes.
    /// Starting with stopping true makes the first grounded Run frames decay stopSpeed instead of
    /// running.
    /// </summary>
    public virtual void Start () 
    {
        stopSpeed = speed;
        defaultSpeed = speed;
        startUpSpeed = speed;
        defaultDirection = direction;
        defaultMaxFallSpeed = maxFallSpeed;
        defaultGravity = gravity;
        // Wall jumps use the normal jump speed of 25. GroundCheckingDefault treats any value above
        // 10 as an upward wall jump.
        wallJumpVerticalSpeed = jumpSpeed;
        allowToStop = gameManager.allowToStop;
        allowToDoubleJump = gameManager.allowToDoubleJump;
        allowToLeanDown = gameManager.allowToLeanDown;
        allowToHover = gameManager.allowToHover;
        allowToSlidingOnTheWall = gameManager.allowToSlidingOnTheWall;
        allowToSuperLeanDown = gameManager.allowToSuperLeanDown;
        characterAnimation["run"].speed = 1.1f;
        characterAnimation["pullUp"].speed = 0.85f;
        characterAnimation["doubleJump"].speed = 0.75f;
        characterAnimation["crackDoubleJump"].speed = 0.85f;
        characterAnimation["roll"].speed = 0.85f;
        characterAnimation["run"].wrapMode = WrapMode.Loop;
        characterAnimation["hover"].wrapMode = WrapMode.Loop;
        characterAnimation["fall"].wrapMode = WrapMode.Loop;
        characterAnimation["horizontalRopeGrab"].wrapMode = WrapMode.Loop;
        characterAnimation["horizontalRopeStop"].wrapMode = WrapMode.Loop;
        characterAnimation["leanDownStill"].wrapMode = WrapMode.Loop;
        characterAnimation["idle"].wrapMode = WrapMode.Loop;
        characterAnimation["wallSlideRight"].wrapMode = WrapMode.Loop;
        characterAnimation["wallSlideLeft"].wrapMode = WrapMode.Loop;
        characterAnimation["ropeClimbDown"].wrapMode = WrapMode.Loop;
        characterAnimation["ropeClimbUp"].wrapMode = WrapMode.Loop;
        // ClampForever holds the last frame of the death clip instead of looping it.
        characterAnimation["death"].wrapMode = WrapMode.ClampForever;
        RotateCharacterForward();
        groundedPosition = characterTransform.position;
        stopping = true;
    }
    
    /// <summary>
    /// Reads input, runs the routines for the current mode in a fixed order, carries the character
    /// with its platform, moves it, and clears the inputs.
    /// </summary>
    public virtual void Update()
    {
        if (activateButtons)
        {
            ButtonControll();
            // Touch is read only when the buttons did not report a jump this frame.
            if (!positive_y)
            {
                TouchControll();
            }
        }
        switch (characterMode)
        {
            // Order matters here. Run sets the base moveVector, and later routines overwrite parts
            // of it: jump y, wall jump, pull-up. ApplyGravity runs last, so its clamp limits the
            // final fall speed.
            case ModeState.DEFAULT:
                RotateCharacterForward();
                if (!isDeath)
                {
                    Run();
                    Rolling();
                    LeanDown();
                    Falling();
                    Jump();
                    PullUp();
                    RaycastWallJumpCheck();
                    GroundCheckingDefault();
                    WallJump();
                    ApplyGravity();
                }
                else
                {
                    Death();
                }
                break;
            case ModeState.SLIDEDOWN:
                if (!isDeath)
                {
                    ApplyGravity();
                    SlideDownHorizontalJumping();
                }
                else
                {
                    Death();
                }
                break;
                case ModeState.CLIMBUP:
                    if (!isDeath)
                    {
                        ApplyGravity();
                        ClimbUpHorizontalJumping();
                    }
                    else
                    {
                        Death();
                    }
                    break;
        }

        // Moves the character by how far its contact point on the platform moved: last frame's
        // local point, transformed with the platform's current pose, minus the world point stored
        // then.
        if (activePlatform != null)
        {
            var newGlobalPlatformPoint = activePlatform.TransformPoint(activeLocalPlatformPoint);
            moveDistance = (newGlobalPlatformPoint - activeGlobalPlatformPoint);
            if (moveDistance != Vector3.zero)
                character.Move(moveDistance);
        }
		
		// Cleared before Move so that it holds only a platform touched during this Move;
		// OnControllerColliderHit runs inside Move and sets it again.
		activePlatform = null;
        character.Move(moveVector * Time.deltaTime);
        // Stores the contact point in world space and in platform-local space for the next frame's
        // comparison.
        if (activePlatform != null)
        {
            activeGlobalPlatformPoint = characterTransform.position;
            activeLocalPlatformPoint = activePlatform.InverseTransformPoint(characterTransform.position);
        }
        // Inputs last exactly one frame.
        ResetControllVariables();
    }
    /// <summary>
    /// Forces z to 0 after all movement, so collisions that push the controller in z never take it
    /// off the play plane.
    /// </summary>
    public virtual void LateUpdate()
    {
        characterTransform.position = new Vector3(characterTransform.position.x, characterTransform.position.y, 0);
    }
    /// <summary>
    /// Turns a downward swipe into negative_y. When two touches are present, the second one is
    /// read.
    /// </summary>
    public virtual void TouchControll() {
   
          Touch  touch = new Touch();
          
        if (Input.touchCount > 0) 
        {
        
            if (Input.touchCount == 1) {
                touch = Input.GetTouch(0);
            
            }
            
            else if (Input.touchCount == 2) {
                touch = Input.GetTouch(1); 
         
            }
                          
            switch(touch.phase)
            {
                // touch start check
                case TouchPhase.Began:
                    // A new touch resets both flags to false, so the next Moved phase is allowed
                    // to fire.
                    triggerResetBool = false;
                    
                    triggerBool = triggerResetBool;
                    touchStartPos = touch.position;
                    break;
                             
                // touch  moved check     
                case TouchPhase.Moved:
                    // The flags stay equal only until an input fires; ResetControllVariables then
                    // sets triggerResetBool true, so one swipe fires once per touch. Example:
                    // start y 300, now 260, difference -40 < -35, so negative_y becomes true.
                    if (triggerBool == triggerResetBool)
                    {
                        negative_y = (touch.position.y - touchStartPos.y < -touchSwipeThreshold);
                    }
                               
                    break;
            }
        }
}
    /// <summary>
    /// Maps the Up and Down arrows to the jump and down flags on the frame they are pressed, S
    /// pressed to tap, and S held to tapStationary.
    /// </summary>
    public virtual void KeyboardControll() {
        positive_y = Input.GetKeyDown(KeyCode.UpArrow);
        negative_y = Input.GetKeyDown(KeyCode.DownArrow);
        tap = Input.GetKeyDown(KeyCode.S);
        tapStationary = Input.GetKey(KeyCode.S);
    }
    /// <summary>
    /// Copies the latched callback flags into the one-frame inputs; the latches are cleared at the
    /// end of Update.
    /// </summary>
    public virtual void ButtonControll() {
        positive_y = yPositiveCheck;
        negative_y = yNegativeCheck;
        tap = tapCheck;
        tapStationary = tapStationaryCheck;
    }
    public virtual void XPositive() {
    }
    public virtual void XNegative() {
    }
    /// <summary>
    /// Input callbacks. Each sets one latch that ButtonControll reads in the next Update.
    /// </summary>
    public virtual void YPositive() {
        yPositiveCheck = true;
    }
    public virtual void YNegative() {
        yNegativeCheck = true;
    }
    public virtual void TapCheck() {
        tapCheck = true;
    }
    public virtual void TapStationaryCheck() {
        tapStationaryCheck = true;
    }
    /// <summary>
    /// Clears only the first set flag, in the order positive_y, negative_y, tap, tapStationary, and
    /// marks triggerResetBool when it was one of the first three. The latches are always cleared,
    /// and with buttons active ButtonControll overwrites all four inputs next frame.
    /// </summary>
    public virtual void ResetControllVariables() {
        if(positive_y) {
            triggerResetBool = true;
            positive_y = false;
        } else if (negative_y) {
            triggerResetBool = true;
            negative_y = false;
        } else if (tap) {
            triggerResetBool = true;
            tap = false;
        } else if (tapStationary) {
            tapStationary = false;
        }
        yPositiveCheck = false;
        yNegativeCheck = false;
        tapCheck = false;
        tapStationaryCheck = false;
    }
    /// <summary>
    /// Plays the animation and sound for an action, sets the flags the action implies, and records
    /// actionMode for other routines to gate on. Only Rolling yields, so every other case finishes
    /// inside its StartCoroutine call. Running actions apply in DEFAULT, rope actions in SLIDEDOWN
    /// and CLIMBUP; an action not listed for the current mode does nothing.
    /// </summary>
    public virtual IEnumerator ActionMode(ActionState currentActionMode) //Animation list and actions.
    {
        if (characterMode == ModeState.DEFAULT)
        {
            switch (currentActionMode)
            {
                // Back to running. Restores speed and the fall cap from their defaults and clears
                // the jump, wall, rope, hover and lean flags. Run calls it on each plain grounded
                // running frame.
                case ActionState.Default:
                    actionMode = ActionState.Default;
                    characterAnimation.CrossFade("run", 0.1f);
                    maxFallSpeed = defaultMaxFallSpeed;
                    speed = defaultSpeed;
                    isJumping = false;
                    canDoubleJumping = false;
                    onTheWall = false;
                    isSlidingOnTheWall = false;
                    canLeaning = true;
                    onTheHorizontalRope = false;
                    isHovering = false;
                    isStillPlatformJumping = false;
                    canSuperLeanDown = false;
                    slideOnTheRope = false;
                    canPlayRopeSlideSound = false;
                    break;
                // Arms the double jump and the super lean-down. Here and in other cases,
                // crackGrabStart switches to an alternative set of clips.
                case ActionState.Jumping:
                    actionMode = ActionState.Jumping;
                    if (!crackGrabStart)
                    {
                        characterAnimation.CrossFade("jump", 0.2f);
                    } else
                    {
                        characterAnimation.CrossFade("crackJump", 0.2f);
                    }
                    // Randomizes the pitch of sound 12 within the given range before playing it.
                    audioManager.RandomPitchRate(12,1.5f, 1.8f);
                    StartCoroutine(audioManager.PlaySound(12));
                    canDoubleJumping = true;
                    isJumping = true;
                    onTheWall = false;
                    isSlidingOnTheWall = false;
                    isStillLeaning = false;
                    canSuperLeanDown = true;
                    break;
                case ActionState.DoubleJumping:
                    actionMode = ActionState.DoubleJumping;
                    if (!crackGrabStart)
                    {
                        characterAnimation.CrossFade("doubleJump", 0.3f);
                    } else
                    {
                        characterAnimation.CrossFade("crackDoubleJump", 0.2f);
                    }
                    audioManager.RandomPitchRate(12,1.8f, 2.1f);
                    StartCoroutine(audioManager.PlaySound(12));
                    isJumping = true;
                    isStillLeaning = false;
                    break;
                // Waits half the roll clip length, then ends the roll. Rolling starts this every
                // frame while canRoll holds, so several of these can be waiting, and the first to
                // finish clears canRoll.
                case ActionState.Rolling:
                    actionMode = ActionState.Rolling;
                    characterAnimation.CrossFade("roll", 0.2f);
                    canSuperLeanDown = false;
                    canSuperLeanDown = false;
                    yield return new WaitForSeconds(characterAnimation["roll"].length / 2);
                    canRoll = false;
                    isHovering = false;
                    actionMode = ActionState.Default;
                    break;
                // Clears isPlatformJumping so that Jump applies the platform launch only once, and
                // takes groundedPosition at the launch point.
                case ActionState.PlatformJumping:
                    actionMode = ActionState.PlatformJumping;
                    characterAnimation.CrossFade("jump", 0.2f);
                    groundedPosition = characterTransform.position;
                    canHovering = false;
                    canDoubleJumping = false;
                    onTheWall = false;
                    isSlidingOnTheWall = false;
                    isPlatformJumping = false;
                    canSuperLeanDown = false;
                    break;
                // Clears wall contact and the center and bottom ray results, so ApplyGravity uses
                // the normal fall cap after the character leaves the wall.
                case ActionState.WallJumping:
                    actionMode = ActionState.WallJumping;
                    characterAnimation.CrossFade("wallJump", 0.15f);
                    audioManager.RandomPitchRate(12, 1.5f, 1.8f);
                    StartCoroutine(audioManager.PlaySound(12));
                    canHovering = false;
                    isJumping = true;
                    canDoubleJumping = true;
                    onTheWall = false;
                    isSlidingOnTheWall = false;
                    raycastBoolCenter = false;
                    raycastBoolBottom = false;
                    break;
                // Picks the slide clip by facing. isSlidingOnTheWall makes ApplyGravity cap falls
                // at maxFallSpeed / 4.
                case ActionState.IsSlidingOnTheWall:
                    actionMode = ActionState.IsSlidingOnTheWall;
                    if (rotationDirection == 1)
                    {
                        characterAnimation.CrossFade("wallSlideRight", 0.3f);
                    } else
                    {
                        characterAnimation.CrossFade("wallSlideLeft", 0.3f);
                    }
                    isSlidingOnTheWall = true;
                    break;
                case ActionState.OnTheWall:
                    actionMode = ActionState.OnTheWall;
                    characterAnimation.CrossFade("wallGrab", 0.15f);
                    onTheWall = true;
                    isStillPlatformJumping = false;
                    break;
                // A fresh lean plays the lean-down clip and sound; a held lean (isStillLeaning)
                // plays the looping still clip.
                case ActionState.LeanDown:
                    canLeaning = true;
                    actionMode = ActionState.LeanDown;
                    if (!isStillLeaning)
                    {
                        characterAnimation.CrossFade("leanDown", 0.2f);
                        StartCoroutine(audioManager.PlaySound(13));
                    } else
                    {
                        characterAnimation.CrossFade("leanDownStill", 0.2f);
                    }
                    break;
                case ActionState.LeanUp:
                    actionMode = ActionState.LeanUp;
                    characterAnimation.Play("leanUp");
                    break;
                // Leaves stopping as it is. The stop clip plays only while the character still
                // moves faster than 2 units per second in its facing direction, otherwise idle. On
                // a horizontal rope, a rope stop clip plays instead.
                case ActionState.Stopping:
                    actionMode = ActionState.Stopping;
                    if ((rotationDirection == 1 && !onTheHorizontalRope && character.velocity.x > 2) || (rotationDirection == -1 && !onTheHorizontalRope && character.velocity.x < -2))
                    {
                         characterAnimation.CrossFade("stop", 0.2f);
                    } else if (!onTheHorizontalRope)
                    {
                         characterAnimation.CrossFade("idle", 0.2f);
                    }

                    if (onTheHorizontalRope)
                    {
                        if (!crackGrabStart)
                        {
                            characterAnimation.CrossFade("horizontalRopeStop", 0.1f);
                        } else
                        {
                            characterAnimation.CrossFade("crackStop", 0.15f);
                        }
                    }
                    break;
                // Clears the wall, rope, lean, hover and platform-jump flags and re-arms the super
                // lean-down.
                case ActionState.Falling:
                    actionMode = ActionState.Falling;
                    if (!crackGrabStart)
                    {
                        characterAnimation.CrossFade("fall", 0.3f);
                    }
                    else 
                    {
                        characterAnimation.CrossFade("crackFall", 0.3f);
                    }
                    isJumping = false;
                    onTheWall = false;
                    ropeGrabbed = false;
                    canSuperLeanDown = true;
                    onTheHorizontalRope = false;
                    isStillLeaning = false;
                    isHovering = false;
                    isStillPlatformJumping = false;
                    break;
                case ActionState.Hovering:
                    actionMode = ActionState.Hovering;
                    characterAnimation.CrossFade("hover", 0.2f);
                    canRoll = false;
                    onTheHorizontalRope = false;
                    break;
                // Hanging on a horizontal rope. The slide sound plays once until the Default
                // action clears canPlayRopeSlideSound, and stopSpeed 0 makes a stop begun on the
                // rope start from rest.
                case ActionState.RopeGrabbing:
                    actionMode = ActionState.RopeGrabbing;
                    if(!crackGrabStart)
                    {
                        if (!slideOnTheRope)
                        {
                            characterAnimation.CrossFade("horizontalRopeGrab", 0.0f);
                        } else 
                        {
                            characterAnimation.CrossFade("horizontalRopeStop", 0.0f);
                            if (!canPlayRopeSlideSound)
                            {
                                canPlayRopeSlideSound = true;
                                StartCoroutine(audioManager.PlaySound(22));
                            }
                        }
                    } else
                    {
                        characterAnimation.CrossFade("crackGrab", 0.1f);
                    }
                    stopSpeed = 0;
                    ropeGrabbed = true;
                    canLeaning = false;
                    break;
                // Clears the pullUp flag so PullUp applies its push only once.
                case ActionState.PullUp:
                    actionMode = ActionState.PullUp;
                    characterAnimation.CrossFade("pullUp", 0.2f);
                    pullUp = false;
                    break;
                // Death calls this every frame. The sound, chosen by deathType, plays once until
                // ResetCharacter clears canPlayDeathSound.
                case ActionState.Death:
                    actionMode = ActionState.Death;
                    characterAnimation.CrossFade("death", 0.2f);
                    isDeath = true;
                    if (!canPlayDeathSound)
                    {
                        canPlayDeathSound = true;
                        switch(deathType)
                        {
                            case DeathType.Standart:
                                StartCoroutine(audioManager.PlaySound(11)); 
                                break;
                            case DeathType.Water:
                                StartCoroutine(audioManager.PlaySound(15));
                                break;
                            case DeathType.Air:
                                StartCoroutine(audioManager.PlaySound(14));
                                break;
                            case DeathType.Magma:
                                StartCoroutine(audioManager.PlaySound(20));
                                break;
                            case DeathType.Fire:
                                StartCoroutine(audioManager.PlaySound(21));
                                break;
                        }
                    }
                    break;
                case ActionState.FinishLevelDance:
                    actionMode = ActionState.FinishLevelDance;
                    characterAnimation.CrossFade("finishLevel", 0.2f);
                    break;
            }
        } else if (characterMode == ModeState.SLIDEDOWN || characterMode == ModeState.CLIMBUP)
        {
            switch (currentActionMode)
            {
                case ActionState.VerticalLeftJump:
                    actionMode = ActionState.VerticalLeftJump;
                    characterAnimation.CrossFade("ropeJumpLeft", 0.2f);
                    StartCoroutine(audioManager.PlaySound(12));
                    break;
                case ActionState.VerticalRightJump:
                    actionMode = ActionState.VerticalRightJump;
                    StartCoroutine(audioManager.PlaySound(12));
                    characterAnimation.CrossFade("ropeJumpRight", 0.2f);
                    break;
                case ActionState.VerticalDefault:
                    actionMode = ActionState.VerticalDefault;
                    if (characterMode != ModeState.CLIMBUP)
                    {
                        characterAnimation.CrossFade("ropeClimbDown", 0.2f);
                    } else
                    {
                        characterAnimation.CrossFade("ropeClimbUp", 0.2f);
                    }
                    break;
                case ActionState.FallingFromRope:
                    actionMode = ActionState.FallingFromRope;
                    characterAnimation.CrossFade("fall", 0.2f);
                    break;
                // The rope stop clip follows the allowed jump side: left only when toLeft is set
                // without toRight, right in every other case.
                case ActionState.Stopping:
                    actionMode = ActionState.Stopping;
                    if (ropeStopping)
                    {
                        if (toLeft && !toRight)
                        {
                            characterAnimation.CrossFade("ropeStopLeft", 0.2f);
                        } else 
                        {
                            characterAnimation.CrossFade("ropeStopRight", 0.2f);
                        }
                    }
                    break;
                // Plays the death clip at once, without a crossfade; the sound plays once, as in
                // DEFAULT.
                case ActionState.Death:
                    actionMode = ActionState.Death;
                    characterAnimation.Play("death");
                    isDeath = true;
                    if (!canPlayDeathSound)
                    {
                        canPlayDeathSound = true;
                        StartCoroutine(audioManager.PlaySound(11));
                    }
                    break;
            }
        }
    }
    /// <summary>
    /// Sets the mode, speed, direction and fall cap, then rebuilds moveVector as the world
    /// direction times speed. With CLIMBUP's identity rotation, this gives (0, 6, 0). SLIDEDOWN's
    /// zero direction gives zero, so gravity capped at 8 moves the character. DEFAULT gives speed
    /// along the facing, for example (14, 0, 0) facing right on flat ground.
    /// </summary>
    public virtual void ModeChanger(ModeState currentCharacterMode)
    {
        switch(currentCharacterMode)
        {
            case ModeState.DEFAULT:
                characterMode = ModeState.DEFAULT;
                speed = defaultSpeed;
                direction = defaultDirection;
                RotateCharacterForward();
                maxFallSpeed = defaultMaxFallSpeed;
                gravity = defaultGravity;
                canHovering = true;
                break;
            case ModeState.SLIDEDOWN:
                characterMode = ModeState.SLIDEDOWN;
                speed = slideDownModeSpeed;
                direction = slideDownModeDirection;
                RotateCharacterForward();
                maxFallSpeed = slideDownModeMaxFallSpeed;
                canDoubleJumping = false;
                ropeStopping = false;
                stopping = false;
                canHovering = false;
                break;
            case ModeState.CLIMBUP:
                characterMode = ModeState.CLIMBUP;
                speed = climbUpModeSpeed;
                direction = climbUpModeDirection;
                RotateCharacterForward();
                maxFallSpeed = climbUpModeMaxFallSpeed;
                canDoubleJumping = false;
                ropeStopping = false;
                stopping = false;
                canHovering = false;
                break;
        }
        moveVector = characterTransform.TransformDirection(direction);
        moveVector.Normalize();
        moveVector *= speed;
    }
    /// <summary>
    /// Keeps groundedPosition and the vertical hints current. On the ground it records the position
    /// and clears the hints and wallCheck. In the air, groundedPosition follows the character down
    /// once it is below that point, or always during a platform jump.
    /// </summary>
    public virtual void GroundCheckingDefault()
    {
        if (character.isGrounded)
        {
            groundedPosition = characterTransform.position;
            runningUpward = false;
            runningDownward = false;
            groundChecking = true;
            wallCheck = false;
           
        } else
        {
            groundChecking = false;
        }

        if (!character.isGrounded && !onTheWall)
        {
            if (isStillPlatformJumping || (groundedPosition.y > characterTransform.position.y))
            {
                if (!isDeath)
                {
                    groundChecking = false;
                    groundedPosition = characterTransform.position;
                } else
                {
                    groundedPosition = characterTransform.position;
                }
            }
           
        }

        // On a wall, wallCheck latches the hint once per wall stay. A wall jump vertical speed
        // under 10 marks downward and one over 10 marks upward; exactly 10 sets neither.
        if (onTheWall && wallJumpVerticalSpeed < 10 && !wallCheck)
        {
            wallCheck = true;
            groundChecking = false;
            runningUpward = false;
            runningDownward = true;
        }
        else if (onTheWall && wallJumpVerticalSpeed > 10 && !wallCheck)
        {
            wallCheck = true;
            groundChecking = false;
            runningUpward = true;
            runningDownward = false;
        }

        // The downward hint ends once a 10-unit ray straight down finds ground.
        if (!onTheWall && runningDownward && HitGround(10f, 0f, 0f))
        {
            runningDownward = false;
        }
          
    }

    /// <summary>
    /// The slide-down trigger sets fixed hints: downward, not grounded, with wallCheck latched.
    /// </summary>
    public  virtual void GroundCheckingSlideDown()
    {
        slideDownMode = true;
        wallCheck = true;
        groundChecking = false;
        runningUpward = false;
        runningDownward = true;
    }
    /// <summary>
    /// The climb-up trigger sets the mirror hints: upward, not grounded, with wallCheck latched.
    /// </summary>
    public virtual void GroundCheckingClimbUp()
    {
        climbUpMode = true;
        wallCheck = true;
        groundChecking = false;
        runningUpward = true;
        runningDownward = false;
    }
    /// <summary>
    /// Acts only on the ground in DEFAULT, and leaves moveVector untouched while leaning, rolling
    /// or dancing. It builds a unit direction along the facing and slope, subtracts the anti-bump
    /// push, then scales by decaying stopSpeed, rope speed or run speed. In the air it offers only
    /// the super lean-down.
    /// </summary>
    public virtual void Run()
    {
        if (character.isGrounded && characterMode == ModeState.DEFAULT)
        {
            if (isLeaning || actionMode == ActionState.Rolling || actionMode == ActionState.FinishLevelDance)
            {
                return;
            }

            moveVector = characterTransform.TransformDirection(direction);
            moveVector.Normalize();

            moveVector -= new Vector3(0, antiBumpFactor, 0);

            // A tap toggles stopping when stopping is allowed, and each tap that starts a stop is
            // counted in GameManager.
            stopping = ((allowToStop && tap) ? !stopping : stopping);
            if (allowToStop && tap && stopping)
            {
                gameManager.stopCount = gameManager.stopCount + 1;
            }
            
            // A wall ahead at both top and bottom forces a stop. Jump or down input then cancels
            // any stop, so the character can jump or lean.
            if (RaycastFromCharacter())
            {
                stopping = true;
            }

            if (negative_y || positive_y)
            {
                stopping = false;
            }
            if (stopping)
            {
                StartCoroutine(ActionMode(ActionState.Stopping));
                // Exponential decay, then truncation to hundredths. With speed 14, multiplier 6
                // and a 0.02 s frame: 14 - 0.12 * 14 = 12.32, then 12.32 - 0.12 * 12.32 = 10.8416,
                // truncated to 10.84. The truncation lets it reach exactly 0.
                stopSpeed -= Time.deltaTime * stopSpeedMult * stopSpeed;
                stopSpeed = Mathf.Floor(stopSpeed * 100) / 100;
                moveVector *= stopSpeed;
                // Clamps x so that a stop never pushes against the facing direction.
                if (rotationDirection == 1)
                {
                    moveVector.x = Mathf.Max(moveVector.x, 0f);
                } else 
                {
                    moveVector.x = Mathf.Min(moveVector.x, 0f);
                }
                stopping = ((positive_x || negative_x) ? !stopping : stopping);
            } 
            else if (!stopping && onTheHorizontalRope)
            {
                // On a horizontal rope, rope speed replaces run speed: 10 while gripping, 20 on a
                // sliding rope. stopSpeed is refilled from speed so that a later stop decays from
                // full value.
                if (!slideOnTheRope)
                {
                    moveVector *= ropeGrabSpeed;
                } else
                {
                    moveVector *= ropeSlideSpeed;
                }
                stopSpeed = speed;
            }
            else if (!stopping)
            {
                moveVector *= speed;
                stopSpeed = speed;
            }
            else
            {
                moveVector *= 0;
            }
            
                // Plain running re-enters the Default action each frame, which restores speed and
                // the fall cap and clears the air and wall flags.
                if (!stopping && !isLeaning && !canRoll && !onTheHorizontalRope)
                {
                    StartCoroutine(ActionMode(ActionState.Default));
                }
        } else if (!character.isGrounded && characterMode == ModeState.DEFAULT && canSuperLeanDown)
        {
            SuperLeanDown();
        }
    }
    /// <summary>
    /// A forced dive on airborne down input, when enabled. A 25-unit ray down decides whether the
    /// landing rolls, and a rope trigger below suppresses the roll. The dive sets y to -40 and
    /// raises the fall cap to 60 until the Default action restores it; clearing canSuperLeanDown
    /// allows one dive until an action re-arms it.
    /// </summary>
    public virtual void SuperLeanDown()
    {
        if (canSuperLeanDown && negative_y && !onTheWall && allowToSuperLeanDown)
        {
            canSuperLeanDown = false;
            var currentPos = characterTransform.position;
            RaycastHit groundHit;

            float superSpeed = 60.0f;
            float superHeight = -40.0f;
            if (Physics.Raycast(currentPos, new Vector3(0, -1, 0), out groundHit, 25.0f))
            {
                if (groundHit.transform.tag == "invisibleRopeTrigger")
                {
                    canRoll = false;
                } else
                {
                    StartCoroutine(audioManager.PlaySound(12));
                    canRoll = true;
                    canHovering = false;
                }
            }
            maxFallSpeed = superSpeed;
            moveVector.y = superHeight;
        }
    }
    /// <summary>
    /// Re-enters the Rolling action every frame while canRoll holds. The roll ends when a Rolling
    /// wait finishes, a hover starts, a breakable object is hit or the character is reset.
    /// </summary>
    public virtual void Rolling()
    {
        if (canRoll)
        {
            StartCoroutine(ActionMode(ActionState.Rolling));
        }
    }
    public virtual void Jump()
    {
        if (positive_y) 
        {

            // Also counts as grounded when a 2-unit ray, started 1.5 units behind the facing and
            // angled back and down, hits. A jump pressed just past a ledge therefore still fires.
            if (character.isGrounded || HitGround(2, -1.5f, -1))
            {
                // No jump while a low ceiling holds the crouch; a jump from a crouch stands up
                // first.
                if (!CastRayWhileLeaning())
                {
                    if (actionMode == ActionState.LeanDown)
                    {
                        LeanUp();
                    }
                    if (activateButtons)
                    {
                        // Upward motion adds half its speed. Rising at 4 gives 25 + 2 = 27; level
                        // or falling gives 25.
                        moveVector.y = (character.velocity.y >= 0 ? jumpSpeed + (character.velocity.y / 2) : jumpSpeed);
                        StartCoroutine(ActionMode(ActionState.Jumping));
                    }
                }
            }
        
        }

        // A double jump needs the character in the air, no ground close behind, canDoubleJumping
        // armed and no wall contact. It disarms at once even when double jumps are disabled.
        if (positive_y && !character.isGrounded && !HitGround(2, -1.5f, -1) && canDoubleJumping && !onTheWall)
        {
            DoubleJump();
            canDoubleJumping = false;
        }
        // Adds the platform's horizontal velocity, its last displacement divided by deltaTime, so
        // the jump keeps the platform's motion.
        if (positive_y && activePlatform != null)
        {
            moveVector.x = moveVector.x + (moveDistance.x / Time.deltaTime);
            
        }
        // A jumpingPlatform trigger launches with the inspector speeds. The PlatformJumping action
        // clears isPlatformJumping, so this runs once per trigger entry.
        if (isPlatformJumping)
        {
            if (actionMode == ActionState.LeanDown)
            {
                LeanUp();
            }
            moveVector.x = platformJump_XSpeed;
            moveVector.y = platformJump_YSpeed;
            StartCoroutine(ActionMode(ActionState.PlatformJumping));
            isStillPlatformJumping = true;
        }
    }
    /// <summary>
    /// Pushes up and forward at (3 * facing, 2) with gravity off. Because the PullUp action clears
    /// pullUp inside this call, the push is set once, and gravity 0 stops ApplyGravity from adding
    /// to it until PullUpAction restores gravity.
    /// </summary>
    public virtual void PullUp()
    {
        if (pullUp)
        {
            StartCoroutine(ActionMode(ActionState.PullUp));
            moveVector.y = 2;
            moveVector.x = rotationDirection * 3;
            gravity = 0;
        }
    }
    /// <summary>
    /// When double jumps are enabled, sets y to 23, replacing the current vertical speed rather
    /// than adding to it, and counts the jump in GameManager.
    /// </summary>
    public virtual void DoubleJump()
    {
        if (allowToDoubleJump)
        {
            StartCoroutine(ActionMode(ActionState.DoubleJumping));
            gameManager.doubleJumpCount = gameManager.doubleJumpCount + 1;
            moveVector.y = doubleJumpSpeed;
        }
    }
    /// <summary>
    /// In the air on a wall with jump pressed: flips the facing, turns the character, and replaces
    /// moveVector with 20 away from the wall plus wallJumpVerticalSpeed upward.
    /// </summary>
    public virtual void WallJump()
    {
        if (!character.isGrounded)
        {
            if (onTheWall && positive_y)
            {
                rotationDirection *= -1;
                RotateCharacterForward();
                moveVector = characterTransform.TransformDirection(direction);
                moveVector.Normalize();
                moveVector *= wallJumpSpeed;
                moveVector.y = wallJumpVerticalSpeed;
                StartCoroutine(ActionMode(ActionState.WallJumping));
            }
        }
    }
    /// <summary>
    /// Chooses this frame's fall cap, grows the wall cap, then applies gravity and clamps. A held
    /// tap in the air, off walls, with hovering armed caps at 5. Off a wall with no center or
    /// bottom hit, the normal cap applies. Grabbing a wall with a center hit uses the growing wall
    /// cap; sliding uses a quarter of the normal cap, 10 by default.
    /// </summary>
    public virtual void ApplyGravity () 
    {
        if (tapStationary && !onTheWall && !character.isGrounded && canHovering)
        {
            // When hovering is disallowed, a held tap still takes this branch, and the cap keeps
            // last frame's value.
            if (allowToHover)
            {
                isHovering = true;
                gameManager.glideTime = gameManager.glideTime + Time.deltaTime;
                StartCoroutine(ActionMode(ActionState.Hovering));
                maxFallSpeedVelocity = hoverSpeed;
            }
        } else if (!onTheWall && !raycastBoolCenter && !raycastBoolBottom)
        {
            isHovering = false;
            maxFallSpeedVelocity = maxFallSpeed;
        } else if (onTheWall && !isSlidingOnTheWall && raycastBoolCenter)
        {
            maxFallSpeedVelocity = maxWallSlideSpeed;
        } else if (isSlidingOnTheWall)
        {
            maxFallSpeedVelocity = maxFallSpeed / 4;
        } else
        {
            maxFallSpeedVelocity = maxFallSpeed;
        }

        if (onTheWall)
        {
            // The wall cap grows by 8 per second from 3 up to 20: after one second on a wall it is
            // 11, after two 19, then it stays at 20.
            maxWallSlideSpeed += Time.deltaTime * 8;
            maxWallSlideSpeed = Mathf.Min(maxWallSlideSpeed, 20f);
        } else {
            maxWallSlideSpeed = startingWallSlideSpeed;
        }
         
        if (onTheWall && negative_y && allowToSlidingOnTheWall)
        {
            StartCoroutine(ActionMode(ActionState.IsSlidingOnTheWall));
        }
        
        // At gravity 70 and a 0.02 s frame, y drops by 1.4 per frame. Grounded crouches cap the
        // fall at 9 instead; the test reads (not leaning and not still leaning) or airborne.
        moveVector -= new Vector3(0, gravity, 0) * Time.deltaTime;
        if (!isLeaning && !isStillLeaning || !character.isGrounded)
        {
            moveVector.y = Mathf.Max (moveVector.y, -maxFallSpeedVelocity);
        } else
        {
            moveVector.y = Mathf.Max(moveVector.y, -9);
        }
    }
    /// <summary>
    /// Switches to the falling action once the character moves down in the air, unless it touches
    /// only sides, hovers or is set to roll. This re-arms hovering and drops a pending LeanUp. A
    /// 3-unit ray down from 1 unit ahead returns to Default just before landing.
    /// </summary>
    public virtual void Falling()
    {
        if (!character.isGrounded)
        {
            if (character.velocity.y < 0 && character.collisionFlags != CollisionFlags.Sides &&!isHovering && !canRoll)
            {
                canHovering = true;
                StartCoroutine(ActionMode(ActionState.Falling));
                CancelInvoke("LeanUp");
                if (HitGround(3, 1f, 0))
                {
                    StartCoroutine(ActionMode(ActionState.Default));
                }
            }
        }
    }
    /// <summary>
    /// Crouches on down input when ground is near, the character is not already leaning or rolling,
    /// and it is not on a rope. It shrinks the controller to height 0.5 with center y -0.5 and
    /// schedules LeanUp after 0.5 s.
    /// </summary>
    public virtual void LeanDown () 
    {
        float leanTime = 0.5f;
        if (allowToLeanDown && HitGround(3, 0f, 0f) && actionMode != ActionState.LeanDown && actionMode != ActionState.Rolling && negative_y && !ropeGrabbed)
        {
            isLeaning = true;
            StartCoroutine(ActionMode(ActionState.LeanDown));
            character.height = 0.5f;
            Vector3 leanCenter = character.center;
            leanCenter.y = -0.5f;
            character.center = leanCenter;
            Invoke("LeanUp", leanTime);
        }
        // A lean interrupted by falling, rolling or a return to running stands up immediately and
        // drops the scheduled LeanUp.
        if (isLeaning)
        {
            if (actionMode == ActionState.Falling || actionMode == ActionState.Rolling || actionMode == ActionState.Default) 
            {   
                isLeaning = false;
                CancelInvoke("LeanUp");
                LeanUpAction();
            }
        }
        
    }
    /// <summary>
    /// While a low ceiling is ahead, marks the lean as held and retries every 0.5 s. Otherwise,
    /// when alive, near ground and not already running, it stands up. Jump calls it directly only
    /// when no ceiling ray hits.
    /// </summary>
    public virtual void LeanUp()
    {
        float leanTime = 0.5f;
        if (CastRayWhileLeaning())
        {
            isStillLeaning = true;
            Invoke("LeanUp", leanTime);
        } else if (!isDeath && HitGround(3, 0f, 0f) && actionMode != ActionState.Default) 
        {
            CancelInvoke("LeanUp");
            isLeaning = false;
            LeanUpAction();
        }
    }
    /// <summary>
    /// Restores the standing controller shape, height 2 with center y 0; CharacterIsDeath does the
    /// same restore.
    /// </summary>
    public virtual void LeanUpAction()
    {
        isStillLeaning = false;
        StartCoroutine(ActionMode(ActionState.LeanUp));
        character.height = 2;
        Vector3 standCenter = character.center;
        standCenter.y = 0;
        character.center = standCenter;
    }
    /// <summary>
    /// True when a 3-unit ray diagonally up and forward hits but a straight forward ray of the same
    /// length does not, meaning something is overhead ahead rather than a wall in front.
    /// </summary>
    public virtual bool CastRayWhileLeaning()
    {
        bool isLeanRayCasting = false;
        var tmpCharacterPos = characterTransform.position;
        RaycastHit hitLean;

        bool leanCheck = false;
        bool wallCheckForDown = false;
        leanCheck = Physics.Raycast(tmpCharacterPos, new Vector3(rotationDirection, 1, 0), out hitLean, 3, maskForStillLeaning);
        wallCheckForDown = Physics.Raycast(tmpCharacterPos, new Vector3(rotationDirection, 0, 0), out hitLean, 3, maskForStillLeaning);

        if (leanCheck && !wallCheckForDown)
        {
            isLeanRayCasting = true;
        }
        return isLeanRayCasting;
    }

    /// <summary>
    /// Casts a ray of the given length, against the collider mask, from the position shifted
    /// xOffset along the facing, aimed down with an x tilt of xDirection along the facing. Callers
    /// pass (3, 0, 0) or (10, 0, 0) for straight down, (2, -1.5, -1) for behind and back, and (3,
    /// 1, 0) for ahead.
    /// </summary>
    public virtual bool HitGround(float rayLength, float xOffset, float xDirection)
    {
        var pos = characterTransform.position + new Vector3(xOffset, 0, 0) * rotationDirection;
        RaycastHit groundCheck;
        return Physics.Raycast(pos, new Vector3(rotationDirection * xDirection, -1, 0), out groundCheck, rayLength, maskForColliderDetection);
    }
    public virtual void FallFromWallToTheGround() //When falling from the jumping wall to the ground.
    {
        // When on a wall that neither the center nor the bottom ray touches, horizontal motion is
        // dropped, so the character falls straight down past the wall's end.
        if (onTheWall && !raycastBoolCenter && !raycastBoolBottom)
        {
            moveVector.x = 0;
        }
    }
    /// <summary>
    /// DEFAULT faces along rotationDirection, tilted by groundNormal.x, which is zeroed in the air.
    /// A rope grab faces without tilt. The finish dance eases the rotation quaternion's y component
    /// toward 180 with smoothing time 14. Both rope modes use the identity rotation.
    /// </summary>
    public virtual void RotateCharacterForward()
    {
        switch(characterMode)
        {
            case ModeState.DEFAULT:              
                groundNormal.x = !character.isGrounded ? 0 : groundNormal.x;  
                if (actionMode != ActionState.RopeGrabbing && actionMode != ActionState.FinishLevelDance)
                {                 
                    characterTransform.rotation = Quaternion.LookRotation(new Vector3(rotationDirection, groundNormal.x, 0));
                } else if (actionMode == ActionState.FinishLevelDance)
                {
                    float newRotation = Mathf.SmoothDamp(characterTransform.rotation.y, 180, ref characterYRotVelocity, 14.0f);
                    Quaternion temp = characterTransform.rotation;
                    temp.y = newRotation;
                    characterTransform.rotation = temp;
                } else
                {
                    characterTransform.rotation = Quaternion.LookRotation(new Vector3(rotationDirection, 0, 0));
                }
                break;
            case ModeState.SLIDEDOWN:
                    characterTransform.rotation = Quaternion.Euler(0, 0, 0);
                    break;
            case ModeState.CLIMBUP:
                    characterTransform.rotation = Quaternion.Euler(0, 0, 0);
                    break;
        }
    }
    /// <summary>
    /// Casts three 2-unit rays along the facing from the top, center and bottom of the controller,
    /// which are ±1 at height 2, and stores each result. It reports a blocking wall only when both
    /// top and bottom hit.
    /// </summary>
    public virtual bool RaycastFromCharacter() //To stop when the character facing with a wall when running.
    {            
                var currentPos = characterTransform.position;
                var raycastPosBottom = characterTransform.position - new Vector3(0, character.height / 2, 0);
                var raycastPosTop = characterTransform.position + new Vector3(0, character.height / 2, 0);
                
                
                RaycastHit hitBottom;
                RaycastHit hitCenter;

                RaycastHit hitTop;
               
                raycastBoolTop = Physics.Raycast(raycastPosTop, new Vector3(rotationDirection, 0, 0), out hitTop, 2, maskForColliderDetection);
                raycastBoolCenter = Physics.Raycast(currentPos, new Vector3(rotationDirection, 0, 0), out hitCenter, 2, maskForColliderDetection);
                raycastBoolBottom = Physics.Raycast(raycastPosBottom, new Vector3(rotationDirection, 0, 0), out hitBottom, 2, maskForColliderDetection);

                return raycastBoolTop && raycastBoolBottom;
            
    }
    /// <summary>
    /// Casts unmasked forward rays. A jumpingWall within 3 units disarms the double jump; within
    /// 1.5 units, and when not stopping, it sets onTheWall and enters OnTheWall only in the air and
    /// not while sliding. Several actions, such as Falling and WallJumping, clear onTheWall again.
    /// </summary>
    public virtual void RaycastWallJumpCheck() // Raycast to check if the character can perform a wall jump
    {
        var currentPos = characterTransform.position;
        RaycastHit hitWall;
        RaycastHit hitWall2;

        bool raycastCheck = false;
        bool raycastCheck2 = false;

        raycastCheck = Physics.Raycast(currentPos, new Vector3(rotationDirection, 0, 0), out hitWall, 3);
        raycastCheck2 = Physics.Raycast(currentPos, new Vector3(rotationDirection, 0, 0), out hitWall2, 1.5f);

        if (raycastCheck)
        {
            if (hitWall.transform.tag == "jumpingWall")
            {
                canDoubleJumping = false;
            }
        }

        if (raycastCheck2 && hitWall2.transform.tag == "jumpingWall" && !stopping)
        {
            onTheWall = true;
            if (!isSlidingOnTheWall && !character.isGrounded)
            {
                 StartCoroutine(ActionMode(ActionState.OnTheWall));
            }
        }
    }

    /// <summary>
    /// Runs only on sections enabled by canJumpHorizontal. It handles the rope stop toggle, then
    /// sets the fall cap: normal off the rope, 8 on it. Jump input replaces moveVector with a flat
    /// 20-unit push toward an allowed side; with both sides allowed, the right jump runs last and
    /// wins.
    /// </summary>
    public virtual void SlideDownHorizontalJumping() // The jump process on the rope
    {
        float ropeJumpVelocityX = 20f;
        float ropeJumpVelocityY = 0;
        if (canJumpHorizontal)
        {
            RopeStopping();
            if (!onTheRope)
            {
                maxFallSpeed = defaultMaxFallSpeed;
            } else
            {
                maxFallSpeed = slideDownModeMaxFallSpeed;
            }

            if (positive_y && toLeft && onTheRope)
            {
                moveVector = new Vector3(-ropeJumpVelocityX, ropeJumpVelocityY, 0);
                StartCoroutine(ActionMode(ActionState.VerticalLeftJump));
            }

            if (positive_y && toRight && onTheRope)
            {
                moveVector = new Vector3(ropeJumpVelocityX, ropeJumpVelocityY, 0);
                StartCoroutine(ActionMode(ActionState.VerticalRightJump));
            }

            // A tap while not rope-stopped sets y to slideDownModeSpeed, which stays 0.
            if (!ropeStopping && tap)
            {
                ropeStopping = false;
                moveVector.y = slideDownModeSpeed;
            }
        }
    }
    /// <summary>
    /// The same flow for climbing. Rope jumps set 20 sideways and 12 up while keeping moveVector.z,
    /// and a tap resumes the climb at 6 upward.
    /// </summary>
    public virtual void ClimbUpHorizontalJumping() // The jump process on the rope
    {
        float ropeJumpVelocityX = 20f;
        float ropeJumpHeight = 12f;
        if (canJumpHorizontal)
        {
            RopeStopping();
            if (!onTheRope)
            {
                maxFallSpeed = defaultMaxFallSpeed;
            } else
            {
                maxFallSpeed = climbUpModeMaxFallSpeed;
            }

            if (positive_y && toLeft && onTheRope)
            {
                moveVector.x = -ropeJumpVelocityX;
                moveVector.y = ropeJumpHeight;
                StartCoroutine(ActionMode(ActionState.VerticalLeftJump));
            }
        
            if (positive_y && toRight && onTheRope)
            {
                moveVector.x = ropeJumpVelocityX;
                moveVector.y = ropeJumpHeight;
                StartCoroutine(ActionMode(ActionState.VerticalRightJump));
            }

            if (!ropeStopping && tap)
            {
                ropeStopping = false;
                moveVector.y = climbUpModeSpeed;
            }
        }
    }
    /// <summary>
    /// A tap toggles the rope stop only while horizontal velocity is exactly zero, so a tap mid
    /// rope-jump does nothing. While stopped on the rope, y is held at 0 until sideways input
    /// toward an allowed side, down in slide-down or up in climb-up releases it. When neither
    /// stopped nor moving sideways, the climbing clip is re-entered.
    /// </summary>
    public virtual void RopeStopping()
    {
        var velocityX = character.velocity.x;
        if (velocityX == 0)
        {
            ropeStopping = ((tap) ? !ropeStopping : ropeStopping);
        }

        if (ropeStopping && onTheRope)
        {
            StartCoroutine(ActionMode(ActionState.Stopping));
            moveVector.y = 0;
            ropeStopping = (((toRight && positive_x) || (toLeft && negative_x) || 
                (characterMode == ModeState.SLIDEDOWN && negative_y) || (characterMode == ModeState.CLIMBUP && positive_y)) ? !ropeStopping : ropeStopping);
        }
        else if (!ropeStopping && velocityX == 0)
        {
            StartCoroutine(ActionMode(ActionState.VerticalDefault));
        }
    }

    /// <summary>
    /// Snaps to the trigger's x and y, arms one PullUp push and disables input. After the pull-up
    /// clip length divided by 1.2, for example 1 s for a 1.2 s clip, it zeroes the motion and
    /// restores gravity and input.
    /// </summary>
    public virtual IEnumerator PullUpAction(float xPos, float yPos) // Pulling up for the pulling up actions in the game
    {
        pullUp = true;
        wallCheck = true;
        activateButtons = false;
        var newPos = characterTransform.position;
        newPos.x = xPos;
        characterTransform.position = newPos;

        var newPosY = characterTransform.position;
        newPosY.y = yPos;
        characterTransform.position = newPosY;
        yield return new WaitForSeconds(characterAnimation["pullUp"].length / 1.2f);
        moveVector.x = 0;
        moveVector.y = 0;
        gravity = defaultGravity;
        activateButtons = true;
    }
    /// <summary>
    /// Called every frame while dead. It applies gravity with the default fall cap. timeForDeath
    /// starts at 0 on every call, so the grounded push is facing * deltaTime * 50; x is then kept
    /// at most 0 when facing right, or at least 0 when facing left.
    /// </summary>
    public virtual void Death()
    {
        StartCoroutine(ActionMode(ActionState.Death));
        float timeForDeath = 0;
        float deathSpeed = 50.0f;
        timeForDeath += Time.deltaTime;
        maxFallSpeedVelocity = defaultMaxFallSpeed;
        moveVector -= new Vector3(0, gravity, 0) * Time.deltaTime;
        moveVector.y = Mathf.Max(moveVector.y, -maxFallSpeedVelocity);
        if (character.isGrounded)
        {
            moveVector.x += rotationDirection * timeForDeath * deathSpeed;
            if (rotationDirection == 1)
            {
                moveVector.x = Mathf.Clamp(moveVector.x, moveVector.x, 0.0f);
            } else
            {
                moveVector.x = Mathf.Clamp(moveVector.x, 0.0f, moveVector.x);
            }
        }
    }
    public virtual void CharacterFallAndDeath() //When the character is not grounded
    {
        // Only forwards to CharacterIsDeath.
        CharacterIsDeath();
    }

    /// <summary>
    /// Marks the death and disables input, after which Update runs Death every frame. It restores
    /// the start speed and the standing controller shape and pins groundedPosition at the death
    /// point.
    /// </summary>
    public virtual void CharacterIsDeath()
    {
        isDeath = true;
        activateButtons = false;
        defaultSpeed = startUpSpeed;
        isPlatformJumping = false;
        groundChecking = true;
        groundedPosition = characterTransform.position;
        character.height = 2;
        Vector3 standCenter = character.center;
        standCenter.y = 0;
        character.center = standCenter;
    }

    /// <summary>
    /// Overwrites both velocity components with the given forces.
    /// </summary>
    public virtual void LastMove(float xForce, float yForce) //Last move to fall from the death height
    {
        moveVector.x = xForce;
        moveVector.y = yForce;
    }
 /**********

    Notifications

***********/
    public virtual IEnumerator ResetCharacter(Notification note) //Reset the character and for retry button
    {
        // note.data arrives as an Array or is coerced to one. Element 0 is the spawn facing,
        // unboxed to int.
        var data = new Array();
        object noteData = note.data;
        if (!(noteData is Array))
        {
            noteData = RuntimeServices.Coerce(noteData, typeof(Array));
        }
        data = (Array)noteData;
        int spawnRotationDirection = RuntimeServices.UnboxInt32(data[0]);
        // Clears the lean, roll, stop and platform state, returns to DEFAULT with the spawn
        // facing, and starts the falling action.
        defaultSpeed = startUpSpeed;
        canRoll = false;
        stopping = false;
        isLeaning = false;
        isStillLeaning = false;
        isPlatformJumping = false;
        rotationDirection = spawnRotationDirection;
        canJumpHorizontal = false;
        crackGrabStart = false;
        characterMesh.animation.Play("run");
        groundedPosition = characterTransform.position;
        ModeChanger(ModeState.DEFAULT);
        StartCoroutine(ActionMode(ActionState.Falling));
        // isDeath, input and the death-sound latch are restored only after 0.1 s.
        yield return new WaitForSeconds(0.1f);
        isDeath  = false;
        activateButtons = true;
        canPlayDeathSound = false;
    }
    /// <summary>
    /// Counts a finish reached in the air in GameManager, then forces a slower stop (multiplier 3)
    /// with input off. After the stop clip length, it zeroes x, plays the finish dance, and
    /// crossfades to idle 0.5 s before the dance clip ends.
    /// </summary>
    public virtual IEnumerator EndOfLevel()
    {
        if (!character.isGrounded)
        {
            gameManager.completeWithoutStepCount = gameManager.completeWithoutStepCount + 1;
        }
        activateButtons = false;
        stopping = true;
        stopSpeedMult = 3.0f;
        allowToStop = true;
        yield return new WaitForSeconds(characterAnimation["stop"].length);
        moveVector.x = 0;
        StartCoroutine(ActionMode(ActionState.FinishLevelDance));
        float waitTime = characterAnimation["finishLevel"].length - 0.5f;
        yield return new WaitForSeconds(waitTime);
        characterAnimation.CrossFade("idle", 0.3f);
    }
    /// <summary>
    /// Run clip at 1.3 speed; SpeedDown restores the 1.1 that Start sets.
    /// </summary>
    public virtual void SpeedUp()
    {
        characterAnimation["run"].speed = 1.3f;
    }
    public virtual void SpeedDown()
    {
        characterAnimation["run"].speed = 1.1f;
    }
 /**********

    Collision and Triggers

***********/
    public virtual void OnControllerColliderHit (ControllerColliderHit hit) 
    {
        // Runs during character.Move and reacts by the collider's tag.
        switch (hit.collider.tag)
        {
            case "jumpingWall":
                // A side-only hit on a jumping wall in the air grabs the wall, unless the
                // character is already sliding. It then refreshes the wall rays so
                // FallFromWallToTheGround can drop the character past the wall's end.
                if (!character.isGrounded && character.collisionFlags == CollisionFlags.Sides)
                {
                    if (actionMode != ActionState.IsSlidingOnTheWall)
                    {
                        StartCoroutine(ActionMode(ActionState.OnTheWall));
                    }
                    RaycastFromCharacter();
                    FallFromWallToTheGround();
                 }
                break;
            case "climbingWall":
                float climbWallMult;
                // Horizontal speed drops to 5% of speed unless the only contact is above, which
                // gives full speed: at speed 14, that is 0.7 against 14.
                climbWallMult = character.collisionFlags != CollisionFlags.Above ? 0.05f : 1;
                moveVector.x = speed * climbWallMult * rotationDirection;
                break;
            case "movingPlatform":
                // Only a move pointing down (direction y below -0.9) onto an upward-facing surface
                // (normal y above 0.2) attaches the platform.
                if (hit.moveDirection.y < -0.9f && hit.normal.y > 0.2f)
                {
                    activePlatform = hit.collider.transform;
                }
                break;
            case "invisibleRopeTrigger":
                // Touching the rope with contact only above hangs the character on it. Rope
                // rotations above 320 degrees around z switch to sliding, and when not stopping,
                // the grab sets speed to the grab speed of 10.
                if (character.collisionFlags == CollisionFlags.Above)
                {
                    onTheHorizontalRope = true;
                    if (hit.transform.eulerAngles.z > 320.0f)
                    {
                        slideOnTheRope = true;
                    }

                    if (!stopping)
                    {
                        StartCoroutine(ActionMode(ActionState.RopeGrabbing));
                        speed = ropeGrabSpeed;
                    }
                }
                 break;
            case "breakableObjects":
                // A rolling character breaks the object: the roll ends, SuperHit is posted with
                // the object, and y is set to -30.
                if (canRoll)
                {
                    canRoll = false;
                    var breakObject = hit.gameObject;
                    NotificationCenter.DefaultCenter().PostNotification(this, "SuperHit", breakObject);
                    moveVector.y = -30;
                }
                break;
            case "roughGround":
                // Slope tilt from the hit normal, rounded up to hundredths and signed against the
                // facing. A normal x of -0.2588 gives ceil(-25.88) = -25, so -0.25 * -1 = 0.25
                // when facing right.
                if(character.isGrounded)
                {
                    groundNormal = hit.normal;
                    groundNormal.x = Mathf.Ceil(groundNormal.x * 100) * 0.01f * -rotationDirection;
                }
                break;
        }

        // A floor-only contact holds y at -5, so the controller keeps pressing into the floor.
        if (character.collisionFlags == CollisionFlags.CollidedBelow)
        {
            moveVector.y = -5.0f;
        }
    }
    public virtual void OnTriggerEnter (Collider col) 
    {
        switch (col.tag)
        {
            case "defaultMode":
                canJumpHorizontal = false;
                // The trigger's DefaultModeDirectionChanger sets the facing before returning to
                // DEFAULT, so ModeChanger builds moveVector along the new facing.
                rotationDirection = (int)(((DefaultModeDirectionChanger)col.gameObject.GetComponent(typeof(DefaultModeDirectionChanger))).rotationDirection);
                ModeChanger(ModeState.DEFAULT);
                break;
            case "slideDownMode":
                // Entering a slide section first stands a leaning character up, then switches
                // mode, stops sideways motion and snaps x to the trigger.
                if (isLeaning)
                {
                    LeanUpAction();
                }
                canJumpHorizontal = false;
                ModeChanger(ModeState.SLIDEDOWN);
                StartCoroutine(ActionMode(ActionState.VerticalDefault));
                moveVector.x = 0;
                Vector3 tempPos = characterTransform.position;
                tempPos.x = col.transform.position.x;
                characterTransform.position = tempPos;
                GroundCheckingSlideDown();
                break;
            case "climbUpMode":
                if (isLeaning)
                {
                    LeanUpAction();
                }
                canJumpHorizontal = false;
                ModeChanger(ModeState.CLIMBUP);
                StartCoroutine(ActionMode(ActionState.VerticalDefault));
                // Climbing turns gravity off so the upward moveVector from ModeChanger is kept;
                // leaving a vertical rope trigger restores it.
                gravity = 0;
                moveVector.x = 0;
                Vector3 tempPos2 = characterTransform.position;
                tempPos2.x = col.transform.position.x;
                characterTransform.position = tempPos2;
                GroundCheckingClimbUp ();
                break;
            case "canJumpHorizontal":
                // Reads the trigger's CanJumpHorizontal settings. A disabled one restores the
                // normal fall cap and, in slide-down, starts the fall-from-rope action;
                // cameraToDefault clears the vertical hints, and useThisDirection replaces the
                // facing.
                canJumpHorizontal = ((CanJumpHorizontal)col.gameObject.GetComponent(typeof(CanJumpHorizontal))).canJumpHorizontal;
                bool cameraToDefault = ((CanJumpHorizontal)col.gameObject.GetComponent(typeof(CanJumpHorizontal))).cameraToDefault;
                bool useThisDirection = ((CanJumpHorizontal)col.gameObject.GetComponent(typeof(CanJumpHorizontal))).useThisDirection;
                int changeDirection = ((CanJumpHorizontal)col.gameObject.GetComponent(typeof(CanJumpHorizontal))).rotationDirection;
                if (!canJumpHorizontal)
                {
                    canJumpHorizontal = false;
                    maxFallSpeed = defaultMaxFallSpeed;
                    if (characterMode == ModeState.SLIDEDOWN)
                    {
                        StartCoroutine(ActionMode(ActionState.FallingFromRope));
                    }
                }
                if (cameraToDefault)
                {
                    runningDownward = false;
                    runningUpward = false;
                }

                if (useThisDirection)
                {
                    rotationDirection = changeDirection;
                }
                break;
            case "verticalRopeTrigger":
                // Takes the allowed jump sides. In a rope mode it also snaps to the rope and sets
                // onTheRope; in climb-up it resumes climbing at 6 with gravity off.
                toLeft = ((LeftRightSwitcher)col.gameObject.GetComponent(typeof(LeftRightSwitcher))).toLeft;
                 toRight = ((LeftRightSwitcher)col.gameObject.GetComponent(typeof(LeftRightSwitcher))).toRight;
                 if (!isDeath && characterMode != ModeState.DEFAULT)
                 {
                    moveVector.x = 0;
                    Vector3 tempPos3 = characterTransform.position;
                    tempPos3.x = col.transform.position.x;
                    characterTransform.position = tempPos3;
                    onTheRope = true;
                    StartCoroutine(ActionMode(ActionState.VerticalDefault));
                    if (characterMode == ModeState.CLIMBUP)
                    {
                        moveVector.y = climbUpModeSpeed;
                        gravity = 0;
                    }
                 }
                 break;
            case "checkPoint":
                // Posts the checkpoint's transform together with the current facing.
                var data = new Array (new object[] {col.transform, rotationDirection});
                NotificationCenter.DefaultCenter().PostNotification(this, "CheckPointReached", data);
                break;
            case "endOfLevel":
                // End of level is posted only while alive and while GameManager's reachFinish is
                // 0.
                if (!isDeath && gameManager.reachFinish == 0)
                    NotificationCenter.DefaultCenter().PostNotification(this, "EndOfLevel");
                break;
            case "jumpingPlatform":
                // Jump handles the launch during the next DEFAULT update.
                isPlatformJumping = true;
                break;
            case "soulShard":
                if (!isDeath)
                {
                    // Each shard counts once, through its hasTouched flag. A pickup within 1
                    // second of the previous one passes 0.1 to IncreasePitchRate and a later one
                    // passes 1; collectTime updates in both cases.
                    DestroyBlueStone dBlueStone = null;
                    dBlueStone = (DestroyBlueStone)col.gameObject.GetComponent(typeof(DestroyBlueStone));
                        if (!dBlueStone.hasTouched)
                        {
                            dBlueStone.hasTouched = true;
				            gameManager.AddCount ();
                            NotificationCenter.DefaultCenter().PostNotification(this, "BlueStoneCollected");
                            StartCoroutine(audioManager.PlaySound(9));
                            if (Time.time - collectTime < 1)
                            {
                                collectTime = Time.time;
								audioManager.IncreasePitchRate(9, 0.1f);
                            } else
                            {
                                collectTime = Time.time;
                                audioManager.IncreasePitchRate(9, 1f);
                            }
                        }
                }
                break;
            case "soulStoneMedallion":
                if (!isDeath)
                {
                    // Each medallion counts once, through its hasTouched flag.
                    DestroyMedallion dMedallion = null;
                    dMedallion = (DestroyMedallion)col.gameObject.GetComponent(typeof(DestroyMedallion));
                    if (!dMedallion.hasTouched)
                    {
                        dMedallion.hasTouched = true;
				        gameManager.AddMedallionCount ();
                        NotificationCenter.DefaultCenter().PostNotification(this, "MedallionCollected");
                        StartCoroutine(audioManager.PlaySound(10));
                    }   
                }
                break;
            case "pullUp":
                // pullUp triggers act only when facing right, and pullUpReverse triggers only when
                // facing left.
                if (!isDeath && rotationDirection == 1)
                {
                StartCoroutine(PullUpAction(col.transform.position.x, col.transform.position.y));
                }
                break;
            case "pullUpReverse":
                if (!isDeath && rotationDirection == -1)
                {
                StartCoroutine(PullUpAction(col.transform.position.x, col.transform.position.y));
                }
                break;
        }
    
    }
    /// <summary>
    /// Undoes or locks the state that certain triggers set on entry.
    /// </summary>
    public virtual void OnTriggerExit (Collider col) // For the trigger which were changing the mode of the character
    {
        switch (col.tag)
            {
                case "invisibleRopeTrigger":
                    // Leaving a rope trigger while moving up makes its collider solid, so later
                    // contacts arrive through OnControllerColliderHit's rope case instead of the
                    // trigger.
                    if (character.velocity.y > 0)
                    {
                        col.isTrigger = false;
                    }
                    break;
                case "verticalRopeTrigger":
                       // Leaving a vertical rope clears the rope state and, in climb-up, restores
                       // gravity so the character falls.
                       onTheRope = false;
                       ropeStopping = false;
                       toRight = false;
                       toLeft = false;
                            
                        if (characterMode == ModeState.CLIMBUP)
                        {
                            gravity = defaultGravity;
                        }
                        break;
        
        }   
    }
}
