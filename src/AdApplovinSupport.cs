/*
 * Wraps the AppLovin plugin behind IAdsSupport. It reads the SDK key and the listener object name
 * from the shared AdsManager key asset, then loads one rewarded video at start.
 */
using UnityEngine;

public class AdApplovinSupport : IAdsSupport
{
    #region private property
    private AdsManager ads_manager;
    #endregion
    #region public method
    public void InitializeSDK()
    {
        ads_manager = AdsManager.Instance();

        string sdk_key = ads_manager.ads_key.applovin_sdk.sdk_id;
        string eventlistener = ads_manager.ads_key.applovin_sdk.gameobject_name;

        // The key is set before init, and the listener object is named so the plugin knows which
        // object gets its callbacks.
        AppLovin.SetSdkKey(sdk_key);
        AppLovin.InitializeSdk();
        AppLovin.SetUnityAdListener(eventlistener);
        AppLovin.LoadRewardedInterstitial();
    }

    public bool RequestRewardVideo()
    {
        bool t = AppLovin.IsIncentInterstitialReady();
        Debug.Log("t : " + t);
        return t;
    }

    public void ShowRewardVideo()
    {
        if (RequestRewardVideo())
        {
            AppLovin.ShowRewardedInterstitial();
        }
    }

    public ADVERTISE RequestRewardVideoSpecific()
    {
        return ADVERTISE.APPLOVIN;
    }

    #endregion
}
