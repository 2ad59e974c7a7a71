/*
 * Plays the pickup effect for collected stars with one pooled clone of the star prefab.
 * OnTriggerStar disables the touched star, records it, and moves the clone onto its spot. SlideUp
 * then runs MoveDown, a short drop, and FadeOut, a rise to above the top of the camera view while
 * fading, with RotateStar cycling the clone's sprite meanwhile. At the end the clone is
 * reparented, hidden and its colour reset. ReenableAllCollectedStar turns every recorded star back
 * on and empties the list.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ELVOVEXStarCollection : MonoBehaviour {

    [SerializeField]
    private Transform star;

    /// <summary>
    /// Created in Awake, so the list exists before Start or any trigger call.
    /// </summary>
    public List<ELVOVEXStarController> _starList { get; internal set; }
    private bool isSlide;
    private Transform starTransform;
    private SpriteRenderer spr;
    /// <summary>
    /// Fetches the clone's renderer on first use, creating the clone first if Start has not run
    /// yet.
    /// </summary>
    private SpriteRenderer spriteRenderer
    {
        get
        {
            if (spr == null)
            {
                if (starTransform == null)
                    CloneStar();
                spr = starTransform.GetComponent<SpriteRenderer>();
            }
            return spr;
        }
    }
    private ELVOVEXStarController starCollection;
    private float speedMoveUp = 1.5f;

    void Awake()
    {
        _starList = new List<ELVOVEXStarController>();
    }

    void Start () {
        CloneStar();
    }

    public void ReenableAllCollectedStar()
    {
        foreach (var item in _starList)
        {
            item.SetEnable(true);
        }
        _starList.Clear();
    }

    public void OnTriggerStar( Transform starCollect )
    {
        // Stops the effect already running (slide, rotation and their moves) and restores the
        // colour it would have reset, so a new pickup takes over the one shared clone.
        if (isSlide)
        {
            StopAllCoroutines();
            spriteRenderer.color = Color.white;
        }
        _starList.Add(starCollect.GetComponent<ELVOVEXStarController>());
        starTransform.SetParent(starCollect.parent);
        starTransform.position = starCollect.position;
        starTransform.localScale = starCollect.localScale;
        starTransform.gameObject.SetActive(true);

        starCollection = starCollect.GetComponent<ELVOVEXStarController>();
        starCollection.TriggerStar();

        StartCoroutine(SlideUp());
    }

    IEnumerator SlideUp()
    {
        isSlide = true;
        StartCoroutine(RotateStar());
        Vector3 currentPos = starTransform.localPosition;
        // The clone first drops 1.2 local units before it rises.
        currentPos.y -= 1.2f;
        yield return StartCoroutine(MoveDown(currentPos, starTransform));

        // Viewport y 1.12 lies above the top edge of the camera view; x is then taken from the
        // dropped local position.
        Vector3 targetPos = Camera.main.ViewportToWorldPoint(new Vector3(0f, 1.12f, currentPos.z));
        targetPos.x = currentPos.x;
        yield return StartCoroutine(FadeOut(starTransform, targetPos));

        starTransform.SetParent(transform);
        starTransform.gameObject.SetActive(false);
        starTransform.GetComponent<SpriteRenderer>().color = Color.white;
        isSlide = false;
    }

    IEnumerator MoveDown(Vector3 target, Transform trans)
    {
        Vector3 currentPos = trans.localPosition;
        // Steps down at speedMoveUp * 20 = 30 units per second; the assignment after the loop
        // snaps exactly to the target, since the last step may overshoot.
        while (currentPos.y > target.y)
        {
            trans.localPosition = currentPos;
            yield return null;
            currentPos.y -= speedMoveUp * 20 * Time.deltaTime;
        }
        trans.localPosition = target;
    }

    IEnumerator FadeOut(Transform trans, Vector3 target)
    {
        SpriteRenderer sr = trans.GetComponent<SpriteRenderer>();
        Color col = sr.color;
        trans.SetParent(transform);
        Vector3 currentPos = trans.position;

        float dirMove = speedMoveUp * 20;
        // Alpha falls at a rate that reaches zero as the rise reaches the target: e.g. a 6-unit
        // rise at 30 units per second takes 0.2 s, so alpha falls by 5 per second, from 1 to 0.
        float dirFade = dirMove / (target.y - currentPos.y);
        while (currentPos.y < target.y)
        {
            sr.color = col;
            trans.position = currentPos;
            yield return null;
            currentPos.y += dirMove * Time.deltaTime;
            col.a -= dirFade * Time.deltaTime;
        }

        col.a = 0;
        sr.color = col;
        trans.position = target;
    }

    IEnumerator RotateStar()
    {
        int current = starCollection.CurrentSpriteIndex;
        var sprites = starCollection.Sprites;
        int spriteCount = sprites.Length-1;
        while (isSlide)
        {
            // Advances seven frames per step and wraps by subtracting spriteCount (length minus
            // one): with 31 sprites, index 28 goes to 35, then 35 - 30 = 5. The loop ends when
            // SlideUp clears isSlide.
            current += 7;
            current = current < spriteCount ? current : current - spriteCount;
            spriteRenderer.sprite = sprites[current];
            yield return null;
        }
    }

    /// <summary>
    /// Creates the single reusable clone under this object.
    /// </summary>
    private void CloneStar()
    {
        GameObject go = (GameObject)Instantiate(star.gameObject, transform.position, Quaternion.identity);
        starTransform = go.transform;
        starTransform.SetParent(transform);
    }
}
