/*
 * Keeps a respawn point for this holder: the spawnPoint-tagged start, replaced by the transform
 * sent with CheckPointReached and restored to the start on GameOver. ResetCharacter moves the
 * holder to the stored point in x and y.
 */
using UnityEngine;

[System.Serializable]
public class ResetCameraHolder : MonoBehaviour {

	private Transform startSpawnPoint;
	private Transform spawnPoint;
	Transform checkPoint;
	
	void Awake (){
		NotificationCenter.DefaultCenter().AddObserver(this, "ResetCharacter");
		NotificationCenter.DefaultCenter().AddObserver(this, "CheckPointReached");
		NotificationCenter.DefaultCenter().AddObserver(this, "GameOver");
	}
	
	void Start(){
		startSpawnPoint = GameObject.FindGameObjectWithTag("spawnPoint").transform;
		spawnPoint = startSpawnPoint;
	}
	
	void ResetCharacter(){
		// Acts only while checkPoint is null. It keeps the holder's own z, so the depth offset is
		// kept.
		if(checkPoint == null)
			transform.position = new Vector3 (spawnPoint.position.x, spawnPoint.position.y, transform.position.z);
	}
	
	void CheckPointReached (Notification note){
		 
		UnityScript.Lang.Array tempArray = new UnityScript.Lang.Array();
		// note.data is cast to a UnityScript array, and its first element is taken as the new
		// spawn transform.
		tempArray = (UnityScript.Lang.Array)note.data;
		
		spawnPoint = tempArray[0] as Transform;
	}
	
	void GameOver (){
		spawnPoint = startSpawnPoint;
	}
}
