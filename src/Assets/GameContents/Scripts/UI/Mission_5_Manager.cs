/*
 * Watches the game manager's stopCount against the threshold from the parent object. The first
 * frame in which they differ spawns the fail icon, once. At end of level the success effect shows
 * only when stopCount is zero.
 */
using UnityEngine;

public class Mission_5_Manager : MonoBehaviour {
	public Transform particlePoint;
	
	private GameManager gameManager;
	
	MissionThresholdValue missionThresholdValue;
	
	MissionParticleFX missionParticleFX;
	
	bool hasStopped;
	
	public virtual void Awake() {
		NotificationCenter.DefaultCenter().AddObserver(this, "LevelHasStarted");
		NotificationCenter.DefaultCenter().AddObserver(this, "EndOfLevel");
		
		gameManager=(GameManager)GameObject.FindGameObjectWithTag("gameManager").GetComponent(typeof(GameManager));
		
		missionParticleFX=(MissionParticleFX)gameObject.GetComponent(typeof(MissionParticleFX));
	}
	
	public virtual void Start () {
		missionThresholdValue=(MissionThresholdValue)gameObject.transform.parent.gameObject.GetComponent(typeof(MissionThresholdValue));
	}
	
	public virtual void Update () {
		if(hasStopped == false){
			// Any difference trips this, above or below the threshold. hasStopped then stays true,
			// so the icon is not respawned on later frames.
			if(gameManager.stopCount != missionThresholdValue.missionThresholdValue){
				hasStopped = true;
				InstantiateFX();
			}
		}
	}
	
	public virtual void EndOfLevel () {
		if(gameManager.stopCount == 0){
			missionParticleFX.InstainiateSuccessParticleFX(particlePoint);
		}
	}
	
	public virtual void InstantiateFX () {
		missionParticleFX.InstantiateFailIcon(particlePoint);
	}
}
