/*
 * Destroys its own GameObject once its ParticleSystem reports it is no longer alive, checked every
 * LateUpdate.
 */
using UnityEngine;

public class ParticleDestroyer : MonoBehaviour
{
	private ParticleSystem particle;
	
	public virtual void Start () {
		particle = (ParticleSystem) this.gameObject.GetComponent(typeof(ParticleSystem));
	}
	
	public virtual void LateUpdate () {
		
		if(!particle.IsAlive())
            Destroy(this.gameObject);
	}
}
