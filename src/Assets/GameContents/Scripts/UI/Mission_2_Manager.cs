/*
 * Keeps a collected/target medallion counter on two sprite texts, unpadded. Start writes "/N" from
 * the parent's threshold component. Each collection notification shows the manager's current plus
 * total medallion counts, capped at the target, and spawns the success effect on an exact match.
 * On a character reset, the counter falls back to the total count alone.
 */
using UnityEngine;

public class Mission_2_Manager : MonoBehaviour {
	
	
	public SpriteText spriteText1;
	public SpriteText spriteText2;
	
	GameManager gameManager;
	
	MissionThresholdValue missionThresholdValue;
	
	public Transform particlePoint;
	
	MissionParticleFX missionParticleFX;
	
	public virtual void Awake() {
		
		NotificationCenter.DefaultCenter().AddObserver(this, "MedallionCollected");
		NotificationCenter.DefaultCenter().AddObserver(this, "ResetCharacter");
		NotificationCenter.DefaultCenter().AddObserver(this, "LevelHasStarted");
		
		gameManager=(GameManager)GameObject.FindGameObjectWithTag("gameManager").GetComponent(typeof(GameManager));
		
		missionParticleFX=(MissionParticleFX)gameObject.GetComponent(typeof(MissionParticleFX));
	}
	
	public virtual void Start () {
		missionThresholdValue=(MissionThresholdValue)gameObject.transform.parent.gameObject.GetComponent(typeof(MissionThresholdValue));
		spriteText2.Text = string.Format("/{0:0}",missionThresholdValue.missionThresholdValue);
	}
	
	public virtual void MedallionCollected () {
		// Example: 2 + 1 = 3 shows "3" against a target of 5; a sum of 7 is capped and shows "5".
		int totalCount=gameManager.collectedMedallion+gameManager.totalCollectedMedallion;
		
		if(totalCount <= missionThresholdValue.missionThresholdValue){
			spriteText1.Text = string.Format("{0:0}",totalCount);
		}
		else{
			spriteText1.Text = string.Format("{0:0}",missionThresholdValue.missionThresholdValue);
		}
			
		// Fires only on the collection whose sum equals the target exactly, not on later ones
		// above it.
		if (totalCount == missionThresholdValue.missionThresholdValue){
			InstantiateFX();
		}
	}
	
	public virtual void ResetCharacter () {
		// Uses only totalCollectedMedallion; the success icon is removed only while that total is
		// not above the target.
		int totalCount=gameManager.totalCollectedMedallion;
		
		if(totalCount <= missionThresholdValue.missionThresholdValue){
			spriteText1.Text = string.Format("{0:0}",gameManager.totalCollectedMedallion);
			missionParticleFX.DeleteSuccessIcon();
		}
		else{
			spriteText1.Text = string.Format("{0:0}",missionThresholdValue.missionThresholdValue);
		}
	}
	
	public virtual void InstantiateFX () {
		missionParticleFX.InstainiateSuccessParticleFX(particlePoint);
	}
}
