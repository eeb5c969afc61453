using UnityEngine;
using System.Collections;

public class FireFallOnOff : MonoBehaviour {
	public GameObject deathTrigger; //trigger area for kill player
	public ParticleSystem fireFallParticle; //particle effect components
	public float waitTime, duration, offsetTime;
	
	Collider deathTriggerCollider;
	float starTime;// trigger star time 
	bool canFall;// check for falling
	float deathTriggerColliderYPos; //deathTrigger start position
	Transform deathTriggerTransform;
	AudioSource audioSource; //clip audio source
	bool muteSound;
	bool isDeath; //check for activated death scene
	bool isCycling; //check for a running activate/deactivate cycle

	public void Awake () {
		NotificationCenter.DefaultCenter().AddObserver (this,"ResetCharacter");//reset character on finish level
		NotificationCenter.DefaultCenter().AddObserver (this,"CharacterIsDeath");//check for character isDeath
		// Any nonzero value means muted. The source is then destroyed, so every Play or Stop below
		// must stay behind !muteSound.
		muteSound = PlayerPrefs.GetInt ("MuteSoundFX", 0) == 0 ? false : true;//check for soundeffectmanager muteSound
		audioSource = gameObject.GetComponent(typeof(AudioSource))as AudioSource;
		if (muteSound) Destroy (audioSource);
		deathTriggerCollider = deathTrigger.collider;
		fireFallParticle.enableEmission = false;
		deathTriggerTransform = deathTrigger.transform;
		// Base height that DeactivateFireFall restores after each burst.
		deathTriggerColliderYPos = deathTrigger.transform.localPosition.y;
	}
	
	public void OnTriggerEnter (Collider col) {//check for player trigger trap
		if (col.tag == "Player") {
			canFall = true;
			// isCycling keeps re-entry from starting a second activate/deactivate chain. It is
			// cleared only when an activation finds the player gone or dead.
			if (!isCycling) {
				isCycling = true;
				StartCoroutine (ActivateFireFall ());
			}
		}
	}
	
	public void OnTriggerExit (Collider col) {//check for player away
		if (col.tag == "Player") {
			canFall = false;
		}
	}
	
	public void CharacterIsDeath () {//stop fire fall on character death
		isDeath = true;
		canFall = false;
		StartCoroutine (DeactivateFireFall ());
	}
	
	public void ResetCharacter () {//reset character on finish level
		isDeath = false;
	}
	
	public IEnumerator ActivateFireFall () {
		float i = 0;//counter
		yield return new WaitForSeconds (offsetTime);//wait at start
		// Checked again after offsetTime, because the player may have left or died during the
		// wait.
		if (canFall && !isDeath) {//check for activated and no death scene
			if (!muteSound) audioSource.Play();
			while (i<duration) {//animate fire falling
				i += Time.deltaTime;
				// The kill collider turns on and rises only after 0.4 s, so the particles show
				// before the area becomes deadly.
				if (i > 0.4f) {
					// The rise per frame grows with elapsed time, e.g. i = 2, deltaTime = 0.02
					// gives 2 * 0.01 * 0.02 = 0.0004 units.
					deathTriggerTransform.localPosition = new Vector3 (deathTriggerTransform.localPosition.x, deathTriggerTransform.localPosition.y + i * 0.01f * Time.deltaTime, deathTriggerTransform.localPosition.z);
					deathTriggerCollider.enabled = true;//turn on collider for kill player
				}
				fireFallParticle.enableEmission = true;
				yield return null; 
			}
			StartCoroutine (DeactivateFireFall ()); //Next step turn fire fall off and wait (waitTime)
		}
		else isCycling = false;
	}
	
	public IEnumerator DeactivateFireFall () {
		if (!muteSound) audioSource.Stop();
		deathTriggerCollider.enabled = false;//turn off collider
		fireFallParticle.enableEmission = false;//turn off particle emission
		deathTriggerTransform.localPosition = new Vector3 (deathTriggerTransform.localPosition.x, deathTriggerColliderYPos, deathTriggerTransform.localPosition.z);//position return to base position
		// Every deactivation, including one caused by death, schedules another activation after
		// waitTime.
		yield return new WaitForSeconds (waitTime);
		StartCoroutine (ActivateFireFall ());
	}
}
