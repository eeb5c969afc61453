// Plain stand-in for EZGUI's UIStateToggleBtn (Above and Beyond Software's UI kit), not the real kit:
// named states (set by the host), the current state, and stepping through them.
using UnityEngine;

public class UIStateToggleBtn : MonoBehaviour
{
    public string[] states = { "0", "1" };

    public AudioSource soundToPlay;

    public MonoBehaviour scriptWithMethodToInvoke;

    public int StateNum { get; private set; }

    public string StateName
    {
        get { return states[StateNum]; }
    }

    public void SetToggleState(int s)
    {
        StateNum = s;
    }

    public void SetToggleState(string name)
    {
        int i = System.Array.IndexOf(states, name);
        if (i >= 0)
            StateNum = i;
    }

    public void ToggleState()
    {
        StateNum = (StateNum + 1) % states.Length;
    }
}
