/*
 * Parents this object to the CameraHolder in Awake and lifts it 100 units above the holder's
 * height, keeping its x and z, so it then moves with the camera.
 */
using UnityEngine;

public class SnowParticlleAttachToCamera : MonoBehaviour
{
	private Transform cameraHolder;
	private float particleOffset = 100;
	
	public virtual void Awake () {
		
		cameraHolder = GameObject.Find("CameraHolder").transform;
	
		
		gameObject.transform.parent = cameraHolder;
		Vector3 pos = gameObject.transform.position;
		pos.y = cameraHolder.position.y + particleOffset;
		gameObject.transform.position = pos;
	}
	
	public virtual void Start () {
		
	}
}
