/*
 * Opens and closes a jaw by ping-ponging its local z angle between 0 and maxAngle at speed, only
 * while IsVisible has last set it visible.
 */
using UnityEngine;

public class OpenCloseJaw : MonoBehaviour
{
    private Transform jawTransform;

    public float speed;
    public float maxAngle  = 0f;

    private int oppositeMult = 0;
    private bool visible = false;

    public virtual void Awake()
    {
        jawTransform = gameObject.transform;
    }

    public virtual void Update()
    {
        if (visible)
        {
            float newZAngle = Mathf.PingPong(Time.time * speed, maxAngle);
            Vector3 rot = transform.localEulerAngles;
            rot.z = newZAngle;
            transform.localEulerAngles = rot;
        }
    }

    public virtual void IsVisible(bool state)
    {
        visible = state;
    }
}
