/*
 * Wraps the Chartboost plugin behind IAdsSupport. It starts the plugin with the app id and
 * signature from the shared key asset and caches one rewarded video at the default location, which
 * the ready check and show call also use.
 */
using UnityEngine;

public class AdChartboostSupport : IAdsSupport {

    #region private property
    private AdsManager ads_manager;
    #endregion
    #region public method
    public void InitializeSDK()
    {
        ads_manager = AdsManager.Instance();

        string app_id = ads_manager.ads_key.chartboost_sdk.app_id;
        string app_signature = ads_manager.ads_key.chartboost_sdk.app_signature;

        ChartboostSDK.CBExternal.InitChartBoost(app_id, app_signature);
        Debug.Log("chartboost init complete");
        // Sends Chartboost callbacks to the object that AdsManager.Instance creates under this
        // same name.
        ChartboostSDK.CBExternal.setGameObjectName("AdsManager");
        ChartboostSDK.CBExternal.cacheRewardedVideo(ChartboostSDK.CBLocation.Default);
    }

    public bool RequestRewardVideo()
    {
        Debug.Log("chartboost request");
        return ChartboostSDK.Chartboost.hasRewardedVideo(ChartboostSDK.CBLocation.Default);
    }

    public void ShowRewardVideo()
    {

        ChartboostSDK.Chartboost.showRewardedVideo(ChartboostSDK.CBLocation.Default);
    }

    public ADVERTISE RequestRewardVideoSpecific()
    {
        return ADVERTISE.CHARTBOOST;
    }

    #endregion

}
