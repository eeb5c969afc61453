// Plain stand-in for EZGUI's SpriteText (Above and Beyond Software's UI kit), not the real kit:
// it keeps the text and colour the scripts set.
using UnityEngine;

public class SpriteText : MonoBehaviour
{
    public string text = "";

    public string Text
    {
        get { return text; }
        set { text = value; }
    }

    public Color color = new Color(1, 1, 1);

    public void SetColor(Color c)
    {
        color = c;
    }
}
