/*
 * While DistanceCheck reports the player nearby, bobs this object in world y by sin(Time.time *
 * speed + timeOffset) * distance around the height it had at Awake.
 */
using UnityEngine;

[System.Serializable] 
public class EnemyVerticalMove : MonoBehaviour {

	public float timeOffset;
	public float speed;
	public float distance;
	Transform objectTransform;
	public float offset;
	DistanceCheck distanceCheck;
	bool isNear;

	void Awake(){
		objectTransform = gameObject.transform;
		// Offset is overwritten here, so an inspector value has no effect. timeOffset is a phase
		// in radians and is not scaled by speed.
		offset = gameObject.transform.position.y;
		distanceCheck = gameObject.GetComponent(typeof(DistanceCheck)) as DistanceCheck;
	}
	
	void Update (){
		isNear = distanceCheck.playerIsNear;
		if(isNear){
			float newPosition = Mathf.Sin(Time.time * speed + timeOffset) * distance + offset;
			Vector3 pos = objectTransform.position; 
			pos.y = newPosition;
			objectTransform.position = pos;
		}
	}
}
