/*
 * Relays this renderer's camera visibility to both wings, the jaw and a master object by sending
 * IsVisible, so their per-frame animation runs only while on screen.
 */
using UnityEngine;

public class VisibleByCamera : MonoBehaviour
{
    public GameObject rightWing;
    public GameObject leftWing;
    public GameObject jaw;

    public GameObject masterTransformObject;

    public virtual void OnBecameVisible() {
        // These three sends require a receiver, while the master object's send does not, so that
        // object may lack an IsVisible handler.
        rightWing.SendMessage("IsVisible", true);
        leftWing.SendMessage("IsVisible", true);
        jaw.SendMessage("IsVisible", true);

        masterTransformObject.SendMessage("IsVisible", true, SendMessageOptions.DontRequireReceiver);
    }

    public virtual void OnBecameInvisible()
    {
        rightWing.SendMessage("IsVisible", false);
        leftWing.SendMessage("IsVisible", false);
        jaw.SendMessage("IsVisible", false);

        masterTransformObject.SendMessage("IsVisible", false, SendMessageOptions.DontRequireReceiver);
    }
}
