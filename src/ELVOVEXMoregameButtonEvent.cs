/*
 * Component on each button prefab. The controller fills its fields, and LinkToStore opens storeURL
 * with Application.OpenURL.
 */
using UnityEngine;

public class ELVOVEXMoregameButtonEvent : MonoBehaviour
{
    public string storeURL;
    public Transform border_image;
    public UnityEngine.UI.Text button_text;
    public UnityEngine.UI.Text loading_text;

    public SpriteRenderer button_sprite;

    public void LinkToStore()
    {
        Application.OpenURL(storeURL);
    }
}
