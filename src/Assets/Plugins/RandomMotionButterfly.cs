/*
 * Moves an object in a random direction and picks a new direction every three seconds.
 */
using System;
using UnityEngine;

public class RandomMotionButterfly : MonoBehaviour
{
    private Vector3 speed;

    private float timing;

    public void Start()
    {
        // The integer Range excludes its maximum, so each axis is -1, 0 or 1, and if all three
        // come out 0 the object stands still until the next change.
        this.speed = new Vector3(UnityEngine.Random.Range(-1, 2), UnityEngine.Random.Range(-1, 2), UnityEngine.Random.Range(-1, 2));
        this.timing = 0f;
    }

    public void Update()
    {
        this.timing += Time.deltaTime;
        base.transform.Translate(this.speed * Time.deltaTime);
        if (this.timing > 3f)
        {
            this.ChangeDirection();
            this.timing = 0f;
        }
    }

    public void ChangeDirection()
    {
        this.speed = new Vector3(UnityEngine.Random.Range(-1, 2), UnityEngine.Random.Range(-1, 2), UnityEngine.Random.Range(-1, 2));
    }
}
