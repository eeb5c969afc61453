/*
 * Holds inspector-set flags and a rotation direction for other scripts to read, with the direction
 * defaulting to 1; it runs no logic of its own.
 */
using System;
using UnityEngine;

[Serializable]
public class CanJumpHorizontal : MonoBehaviour
{
    public bool canJumpHorizontal;

    public bool cameraToDefault;

    public bool useThisDirection;

    public int rotationDirection;
    public CanJumpHorizontal()
    {
        rotationDirection = 1;
    }
    public virtual void Main()
    {
    }
}
