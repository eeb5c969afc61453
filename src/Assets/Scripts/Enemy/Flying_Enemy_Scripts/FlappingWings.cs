/*
 * Swings a wing about its local x axis between 0 and maxAngle while IsVisible has last set it
 * true. Setting opposite negates the angle, so a pair of wings mirror each other.
 */
using UnityEngine;

public class FlappingWings : MonoBehaviour
{
    private Transform wingTransform;

    public float speed;
    public float maxAngle  = 0f;
    public bool opposite = false;

    private int oppositeMult = 0;
    private bool visible = false;

    public virtual void Awake()
    {
        wingTransform = gameObject.transform;
        oppositeMult = opposite ? -1 : 1;
    }

    public virtual void Update()
    {
        if (visible)
        {
            float newXAngle = oppositeMult * Mathf.PingPong(Time.time * speed, maxAngle);
            Vector3 rot = transform.localEulerAngles;
            rot.x = newXAngle;
            transform.localEulerAngles = rot;
        }
    }

    public virtual void IsVisible(bool state)
    {
        visible = state;
    }
}
