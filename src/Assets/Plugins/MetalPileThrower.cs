/*
 * Launches a pile upward from its start height while the player is near. Start schedules
 * LaunchPile, which samples the parent's DistanceCheck and, if the player is near, plays the sound
 * and snaps the pile back to its start height. Update then raises and spins the pile until a later
 * call finds the player gone.
 */
using System;
using UnityEngine;

public class MetalPileThrower : MonoBehaviour
{
    public float offset;

    public float speed;

    public float rate;

    private Vector3 startPosition;

    private Transform pileTransform;

    private bool hasLaunched;

    private DistanceCheck distanceCheck;

    private bool isNear;

    private AudioSource audioSource;

    private bool muteSound;

    public void Awake()
    {
        this.muteSound = PlayerPrefs.GetInt("MuteSoundFX", 0) != 0;
        this.audioSource = (AudioSource) base.gameObject.GetComponent(typeof (AudioSource));
        if (this.muteSound)
        {
            UnityEngine.Object.Destroy(this.audioSource);
        }
        this.pileTransform = base.gameObject.transform;
        this.distanceCheck = (DistanceCheck) base.gameObject.transform.parent.gameObject.GetComponent(typeof (DistanceCheck));
    }

    public void Start()
    {
        this.startPosition.y = this.pileTransform.localPosition.y;
        // With offset 1 and rate 3, launches happen at 1 s, 4 s, 7 s and so on; at speed 2 the
        // pile climbs 6 units per cycle before snapping back.
        base.InvokeRepeating("LaunchPile", this.offset, this.rate);
    }

    public void Update()
    {
        if (this.hasLaunched && this.isNear)
        {
            this.pileTransform.localPosition += Vector3.up * Time.deltaTime * this.speed;
            this.pileTransform.Rotate(Vector3.up * Time.deltaTime * 360f);
        }
    }

    public void LaunchPile()
    {
        // isNear changes only here, so a player who walks away stops the motion only at the next
        // scheduled call, not at once.
        this.isNear = this.distanceCheck.playerIsNear;
        if (this.isNear)
        {
            if (!this.muteSound)
            {
                this.audioSource.Play();
            }
            this.hasLaunched = true;
            this.pileTransform.localPosition = new Vector3(this.pileTransform.localPosition.x, this.startPosition.y, this.pileTransform.localPosition.z);
        }
    }
}
