using UnityEngine;

public class AdVungleAdsSupport : IAdsSupport {

    #region private property
    private AdsManager ads_manager;
    #endregion
    #region public method
    public void InitializeSDK()
    {
        ads_manager = AdsManager.Instance();

        string android_app_id = ads_manager.ads_key.vunge_sdk.bundle_name;
        string ios_app_id = ads_manager.ads_key.vunge_sdk.app_name;

        // The handler is static, so removing it first keeps a second setup from adding it twice.
        Vungle.onAdFinishedEvent -= OnAdFinishedEvent;
        Vungle.onAdFinishedEvent += OnAdFinishedEvent;
        // Vungle caches a video as soon as it starts and again after each one closes.
        Vungle.init(android_app_id, ios_app_id);
        Debug.Log("vungle init complete");
    }

    public bool RequestRewardVideo()
    {
        Debug.Log("vungle request");
        return Vungle.isAdvertAvailable();
    }

    public void ShowRewardVideo()
    {
        // No readiness check here. With nothing cached, Vungle reports an unfinished view.
        Vungle.playAd();
    }

    public ADVERTISE RequestRewardVideoSpecific()
    {
        return ADVERTISE.VUNGLE;
    }

    #endregion
    #region private method
    /// <summary>
    /// Only a view watched to its end counts as complete.
    /// </summary>
    private static void OnAdFinishedEvent(AdFinishedEventArgs args)
    {
        if (args.IsCompletedView)
        {
            if (AdsManagerEventlistener.OnVungleVideoComplete != null)
                AdsManagerEventlistener.OnVungleVideoComplete();
        }
        else
        {
            if (AdsManagerEventlistener.OnVungleVideoFailed != null)
                AdsManagerEventlistener.OnVungleVideoFailed();
        }
    }
    #endregion
}
