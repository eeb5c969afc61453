/*
 * When the player enters this trigger, drops a trap's child object to local height 0. On each
 * ResetCharacter notification, it puts the child back at its starting local height.
 */
using System;
using UnityEngine;

[Serializable]
public class Trap : MonoBehaviour
{
    Transform childTransform;

    float startYPosition;

    public virtual void Awake()
    {
        NotificationCenter.DefaultCenter().AddObserver(this,"ResetCharacter");
        // Walks the direct children, and if there are several, the last one enumerated is the one
        // kept and restored.
        var enumerator = transform.GetEnumerator();
        while (enumerator.MoveNext())
        {
            Transform i = (Transform)enumerator.Current;
            {
                childTransform = i;
                startYPosition = i.localPosition.y;
            }
        }
    }

    public virtual void ResetCharacter()
    {
        float tempY = startYPosition;
        Vector3 tempPos = childTransform.localPosition;
        childTransform.localPosition = tempPos = new Vector3(tempPos.x,tempY,tempPos.z);
    }

    public virtual void OnTriggerEnter(Collider col)
    {
        if(col.tag == "Player")
        {
            // The child snaps to height 0 in its parent's local space.
            float tempY = 0;
            Vector3 tempPos = childTransform.localPosition;
            childTransform.localPosition = tempPos = new Vector3(tempPos.x,tempY,tempPos.z);
        }
    }

    public virtual void Main()
    {
    }
}
