// Plain stand-in for EZGUI's UIButton (Above and Beyond Software's UI kit), not the real kit:
// it keeps what the scripts set. A tap is the host's part (it calls the invoked method).
using UnityEngine;

public class UIButton : MonoBehaviour
{
    public AudioSource soundOnClick;

    public MonoBehaviour scriptWithMethodToInvoke;

    public bool repeat;

    public Color color = new Color(1, 1, 1);

    public void SetColor(Color c)
    {
        color = c;
    }
}
