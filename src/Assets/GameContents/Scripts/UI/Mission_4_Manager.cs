/*
 * Shows the mission success effect at particlePoint on each end-of-level notification,
 * unconditionally, using the effect component taken from this object in Awake.
 */
using UnityEngine;

public class Mission_4_Manager : MonoBehaviour {
	
	public Transform particlePoint;
	
	MissionParticleFX missionParticleFX;
	
	public virtual void Awake() {
		NotificationCenter.DefaultCenter().AddObserver(this, "EndOfLevel");
		NotificationCenter.DefaultCenter().AddObserver(this, "LevelHasStarted");
		
		missionParticleFX=(MissionParticleFX)gameObject.GetComponent(typeof(MissionParticleFX));
	}
	

	
	public virtual void EndOfLevel () {
		InstantiateFX();
	}
	
	
	public virtual void InstantiateFX () {
		missionParticleFX.InstainiateSuccessParticleFX(particlePoint);
	}
}
