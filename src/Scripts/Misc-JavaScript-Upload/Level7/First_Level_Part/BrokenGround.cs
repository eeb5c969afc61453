/*
 * Ground that shatters a set delay after the player steps on it. Entering the trigger enables its
 * animation and waits brokenTimeOffset seconds, then the solid collider is made a trigger and the
 * break clip plays.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class BrokenGround : MonoBehaviour
{
    public float brokenTimeOffset;

    public GameObject collsionObject;

    Collider boxCol;

    public virtual void Awake()
    {
        NotificationCenter.DefaultCenter().AddObserver(this,"ResetCharacter");
        boxCol = collsionObject.collider;
    }

    public virtual IEnumerator OnTriggerEnter(Collider col)
    {
        if(col.tag == "Player")
        {
            gameObject.animation.enabled = true;
            yield return new WaitForSeconds(brokenTimeOffset);
            // A reset during the wait disables the animation, which cancels the shatter.
            if(gameObject.animation.enabled)
                Shatter();
        }
    }

    public virtual void Shatter()
    {
        boxCol.isTrigger = true;
        gameObject.animation["Take 001"].speed = 1f;
        gameObject.animation.Play();
    }

    public virtual IEnumerator ResetCharacter()
    {
        // Playing at speed 0 from time 0 poses the clip on its first frame before the animation is
        // turned off.
        gameObject.animation["Take 001"].time = 0;
        gameObject.animation["Take 001"].speed = 0;
        gameObject.animation.Play();
        yield return null;
        gameObject.animation.enabled = false;
		boxCol.isTrigger = false;
    }

    public virtual void Main()
    {
    }
}
