/*
 * Carries two inspector-set flags, toRight and toLeft, and has no behaviour.
 */
using System;
using UnityEngine;

[Serializable]
public class LeftRightSwitcher : MonoBehaviour
{
    public bool toRight;

    public bool toLeft;

    public virtual void Main()
    {
    }
}
