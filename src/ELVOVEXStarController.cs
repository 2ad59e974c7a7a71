/*
 * Animates a star by stepping through 31 terrain sprites, one per frame, and lets collection code
 * turn the star's collider, sprite and animation off and back on together.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using Object = UnityEngine.Object;

public class ELVOVEXStarController : MonoBehaviour {

    private List<Sprite> sprites;
    private int current, spriteCount;
    private BoxCollider2D col2D;
    private SpriteRenderer spriteRenderer;
    private float speedMoveUp = 0.2f;
    bool is_anim = true;
    
    void Start()
    {
        // A set collider means setup already ran, which happens when SetEnable calls Start early.
        if (col2D != null)
            return;
        sprites = new List<Sprite>();
        var myAsset = AssetsController.getInstance;
        for (int i = 0; i < 31; i++)
        {
            sprites.Add(myAsset.getSprite("terrain", "star_" + i));
        }
        spriteCount = sprites.Count - 1;
        spriteRenderer = gameObject.GetComponent<SpriteRenderer>();
        col2D = gameObject.GetComponent<BoxCollider2D>();
    }

    void OnEnable()
    {
        if (is_anim)
            return;
    }

    void Update()
    {
        if (!is_anim)
            return;
        // Wraps from the last index back to 0.
        current = current < spriteCount ? current + 1 : 0;
        spriteRenderer.sprite = sprites[current];
    }

    public Sprite[] Sprites
    {
        // Returns a new array on each call.
        get { return sprites.ToArray(); }
    }

    public int CurrentSpriteIndex
    {
        get { return current; }
    }

    public void TriggerStar()
    {
        SetEnable(false);
    }

    public void SetEnable(bool isEnable)
    {
        // Runs setup first if SetEnable is called before Start.
        if (col2D == null)
        {
            Start();
        }
        col2D.enabled = isEnable;
        is_anim = isEnable;
        spriteRenderer.enabled = isEnable;
    }
}
