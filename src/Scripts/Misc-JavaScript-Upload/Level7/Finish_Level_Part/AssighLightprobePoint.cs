/*
 * On wake, finds the scene object named ItemLightprobePoint, makes it the light probe anchor of
 * this object's renderer, and switches probe lighting on by default.
 */
using System;
using UnityEngine;

[Serializable]
public class AssighLightprobePoint : MonoBehaviour
{
    Transform lightProbeAnchor;

    bool useLightProbes;

    public AssighLightprobePoint()
    {
        useLightProbes = true;
    }
    public virtual void Awake()
    {
        lightProbeAnchor = GameObject.Find("ItemLightprobePoint").transform;
        gameObject.renderer.lightProbeAnchor = lightProbeAnchor;
        gameObject.renderer.useLightProbes = useLightProbes;
    }

    public virtual void Main()
    {
    }
}
