/*
 * Keeps a collected/target shard counter on two sprite texts. Start reads the target from the
 * parent's threshold component and writes it as "/NN". Each collection notification shows the
 * manager's current plus total shard counts, capped at the target, and spawns the success effect
 * when that sum equals the target. On a character reset, the counter falls back to the total count
 * alone.
 */
using UnityEngine;

public class Mission_1_Manager : MonoBehaviour {
	
	
	public SpriteText spriteText1;
	public SpriteText spriteText2;
	
	GameManager gameManager;
	
	MissionThresholdValue missionThresholdValue;
	
	public Transform particlePoint;
	
	MissionParticleFX missionParticleFX;
	
	public virtual void Awake() {
		
		NotificationCenter.DefaultCenter().AddObserver(this, "BlueStoneCollected");
		NotificationCenter.DefaultCenter().AddObserver(this, "ResetCharacter");
		NotificationCenter.DefaultCenter().AddObserver(this, "LevelHasStarted");
		
		gameManager=(GameManager)GameObject.FindGameObjectWithTag("gameManager").GetComponent(typeof(GameManager));
		
		missionParticleFX=(MissionParticleFX)gameObject.GetComponent(typeof(MissionParticleFX));
	}
	
	public virtual void Start () {
		missionThresholdValue=(MissionThresholdValue)gameObject.transform.parent.gameObject.GetComponent(typeof(MissionThresholdValue));
		spriteText2.Text = string.Format("/{0:00}",missionThresholdValue.missionThresholdValue);
	}
	
	public virtual void BlueStoneCollected () {
		// Example: 3 + 5 = 8 shows "08" against a target of 10; a sum of 12 is capped and shows
		// "10".
		int totalCount=gameManager.collectedSoulShard+gameManager.totalCollectedSoulShard;
		
		if(totalCount <= missionThresholdValue.missionThresholdValue){
			spriteText1.Text = string.Format("{0:00}",totalCount);
		}
		else{
			spriteText1.Text = string.Format("{0:00}",missionThresholdValue.missionThresholdValue);
		}
			
		// Equality, not reaching or passing, so the effect fires only on the collection that lands
		// exactly on the target.
		if (totalCount == missionThresholdValue.missionThresholdValue){
			InstantiateFX();
		}
	}
	
	public virtual void ResetCharacter () {
		// Counts only totalCollectedSoulShard and leaves out collectedSoulShard. If that total is
		// within the target, the success icon is removed; a total above the target keeps the icon
		// and shows the capped value.
		int totalCount=gameManager.totalCollectedSoulShard;
		
		if(totalCount <= missionThresholdValue.missionThresholdValue){
			spriteText1.Text = string.Format("{0:00}",gameManager.totalCollectedSoulShard);
			missionParticleFX.DeleteSuccessIcon();
		}
		else{
			spriteText1.Text = string.Format("{0:00}",missionThresholdValue.missionThresholdValue);
		}
	}
	
	public virtual void InstantiateFX () {
		missionParticleFX.InstainiateSuccessParticleFX(particlePoint);
	}
}
