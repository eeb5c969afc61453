/*
 * Keeps a broken-objects counter on two sprite texts. Start writes "/N" from the parent's
 * threshold component. Each break notification shows the manager's brokenObjects count, capped at
 * that threshold, and spawns the success effect when the count equals it.
 */
using UnityEngine;

public class Mission_6_Manager : MonoBehaviour {
	
	
	public SpriteText spriteText1;
	public SpriteText spriteText2;
	
	GameManager gameManager;
	
	MissionThresholdValue missionThresholdValue;
	
	public Transform particlePoint;
	
	MissionParticleFX missionParticleFX;
	
	public virtual void Awake() {
		NotificationCenter.DefaultCenter().AddObserver(this, "LevelHasStarted");
		NotificationCenter.DefaultCenter().AddObserver(this, "BreakObject");
		
		gameManager=(GameManager)GameObject.FindGameObjectWithTag("gameManager").GetComponent(typeof(GameManager));
		
		missionParticleFX=(MissionParticleFX)gameObject.GetComponent(typeof(MissionParticleFX));
	}
	
	public virtual void Start () {
		missionThresholdValue=(MissionThresholdValue)gameObject.transform.parent.gameObject.GetComponent(typeof(MissionThresholdValue));
		spriteText2.Text = string.Format("/{0:0}",missionThresholdValue.missionThresholdValue);
	}
	
	public virtual void BreakObject () {
		// Reads the manager's count directly rather than summing. Example: 4 broken with a target
		// of 6 shows "4"; 9 broken shows "6".
		if(gameManager.brokenObjects <= missionThresholdValue.missionThresholdValue){
			spriteText1.Text = string.Format("{0:0}",gameManager.brokenObjects);
		}
		else{
			spriteText1.Text = string.Format("{0:0}",missionThresholdValue.missionThresholdValue);
		}
			
		// Exact match only, so the effect fires on the break that reaches the target and not on
		// later ones.
		if (gameManager.brokenObjects == missionThresholdValue.missionThresholdValue){
			InstantiateFX();
		}
	}
	
	public virtual void InstantiateFX () {
		missionParticleFX.InstainiateSuccessParticleFX(particlePoint);
	}
}
