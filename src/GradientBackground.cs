/*
 * Sets the two colour properties of the sprite's material from six-digit hex strings, picking one
 * of two colour pairs by background type.
 */
using UnityEngine;

public class GradientBackground : MonoBehaviour
{
    public SpriteRenderer sRender;
    public float duration = 1;

    void Start()
    {
    }

    public void SetBackground(string bottom, string top)
    {
        sRender.material.SetColor("_Color", HexToColor(bottom));
        sRender.material.SetColor("_Color2", HexToColor(top));
    }

    public void SwitchBackground(BACKGROUND bg)
    {
        if (bg == BACKGROUND.TREE)
        {
            SetBackground("b400ff", "7800ff");
        }
        else
        {
            SetBackground("ff5400", "ff2a00");
        }
    }

    /// <summary>
    /// Reads the first six characters as red, green and blue pairs with alpha fixed at 255; e.g.
    /// b400ff gives (180, 0, 255). Shorter or non-hex input throws.
    /// </summary>
    Color HexToColor(string hex)
    {
        byte r = byte.Parse(hex.Substring(0, 2), System.Globalization.NumberStyles.HexNumber);
        byte g = byte.Parse(hex.Substring(2, 2), System.Globalization.NumberStyles.HexNumber);
        byte b = byte.Parse(hex.Substring(4, 2), System.Globalization.NumberStyles.HexNumber);
        return new Color32(r, g, b, 255);
    }
}
