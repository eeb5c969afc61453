/*
 * Serializable enums that name the options for movement commands, swing axis, kinds of death,
 * transition sides, slide and climb modes, zoom direction, layout direction and the goals that can
 * earn a star.
 */
using System;
using UnityEngine;

[Serializable]
public enum Movement
{
    Jump,
    DoubleJump,
    Stop,
    Reverse,
    Idle
}

[Serializable]
public enum SwingDirection
{
    X,
    Z
}

[Serializable]
public enum DeathType
{
    Standart,
    Water,
    Air,
    Magma,
    Fire
}

[Serializable]
public enum TransitionType
{
    Left,
    Right,
    Up,
    Down
}

[Serializable]
public enum ModeState
{
    DEFAULT,
    SLIDEDOWN,
    CLIMBUP
}

[Serializable]
public enum ZoomType
{
    Grow,
    Shrink
}

[Serializable]
public enum Direction
{
    Horizontal,
    Vertical
}

[Serializable]
public enum StarAchieve
{
    beatTime,
    collectSoulStone,
    collectAllMedallion,
    dontDie,
    reachFinish,
    dontStop,
    brokenObjects,
    activatedTriggers
}
