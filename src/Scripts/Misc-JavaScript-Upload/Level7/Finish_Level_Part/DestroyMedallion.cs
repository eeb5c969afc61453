/*
 * Hides the medallion and spawns a new particle effect at this object when the player enters the
 * trigger. A ResetCharacter notification shows the medallion again.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class DestroyMedallion : MonoBehaviour
{
    public GameObject particleFX;

    public GameObject medallion;

    public bool hasTouched;

    public virtual void Start()
    {
        NotificationCenter.DefaultCenter().AddObserver(this,"ResetCharacter");
        hasTouched = false;
    }

    public virtual void OnTriggerEnter(Collider col)
    {
        if(col.tag == "Player" && !hasTouched)
        {
            InstantiateParticleFX();
            medallion.renderer.enabled = false;
        }
    }

    public virtual void InstantiateParticleFX()
    {
        // Each touch instantiates a fresh effect object rather than reusing a pooled one.
        Instantiate(particleFX,transform.position,Quaternion.identity);
    }

    /// <summary>
    /// When run as a coroutine, the medallion is shown again one frame after the reset.
    /// </summary>
    public virtual IEnumerator ResetCharacter()
    {
        yield return null;
        medallion.renderer.enabled = true;
        hasTouched = false;
    }

    public virtual void Main()
    {
    }
}
