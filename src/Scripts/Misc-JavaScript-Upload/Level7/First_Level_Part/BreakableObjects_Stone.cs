/*
 * Breaks when a SuperHit notification carries this object. It counts the break on the game
 * manager, plays sound 17 if an audio manager was found, spawns particles, hides itself and stops
 * colliding with the player's CharacterController. A frame later it posts SuperLeanDown and
 * BreakObject. ResetCharacter makes the stone visible and solid to the player again.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class BreakableObjects_Stone : MonoBehaviour
{
    public GameObject particleFX;

    GameManager gameManager;

    AudioManager audioManager;

    CharacterController characterController;

    public virtual void Awake()
    {
        NotificationCenter.DefaultCenter().AddObserver(this,"SuperHit");
        NotificationCenter.DefaultCenter().AddObserver(this,"ResetCharacter");
        gameManager = (GameManager)(GameObject.FindGameObjectWithTag("gameManager").GetComponent(typeof(GameManager)));
        if(GameObject.Find("_AudioManager"))
            audioManager = (AudioManager)(GameObject.Find("_AudioManager").GetComponent(typeof(AudioManager)));
    }

    public virtual void Start()
    {
        // This is looked up in Start, not Awake, and both Break and ResetCharacter use it.
        characterController = (CharacterController)(GameObject.FindGameObjectWithTag("Player").GetComponent(typeof(CharacterController)));
    }

    public virtual void SuperHit(Notification note)
    {
        GameObject breakObject = null;
        breakObject = note.data as GameObject;
        if(gameObject == breakObject)
            Break();
    }

    public virtual void Break()
    {
        gameManager.brokenObjects = gameManager.brokenObjects + 1;
        if(audioManager)
            StartCoroutine(audioManager.PlaySound(17));
        Instantiate(particleFX,transform.position,Quaternion.identity);
        // Turning off collision with the player's controller lets the character pass through where
        // the stone stood.
        Physics.IgnoreCollision(gameObject.collider,characterController);
        gameObject.renderer.enabled = false;
        StartCoroutine(BreakEventSender());
    }

    public virtual IEnumerator BreakEventSender()
    {
        yield return null;
        NotificationCenter.DefaultCenter().PostNotification(this,"SuperLeanDown");
        NotificationCenter.DefaultCenter().PostNotification(this,"BreakObject");
    }

    public virtual void ResetCharacter()
    {
		gameObject.renderer.enabled = true;
		Physics.IgnoreCollision(gameObject.collider,characterController,false);
    }

    public virtual void Main()
    {
    }
}
