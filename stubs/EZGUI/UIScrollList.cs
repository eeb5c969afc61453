// Plain stand-in for EZGUI's UIScrollList (Above and Beyond Software's UI kit), not the real kit:
// only the scroll position, kept as set.
using UnityEngine;

public class UIScrollList : MonoBehaviour
{
    public MonoBehaviour scriptWithMethodToInvoke;

    public float ScrollPosition { get; set; }
}
