using UnityEngine;
using ChartboostSDK;

/// <summary>
/// Sits on the "AdsManager" object, where the ad SDKs send their callbacks, and hands each video result on to
/// AdsManagerEventlistener. AppLovin sends its events as messages to the object named in its listener setting; Chartboost
/// reports through the static events of the Chartboost component on this same object.
/// </summary>
public class AppLovinAdEventListener : MonoBehaviour {

    #region unity's methods
    /// <summary>
    /// Subscribed on enable and removed on disable, so re-enabling does not add handlers twice.
    /// </summary>
    private void OnEnable()
    {
        Chartboost.didCompleteRewardedVideo += OnChartboostCompleteRewardedVideo;
        Chartboost.didFailToLoadRewardedVideo += OnChartboostFailToLoadRewardedVideo;
    }

    private void OnDisable()
    {
        Chartboost.didCompleteRewardedVideo -= OnChartboostCompleteRewardedVideo;
        Chartboost.didFailToLoadRewardedVideo -= OnChartboostFailToLoadRewardedVideo;
    }
    #endregion

    #region applovin listener
    /// <summary>
    /// Called by AppLovin with the event's name. A rewarded video that played to its end is approved; a show that finds
    /// nothing loaded fails. Load results and the other events are only logged.
    /// </summary>
    public void onAppLovinEventReceived(string ev)
    {
        Debug.Log("applovin event : " + ev);

        if (ev.Contains("REWARDAPPROVEDINFO"))
        {
            if (AdsManagerEventlistener.OnApplovinVideoComplete != null)
                AdsManagerEventlistener.OnApplovinVideoComplete();
        }
        else if (ev.Contains("DISPLAYFAILEDREWARDED"))
        {
            if (AdsManagerEventlistener.OnApplovinVideoFailed != null)
                AdsManagerEventlistener.OnApplovinVideoFailed();
        }
    }
    #endregion

    #region chartboost listener
    private void OnChartboostCompleteRewardedVideo(CBLocation location)
    {
        if (AdsManagerEventlistener.OnChartboostVideoComplete != null)
            AdsManagerEventlistener.OnChartboostVideoComplete();
    }

    /// <summary>
    /// Chartboost reports a show that finds no video the same way as a failed cache.
    /// </summary>
    private void OnChartboostFailToLoadRewardedVideo(CBLocation location, CBImpressionError error)
    {
        if (AdsManagerEventlistener.OnChartboostVideoFailed != null)
            AdsManagerEventlistener.OnChartboostVideoFailed();
    }
    #endregion
}
