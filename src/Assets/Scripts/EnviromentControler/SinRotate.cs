/*
 * While DistanceCheck reports the player nearby, swings this object's local rotation about X or Z
 * by a sine of time since Start or since the last ResetCharacter.
 */
using UnityEngine;

[System.Serializable]
public class SinRotate : MonoBehaviour {
	
	public float timeRate = 3f;
	public float swingRate = 25f;
	public float offsetTime;
	public SwingDirection swingDirection;
	
	private float startTime;
	private float currentTime;
	private Vector3 direction;
	private Transform objectTransform;
	DistanceCheck distanceCheck;
	bool isNear;

	void Awake () {
		NotificationCenter.DefaultCenter().AddObserver(this, "ResetCharacter");
		distanceCheck = gameObject.GetComponent(typeof(DistanceCheck)) as DistanceCheck;
		// Any value other than X swings about Z.
		direction = swingDirection != SwingDirection.X?new Vector3(0f,0f,1f):new Vector3(1f,0f,0f);
		objectTransform = gameObject.transform;
	}
	
	void Start () {
		startTime = Time.time;
	}
	
	// Update is called once per frame
	void Update () {
		isNear = distanceCheck.playerIsNear;
		currentTime = Time.time - startTime;
		
		// Example: swingRate 25 gives ±25 degrees, and timeRate 3 gives one swing every 2π/3 ≈
		// 2.09 s.
		if(isNear)
			objectTransform.localRotation = Quaternion.Euler(Mathf.Sin((currentTime + offsetTime) * timeRate) * swingRate * direction);
	}

	void ResetCharacter(){
		startTime = Time.time;
	}
}
