/*
 * Plays the ice pile animation when the player enters the trigger. After half the falling_icePile
 * clip length, it lets the animated part drop at 30 units per second until that part's
 * CheckGrounding reports ground. ResetCharacter puts the part back at its starting height and
 * cancels any pending wait.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class FallingIcePile : MonoBehaviour
{
    public GameObject animatedPart;

    public GameObject icePileAnimation;

    CheckGrounding checkGrounding;

    bool canFall;

    float startPosition;

    public virtual void Awake()
    {
        checkGrounding = (CheckGrounding)(animatedPart.GetComponent(typeof(CheckGrounding)));
        NotificationCenter.DefaultCenter().AddObserver(this,"ResetCharacter");
        startPosition = animatedPart.transform.position.y;
    }

    public virtual void Update()
    {
        if(canFall && !checkGrounding.isGrounded)
        {
            // The drop is frame-rate independent; at 60 fps, each frame moves the part about 0.5
            // units down.
            float tempY = animatedPart.transform.position.y - (Time.deltaTime * 30);
            Vector3 tempPos = animatedPart.transform.position;
            animatedPart.transform.position = tempPos = new Vector3(tempPos.x,tempY,tempPos.z);
        }
    }

    public virtual IEnumerator OnTriggerEnter(Collider col)
    {
        if(col.tag == "Player")
        {
            icePileAnimation.animation.Play();
            yield return new WaitForSeconds(icePileAnimation.animation["falling_icePile"].length / 2);
            canFall = true;
        }
    }

    public virtual void ResetCharacter()
    {
        float tempY = startPosition;
        Vector3 tempPos = animatedPart.transform.position;
        animatedPart.transform.position = tempPos = new Vector3(tempPos.x,tempY,tempPos.z);
        canFall = false;
        // Stops a pending WaitForSeconds so it cannot set canFall after the reset.
        StopAllCoroutines();
    }

    public virtual void Main()
    {
    }
}
