/*
 * Spins an enemy about its up axis and swings its eight child arms, but only while it is flagged
 * visible. Awake looks up children named arms_1 to arms_8. IsVisible sets the flag from camera
 * visibility messages, and the CharacterIsDeath and ResetCharacter notifications clear and set it.
 */
using UnityEngine;

public class EnemyArmsMoveRotate : MonoBehaviour
{
    private Transform globalTransform;

    public float speed;
    public float maxAngle;
    public float timeOffset;

    private bool visible = false;

    // For Hacking Purposes Only!!!
    private string[] transformName = new string[8];
    private Transform[] armTransform = new Transform[8];


    public virtual void Awake()
    {
        NotificationCenter.DefaultCenter().AddObserver(this, "CharacterIsDeath");
        NotificationCenter.DefaultCenter().AddObserver(this, "ResetCharacter");

        globalTransform = gameObject.transform;

        for(int i=0; i<8; i++)
        {
            transformName[i]    = "arms_" + (i+1);
            armTransform[i]     = gameObject.transform.Find(transformName[i]);
        }
    }

    public virtual void Update()
    {
        if (visible)
        {
            // Turns at 200 degrees per second, scaled by frame time.
            globalTransform.Rotate(Vector3.up * Time.deltaTime * 200);
            
            for (int i = 0; i < 8; i++)
            {
                // Each arm's x angle ping-pongs between 60 and 60 + maxAngle, and shifting time by
                // timeOffset * i staggers the arms; with speed 1 and maxAngle 30 at time 10, arm 0
                // gets 60 + 10 = 70.
                float newXAngle = 60 + Mathf.PingPong((Time.time + timeOffset * i) * speed, maxAngle);
                Vector3 rot = armTransform[i].localEulerAngles;
                rot.x = newXAngle;
                armTransform[i].localEulerAngles = rot; 
            }
        }
    }

    public virtual void IsVisible(bool state)
    {
        visible = state;
    }

    public virtual void CharacterIsDeath()
    {
        visible = false;
    }

    public virtual void ResetCharacter()
    {
        visible = true;
    }

}
