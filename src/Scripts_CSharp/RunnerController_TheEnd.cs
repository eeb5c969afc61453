/*
 * Drives the end-scene runner, a CharacterController that runs along x, jumps, double-jumps,
 * falls, pulls up onto ledges, and can stop or spin in a finishing dance. Each Update turns the
 * character and builds moveVector through Run, Falling, Jump and PullUp. It then applies gravity,
 * moves once, and clears the one-frame input flags. Order matters because later steps overwrite
 * parts of moveVector written by earlier ones. ActionMode is the one place that changes
 * actionMode, starts the matching cross-fade and updates the jump flags. Input arrives through
 * public flags such as positive_y and stopping.
 */
using UnityEngine;
using System.Collections;
using System;
using UnityScript.Lang;

[Serializable]
public class RunnerController_TheEnd : MonoBehaviour {

	// PHYSIC ENVIRONMENT BEHAVIORS
	private float speed = 9;
	public float jumpSpeed = 25;
	private float doubleJumpSpeed = 23;
	private float maxFallSpeed = 40;
	private float gravity = 70;
	public Transform characterTransform ;
	private Animation characterAnimation;
	public CharacterController character ;
	private GameObject characterMesh ;
	private float antiBumpFactor =.75f;		

	private ActionState actionMode;
	public Vector3 moveVector = Vector3.zero;
	public int rotationDirection = 1;
	private bool isJumping;
	private bool canDoubleJumping;
	public bool stopping;
	private Vector3 direction = Vector3.forward;
	private float maxFallSpeedVelocity = 40;
	private float stopSpeed;
	private float stopSpeedMult = 6;
	private Vector3 groundNormal;
	private bool raycastBoolTop;
	private bool raycastBoolCenter;
	private bool raycastBoolBottom;
	private bool pullUp;
	public float defaultSpeed;
	private float startUpSpeed;
	private Vector3 defaultDirection;
	private float defaultMaxFallSpeed;
	private float defaultGravity;

	// MANAGERS
	private AudioManager audioManager ;	// Reference zum AudioManager



	// TRIGGER BOOLS FOR CHECK CONTROL INPUTS
	public bool positive_y;
	public bool negative_y;
	private bool positive_x;
	private bool negative_x;
	private bool tap;
	private bool tapStationary;
	private bool triggerResetBool; 	//  To sure only once executed
	private bool xPositiveCheck;
	private bool xNegativeCheck;
	private bool yPositiveCheck;
	private bool yNegativeCheck;
	private bool tapCheck;
	private bool tapStationaryCheck = false ;

	public float collectTime;


	public void Awake(){
		character = GetComponent(typeof(CharacterController)) as CharacterController;
		characterMesh = GameObject.FindGameObjectWithTag("characterMesh");
		if(GameObject.Find("_AudioManager_TheEnd"))	audioManager = GameObject.Find("_AudioManager_TheEnd").GetComponent(typeof(AudioManager)) as AudioManager;

		characterTransform = this.transform;
		characterAnimation = characterMesh.animation;		
	}
		
	public void Start(){
		// stopSpeed starts at full speed and Run decays it while stopping. The default copies let
		// ActionMode and the pullUp coroutine restore values that change at runtime.
		stopSpeed = speed;

		defaultSpeed = speed; startUpSpeed = speed;
		defaultMaxFallSpeed = maxFallSpeed;
		defaultGravity = gravity;

		characterAnimation["run"].speed = 1.1f;
		characterAnimation["pullUp"].speed = 0.85f;
		characterAnimation["doubleJump"].speed = 0.75f;
		characterAnimation["run"].wrapMode = WrapMode.Loop;
		characterAnimation["fall"].wrapMode = WrapMode.Loop;
		characterAnimation["idle"].wrapMode = WrapMode.Loop;

		RotateCharacterForward();
		stopping = false;		
	}

	
	public void Update(){		
		RotateCharacterForward();
		Run();
		Falling();
		Jump();	
		PullUp();
		ApplyGravity();
		// The only Move call in a frame, made after every step has written moveVector.
		character.Move(moveVector * Time.deltaTime);
		ResetControllVariables();
	}

