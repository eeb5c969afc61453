/*
 * Sets playerIsNear once per second when the Player-tagged object is within 70 units of this
 * object. An EndOfLevel notification stops the checks and clears the flag.
 */
using System;
using UnityEngine;

[Serializable]
public class DistanceCheck : MonoBehaviour
{
    float distance;

    Transform character;

    Transform objectTransform;

    public bool playerIsNear;

    public DistanceCheck()
    {
        distance = 70;
    }
    public virtual void Awake()
    {
        NotificationCenter.DefaultCenter().AddObserver(this,"EndOfLevel");
        playerIsNear = false;
    }

    public virtual void Start()
    {
        character = GameObject.FindGameObjectWithTag("Player").transform;
        objectTransform = gameObject.transform;
        // The first check runs 1 second after Start and then every 1 second; for example, a player
        // 65 units away sets the flag to true.
        InvokeRepeating("CheckDistance",1,1);
    }

    public virtual void CheckDistance()
    {
        if(Mathf.Abs(Vector3.Distance(objectTransform.position,character.position)) < distance)
            playerIsNear = true;
        else
            playerIsNear = false;
    }

    public virtual void EndOfLevel()
    {
        CancelInvoke("CheckDistance");
        playerIsNear = false;
    }

    public virtual void Main()
    {
    }
}
