/*
 * Forwards this renderer's camera visibility changes to armsGlobal as IsVisible(true) or
 * IsVisible(false), with no error if nothing there handles the message.
 */
using UnityEngine;

public class VisibleByCamera_Enemy_2 : MonoBehaviour
{
    public GameObject armsGlobal;

    public virtual void OnBecameVisible()
    {
        armsGlobal.SendMessage("IsVisible", true, SendMessageOptions.DontRequireReceiver);
    }

    public virtual void OnBecameInvisible()
    {
        armsGlobal.SendMessage("IsVisible", false, SendMessageOptions.DontRequireReceiver);
    }
}
