/*
 * In Start, moves this object to the bottom-right screen corner of LoadingCamera, 30 units in
 * front of it.
 */
using UnityEngine;

public class LoadingTextPosition : MonoBehaviour {

	void Start () {
		
		Camera loadingCamera = GameObject.Find("LoadingCamera").camera;
		Vector3 logoPos = loadingCamera.ScreenToWorldPoint(new Vector3(Screen.width,0,30));
		
		gameObject.transform.position = logoPos;
		
	}

}
