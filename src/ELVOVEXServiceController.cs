/*
 * Acts as the scene-wide service hub, reachable through a static instance assigned in Awake.
 * Initialize creates child objects and helpers for language, analytics, app configuration,
 * interstitials and Facebook. It also subscribes to the level map's completion events so that
 * results are written into the player data. Banner and interstitial calls combine the player's
 * no-ads setting with the current configuration data before reaching the banner-switching helper.
 * InitBatch is called separately; it starts the Batch plugin, whose offer and restore callbacks
 * update settings and then raise the static restore actions.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Fenvivan.AppConfiguration;
using Fenvivan.Language;
using Fenvivan.Advertise;
using Fenvivan.Common;
using Batch;
using Assets.Plugins.SmartLevelsMap.Scripts;
public class ELVOVEXServiceController : MonoBehaviour
{
    #region Field
    /// <summary>
    /// Holds the quantity from the most recent STOCK resource in a Batch offer. It stays 0 until
    /// such an offer arrives.
    /// </summary>
    public int _extraBatchIdle = 0;
	//Script for showing advertisement
	[HideInInspector]
	public AdsManager adsManager;
	//Script for showing banner ad with mopub
	public Fenvivan.Advertise.ELVOVEXMopubService mopubService;
	[SerializeField]
	InAppPurchaseService _inAppPurchaseService;
	public ELVOVEXFlurryService flurryService;//Script for logging event to flurry
	[HideInInspector]
	public BatchPlugin batchPlugin;
    [SerializeField] GameController gameController;
    [SerializeField] AnimationHome home;
    [SerializeField] ELVOVEXNavigateBar navigateBar;
	public RateSystem rateSystem;//Script for enabling rate system
	public ELVOVEXFacebookService facebookService;//Script for enabling facebook connection
	private ELVOVEXInterstitial elvovexInterstitial;//Script for showing interstitial from "Fenvivan"
    private ELVOVEXAppConfigurationCheckIng app_configuration_checking;
    private ELVOVEXBannerSwitching bannerSwitching;
	private ELVOVEXGameLanguageControl languageControl;//Script for controlling game language
    #endregion
    #region Property
    /// <summary>
    /// Stays null until Awake runs, so callers that run earlier get null from getInstance.
    /// </summary>
    private static ELVOVEXServiceController _instance = null;
	public static ELVOVEXServiceController getInstance{
		get{ return _instance; }
	}
	public InAppPurchaseService inAppPurchaseService{
		get{ return _inAppPurchaseService; }
	}
	#endregion
	#region Actions
	/// <summary>
	/// Static hooks that other components subscribe to. Each is raised only after a null check, so
	/// having no subscribers is harmless.
	/// </summary>
	public static Action onRestoreComplete;
	public static Action onRestoreFail;
	public static Action onResetData;
    public static Action onShowBanner;
    public static Action onHideBanner;
	#endregion
	#region MonoBehavioral Function
	void Awake(){
		_instance = this;
		Initialize ();
	}
	#endregion
	#region Enable Service
	void Initialize(){
		// Order matters here. The checking object must exist before the banner-switching helper,
		// which receives it together with the MoPub service and the interstitial component.
		InitLanguageControl ();
        flurryService = new ELVOVEXFlurryService ();
		GameObject _fcontroller = new GameObject ("FlurryController");
		_fcontroller.transform.SetParent (this.transform);
		_fcontroller.AddComponent<ELVOVEXFlurryController> ();
        GameObject _appConfigContainer = new GameObject("AppConfiguration");
        _appConfigContainer.transform.SetParent(this.transform);
        _appConfigContainer.AddComponent<ELVOVEXAppConfigurationConnection>();
        GameObject _interstitialContainer = new GameObject("FenvivanInterstitial");
		_interstitialContainer.transform.SetParent (this.transform);
		elvovexInterstitial = _interstitialContainer.AddComponent<ELVOVEXInterstitial> ();
        app_configuration_checking = new ELVOVEXAppConfigurationCheckIng(mopubService,elvovexInterstitial);
        bannerSwitching = new ELVOVEXBannerSwitching(mopubService,elvovexInterstitial,app_configuration_checking);
		facebookService = new ELVOVEXFacebookService ();
		facebookService.InitializeFacebook ();
        AdsManager.Instance();
        // These handlers are never unsubscribed, so each Awake adds another subscription to the
        // static map events.
        LevelsMap.LevelCompleted += OnLevelCompleted;
        LevelsMap.MarathonCompleted += OnMarathonCompleted;
        LocalNotificationAndriod.ClearNotification();
        Debug.Log("Clear Notification");
    }
    public void InitNotification()
    {
        // Schedules the three notifications and then clears the flag, so later calls do nothing
        // until the flag is set again.
        if (GameDataController.getInstance._playerSetting.isNotificationEnable)
        {
            LocalNotificationAndriod.ScheduleFirstNotification();
            LocalNotificationAndriod.ScheduleSecondNotification();
            LocalNotificationAndriod.ScheduleThirdNotification();
            GameDataController.getInstance._playerSetting.isNotificationEnable = false;
        }
    }
    #endregion
    #region Service function 
    public bool IsEnableFacebook
    {
        get
        {
            return app_configuration_checking.app_configure_data.isEnableFacebookButton;
        }
    }
    public void SetAppConfigruationData(ELVOVEXAppConfigurationData data)
    {
        // Replaces the configuration data that IsEnableFacebook, ShowBanner and
        // ShowHomeInterstitial read. Turning banners off also destroys the MoPub banner
        // immediately instead of waiting for the next ShowBanner call.
        app_configuration_checking.app_configure_data = data;
        if (!data.isBannerEnabled)
        {
            mopubService.DestroyBanner();
        }
	}
    /// <summary>
    /// Show Banner ad with Fenvivan or Mopub
    /// </summary>
	public void ShowBanner(){

        // A banner is shown only if the player has not removed ads and the configuration enables
        // banners. Otherwise both banner kinds are disabled through the helper.
        if (!GameDataController.getInstance._playerSetting.isNoAds &&
            app_configuration_checking.app_configure_data.isBannerEnabled)
        {
            bannerSwitching.Show ();
		}else{
            bannerSwitching.DisableBanner();
		}
	}
    /// <summary>
    /// Hides the MoPub and in-house banners directly, bypassing the banner-switching helper. It is
    /// used when a Batch offer's bar takes over the screen.
    /// </summary>
    private void DisableBanner(){
        mopubService.ShowBannter (false);
		elvovexInterstitial.HideBanner ();
	}
    /// <summary>
    /// Hide Banner
    /// </summary>
    public void HideBanner()
    {
        bannerSwitching.Hide();
	}

    /// <summary>
    /// Hide fenvivan banner
    /// </summary>
    public void HideFenvivanBanner()
    {
        elvovexInterstitial.HideBanner();
    }

	public void OnShowBanner(){
		if (onShowBanner != null) {
			onShowBanner ();
		}
	}

	public void OnHideBanner(){
		if (onHideBanner != null) {
			onHideBanner ();
		}
	}
	/// <summary>
	/// Show interstitial in homescene
	/// </summary>
	public void ShowHomeInterstitial(){
        // The counter is increased before the check, so the decision already counts the current
        // return to home.
        app_configuration_checking.EncreaseClickBackHome();
        if (app_configuration_checking.IsHomeDisplayInterstitial())
        {
            bannerSwitching.ShowInterstitial();
        }
	}
	#endregion

	#region Callback Functions
	public void OnRestoreSuccess(){
		flurryService.LogEvent (ELVOVEXFlurryService.Restore_success);
		if (onRestoreComplete != null) {
            onRestoreComplete();
		}
	}
	public void OnRestoreFail(){
		flurryService.LogEvent (ELVOVEXFlurryService.Restore_fail);
		if (onRestoreFail != null) {
			onRestoreFail ();
		}
	}
	/// <summary>
	/// Records a level the map completed in the player data: its record, its stars and the last level completed.
	/// </summary>
	void OnLevelCompleted(int number, byte stars){
		PlayerData data = GameDataController.getInstance._playerData;
		// Finds the existing record by level number and adds one if none exists. A repeat
		// completion overwrites the stars, even with a lower count.
		Level record = data.level.Find (l => l.levelNumber == number);
		if (record == null) {
			record = new Level (number);
			data.level.Add (record);
		}
		record.isCompleted = true;
		record.starCollection = stars;
		// lastLevelCompleted only rises. If it is 5 and level 3 is completed, it stays 5.
		if (data.lastLevelCompleted < number) {
			data.lastLevelCompleted = number;
		}
	}
	/// <summary>
	/// Records a marathon the map completed in the player data: its record, its stars and the last marathon completed.
	/// </summary>
	void OnMarathonCompleted(int number, byte stars){
		PlayerData data = GameDataController.getInstance._playerData;
		// Looks up the marathon record by its number and marks it completed with the new star
		// count.
		LevelMarathon record = data.levelMarathon.Find (m => m.levelMarathonNumber == number);
		record.isCompleted = true;
		record.starCollection = stars;
		// Like the level counter, lastMarathonCompleted only moves upward.
		if (data.lastMarathonCompleted < number) {
			data.lastMarathonCompleted = number;
		}
	}
	public void OnResetData(){
		// The map refresh flag is set before listeners run, so they already see it.
		LevelsMap._isNeedUpdate = true;
		if (onResetData != null) {
			onResetData ();
		}
	}
	#endregion

	#region Service Batch
	public void InitBatch(){
		GameObject _batchPlugin = new GameObject ("BatchPlugin");
		_batchPlugin.transform.SetParent (this.transform);
		// The local variable is copied to the batchPlugin field only after the plugin has started.
		BatchPlugin batchPlugin = _batchPlugin.AddComponent<BatchPlugin> ();
		Config config = new Config ();
		config.IOSAPIKey = "YOUR_BATCH_IOS_API_KEY";
		config.AndroidAPIKey = "YOUR_BATCH_ANDROID_API_KEY";
		// The handlers are attached before StartPlugin, so they are in place once the plugin runs.
		batchPlugin.Unlock.RedeemAutomaticOffer += BatchRedeemAutomaticOffer;
		batchPlugin.Unlock.RestoreSuccess += BatchRestoreSuccess;
		batchPlugin.Unlock.RestoreFailed += BatchRestoreFailed;
		batchPlugin.StartPlugin (config);
		this.batchPlugin = batchPlugin;
	}
    void BatchRedeemAutomaticOffer(Offer offer)
    {
        Debug.Log("Batch Redeem Automatic Offer");
        string _message = string.Empty;
        string _title = string.Empty;
        bool hasRemoveAdOffers = false;
        // Title and body come from French parameter keys when the system language is French, and
        // from English keys for every other language.
        if (SystemLanguage.French == Application.systemLanguage)
        {
            _message = offer.AdditionalParameters["k_message_body_fr"];
            _title = offer.AdditionalParameters["k_message_title_fr"];
        }
        else
        {
            _message = offer.AdditionalParameters["k_message_body_en"];
            _title = offer.AdditionalParameters["k_message_title_en"];
        }
        foreach (var feature in offer.Features)
        {
            string _feature = feature.Reference;
            // An ADS feature turns on no-ads, hides both banners and resets the home screen's ads
            // mode. It also selects the HideBanner callback used below.
            if (_feature == "ADS")
            {
                Debug.Log("Bonus ADS");
                hasRemoveAdOffers = true;
                GameDataController.getInstance._playerSetting.isNoAds = true;
                DisableBanner();
                home.ResetAdsMode();
            }
        }
        foreach (var resource in offer.Resources)
        {
            string _reference = resource.Reference;
            int _extra_idle = resource.Quantity;
            // Each STOCK resource feeds its quantity to the refill bar. With several,
            // _extraBatchIdle keeps the last one; for example, a quantity of 3 calls
            // UpdateRefillBar(3) and stores 3.
            if (_reference == "STOCK")
            {
                Debug.Log("Bonus Stock " + _extra_idle);
                gameController.UpdateRefillBar(_extra_idle);
                _extraBatchIdle = _extra_idle;
            }
        }
        // After an ads-removal offer, the banner is hidden when the bar closes. For other offers,
        // a visible banner is disabled while the bar is shown and brought back through ShowBanner
        // afterwards; with no banner showing, the bar is shown alone.
        if (hasRemoveAdOffers)
        {
            navigateBar.ShowBar(_title, _message, HideBanner);
        }
        else
        {
            if(bannerSwitching.isBannerShowing)
            {
                DisableBanner();
                navigateBar.ShowBar(_title, _message, ShowBanner);
            }
            else
            {
                navigateBar.ShowBar(_title, _message, null);
            }
        }
    }

    void BatchRestoreFailed(FailReason reason)
    {
        Debug.Log("Batch Restore Failed : " + reason.ToString());
        OnRestoreFail();
    }

    void BatchRestoreSuccess(List<Feature> features)
    {
        Debug.Log("Batach Restore Success");
        // Starts true and is cleared only when an ADS feature is found. An empty feature list
        // therefore also falls back to the in-app purchase restore.
        bool isResotreFromApple = true;
        foreach(Feature feature in features)
        {
            string _feature = feature.Reference;
            if (_feature == "ADS")
            {
                GameDataController.getInstance._playerSetting.isNoAds = true;
                home.ResetAdsMode();
                flurryService.LogEvent(ELVOVEXFlurryService.Restore_success);
                isResotreFromApple = false;
            }
        }
        // With no ADS feature, the restore is handed to the in-app purchase service. Otherwise
        // success is reported through OnRestoreSuccess.
        if(isResotreFromApple)
        {
            Debug.Log("Batch Restore Failed : Should Restore From Apple");
            inAppPurchaseService.RestorePurchased();
        }else{
            OnRestoreSuccess();
        }
    }

	#endregion

	#region Language Control
	void InitLanguageControl(){
		// Runs first in Initialize, so LanguageControl and LanguageWord are usable once Awake has
		// finished.
		GameObject _languageControl = new GameObject ("LanguageControl");
		_languageControl.transform.SetParent (this.transform);
		languageControl = _languageControl.AddComponent<ELVOVEXGameLanguageControl> ();
	}
	public ELVOVEXGameLanguageControl LanguageControl{
		get{ return languageControl; }
	}
	public ELVOVEXGameLanguageWord LanguageWord{
		get{ return languageControl.LanguageWord; }
	}
	#endregion


    public bool IsLoginFb
    {
        get
        {
            return facebookService.IsUserLogin();
        }
    }
}
