/*
 * Drives the level-won dialog. ShowWinScreen resets the labels and stars, places shadow and dialog
 * off screen, and tweens them in one after the other; ShowStar then pops in the earned stars,
 * counts the percentage up across three digit labels and collects the final coins. The isAllow
 * flag blocks button presses until that sequence ends, and ButtonAnimation clears it so only one
 * press goes through. Leaving slides the dialog and shadow back out before showing level select.
 */
using UnityEngine;
using UnityEngine.UI;

public class ELVOVEXWinScreenController : MonoBehaviour
{
    [SerializeField]
    private LevelController levelController;
    [SerializeField]
    private RectTransform shadow, dialog;
    [SerializeField]
    private GameObject[] stars;
    [SerializeField]
    private Image[] spriteLoads;
    [SerializeField]
    private Text[] lbCount;
    [SerializeField]
    private Text lbFacebook, lbWellDone;

    private Vector3[] shadowPos, dialogPos;
    private int percentAmount;
    private bool isAllow;
	
	void Start ()
    {
        Initialize();
    }

    /// <summary>
    /// Runs once: setting spriteLoads to null afterwards marks setup as done, and ShowWinScreen
    /// calls it if Start has not run yet.
    /// </summary>
    private void Initialize()
    {
        if (spriteLoads == null)
            return;

        AssetsController myAsset = AssetsController.getInstance;
        foreach (var item in spriteLoads)
        {
            item.sprite = myAsset.getSprite("terrain", item.name);
        }
        spriteLoads = null;

        // Index 0 is the on-screen position from the layout; index 1 is the hidden position, 550
        // units right for the shadow and 550 down for the dialog.
        shadowPos = new Vector3[2];
        shadowPos[0] = shadow.anchoredPosition;
        shadowPos[1] = shadowPos[0];
        shadowPos[1].x += 550;

        dialogPos = new Vector3[2];
        dialogPos[0] = dialog.anchoredPosition;
        dialogPos[1] = dialogPos[0];
        dialogPos[1].y -= 550;

        lbFacebook.text = ELVOVEXServiceController.getInstance.LanguageWord.winning_sharing_facebook;
        lbWellDone.text = ELVOVEXServiceController.getInstance.LanguageWord.winning_well_done;
    }

    public void HideWinScreen()
    {
        // hide screen
        shadow.gameObject.SetActive(false);
        dialog.gameObject.SetActive(false);
    }

    public void GoLevel( RectTransform button )
    {
        ButtonAnimation(button, SlideOutDialog);
    }

    public void FaceBookSharing(RectTransform button)
    {
        ButtonAnimation(button, () =>
        {
            ELVOVEXServiceController.getInstance.flurryService.LogEvent(ELVOVEXFlurryService.Do_facebook_sharing);
            Debug.Log("Facebook Sharing !");
            ELVOVEXServiceController.getInstance.facebookService.ShareLink();
            // Re-allows presses after the share request, since ButtonAnimation cleared the flag.
            isAllow = true;
        });
    }

    public void ShowWinScreen( int percent, int numStarCollect)
    {
        ELVOVEXServiceController.getInstance.flurryService.LogEvent(ELVOVEXFlurryService.Game_over_win);
        if ( spriteLoads != null )
            Initialize();

        // Buttons stay locked until ShowStar finishes.
        isAllow = false;

        DisableStar();

        percentAmount = percent;
        // Hundreds and tens labels start blank; units shows 0.
        for (int i = 0; i <= 1; i++)
        {
            lbCount[i].text = string.Empty;
        }
        lbCount[2].text = "0";
        // Move shadow
        shadow.anchoredPosition = shadowPos[1];
        shadow.gameObject.SetActive(true);

        // Move dialog
        dialog.anchoredPosition = dialogPos[1];
        dialog.gameObject.SetActive(true);

        // Play Sound
        AudioSystem.Instance().FadeOutMusic();
        AudioSystem.Instance().PlayVoice("win", 1f);

        LeanTweenType enterEase = LeanTweenType.easeOutSine;
        // Waits 1 second, slides the shadow in over 0.2 s, then the dialog over 0.25 s, and only
        // then starts the star sequence.
        LeanTween.move(shadow, shadowPos[0], 0.2f).setDelay(1f).setEase(enterEase).setOnComplete(() =>
        {
            LeanTween.move(dialog, dialogPos[0], 0.25f).setEase(enterEase).setOnComplete(() =>
            {
                StartCoroutine(ShowStar(numStarCollect));
            });
        });
    }

