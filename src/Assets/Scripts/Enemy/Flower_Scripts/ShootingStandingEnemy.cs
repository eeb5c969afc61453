/*
 * Drives a stationary enemy that repeatedly lobs bullets while the player is inside a separate
 * trigger. On the PlayerIsNear and PlayerIsFar notifications it rereads isPlayerNear from that
 * trigger's ShootingEnemyIsPlayerNear, then starts or cancels a repeating Shoot call.
 * CharacterIsDeath stops firing and lets the current shooting animation finish before stopping it.
 * ResetCharacter reuses the PlayerIsFar path.
 */
using UnityEngine;
using System.Collections;

public class ShootingStandingEnemy : MonoBehaviour
{
    public GameObject bullet;
    public Transform shootingPoint;

    public GameObject isPlayerNearTrigger;

    public int rotationDirection = -1;
    public float bulletSpeed = 10;
    public float bulletHeightSpeed = 6;
    public float bulletInvokeSpeed = 1.5f;

    public Animation flowerAnimation;

    // Internal Variables
    private Vector3 moveVector = Vector3.zero;
    private float gravity = 20.0f;
    private ShootingEnemyIsPlayerNear isPlayerNearScript;
    private bool isPlayerNear;

    public virtual void Awake()
    {
        NotificationCenter.DefaultCenter().AddObserver(this, "PlayerIsNear");
        NotificationCenter.DefaultCenter().AddObserver(this, "PlayerIsFar");
        NotificationCenter.DefaultCenter().AddObserver(this, "CharacterIsDeath");
        NotificationCenter.DefaultCenter().AddObserver(this, "ResetCharacter");

        // Sets the shooting clip's playback speed to the reciprocal of the fire interval; an
        // interval of 1.5 seconds gives a speed of 0.667.
        flowerAnimation["shooting"].speed = 1/bulletInvokeSpeed;
    }

    public virtual void Start()
    {
        isPlayerNearScript = (ShootingEnemyIsPlayerNear) isPlayerNearTrigger.GetComponent(typeof(ShootingEnemyIsPlayerNear));
    }
	
	public virtual void PlayerIsNear()
	{
        // Firing starts only when this enemy's own trigger state changes from false to true, so
        // repeated PlayerIsNear calls do not stack a second InvokeRepeating.
        bool wasPlayerNear = isPlayerNear;
        isPlayerNear = isPlayerNearScript.isPlayerNear;

        if(isPlayerNear && !wasPlayerNear)
            InvokeRepeating("Shoot",0.01f,bulletInvokeSpeed);
	}

    public virtual void PlayerIsFar()
    {
        isPlayerNear = isPlayerNearScript.isPlayerNear;

        if(!isPlayerNear) {
            CancelInvoke("Shoot");
            flowerAnimation.Stop();
        }
    }

    public virtual IEnumerator CharacterIsDeath()
    {

        if (flowerAnimation.isPlaying)
        {
            isPlayerNear = false;
            CancelInvoke("Shoot");
            // Waits out the remaining share of the clip: with bulletInvokeSpeed 1.5 and clip time
            // 0.4, it waits 1.5 * 0.6 = 0.9 seconds before stopping.
            yield return new WaitForSeconds(bulletInvokeSpeed * (1 - flowerAnimation["shooting"].time));
            flowerAnimation.Stop();

        }
    }

    public virtual void ResetCharacter()
    {
        PlayerIsFar();
    }

    public virtual void Shoot()
    {
        if (flowerAnimation.isPlaying)
            flowerAnimation.Stop();

        flowerAnimation.CrossFade("shooting", 0.2f);

        GameObject bulletInstance = Instantiate(bullet, shootingPoint.position, Quaternion.identity) as GameObject;
        // The bullet's horizontal velocity follows rotationDirection, so the default of -1 fires
        // along negative x with an upward lift of bulletHeightSpeed.
        bulletInstance.rigidbody.velocity = new Vector3(bulletSpeed * rotationDirection, bulletHeightSpeed, 0);
    }
}
