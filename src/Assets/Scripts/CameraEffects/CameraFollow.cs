/*
 * Moves this holder object to trail the player and turns the main camera to suit the runner's
 * state, all in LateUpdate so it reads the player's position after that frame's movement. Start
 * caches the Player-tagged object and its RunnerController, whose mode flags choose the pitch,
 * yaw, height and zoom targets each frame. Each value is eased with SmoothDamp, and each keeps its
 * own velocity field that has to persist between frames. Notification handlers only set flags or
 * store a fixed death focus that LateUpdate reads. EndOfLevel also sets smoothHover and hoverTime,
 * which CameraHover reads.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class CameraFollow : MonoBehaviour {

	private float dampTime = 0.3f; 
	private float rotationDampTime = 0.5f;
	private float yOffset = 2f;
	/// <summary>
	/// Distance behind the player along z. Start saves 22 as the default, then starts the camera at
	/// 15, so it pulls back once running begins.
	/// </summary>
	private float zOffset = 22f; 
	/// <summary>
	/// Yaw in degrees toward the running side, multiplied by rotationDirection: -1 gives -20 and 1
	/// gives 20.
	/// </summary>
	private float cameraYRotOffset = 20f; 
	private RunnerController runnerController;
	
	private Camera mainCamera; 
	private GameObject target;
	private Transform cameraTransform;
	private Transform targetTransform;
	/// <summary>
	/// SmoothDamp velocity for position. Like the other velocity fields, it must keep its value
	/// between frames or the easing restarts from rest.
	/// </summary>
	private Vector3 velocity = Vector3.zero;
	private float cameraYRotVelocity; 
	private float cameraXRotVelocity; 
	private float yVelocity;
	private Vector3 destination; 
	private Vector3 finalDestination;
	private int rotationDirection;
	private float cameraYRotation; 
	private float cameraXRotation;
	private float camZoomVelocity; 
	private bool cameraZoomOut;
	private bool cameraZoomIn;
	private bool cameraFinalZoom;
	private bool isCharacterDeath; 
	
	private float defaultYOffset;
	private float defaultZOffset;
	
	/// <summary>
	/// Height targets for yOffset: 4 above or below the player when running up or down a wall or
	/// rope, and 2 below when hovering.
	/// </summary>
	private float maxYOffsetWall = 4f;
	private float maxYOffsetRope = 4f;
	private float maxYOffsetHover = -2f;
	
	[HideInInspector]
	public bool smoothHover;
	
	[HideInInspector]
	public float hoverTime; 
	

	void Awake () {
		
		// Each notification name matches a method below.
		NotificationCenter.DefaultCenter().AddObserver(this, "EndOfLevel");
		NotificationCenter.DefaultCenter().AddObserver(this, "SpeedUp");
		NotificationCenter.DefaultCenter().AddObserver(this, "SpeedDown");
		NotificationCenter.DefaultCenter().AddObserver(this, "CharacterFallAndDeath");
		NotificationCenter.DefaultCenter().AddObserver(this, "CharacterIsDeath");	
	}
	
	void Start (){
		
		//Initialize 
		target = GameObject.FindGameObjectWithTag("Player");
		targetTransform = target.transform;
		cameraTransform = transform;
		runnerController = target.GetComponent(typeof (RunnerController)) as RunnerController;
		mainCamera = Camera.main; 
		
		// The defaults must be saved before zOffset is overwritten, because zoom-in, beginToRun
		// and ResetCharacter return to defaultZOffset.
		defaultYOffset = yOffset;
		defaultZOffset = zOffset;
		zOffset = 15f;
		// The holder starts at the player, so the first frames ease only the offsets and not a
		// trip from wherever the holder was placed.
		cameraTransform.position = targetTransform.position;
	}
	
	void LateUpdate (){
		
		// destination starts from the current position. Below, each axis is overwritten, either
		// one by one or from finalDestination.
		destination = cameraTransform.position;
		float maxYOffset = runnerController.slideDownMode || runnerController.climbUpMode? maxYOffsetRope : maxYOffsetWall;
		rotationDirection = runnerController.rotationDirection;
	
		if(runnerController.runningUpward){ 
			
			//Camera Rotation
			cameraYRotation = Mathf.SmoothDamp (cameraYRotation, 0, ref cameraYRotVelocity, rotationDampTime); 
			// Running upward eases the pitch to -5 degrees and the height to +maxYOffset. Running
			// downward mirrors this with +5 and -maxYOffset.
			cameraXRotation = Mathf.SmoothDamp (cameraXRotation, -5, ref cameraXRotVelocity, rotationDampTime);
			yOffset = Mathf.SmoothDamp (yOffset, maxYOffset, ref yVelocity, rotationDampTime);
			
		}else if(runnerController.runningDownward){
			
			//Camera Rotation
			
			cameraYRotation = Mathf.SmoothDamp (cameraYRotation, 0, ref cameraYRotVelocity, rotationDampTime);
			cameraXRotation = Mathf.SmoothDamp (cameraXRotation, 5, ref cameraXRotVelocity, rotationDampTime);
			yOffset = Mathf.SmoothDamp (yOffset, -maxYOffset, ref yVelocity, rotationDampTime);
		}else if (runnerController.stopping){
			//Camera Rotation  
			cameraXRotation = Mathf.SmoothDamp (cameraXRotation, 0, ref cameraXRotVelocity, rotationDampTime);
			yOffset = Mathf.SmoothDamp (yOffset, defaultYOffset, ref yVelocity, rotationDampTime); 
			
			if(rotationDampTime == 0)
				cameraYRotation = Mathf.SmoothDamp (cameraYRotation, 10, ref cameraYRotVelocity, 1f); 
			else
				cameraYRotation = Mathf.SmoothDamp (cameraYRotation, 0, ref cameraYRotVelocity, 1f); 
			
		}else{
			//Camera Rotation
			cameraYRotation = Mathf.SmoothDamp (cameraYRotation, cameraYRotOffset * rotationDirection, ref cameraYRotVelocity, rotationDampTime); 
			
			// The yaw above eases toward cameraYRotOffset*rotationDirection. Pitch here uses a
			// slower 1 s damp than the 0.5 s used on walls.
			if(!runnerController.isHovering){
				cameraXRotation = Mathf.SmoothDamp (cameraXRotation, 0, ref cameraXRotVelocity, 1f); 
				yOffset = Mathf.SmoothDamp (yOffset, defaultYOffset, ref yVelocity, rotationDampTime); 
			}
			else{
				cameraXRotation = Mathf.SmoothDamp (cameraXRotation, 5, ref cameraXRotVelocity, 1f);
				yOffset = Mathf.SmoothDamp (yOffset, maxYOffsetHover, ref yVelocity, rotationDampTime);
			}
		}  
		
		// Rotation goes to Camera.main's local rotation, while position goes to this transform.
		// Next zOffset eases, and the first flag that is set wins: final zoom to 12, zoom-in back
		// to 22, zoom-out to 28, and otherwise to 22 once beginToRun is set.
		mainCamera.transform.localRotation = Quaternion.Euler(cameraXRotation, cameraYRotation, 0);
		
		
		//Camera Zoom
		if(cameraFinalZoom) 	//final level Zoom 
			zOffset = Mathf.SmoothDamp (zOffset, 12f, ref camZoomVelocity, 1f);
		else if (cameraZoomIn) 	//StopPlatformEvent
			zOffset = Mathf.SmoothDamp (zOffset, defaultZOffset, ref camZoomVelocity, 0.2f);
		else if(cameraZoomOut)	//RailGround Event
			zOffset = Mathf.SmoothDamp (zOffset, 28, ref camZoomVelocity, 0.2f);
		else if(runnerController.beginToRun)
			zOffset = Mathf.SmoothDamp (zOffset, defaultZOffset, ref camZoomVelocity, 1f);
		
		
		// While alive, y follows the character when it is grounded, on a wall, below the last
		// grounded height or platform-jumping. Otherwise y holds at groundedPosition.y + yOffset,
		// so an ordinary jump does not lift the camera. Example: grounded at 10 and airborne at 13
		// with yOffset 2 gives 12. After death, the focus is finalDestination, zOffset behind.
		if(!isCharacterDeath){
			
			// Follow
			if(runnerController.groundChecking || runnerController.wallCheck || runnerController.groundedPosition.y > targetTransform.position.y || runnerController.isStillPlatformJumping)
				destination.y = targetTransform.position.y + yOffset; //Follow the character when character is still jumping OR Still on wall 
			else
				destination.y = runnerController.groundedPosition.y + yOffset; //Follow the platform if the platform is below the charaacter's head level
			
			destination.x = targetTransform.position.x; // follow left and right
			destination.z = targetTransform.position.z + -zOffset; //Follow Depth 
		}else
			destination = finalDestination + new Vector3(0, 0, -zOffset);
		
		
		//Damping 
		cameraTransform.position = Vector3.SmoothDamp(transform.position, destination, ref velocity, dampTime);

		
		//Camera Position Clamp, so that camera will follow the char a little bit quicker when jumping around
		if(!isCharacterDeath){
			// While platform-jumping, the eased position is held within 4 units of the character
			// in y and x. Example: character y 10 and camera y 15 gives 14.
			if(runnerController.isStillPlatformJumping){
				
				//When player is still jumping then clamp it a little bit 
				float yClampAmount = 4;
				float xClampAmount = 4;
				
				//y clamp
				Vector3 clampedPosition = cameraTransform.position;
				clampedPosition.y = Mathf.Clamp(cameraTransform.position.y, targetTransform.position.y - yClampAmount,targetTransform.position.y + yClampAmount);  
				cameraTransform.position = clampedPosition;
				
				//x clamp
				clampedPosition = cameraTransform.position;
				clampedPosition.x = Mathf.Clamp(cameraTransform.position.x, targetTransform.position.x - xClampAmount,targetTransform.position.x + xClampAmount);
				cameraTransform.position = clampedPosition;
				
			}
			else if(!runnerController.runningDownward){
				
				// Otherwise, unless running downward, y is held in [target-7, target+2.5].
				// Example: camera y 14 with target 10 gives 12.5.
				float yClampAmount = 7f;
				float yMaxClampAmount = 2.5f;
				
				//y clamp
				Vector3 clampedPosition = cameraTransform.position;
				clampedPosition.y = Mathf.Clamp(cameraTransform.position.y, targetTransform.position.y - yClampAmount,targetTransform.position.y + yMaxClampAmount);  
				cameraTransform.position = clampedPosition;
				
			}
			// This runs after both branches, and its ±3 limit is tighter than the ±4 above, so in
			// every alive frame x ends within 3 units of the character.
			float xClampAmountCommon = 3;
			
			Vector3 commonPosition = cameraTransform.position;
			commonPosition.x = Mathf.Clamp(cameraTransform.position.x, targetTransform.position.x - xClampAmountCommon,targetTransform.position.x + xClampAmountCommon);
			cameraTransform.position = commonPosition;
		}else{
			// After death, yaw keeps easing toward 0, and the rotation step applies it on the next
			// frame.
			cameraYRotation = Mathf.SmoothDamp (cameraYRotation, 0, ref cameraYRotVelocity, rotationDampTime);
		}
	}
	 
	/// <summary>
	/// Turns on the final zoom to 12 at once. After 3 seconds it starts the hover that CameraHover
	/// times from hoverTime.
	/// </summary>
	IEnumerator EndOfLevel ()
	{	
		cameraFinalZoom = true;
		
		//Set the Camera to rotate around a little bit 
		yield return new WaitForSeconds(3);
		smoothHover = true;
		hoverTime = Time.time;
	}
	
	/// <summary>
	/// Clears the zoom and death state and snaps zOffset to the default with no easing.
	/// </summary>
	void ResetCharacter (){
		cameraZoomOut = false; 
		cameraZoomIn = false;
		zOffset = defaultZOffset;
		isCharacterDeath = false;
		destination = targetTransform.position;
	}
	
	void SpeedUp (){
		cameraZoomIn = false;
		// Zoom-in and zoom-out are kept exclusive, but the final zoom still overrides both.
		cameraZoomOut = true;
	}
	
	void SpeedDown (){
		cameraZoomIn = true;
		cameraZoomOut = false;
	}
	
	void CharacterFallAndDeath (){
		isCharacterDeath = true;
		// Freezes the focus 2.5 units above the character's current position. LateUpdate then
		// holds the camera there.
		finalDestination = targetTransform.position + new Vector3(0,2.5f,0);
	}
	
	void CharacterIsDeath ()
	{
		isCharacterDeath = true;
		// Works like the fall death, but the lift is the current yOffset, which may still be
		// easing.
		finalDestination = targetTransform.position + new Vector3(0, yOffset,0);
		
	}
	
	
	void CameraSmoothHover (){
		// Adds sin(Time.time) to x and y on each call, so the shift builds on the current
		// position.
		cameraTransform.position = cameraTransform.position + new Vector3(Mathf.Sin(Time.time), Mathf.Sin(Time.time), 0);
	}
}
