/*
 * On wake, finds the object named by lightprobePointName, which defaults to BrokenGround_LP_1, and
 * makes it the light probe anchor of each direct child's renderer.
 */
using System;
using UnityEngine;

[Serializable]
public class BrokenGroundLightprobePoint : MonoBehaviour
{
    public string lightprobePointName;

    Transform lightprobePoint;

    public BrokenGroundLightprobePoint()
    {
        lightprobePointName = "BrokenGround_LP_1";
    }
    public virtual void Awake()
    {
        lightprobePoint = GameObject.Find(lightprobePointName).transform;
        var enumerator = transform.GetEnumerator();
        while (enumerator.MoveNext())
        {
            Transform i = (Transform)enumerator.Current;
            {
                // Only direct children are set; grandchildren are not visited.
                i.gameObject.renderer.lightProbeAnchor = lightprobePoint;
            }
        }
    }

    public virtual void Main()
    {
    }
}
