/*
 * Circles this camera continuously with radius 1 and period 4π. y and z are offset by the position
 * at Awake, but x swings around 0.
 */
using UnityEngine;

[System.Serializable]
public class CameraHoverTheEnd : MonoBehaviour {
	
	private Transform camTransform;
	private Vector3 cameraPosition;
	
	void Awake () {
		camTransform = transform;
		cameraPosition = camTransform.position;
	}
	
	void Update () {
		camTransform.localPosition = new Vector3(Mathf.Sin(Time.time/2),Mathf.Cos(Time.time/2) -1 + cameraPosition.y, cameraPosition.z);  
	}
}
