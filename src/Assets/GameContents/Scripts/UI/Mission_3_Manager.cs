/*
 * Tracks a no-death mission. Either death notification sets hasDied and spawns the fail icon, and
 * at end of level the success effect appears only if no death was seen. hasDied is never cleared
 * in this class, so one death fails the mission for the rest of this object's life.
 */
using UnityEngine;

public class Mission_3_Manager : MonoBehaviour {
	public Transform particlePoint;
	
	GameManager gameManager;
	
	MissionThresholdValue missionThresholdValue;
	
	MissionParticleFX missionParticleFX;
	
	bool hasDied;
	
	public virtual void Awake() {
		NotificationCenter.DefaultCenter().AddObserver(this, "CharacterIsDeath");
		NotificationCenter.DefaultCenter().AddObserver(this, "CharacterFallAndDeath");
		NotificationCenter.DefaultCenter().AddObserver(this, "LevelHasStarted");
		NotificationCenter.DefaultCenter().AddObserver(this, "EndOfLevel");
		
		gameManager=(GameManager)GameObject.FindGameObjectWithTag("gameManager").GetComponent(typeof(GameManager));
		missionParticleFX=(MissionParticleFX)gameObject.GetComponent(typeof(MissionParticleFX));
	}
	
	public virtual void Start () {
		missionThresholdValue=(MissionThresholdValue)gameObject.transform.parent.gameObject.GetComponent(typeof(MissionThresholdValue));
	}
	

	
	public virtual void CharacterIsDeath () {
		hasDied = true;
		// Each death notification spawns another fail icon; nothing here stops repeats.
		InstantiateFX();
	}
	
	public virtual void CharacterFallAndDeath () {
		hasDied = true;
		InstantiateFX();
	}
	
	public virtual void InstantiateFX () {
		missionParticleFX.InstantiateFailIcon(particlePoint);
	}
	
	public virtual void EndOfLevel () {
		// Reads the flag set by either death handler, so any single death before this call blocks
		// the success effect.
		if(hasDied == false){
			missionParticleFX.InstainiateSuccessParticleFX(particlePoint);
		}
	}
}
