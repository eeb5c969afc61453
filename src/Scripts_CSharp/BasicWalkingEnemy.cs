/*
 * Walks an enemy with a CharacterController along the x axis, but only while its DistanceCheck
 * reports the player is near. Trigger zones tagged enemyWalkShift reverse its facing, and touching
 * the player stops it by setting speed to 0. On the ResetCharacter notification it restores the
 * position, direction and speed saved in Awake and Start, then sets z back to 0.
 */
using System;
using UnityEngine;

[Serializable]
public class BasicWalkingEnemy : MonoBehaviour
{
	// public
	public float speed;
	// private
	private CharacterController controller;
	private Transform enemyTransform;
	private float startSpeed;
	/// <summary>
	/// Awake copies this into startDirection before Start applies it, so a reset always returns to
	/// this facing.
	/// </summary>
	private int rotationDirection = -1; 	// start direction 1 - right -1 - left
	private Vector3 moveVector = Vector3.zero;
	private float gravity = 20;
	private float antiBumpFactor = .75f;		
	private Vector3 startPosition ;
	private int startDirection ;
	private DistanceCheck distanceCheck;
	private bool isNear ; 
	
	public void Awake(){
		NotificationCenter.DefaultCenter().AddObserver(this, "ResetCharacter");  	//	Align Scene
		
		enemyTransform = gameObject.transform;
		controller = gameObject.GetComponent(typeof(CharacterController)) as CharacterController;
		distanceCheck = gameObject.GetComponent(typeof(DistanceCheck)) as DistanceCheck;
		startPosition = enemyTransform.position ;	//  to restore start position ReInstantiate	
		startDirection = rotationDirection;       //  to restore start position ReInstantiate	
		}
	
	public void Start(){
		enemyTransform.rotation = Quaternion.LookRotation(new Vector3(rotationDirection, 0,0));
		startSpeed = speed;
		}   
    
	public void Update(){	
		isNear = distanceCheck.playerIsNear;
		if(isNear){
			// The horizontal vector is rebuilt only on the ground. In the air the last vector is
			// kept and only gravity accumulates. Subtracting antiBumpFactor before scaling adds a
			// constant downward push of 0.75 times speed.
			if (controller.isGrounded) {
				moveVector = Vector3.forward;
				moveVector = enemyTransform.TransformDirection(moveVector);
				moveVector.Normalize();
				moveVector -= new Vector3(0,antiBumpFactor,0);
				moveVector *= speed;
				}
			
			// Gravity is applied on every near frame, so y keeps falling in the air until the next
			// grounded frame rebuilds it.
			moveVector.y -= gravity * Time.deltaTime;	// Apply Gravity
			controller.Move(moveVector * Time.deltaTime);
			}
	}
		
	public void ResetCharacter(){
		enemyTransform.position = startPosition;
		rotationDirection = startDirection;
		enemyTransform.rotation = Quaternion.LookRotation(new Vector3(rotationDirection, 0,0));
		// startSpeed is captured in Start, so this undoes the speed of 0 set on contact with the
		// player.
		speed = startSpeed;
		float tempValue = 0 ;	// Reset back to infinity world	
		Vector3 newPosition =  enemyTransform.position ;
		newPosition.z = tempValue;
		enemyTransform.position = newPosition;
		}
	
	public void OnTriggerEnter(Collider col){
		switch(col.tag){
			case "enemyWalkShift":
				// Flipping the sign switches between 1 and -1. Because motion is Vector3.forward
				// transformed by the rotation, walking follows the new facing.
				rotationDirection *= -1;
				enemyTransform.rotation = Quaternion.LookRotation(new Vector3(rotationDirection, 0,0));
				break;
			case "Player":
				speed = 0;
				break;
			}
	}


}
