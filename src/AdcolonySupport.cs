using UnityEngine;

public class AdcolonySupport : IAdsSupport {

    #region private property
    private AdsManager ads_manager;
    private string zone_id;
    #endregion
    #region public method
    public void InitializeSDK()
    {
        ads_manager = AdsManager.Instance();

        string app_id = ads_manager.ads_key.adcolony_sdk.app_id;
        zone_id = ads_manager.ads_key.adcolony_sdk.zone_id;

        // The callback is a single static field, so a second setup replaces it rather than adding to it.
        AdColony.OnVideoFinished = OnVideoFinished;
        // AdColony loads a video in the zone as soon as it is configured and again after each one closes.
        AdColony.Configure(app_id, zone_id);
        Debug.Log("adcolony init complete");
    }

    public bool RequestRewardVideo()
    {
        Debug.Log("adcolony request");
        return AdColony.IsV4VCAvailable(zone_id);
    }

    public void ShowRewardVideo()
    {
        // No readiness check here. With nothing loaded, AdColony reports the video as not shown.
        AdColony.ShowV4VC(false, zone_id);
    }

    public ADVERTISE RequestRewardVideoSpecific()
    {
        return ADVERTISE.ADCOLONY;
    }

    #endregion
    #region private method
    private void OnVideoFinished(bool ad_shown)
    {
        if (ad_shown)
        {
            if (AdsManagerEventlistener.OnAdcolonyVideoComplete != null)
                AdsManagerEventlistener.OnAdcolonyVideoComplete();
        }
        else
        {
            if (AdsManagerEventlistener.OnAdcolonyVideoFailed != null)
                AdsManagerEventlistener.OnAdcolonyVideoFailed();
        }
    }
    #endregion
}
