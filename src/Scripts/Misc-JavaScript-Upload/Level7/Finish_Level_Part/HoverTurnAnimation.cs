/*
 * Spins and bobs an item while canTurn is set, which DoTurn messages toggle as the item's
 * visibility changes. The item's starting x position seeds a per-item phase for both motions.
 */
using System;
using UnityEngine;

[Serializable]
public class HoverTurnAnimation : MonoBehaviour
{
    Transform trans;

    float turnSpeed;

    float turnOffset;

    float hoverHeight;

    float hoverOffset;

    float startYPosition;

    bool canTurn;

    public HoverTurnAnimation()
    {
        turnSpeed = 125f;
        hoverHeight = 0.25f;
    }
    public virtual void Awake()
    {
        trans = gameObject.transform;
    }

    public virtual void Start()
    {
        // For example, x = 37.5 gives a yaw offset of 450 degrees and a hover phase of 0.5 * 50 =
        // 25.
        turnOffset = trans.position.x % 360 * 12;
        hoverOffset = Mathf.Abs(trans.position.x % 1) * 50;
        trans.rotation = Quaternion.Euler(0,turnOffset,0);
        startYPosition = trans.position.y;
    }

    public virtual void Update()
    {
        if(canTurn)
        {
            trans.eulerAngles = (new Vector3(0,turnOffset,0)) + (new Vector3(0,Time.time * turnSpeed,0));
            // The height swings between the start height and 0.5 above it.
            float tempY = startYPosition + (Mathf.Sin((Time.time * 2) + (hoverOffset)) * hoverHeight) + 0.25f;
            Vector3 tempPos = trans.position;
            trans.position = tempPos = new Vector3(tempPos.x,tempY,tempPos.z);
        }
    }

    public virtual void DoTurn(bool state)
    {
        canTurn = state;
    }

    public virtual void Main()
    {
    }
}
