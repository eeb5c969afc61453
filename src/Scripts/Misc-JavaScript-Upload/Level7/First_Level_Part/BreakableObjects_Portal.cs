/*
 * Breaks when a SuperHit notification names this object: it bumps the game manager's activated
 * trigger count, plays sound 18 if an audio manager exists, spawns particles and hides itself. A
 * frame later it posts SuperLeanDown and ActivateTrigger. At the same time, the linked objects,
 * which Awake lifts by objectOffset, start easing down to their placed positions. ResetCharacter
 * shows the object again and lifts the linked objects back up.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class BreakableObjects_Portal : MonoBehaviour
{
    public GameObject particleFX;

    public GameObject[] movedObjectArray;

    public float objectOffset;

    public float timeOffset;

    public float duration;

    GameManager gameManager;

    AudioManager audioManager;

    bool canTranslate;

    Vector3[] objectFinalPos;

    Transform[] objectTransform;

    float startTime;

    public virtual void Awake()
    {
        NotificationCenter.DefaultCenter().AddObserver(this,"SuperHit");
        NotificationCenter.DefaultCenter().AddObserver(this,"ResetCharacter");
        gameManager = (GameManager)(GameObject.FindGameObjectWithTag("gameManager").GetComponent(typeof(GameManager)));
        if(GameObject.Find("_AudioManager"))
            audioManager = (AudioManager)(GameObject.Find("_AudioManager").GetComponent(typeof(AudioManager)));
        // Each linked object's scene position becomes its target; for example, with objectOffset
        // 10, an object placed at y 2 starts at y 12.
        objectFinalPos = new Vector3[movedObjectArray.Length];
        objectTransform = new Transform[movedObjectArray.Length];
        for(int i = 0; i < movedObjectArray.Length; i ++)
        {
            objectTransform[i] = movedObjectArray[i].transform;
            objectFinalPos[i] = movedObjectArray[i].transform.position;
            movedObjectArray[i].transform.position = objectFinalPos[i] + new Vector3(0,objectOffset,0);
        }
    }

    public virtual void Update()
    {
        if(canTranslate){
            for(int i = 0; i < movedObjectArray.Length; i ++)
               objectTransform[i].position = Vector3.Lerp(objectTransform[i].position,objectFinalPos[i],Time.deltaTime * (1 / duration));
            // Only the last object is tested, using Unity's approximate Vector3 equality, to
            // decide when the motion ends.
            if(objectTransform[movedObjectArray.Length - 1].position == objectFinalPos[movedObjectArray.Length - 1])
                canTranslate = false;
        }
    }

    public virtual void SuperHit(Notification note)
    {
        GameObject breakObject = null;
        breakObject = note.data as GameObject;
        // Every breakable receives every SuperHit, and only the one passed as the notification
        // data reacts.
        if(gameObject == breakObject){
            Break();
            startTime = Time.time;
            canTranslate = true;
        }
    }

    public virtual void Break()
    {
        gameManager.activatedTriggers = gameManager.activatedTriggers + 1;
        if(audioManager)
            StartCoroutine(audioManager.PlaySound(18));
        Instantiate(particleFX,transform.position,Quaternion.identity);
        gameObject.renderer.enabled = false;
        StartCoroutine(BreakEventSender());
    }

    public virtual IEnumerator BreakEventSender()
    {
        yield return null;
        NotificationCenter.DefaultCenter().PostNotification(this,"SuperLeanDown");
        NotificationCenter.DefaultCenter().PostNotification(this,"ActivateTrigger");
    }

    public virtual void ResetCharacter()
    {
        gameObject.renderer.enabled = true;
        canTranslate = false;
        for(int i = 0; i < movedObjectArray.Length; i ++)
            objectTransform[i].position = objectFinalPos[i] + new Vector3(0,objectOffset,0);
    }

    public virtual void Main()
    {
    }
}
