/*
 * Remembers the snowball's world position at Awake and, on each ResetCharacter notification, puts
 * the ball back and freezes its rigidbody, matching the stopped state SnowBallTrigger sets.
 */
using UnityEngine;

public class snowBallPositionReset : MonoBehaviour
{
    private Vector3 snowBallPosition;

    public void Awake()
    {
        NotificationCenter.DefaultCenter().AddObserver(this, "ResetCharacter");
        this.snowBallPosition = base.gameObject.transform.position;
    }

    public void ResetCharacter()
    {
        base.gameObject.transform.position = this.snowBallPosition;
        base.gameObject.rigidbody.useGravity = false;
        base.gameObject.rigidbody.isKinematic = true;
    }
}
