// Plain stand-in for EZGUI's UIManager (Above and Beyond Software's UI kit), not the real kit:
// only the input-blocking flag the scripts set.
using UnityEngine;

public class UIManager : MonoBehaviour
{
    public bool blockInput;
}