    private void DisableStar ()
    {
        foreach (var star in stars)
        {
            star.SetActive(false);
        }
    }

    System.Collections.IEnumerator ShowStar(int numStarCollect)
    {
        LeanTweenType scaleUpEase = LeanTweenType.easeOutQuad;
        LeanTweenType scaleDownEase = LeanTweenType.easeOutElastic;
        int i = 0;
        // numStarCollect must not exceed stars.Length. Each star appears 0.3 s after the previous
        // one, scales to 1.3 and springs back to 1.
        while (i < numStarCollect)
        {
            yield return new WaitForSeconds(0.3f);
            AudioSystem.Instance().PlayVoice("slide", 1f);
            GameObject star = stars[i];
            star.SetActive(true);
            LeanTween.scale(star, Vector3.one * 1.3f, 0.08f).setEase(scaleUpEase).setOnComplete(() =>
            {
                LeanTween.scale(star, Vector3.one, 0.25f).setEase(scaleDownEase);
            });
            i++;
        }

        yield return new WaitForSeconds(0.3f);
        yield return StartCoroutine(TextCountAnim());
        PlaygroundConfigurationManager.GetInstance._uiController.CollectFinalCoin();
        isAllow = true;
    }

    /// <summary>
    /// Writes a rounded percentage into the hundreds, tens and units labels: 7 shows only in units,
    /// 42 puts 4 in tens and 2 in units, and 100 or more shows 1, 0, 0.
    /// </summary>
    void SetPercentText(float percent)
    {
        percent = Mathf.Round(percent);
        if( percent < 10 )
            lbCount[2].text = string.Empty + percent;
        else if (percent < 100)
        {
            char[] numArr = (string.Empty + percent).ToCharArray();
            lbCount[1].text = string.Empty + numArr[0];
            lbCount[2].text = string.Empty + numArr[1];
        }
        else
        {
            lbCount[0].text = "1";
            lbCount[1].text = "0";
            lbCount[2].text = "0";
        }
    }

    System.Collections.IEnumerator TextCountAnim()
    {
        float start = 0;
        // Counts at 2.2 times the target per second, so any target takes about 0.45 s; e.g. 80
        // rises at 176 per second. The call after the loop shows the exact value after any
        // overshoot, and a target of 0 skips the loop.
        float dir = percentAmount * 2.2f;
        while( start < percentAmount )
        {
            SetPercentText(start);
            yield return new WaitForSeconds(0.005f);
            start += dir * Time.deltaTime;
        }
        SetPercentText(percentAmount);
    }

    private void SlideOutDialog()
    {
        AudioSystem.Instance().PlayVoice("menu", 1f);
        LeanTweenType exitEase = LeanTweenType.easeInSine;
        // Reverses the entry order: dialog out first, then the shadow, then level select and
        // hiding.
        LeanTween.move(dialog, dialogPos[1], 0.2f).setEase(exitEase).setOnComplete(() =>
        {
            LeanTween.move(shadow, shadowPos[1], 0.25f).setEase(exitEase).setOnComplete(() =>
            {
                levelController.ShowLevelSelect();
                HideWinScreen();
            });
        });
    }

    private void ButtonAnimation(RectTransform button, System.Action onComplete)
    {
        // Ignores presses while locked and locks before animating, so repeated taps run the action
        // once.
        if (!isAllow)
            return;
        isAllow = false;
        AudioSystem.Instance().PlayVoice("menu", 1f);

        LeanTweenType scaleUpEase = LeanTweenType.easeOutQuad;
        LeanTweenType scaleDownEase = LeanTweenType.easeOutElastic;
        LeanTween.scale(button, new Vector3(1.3f, 1.3f, 1.3f), 0.1f).setEase(scaleUpEase).setOnComplete(() =>
        {
            LeanTween.scale(button, Vector3.one, 0.6f).setEase(scaleDownEase).setOnComplete(() =>
            {
                if (onComplete != null)
                    onComplete();
            });
        });
    }
}
