/*
 * While DistanceCheck reports the player nearby, swings this object back and forth along one local
 * axis around its starting local position, following a sine of elapsed time. Awake fixes the axis,
 * the direction sign and the speed in radians. ResetCharacter restarts the phase.
 */
using UnityEngine;

[System.Serializable] 
public class EnemyMoveHorizontal : MonoBehaviour {

	public float timeOffset;
	public float moveOffset;
	public float speed;
	public Direction direction;
	public bool opposite;
	Vector3 startPos; 
	float startTime;
	float currentTime;
	int horizontalDirection;
	int verticalDirection;
	int oppositeMult;
	DistanceCheck distanceCheck;
	bool isNear;

	void Awake(){
		NotificationCenter.DefaultCenter().AddObserver(this, "ResetCharacter");
		// Exactly one of these is 1 when direction is Horizontal or Vertical, and both are 0 for
		// any other value.
		horizontalDirection = direction != Direction.Horizontal?0:1;
		verticalDirection = direction != Direction.Vertical?0:1;
		startPos = gameObject.transform.localPosition; 
		startTime = Time.time; 
		// Turns cycles per second into radians per second: speed 0.5 becomes π, one cycle every 2
		// s.
		speed = speed * Mathf.PI * 2;
		oppositeMult = !opposite?1:-1;
		distanceCheck = gameObject.GetComponent(typeof(DistanceCheck)) as DistanceCheck;
	}
	
	void Update (){
		isNear = distanceCheck.playerIsNear;
		if(isNear){
			// This is elapsed time negated. oppositeMult flips it again, so two objects with
			// opposite settings mirror each other.
			currentTime = startTime - Time.time;
			float moveAmount = Mathf.Sin (oppositeMult * (currentTime + timeOffset) * speed) * moveOffset;
			Vector3 moveDirection = new Vector3(horizontalDirection,verticalDirection,0);
			gameObject.transform.localPosition = startPos + moveDirection * moveAmount;
		}
	}

	void ResetCharacter(){
		startTime = Time.time;	
	}
}
