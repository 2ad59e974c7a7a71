/*
 * Drives a settings panel: each toggle flips a flag on the shared PlayerSetting object from
 * GameDataController and updates its ELVOVEXSettingItems checkbox, and buttons start a restore
 * request, leaderboards and achievements. Start must run before the panel is used: it skins child
 * images, subscribes to the restore result events (removed again in OnDestroy), loads checkbox
 * state and fills the labels. Restoration raises the _hideEventSetting blocker, which stays up
 * until a restore result event or a missing connection takes it down; OnEnable also clears it.
 * isBusy keeps leaderboard and achievement taps from overlapping while their button animation
 * runs.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using Fenvivan.Language;

public class ELVOVEXSettingController: MonoBehaviour {
	
	[SerializeField]
	private ELVOVEXSettingItems
		_music;
	[SerializeField]
	private ELVOVEXSettingItems
		_fx;
	[SerializeField]
	private ELVOVEXSettingItems
		_tutorial;
	[SerializeField]
	private ELVOVEXSettingItems
		_notification;
    [SerializeField]
    private AnimationHome animationHome;
    [SerializeField]
    private GameObject _hideEventSetting;
    /// <summary>
    /// Five labels are expected: Start writes indices 0 to 4, so a shorter array throws there.
    /// </summary>
    [SerializeField]
    private Text[] lableSetting;

    /// <summary>
    /// Shared by ShowLeaderboard and ShowAchiv, so a tap on either is ignored until the other's
    /// animation has finished.
    /// </summary>
    private bool isBusy = false;

    void Start() {
        AssetsController resource = AssetsController.getInstance;
        // auto set sprite -> it can set by prefab
        foreach (Image image in GetComponentsInChildren<Image>()) {
            if (!image.name.Contains("googleplay")) {
                image.sprite = resource.getSprite("terrain", image.name);
            }
        }
        
        // Subscribed here and removed in OnDestroy so the static events do not keep calling a
        // destroyed panel.
        ELVOVEXServiceController.onRestoreComplete += OnRestoreSuccess;
        ELVOVEXServiceController.onRestoreFail += OnRestoreFail;
        LoadData();
        // Item texts are set by SetLabelSetting, while the lines below fill the separate
        // lableSetting labels; index 4 is the restore label, which has no toggle item.
        SetLabelSetting();
        ELVOVEXGameLanguageWord langId = ELVOVEXServiceController.getInstance.LanguageWord;
        lableSetting[0].text = langId.setting_sound_music;
        lableSetting[1].text = langId.setting_sound_fx;
        lableSetting[2].text = langId.setting_tutorial;
        lableSetting[3].text = langId.setting_notification;
        lableSetting[4].text = langId.setting_restauration;
    }

    private void OnEnable() {
        _hideEventSetting.SetActive(false);
    }

    private void OnDestroy() {
        ELVOVEXServiceController.onRestoreComplete -= OnRestoreSuccess;
        ELVOVEXServiceController.onRestoreFail -= OnRestoreFail;
    }

    /// <summary>
    /// Only mirrors the stored flags onto the checkboxes; nothing is written back. Each item plays
    /// its bounce animation even on load.
    /// </summary>
    public void LoadData() {
        PlayerSetting setting = GameDataController.getInstance._playerSetting;
        if (setting.isSoundEnabled) {
            _music.SetCheck();
        } else {
            _music.SetUncheck();
        }

        if (setting.isSoundFxEnabled) {
            _fx.SetCheck();
        } else {
            _fx.SetUncheck();
        }

        if (setting.isTutorialEnable) {
            _tutorial.SetCheck();
        } else {
            _tutorial.SetUncheck();
        }

        if (setting.isNotificationEnable) {
            _notification.SetCheck();
        } else {
            _notification.SetUncheck();
        }
    }

	public void SetMusic() {
		PlayerSetting setting = GameDataController.getInstance._playerSetting;
		// The click is played before the toggle, so it still sounds when music is being turned
		// off.
		AudioSystem.Instance ().PlayVoice ("menu", 1);
		if (setting.isSoundEnabled) {
			_music.SetUncheck();
			setting.isSoundEnabled = false;
            AudioSystem.Instance ().PauseMusic();
		} else {
			_music.SetCheck();
			setting.isSoundEnabled = true;
            AudioSystem.Instance ().ResaumMuic();
		}
	}

	public void SetFx() {
		PlayerSetting setting = GameDataController.getInstance._playerSetting;
		// Unlike the other toggles, the click is played only when effects are being turned on, and
		// only after the flag is set.
		if (setting.isSoundFxEnabled) {
			_fx.SetUncheck();
			setting.isSoundFxEnabled = false;
		} else {
			_fx.SetCheck();
			setting.isSoundFxEnabled = true;
			AudioSystem.Instance().PlayVoice("menu", 1);
		}
	}

	/// <summary>
	/// Turning tutorials off only clears the global flag; turning them on also re-enables the
	/// per-level flag on every saved level listed in GameConstant.LevelWithTutorial, so those
	/// tutorials show again.
	/// </summary>
	public void SetTutorial() {
		AudioSystem.Instance().PlayVoice("menu", 1);
		if (GameDataController.getInstance._playerSetting.isTutorialEnable)
        {
            _tutorial.GetComponent<ELVOVEXSettingItems>().SetUncheck();
            GameDataController.getInstance._playerSetting.isTutorialEnable = false;
        }
        else
        {
            _tutorial.GetComponent<ELVOVEXSettingItems>().SetCheck();
            GameDataController.getInstance._playerSetting.isTutorialEnable = true;
            PlayerData player = GameDataController.getInstance._playerData;
            // Each level is compared against every entry of the list; e.g. with list {1, 3},
            // levels 1 and 3 get isEnableTutorial = true and level 2 is left as it was.
            foreach (Level level in player.level) {
                for (int idx=0; idx<GameConstant.LevelWithTutorial.Length; idx++){
                    if (level.levelNumber == GameConstant.LevelWithTutorial[idx]) {
                        level.isEnableTutorial = true;
                    }
                }
            }
        }
    }

    public void SetNotification()
    {
        PlayerSetting setting = GameDataController.getInstance._playerSetting;
        AudioSystem.Instance().PlayVoice("menu", 1);
        if (setting.isNotificationEnable) {
            _notification.SetUncheck();
            setting.isNotificationEnable = false;
        } else {
            _notification.SetCheck();
            setting.isNotificationEnable = true;
        }
    }

    /// <summary>
    /// Flips the player data between its default and all-unlocked forms; the button text names the
    /// mode the next tap will switch to, and OnResetData is called after either switch.
    /// </summary>
    public void SwitchGameData(Text txt) {
        AudioSystem.Instance().PlayVoice("menu", 1);
        if (GameDataController.getInstance._playerData.isUnlockedLevel) {
            txt.text = "Unlock All Level";
            GameDataController.getInstance._playerData.SwithDataToDefault();
        } else {
            txt.text = "Default Data";
            GameDataController.getInstance._playerData.SwithDataToUnlock();
        }
        ELVOVEXServiceController.getInstance.OnResetData();
    }

    /// <summary>
    /// True while the blocker is shown, that is from a Restoration tap until its result or the
    /// no-connection path clears it.
    /// </summary>
    public bool IsWaiting
    {
        get { return _hideEventSetting.activeSelf; }
    }
    /// <summary>
    /// The blocker goes up first so other panel input is covered during the 0.7 s of button
    /// animation (0.1 s up to 1.3x, 0.6 s back) and the restore that follows.
    /// </summary>
    public void Restoration(RectTransform button) {
        _hideEventSetting.SetActive(true);
        AudioSystem.Instance().PlayVoice("menu", 1);
        LeanTween.scale(button, new Vector3(1.3f, 1.3f, 1.3f), .1f).setEase(LeanTweenType.easeOutElastic ).setOnComplete(
            () => {
                LeanTween.scale(button, Vector3.one, .6f).setEase(LeanTweenType.easeInOutElastic).setOnComplete(
                    () => {
                        // The attempt is logged before the connection check, so offline taps are
                        // counted too.
                        ELVOVEXServiceController.getInstance.flurryService.LogEvent(ELVOVEXFlurryService.Do_restore);
                        if (Application.internetReachability == NetworkReachability.NotReachable)
                        {
                            ELVOVEXGameLanguageWord langId = ELVOVEXServiceController.getInstance.LanguageWord;
                            DialogManager.Instance.SetLabel(string.Empty, string.Empty, langId.dialog_native_ok);
                            DialogManager.Instance.ShowSubmitDialog(langId.dialog_no_internet_connection, isClose => { });
                            // Offline there will be no result event, so the blocker is cleared
                            // here.
                            _hideEventSetting.SetActive(false);
                        }
                        else
                        {
                            // The spinner and blocker stay until OnRestoreSuccess or OnRestoreFail
                            // runs.
                            ShowHandle(true);
                            ELVOVEXServiceController.getInstance.batchPlugin.Unlock.Restore();
                        }
                    });
            }
	    );
    }

    /// <summary>
    /// Handler for the restore success event: stops the spinner, shows the success dialog with only
    /// its third label set, logs, calls animationHome.ResetAdsMode and only then drops the blocker.
    /// </summary>
    private void OnRestoreSuccess()
    {
        ShowHandle(false);
        ELVOVEXGameLanguageWord langId = ELVOVEXServiceController.getInstance.LanguageWord;
        DialogManager.Instance.SetLabel(string.Empty, string.Empty, langId.dialog_native_ok);
        DialogManager.Instance.ShowSubmitDialog(langId.setting_restauration_success, result => { });
        ELVOVEXServiceController.getInstance.flurryService.LogEvent(ELVOVEXFlurryService.Restore_success);
        animationHome.ResetAdsMode();
        _hideEventSetting.SetActive(false);
    }

    /// <summary>
    /// Failure path mirrors success but logs the failure event and skips ResetAdsMode.
    /// </summary>
    private void OnRestoreFail() {
        ShowHandle(false);
        ELVOVEXServiceController.getInstance.flurryService.LogEvent(ELVOVEXFlurryService.Restore_fail);
        ELVOVEXGameLanguageWord langId = ELVOVEXServiceController.getInstance.LanguageWord;
        DialogManager.Instance.SetLabel(string.Empty, string.Empty, langId.dialog_native_ok);
        DialogManager.Instance.ShowSubmitDialog(langId.setting_restauration_failed, result => { });
        _hideEventSetting.SetActive(false);
    }

	void SetLabelSetting() {
		ELVOVEXGameLanguageWord langId = ELVOVEXServiceController.getInstance.LanguageWord;
		_music.SetText (langId.setting_sound_music);
		_fx.SetText (langId.setting_sound_fx);
		_notification.SetText (langId.setting_notification);
		_tutorial.SetText (langId.setting_tutorial);
	}

	/// <summary>
	/// Toggles between two presets: ratio 7 with gravity 28 and ratio 8 with gravity 30; any ratio
	/// other than 7 goes to the 7 preset. The text names the preset the next tap selects, e.g.
	/// after switching to 8 it reads Speed 7.
	/// </summary>
	public void SwitchSpeed(Text txt) {
        if (PlaygroundConfigurationManager.GetInstance._config.landMoveRatio == 7) {
			PlaygroundConfigurationManager.GetInstance._config.landMoveRatio = 8;
			PlaygroundConfigurationManager.GetInstance._config.gravity = 30;
			txt.text = "Speed 7";
		} else {
			PlaygroundConfigurationManager.GetInstance._config.landMoveRatio = 7;
			PlaygroundConfigurationManager.GetInstance._config.gravity = 28;
			txt.text = "Speed 8";
		}
	}

    /// <summary>
    /// Ignores taps while isBusy; after the two-step bounce it shows leaderboards, authenticating
    /// first with ShowLeaderboards as the callback when not logged in. isBusy is cleared once that
    /// call is made, not when authentication finishes.
    /// </summary>
    public void ShowLeaderboard(RectTransform button) {
        if (isBusy) {
            return;
        }
        isBusy = true;
        AudioSystem.Instance().PlayVoice("menu", 1);
        LeanTween.scale(button, new Vector3(1.3f, 1.3f, 1.3f), .1f).setEase(LeanTweenType.easeOutElastic).setOnComplete(
            () => {
                LeanTween.scale(button, Vector3.one, .6f).setEase(LeanTweenType.easeInOutElastic).setOnComplete(
                    () => {
                        if (GameCenterService.IsLogin) {
                            GameCenterService.ShowLeaderboards();
                        } else {
                            GameCenterService.Auathenticacte(GameCenterService.ShowLeaderboards);
                        }
                        isBusy = false;
                    });
            }
        );
    }

    /// <summary>
    /// Same flow as ShowLeaderboard, ending in the achievements view.
    /// </summary>
    public void ShowAchiv(RectTransform button) {
        if (isBusy) {
            return;
        }
        isBusy = true;
        AudioSystem.Instance().PlayVoice("menu", 1);
        LeanTween.scale(button, new Vector3(1.3f, 1.3f, 1.3f), .1f).setEase(LeanTweenType.easeOutElastic).setOnComplete(
            () => {
                LeanTween.scale(button, Vector3.one, .6f).setEase(LeanTweenType.easeInOutElastic).setOnComplete(
                    () => {
                        if (GameCenterService.IsLogin) {
                            GameCenterService.ShowAchievements();
                        } else {
                            GameCenterService.Auathenticacte(GameCenterService.ShowAchievements);
                        }
                        isBusy = false;
                    });
            }
        );
    }

    /// <summary>
    /// Starts or stops the platform activity indicator; the style is set each time before starting.
    /// </summary>
    private void ShowHandle(bool isShow) {
        if (isShow) {
            Handheld.SetActivityIndicatorStyle(AndroidActivityIndicatorStyle.SmallInverse);
            Handheld.StartActivityIndicator();
        } else {
            Handheld.StopActivityIndicator();
        }
    }
}
