/*
 * Keeps an activated-triggers counter on two sprite texts. Start writes "/N" from the parent's
 * threshold component. Each trigger notification shows the manager's activatedTriggers count,
 * capped at that threshold, and spawns the success effect when the count equals it.
 */
using UnityEngine;

public class Mission_7_Manager : MonoBehaviour {
	
	
	public SpriteText spriteText1;
	public SpriteText spriteText2;
	
	GameManager gameManager;
	
	MissionThresholdValue missionThresholdValue;
	
	public Transform particlePoint;
	
	MissionParticleFX missionParticleFX;
	
	public virtual void Awake() {
		NotificationCenter.DefaultCenter().AddObserver(this, "LevelHasStarted");
		NotificationCenter.DefaultCenter().AddObserver(this, "ActivateTrigger");
		
		gameManager=(GameManager)GameObject.FindGameObjectWithTag("gameManager").GetComponent(typeof(GameManager));
		
		missionParticleFX=(MissionParticleFX)gameObject.GetComponent(typeof(MissionParticleFX));
	}
	
	public virtual void Start () {
		missionThresholdValue=(MissionThresholdValue)gameObject.transform.parent.gameObject.GetComponent(typeof(MissionThresholdValue));
		spriteText2.Text = string.Format("/{0:0}",missionThresholdValue.missionThresholdValue);
	}
	
	public virtual void ActivateTrigger () {
		// Example: 2 triggers with a target of 3 shows "2"; 5 triggers shows "3".
		if(gameManager.activatedTriggers <= missionThresholdValue.missionThresholdValue){
			spriteText1.Text = string.Format("{0:0}",gameManager.activatedTriggers);
		}
		else{
			spriteText1.Text = string.Format("{0:0}",missionThresholdValue.missionThresholdValue);
		}
			
		// Equality means only the trigger that lands exactly on the target spawns the effect.
		if (gameManager.activatedTriggers == missionThresholdValue.missionThresholdValue){
			InstantiateFX();
		}
	}
	
	public virtual void InstantiateFX () {
		missionParticleFX.InstainiateSuccessParticleFX(particlePoint);
	}
}
