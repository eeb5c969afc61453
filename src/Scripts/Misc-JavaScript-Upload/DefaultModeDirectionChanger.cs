/*
 * Carries one inspector-set rotation direction value and has no behaviour of its own.
 */
using System;
using UnityEngine;

[Serializable]
public class DefaultModeDirectionChanger : MonoBehaviour
{
    public float rotationDirection;

    public virtual void Main()
    {
    }
}
