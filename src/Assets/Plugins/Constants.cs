/*
 * Serializable enum naming the character's action states, covering jumps, wall and rope moves,
 * falling, death and the finish dance.
 */
using System;
using UnityEngine;

[Serializable]
public enum ActionState
{
    Default,
    Stopping,
    Jumping,
    DoubleJumping,
    Rolling,
    WallJumping,
    OnTheWall,
    PlatformJumping,
    LeanDown,
    LeanUp,
    IsSlidingOnTheWall,
    Falling,
    Hovering,
    RopeGrabbing,
    PullUp,
    Death,
    VerticalDefault,
    VerticalLeftJump,
    VerticalRightJump,
    FallingFromRope,
    FinishLevelDance
}
