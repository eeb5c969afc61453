/*
 * Moves this object on wake to the world point at the GUI camera's top-left screen corner, 25
 * units in front of the camera.
 */
using UnityEngine;
using System;

[Serializable]
public class ButtonAlignment : MonoBehaviour {
	
	public virtual void Awake () {
		Camera guiCam= GameObject.FindGameObjectWithTag("guiCam").camera;
		Vector3 pos = guiCam.ScreenToWorldPoint(new Vector3(0,Screen.height,25)); 
		gameObject.transform.position = pos;
	}
}
