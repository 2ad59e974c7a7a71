/*
 * Slides the shop, settings and conflict panels on and off screen with LeanTween, turning each
 * panel on before it slides in and off once it has slid out. Awake reads the canvas height that
 * sets how far panels travel, then hides the settings panel above the screen. The game state
 * becomes SETTING_SCREEN only after settings finishes sliding in; hiding sets NONE at once and
 * HOME_SCREEN after the slide-out.
 */
using UnityEngine;
using UnityEngine.UI;

public class AnimationOption : MonoBehaviour
{
    public GameObject Shop;
    public RectTransform Setting;
    public GameObject Redeem_Code;
    public GameObject CameraOption;
    public RectTransform ConflictDetection;
    public GameObject contentList;
    public GameObject MainLand;    
    public Button btnPrefab;
    public GameObject Gamecontroller;
    public GameObject _blurBackground;

    private float _canvasHeight;
    private void Awake()
    {
        // Read once here, this height is also the horizontal distance HideShop moves the shop.
        _canvasHeight = Setting.transform.parent.GetComponent<RectTransform>().rect.height;
        // Giving offsetMin and offsetMax the same y shifts the panel up a full canvas height
        // without changing its size.
        Setting.GetComponent<RectTransform>().offsetMin = new Vector2(0, _canvasHeight);
        Setting.GetComponent<RectTransform>().offsetMax = new Vector2(0, _canvasHeight);
        Setting.gameObject.SetActive(false);
        gameObject.SetActive(false);
    }

	public void ShowShop(){
		Shop.SetActive (true);
		LeanTween.move (Shop, Vector2.zero, 1f).setEase (LeanTweenType.easeOutElastic);
	}
	public void HideShop(){
        LeanTween.move(Shop, new Vector2(-_canvasHeight, 0), 1f).setEase(LeanTweenType.easeInElastic).setOnComplete(() =>
        {
            Shop.SetActive(false);
        });
    }

    public void ShowSetting() {
        
        _blurBackground.SetActive(true);
        // Stops a hide tween still running, so its completion callback cannot switch the panel off
        // after it is shown again.
        LeanTween.cancel(Setting.gameObject);
        Setting.gameObject.SetActive(true);
		LeanTween.move (Setting, Vector2.zero, .25f).setEase (LeanTweenType.easeOutSine).setOnComplete(()=> Navigator.GetInstance.ChangeGameState(Navigator.GameState.SETTING_SCREEN));
    }
    public void HideSetting()
    {
        // While the settings controller reports IsWaiting, the panel stays open and nothing is
        // logged.
        if (Setting.GetComponent<ELVOVEXSettingController>().IsWaiting)
            return;

        Navigator.GetInstance.ChangeGameState(Navigator.GameState.NONE);
        ELVOVEXServiceController.getInstance.flurryService.LogEvent(ELVOVEXFlurryService.Home_screen);
        AudioSystem.Instance().PlayVoice("menu", 1f);
        LeanTween.move (Setting, new Vector2(0, _canvasHeight), .25f).setEase (LeanTweenType.easeInSine).setOnComplete(() => {
            Setting.gameObject.SetActive(false);
            this.gameObject.SetActive(false);
            _blurBackground.SetActive(false);
            ELVOVEXServiceController.getInstance.rateSystem.LogCount();

            Navigator.GetInstance.ChangeGameState(Navigator.GameState.HOME_SCREEN);
        });
	
	}

    public void QuickSetting()
    {
        // Puts the panel back in its hidden position at once, with no tween and no game-state
        // change.
        Setting.anchoredPosition = new Vector3(0, _canvasHeight, 0);
        Setting.gameObject.SetActive(false);
        this.gameObject.SetActive(false);
        _blurBackground.SetActive(false);
    }

    public void ShowConflict(){
        ConflictDetection.gameObject.SetActive (true);
		LeanTween.move (ConflictDetection, Vector2.zero, 1f).setEase (LeanTweenType.easeOutSine);
	}
	public void HideConflict(){
		LeanTween.move (ConflictDetection, new Vector2(-800,0), 1f).setEase (LeanTweenType.easeOutSine).setOnComplete(()=>{ConflictDetection.gameObject.SetActive (false);});
	}
}