	/// <summary>
	/// Clears at most one of positive_y, negative_y and tap per frame, in that order, so a second
	/// flag set in the same frame survives to the next one. tapStationary is cleared only when none
	/// of the three was set. The Check flags are cleared every frame.
	/// </summary>
	public virtual void ResetControllVariables(){
		if(positive_y){
			triggerResetBool = true;
			positive_y = false;
		}
		else if(negative_y){
			triggerResetBool = true;
			negative_y = false;
			}
		else if(tap){
			triggerResetBool = true;
			tap = false;
			}
		else if(tapStationary)	tapStationary = false;
		yPositiveCheck = false;
		yNegativeCheck = false;
		tapCheck = false;
		tapStationaryCheck = false;
	}

	public virtual void ActionMode(ActionState currentActionMode){
		switch(currentActionMode){
			case ActionState.Default:
				actionMode = ActionState.Default;
				characterAnimation.CrossFade("run", 0.2f);
				maxFallSpeed = defaultMaxFallSpeed;
				speed = defaultSpeed;
				isJumping = false;
				canDoubleJumping = false;
				break;
			case ActionState.Jumping:
				actionMode = ActionState.Jumping;
				characterAnimation.CrossFade("jump", 0.2f);
				canDoubleJumping = true;
				isJumping = true;
				break;
			case ActionState.DoubleJumping:
				actionMode = ActionState.DoubleJumping;	
				characterAnimation.CrossFade("doubleJump", 0.3f);
				isJumping = true;
				break;
			case ActionState.Stopping:
				actionMode = ActionState.Stopping;	
				// Facing 1, an x velocity above 2 plays stop and anything slower plays idle.
				// Facing -1 the test is mirrored: at -5 it plays stop, and at -1 it plays idle.
				if((rotationDirection == 1 && (character.velocity.x > 2))||(rotationDirection == -1 && !(character.velocity.x >= -2)))
				characterAnimation.CrossFade("stop", 0.2f);
				else characterAnimation.CrossFade("idle", 0.2f);
				break;
			case ActionState.Falling:
				actionMode = ActionState.Falling;
				characterAnimation.CrossFade("fall", 0.3f);
				isJumping = false;
				break;
			case ActionState.PullUp:
				actionMode = ActionState.PullUp;
				characterAnimation.CrossFade("pullUp", 0.2f);
				pullUp = false;
				break;
			case ActionState.FinishLevelDance:
				actionMode = ActionState.FinishLevelDance;
				characterAnimation.CrossFade("finishLevel", 0.2f);
				stopping = true;
				break;
		}
	}

	public virtual void Run(){
		if(character.isGrounded){
			// During the dance no running vector is built, so only gravity changes moveVector.
			if(actionMode == ActionState.FinishLevelDance)return;
			moveVector = characterTransform.TransformDirection(direction);
			moveVector.Normalize();
			moveVector -= new Vector3(0,antiBumpFactor,0);
			if(stopping){
				ActionMode(ActionState.Stopping);
				// Each frame removes deltaTime × 6 of the current value. At 60 fps, 9 becomes 8.1,
				// then 7.29, and so on. Flooring to two decimals lets it reach exactly 0 instead
				// of shrinking forever.
				stopSpeed -= Time.deltaTime * stopSpeedMult * stopSpeed;
				stopSpeed = Mathf.Floor(stopSpeed * 100) / 100;	// Round to 2 decimal
				moveVector *= stopSpeed;
				// Clamping x to the facing side keeps the slide from reversing direction.
				if(rotationDirection == 1) moveVector.x = Mathf.Max(moveVector.x, 0);
				else moveVector.x = Mathf.Min(moveVector.x, 0);
				stopping = (positive_x || negative_x) ? !stopping : stopping;
				}
			else if(!stopping){
				moveVector *= speed;
				stopSpeed = speed;
				}
			// Every grounded running frame returns to Default, which clears isJumping and
			// canDoubleJumping before Jump runs later in the same Update.
			if(!stopping)ActionMode(ActionState.Default);
		}
	}
	

