/*
 * Kills the player when it touches this object, through either a trigger or a collision, unless
 * the player is already dead. Both paths set the player's death type, post CharacterIsDeath, and
 * launch the player with LastMove using a horizontal force against the facing direction.
 */
using System;
using UnityEngine;

[Serializable]
public class DeathStatic : MonoBehaviour
{
	public float xForce ;
	public float yForce ;
	public DeathType deathTypeSelect;
	
	private RunnerController runnerController ;
	private CapsuleCollider capsuleCollider ;
	
	public void  Start (){
		runnerController = GameObject.FindGameObjectWithTag("Player").GetComponent(typeof(RunnerController)) as RunnerController;
		capsuleCollider = gameObject.GetComponent(typeof(CapsuleCollider)) as CapsuleCollider;	
	}
	
	public void OnTriggerEnter(Collider col){
		// Checking isDeath keeps repeated contacts from posting CharacterIsDeath again.
		if((col.tag == "Player") && (!runnerController.isDeath)){
			runnerController.deathType = deathTypeSelect;
			NotificationCenter.DefaultCenter().PostNotification(this, "CharacterIsDeath");
			// Example: xForce 5 with rotationDirection 1 gives -5, pushing the player back against
			// the run, and facing -1 gives +5.
			float tempNewXForce = xForce * (-1 * runnerController.rotationDirection);	//	Richtungswechsel
			runnerController.LastMove(tempNewXForce, yForce);
			}  
	}

	public void OnCollisionEnter(Collision col){
		if((col.collider.tag == "Player") && (!runnerController.isDeath)){
			runnerController.deathType = deathTypeSelect;
			NotificationCenter.DefaultCenter().PostNotification(this, "CharacterIsDeath");
			float tempNewXForce = xForce * (-1 * runnerController.rotationDirection);	//	Richtungswechsel
			runnerController.LastMove(tempNewXForce, yForce);			
			}     
	}

}
