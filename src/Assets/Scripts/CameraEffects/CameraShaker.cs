/*
 * Shakes this object's local position along a given axis when the SuperLeanDown, CharacterIsDeath
 * or BossHit notifications arrive, and ResetCharacter returns it to zero. CameraShake runs as a
 * coroutine and swings the offset through whole sine cycles, and each completed cycle shrinks the
 * amplitude.
 */
using UnityEngine;
using System.Collections;
using System;

[System.Serializable]
public class CameraShaker : MonoBehaviour {
	
	Camera cam;
	Transform camTransform;

	void Awake () {

		NotificationCenter.DefaultCenter().AddObserver(this, "SuperLeanDown");
		NotificationCenter.DefaultCenter().AddObserver(this, "CharacterIsDeath"); 
		NotificationCenter.DefaultCenter().AddObserver(this, "ResetCharacter");
		NotificationCenter.DefaultCenter().AddObserver(this, "BossHit");	
	}

	void Start (){
		cam = GameObject.FindGameObjectWithTag("MainCamera").camera;
		camTransform = transform;
	}

	void SuperLeanDown ()
	{
		StartCoroutine(CameraShake(50f, 0.7f, 3, 0.5f, new Vector3(0, 1, 0)));
	}

	void CharacterIsDeath (Notification note)
	{
		StartCoroutine(CameraShake(50f, 3, 6, 0.5f, new Vector3(1, 0, 0)));
	}

	void BossHit ()
	{
		StartCoroutine(CameraShake(50f, 3, 6, 0.5f, new Vector3(1, 0, 0)));
	}

	void ResetCharacter (){
		camTransform.localPosition = Vector3.zero;
	}

	IEnumerator CameraShake (float speed, float distance, int numOfShakes, float decreasePercentage, Vector3 direction)
	{
		// Each cycle lasts 2π/speed seconds, about 0.126 s at speed 50. After each cycle, distance
		// is multiplied by decreasePercentage, so 3 becomes 1.5, then 0.75, over 6 shakes.
		float hitTime = Time.time;
		
		while(numOfShakes != 0){
			
			float timer = (Time.time - hitTime)*speed;
			camTransform.localPosition = direction*(Mathf.Sin(timer)*distance);
			
			if(timer > Mathf.PI*2){
				hitTime = Time.time;
				distance *= decreasePercentage;
				numOfShakes--;
			}
			// Waits one frame between updates. If numOfShakes is 0, the loop never runs.
			yield return null;
		} 
		
	}
}
