using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Image))]
[RequireComponent(typeof(RectTransform))]
public class ButtonEventAnimation : MonoBehaviour
{
    Vector2 normalSize;
    Vector2 largerSize;

    //Is the pointer over the button
    bool isOver;

    void Start()
    {
        //Set our original vales
        isOver = false;
        normalSize = GetComponent<RectTransform>().sizeDelta;
        // Grows each axis by 20 units; this matches normalSize only when anchors don't stretch, so
        // sizeDelta equals rect size.
        largerSize = new Vector2(GetComponent<RectTransform>().rect.width + 20, GetComponent<RectTransform>().rect.height + 20);
    }

    void OnDisable()
    {
        //Set the values to their normal values
        PointerExit();
        // Snaps back so a re-enabled button starts at normal size and colour.
        GetComponent<RectTransform>().sizeDelta = normalSize;
    }

    public void PointerEnter()
    {
        isOver = true;
        GetComponent<Image>().color = new Color(0.8f, 0.8f, 0.8f, 1.0f);
    }

    public void PointerExit()
    {
        isOver = false;
        GetComponent<Image>().color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
    }

    void LateUpdate()
    {
        //If the mouse is hovering over the button, make it bigger, else set it to normal size
        if (isOver)
        {
            // Closes half the gap each frame, so the speed depends on frame rate:
            // 100→110→115→117.5.
            GetComponent<RectTransform>().sizeDelta = Vector2.Lerp(GetComponent<RectTransform>().sizeDelta, largerSize, 0.5f);
        }
        else
            GetComponent<RectTransform>().sizeDelta = Vector2.Lerp(GetComponent<RectTransform>().sizeDelta, normalSize, 0.5f);
    }
}
