/*
 * In Start, moves this object to the bottom-left screen corner of LoadingCamera, 30 units in front
 * of it.
 */
using UnityEngine;

public class LoadingSceneAppiPosition : MonoBehaviour {

	void Start () {
		
		Camera loadingCamera = GameObject.Find("LoadingCamera").camera;
		Vector3 logoPos = loadingCamera.ScreenToWorldPoint(new Vector3(0,0,30));
		
		gameObject.transform.position = logoPos;
		
	}


}
