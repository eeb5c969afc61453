// Plain stand-in for EZGUI's UIPanel (Above and Beyond Software's UI kit), not the real kit:
// a transition is only remembered by name; MakeChild/RemoveChild re-parent.
using UnityEngine;

public class UIPanel : MonoBehaviour
{
    public string lastTransition;

    public void StartTransition(string name)
    {
        lastTransition = name;
    }

    public void MakeChild(GameObject go)
    {
        go.transform.parent = transform;
    }

    public void RemoveChild(GameObject go)
    {
        go.transform.parent = null;
    }
}
