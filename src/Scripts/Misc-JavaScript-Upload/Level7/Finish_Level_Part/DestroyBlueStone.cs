/*
 * Hides the blue stone when the player touches it and plays a pooled particle effect at this
 * position, taking entries from BlueStoneParticlePool in round-robin order. A ResetCharacter
 * notification shows the stone again.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class DestroyBlueStone : MonoBehaviour
{
    public GameObject particleFX;

    public GameObject blueStone;

    BlueStoneParticlePool particlePool;

    public bool hasTouched;

    public virtual void Start()
    {
        NotificationCenter.DefaultCenter().AddObserver(this,"ResetCharacter");
        particlePool = (BlueStoneParticlePool)(GameObject.Find("BlueStoneParticlePool").GetComponent(typeof(BlueStoneParticlePool)));
        hasTouched = false;
    }

    /// <summary>
    /// Returning an empty enumerator lets Unity run this trigger callback as a coroutine that ends
    /// at once.
    /// </summary>
    public virtual IEnumerator OnTriggerEnter(Collider col)
    {
        if(col.tag == "Player" && !hasTouched)
        {
            InstantiateParticleFX();
            blueStone.renderer.enabled = false;
        }
        return UnityRuntimeServices.EmptyEnumerator;
    }

    public virtual void InstantiateParticleFX()
    {
        // For example, with counter at 9 this plays pool entry 9, and the counter then becomes 10
        // % 10 = 0, so the next touch reuses entry 0.
        int i = particlePool.counter;
        particlePool.blueStoneParticlePool[i].transform.position = gameObject.transform.position;
        ((ParticleSystem)particlePool.blueStoneParticlePool[i].GetComponent(typeof(ParticleSystem))).Play();
        particlePool.counter = particlePool.counter + 1;
        particlePool.counter = particlePool.counter % 10;
    }

    public virtual IEnumerator ResetCharacter()
    {
        yield return null;
        blueStone.renderer.enabled = true;
        hasTouched = false;
    }

    public virtual void Main()
    {
    }
}
