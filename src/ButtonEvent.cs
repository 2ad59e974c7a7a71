/*
 * Holds a more-games button's UI parts and store link; LinkToStore opens that link through
 * Application.OpenURL.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonEvent : MonoBehaviour
{
    public Transform border_image;
    public Text button_text;
    public Text loading_text;
    public string storeURL;
    public SpriteRenderer button_sprite;

    public void LinkToStore()
    {
        Application.OpenURL(storeURL);
    }
}
