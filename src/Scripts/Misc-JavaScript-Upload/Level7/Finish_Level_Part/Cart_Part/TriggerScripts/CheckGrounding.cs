/*
 * Sets isGrounded once its trigger touches a groundStop-tagged collider and disables its own
 * collider so it fires only once. FallingIcePile polls the flag, and ResetCharacter clears it and
 * re-enables the collider.
 */
using System;
using UnityEngine;

[Serializable]
public class CheckGrounding : MonoBehaviour
{
    public bool isGrounded;

    public virtual void Awake()
    {
        NotificationCenter.DefaultCenter().AddObserver(this,"ResetCharacter");
    }

    public virtual void OnTriggerEnter(Collider col)
    {
        if(col.tag == "groundStop")
        {
            isGrounded = true;
            gameObject.collider.enabled = false;
        }
    }

    public virtual void ResetCharacter()
    {
        isGrounded = false;
        gameObject.collider.enabled = true;
    }

    public virtual void Main()
    {
    }
}
