/*
 * Shared base for the more-games screen. Static flags and the static results list hold the
 * connection and download state that the loader, the content panel and the screen each read. The
 * two button animations play a short press tween and then run a callback half a second later.
 * Update polls the flags, so once a connection exists and a screen has asked to open, the static
 * completion action runs and the request is cleared.
 */
using LitJson;
using Parse;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class Base : MonoBehaviour {
    /// <summary>
    /// Parse rows for the more-games list, sorted by the order field. The loader fills it and the
    /// content panel reads it; it is static, so every instance shares it.
    /// </summary>
    public static List<ParseObject> results = new List<ParseObject>();

    [SerializeField]
    protected LeanTweenType leanTweenType;

    public static bool isConnect { get; set; }

    public static bool isConnecting { get; set; }

    public static bool isProduction { get; set; }

    public static bool isDowndloaded { get; set; }

    public static bool isDownloading { get; set; }

    public MoreGameData moregameData;

    public Transform prefab_button;
    public GameObject contentPanel;
    public Text connection_text;
    [SerializeField]
    protected Transform loading_sprite;

    public bool isOpenMoreGame;

    protected virtual void Update()
    {
        // isOpenMoreGame is cleared right after the call so the completion action fires once per
        // open request rather than every frame.
        if (isConnect && isOpenMoreGame)
        {
            MoreGame.OnCompleteLoad();
            isOpenMoreGame = false;
        }
    }

    public virtual void AnimationButtonPlay(RectTransform button,Action action)
    {
        Vector2 scale = new Vector2(1.3f, 1.3f);

        LeanTween.scale(button, scale, 0.07f).setEase(LeanTweenType.easeOutSine).setOnComplete(()=> {
            LeanTween.scale(button, new Vector2(1,1),0.07f).setEase(LeanTweenType.easeOutSine).setOnComplete(()=> {
                StartCoroutine(IEButtonAction(action));
            });
        });
    }

    protected virtual void AnimationZoomButtonPlay(RectTransform button, Action action)
    {
        Vector2 scale = new Vector2(1.3f, 1.3f);
        Vector2 position_Original = button.localPosition;
        Vector2 position = new Vector2(position_Original.x + 18f, position_Original.y - 18f);

        LeanTween.move(button, position, 0.02f).setEase(LeanTweenType.easeOutBack).setOnComplete(() => {
            LeanTween.scale(button, scale, 0.05f).setEase(LeanTweenType.easeOutElastic).setOnComplete(()=> {
                LeanTween.scale(button, new Vector2(1, 1), 0.05f).setEase(LeanTweenType.easeOutElastic).setOnComplete(() => {
                    StartCoroutine(IEButtonAction(action));
                });
            });
            // This tween runs alongside the scale tweens and moves the button back over 0.02 s, so
            // the 18-unit offset shows only briefly.
            LeanTween.move(button, position_Original, 0.02f).setEase(LeanTweenType.easeOutBack);
        });
    }

    protected IEnumerator IEButtonAction(Action action)
    {
        // The action runs half a second after the last tween ends; a null action just ends the
        // coroutine.
        yield return new WaitForSeconds(.5f);
        if(action != null)
        {
            action();
        }
    }
}
