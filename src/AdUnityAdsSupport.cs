using UnityEngine;
using UnityEngine.Advertisements;

public class AdUnityAdsSupport : IAdsSupport {

    #region private property
    private const string rewarded_placement_id = "rewardedVideo";
    private AdsManager ads_manager;
    #endregion
    #region public method
    public void InitializeSDK()
    {
        ads_manager = AdsManager.Instance();

        string game_id = ads_manager.ads_key.unity_ads_sdk.ads_id;

        // Unity Ads loads the placement's video as soon as it starts and again after each one closes.
        Advertisement.Initialize(game_id);
        Debug.Log("unityads init complete");
    }

    public bool RequestRewardVideo()
    {
        Debug.Log("unityads request");
        return Advertisement.IsReady(rewarded_placement_id);
    }

    public void ShowRewardVideo()
    {
        // No readiness check here. With nothing ready, the result callback gets Failed.
        ShowOptions options = new ShowOptions();
        options.resultCallback = OnShowResult;
        Advertisement.Show(rewarded_placement_id, options);
    }

    public ADVERTISE RequestRewardVideoSpecific()
    {
        return ADVERTISE.UNITYADS;
    }

    #endregion
    #region private method
    private void OnShowResult(ShowResult result)
    {
        if (result == ShowResult.Finished)
        {
            if (AdsManagerEventlistener.OnUnityadsVideoComplate != null)
                AdsManagerEventlistener.OnUnityadsVideoComplate();
        }
        else
        {
            if (AdsManagerEventlistener.OnUnityadsVideoFailed != null)
                AdsManagerEventlistener.OnUnityadsVideoFailed();
        }
    }
    #endregion
}
