/*
 * After CameraFollow sets smoothHover, moves this camera around a circle of radius 1 in its
 * parent's space. The motion starts at the origin, since cos(0)-1 is 0, and repeats every 4π ≈
 * 12.6 s from hoverTime.
 */
using UnityEngine;

[System.Serializable]
public class CameraHover : MonoBehaviour {

	private CameraFollow cameraFollow;
	private Transform camTransform;
	
	void Awake () {
		cameraFollow = transform.parent.GetComponent(typeof(CameraFollow)) as CameraFollow;
		camTransform = transform;
	}
	
	void Update () {
		if(cameraFollow.smoothHover){
			float time = Time.time - cameraFollow.hoverTime;
			camTransform.localPosition = new Vector3(Mathf.Sin(time/2),Mathf.Cos(time/2) -1, 0);  
		}
	}
}