	public virtual void Jump(){
		if(positive_y && character.isGrounded){	// Y start verbrauchen
			// An upward ground velocity adds half of itself to the jump: y velocity 4 gives 25 + 2
			// = 27. Flat or falling gives exactly jumpSpeed.
			moveVector.y = character.velocity.y >= 0 ? jumpSpeed + character.velocity.y / 2 : jumpSpeed;
			ActionMode(ActionState.Jumping);
		}
		// This cannot fire in the same frame as the first jump, because the controller is still
		// grounded. A later positive_y in the air uses the single double jump.
		if((positive_y) && (!character.isGrounded) && (canDoubleJumping)){	
				DoubleJump();
				canDoubleJumping = false;		
		}	
	}
	
	public virtual void PullUp(){
		if(pullUp){	
			ActionMode(ActionState.PullUp);
			// This runs for one frame, because ActionMode(PullUp) clears pullUp. The climb
			// velocity persists because gravity is 0 and Run rebuilds moveVector only on the
			// ground.
			moveVector.y = 2;
			moveVector.x = rotationDirection * 3;
			gravity = 0;
		}	
	}
	
	public virtual void DoubleJump(){
		ActionMode(ActionState.DoubleJumping);
		moveVector.y = doubleJumpSpeed;
	}
	
	public virtual void ApplyGravity(){
		moveVector -= new Vector3(0,gravity,0) * Time.deltaTime;
		// In the air the fall is capped at maxFallSpeedVelocity. On the ground y is capped at -9,
		// so the constant downward push never builds up.
		if(!character.isGrounded)moveVector.y = Mathf.Max(moveVector.y, -maxFallSpeedVelocity);
		else moveVector.y = Mathf.Max(moveVector.y, -9);
	}

	
	public virtual void Falling(){
		if(!character.isGrounded){
			// A fall starts when the character is airborne, not rising, and not touching only a
			// wall. A downward ray of length 3 from one unit ahead that finds ground switches back
			// to Default early.
			if((!(character.velocity.y >= 0))&&(!(character.collisionFlags == CollisionFlags.Sides))){	// Check for beginning fall
				ActionMode(ActionState.Falling);
				if(HitGround(3, 1, 0))	ActionMode(ActionState.Default);
				}
			}		
	}
	
	public virtual bool HitGround(float rayLength, float xOffset, float xDirection){
		// xOffset and xDirection are mirrored by rotationDirection, so "ahead" follows the facing.
		// With xDirection 0 the ray points straight down.
		Vector3 rayOri = characterTransform.position + new Vector3(xOffset, 0, 0) * rotationDirection;
		RaycastHit hit;
		return Physics.Raycast(rayOri, new Vector3(rotationDirection * xDirection, -1, 0), out hit, rayLength);
	}
	
	public virtual void RotateCharacterForward(){
		// In the air the tilt is zeroed, so the character faces straight along x.
		groundNormal.x = !character.isGrounded ? 0 : groundNormal.x;			
		if(actionMode != ActionState.FinishLevelDance)characterTransform.rotation = Quaternion.LookRotation(new Vector3(rotationDirection, groundNormal.x, 0));
		else if(actionMode == ActionState.FinishLevelDance){	// Flip-Mode
			characterTransform.Rotate(Vector3.up * Time.deltaTime * 60);
			// Spins at 60 degrees per second. Once the quaternion's y component exceeds 0.999,
			// which is close to a half turn, the rotation snaps to exactly 180 degrees.
			if(!(characterTransform.rotation.y <= 0.999f))characterTransform.rotation = Quaternion.Euler(0, 180, 0);
			}
	}
	

	public virtual IEnumerator OnTriggerEnter(Collider col){
		switch(col.tag){
			case "pullUp":
				pullUp = true;
				Vector3 newPosition = characterTransform.position;
				// Snaps the character onto the trigger's x and y so the pull-up starts from the
				// ledge point.
				newPosition.x = col.transform.position.x;
				characterTransform.position = newPosition;
				Vector3 newPosition_2 = characterTransform.position;
				newPosition_2.y = col.transform.position.y;
				characterTransform.position = newPosition_2;
				// Waits for the pull-up clip length divided by 1.2, then stops the climb motion
				// and restores gravity for normal movement.
				yield return new WaitForSeconds( characterAnimation["pullUp"].length / 1.2f);
				moveVector.x = 0;
				moveVector.y = 0;
				gravity = defaultGravity;
			break;				
		}		
	}
	

}
