/*
 * Starts or stops a snowball when the player enters this trigger: with gravityOn it plays the
 * ball's sound and hands the rigidbody to physics, otherwise it stops the sound and freezes the
 * ball as kinematic with no gravity.
 */
using System;
using UnityEngine;

public class SnowBallTrigger : MonoBehaviour
{
    public GameObject snowBall;

    public bool gravityOn;

    private Rigidbody snowBallRigidbody;

    private AudioSource audioSource;

    private bool muteSound;

    public void Awake()
    {
        this.muteSound = PlayerPrefs.GetInt("MuteSoundFX", 0) != 0;
        // The sound is taken from the snowball, not from this trigger; when muted it is destroyed,
        // and every later use is skipped by the muteSound checks.
        this.audioSource = (AudioSource) this.snowBall.GetComponent(typeof (AudioSource));
        if (this.muteSound)
        {
            UnityEngine.Object.Destroy(this.audioSource);
        }
        NotificationCenter.DefaultCenter().AddObserver(this, "ResetCharacter");
        this.snowBallRigidbody = this.snowBall.rigidbody;
    }

    public void OnTriggerEnter(Collider col)
    {
        if (col.tag == "Player")
        {
            if (this.gravityOn)
            {
                if (!this.muteSound)
                {
                    this.audioSource.Play();
                }
                this.snowBallRigidbody.useGravity = true;
                this.snowBallRigidbody.isKinematic = false;
            }
            else
            {
                if (!this.muteSound)
                {
                    this.audioSource.Stop();
                }
                this.snowBallRigidbody.useGravity = false;
                this.snowBallRigidbody.isKinematic = true;
            }
        }
    }
}
