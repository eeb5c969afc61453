/*
 * Sends a DoTurn message to the parent object, true when this renderer becomes visible to any
 * camera and false when it becomes invisible to all of them, so the parent's spin animation only
 * runs while seen.
 */
using System;
using UnityEngine;

[Serializable]
public class DoTurn : MonoBehaviour
{
    public virtual void OnBecameVisible()
    {
        gameObject.transform.parent.gameObject.SendMessage("DoTurn",true,SendMessageOptions.DontRequireReceiver);
    }

    public virtual void OnBecameInvisible()
    {
        gameObject.transform.parent.gameObject.SendMessage("DoTurn",false,SendMessageOptions.DontRequireReceiver);
    }

    public virtual void Main()
    {
    }
}
