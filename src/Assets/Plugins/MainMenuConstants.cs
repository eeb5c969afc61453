/*
 * Serializable enums naming menu control kinds and alignment anchors.
 */
using System;
using UnityEngine;

[Serializable]
public enum ButtonType
{
    button,
    toggle,
    scrollList
}

[Serializable]
public enum AlignPoint
{
    up,
    down
}
