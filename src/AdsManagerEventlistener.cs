/*
 * Routes each network's video results to the game's one-shot callbacks. Network code invokes the
 * static actions for each network, and while this component is enabled they lead to CompleteVideo
 * or FailVideo. Those run the game's OnPlayVideoComplete or OnPlayVideoFail once, clear it, and
 * undo the pause that AdsManager.ShowRewardVideo set. With no game callback set, a result only
 * logs and the game stays paused.
 */
using UnityEngine;
using System;

public class AdsManagerEventlistener : MonoBehaviour {

    #region public substitude command methods
    /// <summary>
    /// Static, so any code can raise a network result without holding a reference to this
    /// component.
    /// </summary>
    public static Action OnUnityadsVideoComplate;
    public static Action OnUnityadsVideoFailed;
    public static Action OnApplovinVideoComplete;
    public static Action OnApplovinVideoFailed;
    public static Action OnChartboostVideoComplete;
    public static Action OnChartboostVideoFailed;
    public static Action OnVungleVideoComplete;
    public static Action OnVungleVideoFailed;
    public static Action OnAdcolonyVideoComplete;
    public static Action OnAdcolonyVideoFailed;

    /// <summary>
    /// The game sets these before each show, and each runs at most once before it is cleared.
    /// </summary>
    public static Action OnPlayVideoComplete;
    public static Action OnPlayVideoFail;
    /// <summary>
    /// Lets the game react to a Unity Ads failure separately from OnPlayVideoFail.
    /// </summary>
    public static Action OnBufferingFail;
    #endregion

    #region unity's methods
    private void OnEnable()
    {
        // Subscribing here and removing in OnDisable keeps each handler attached at most once, and
        // disabling the component stops results from being routed.
        OnUnityadsVideoComplate += OnUnityadsVideoCompleteCallBack;
        OnUnityadsVideoFailed += OnUnityadsVideoFailedCallBack;
        OnApplovinVideoComplete += OnApplovinVideoCompleteCallBack;
        OnApplovinVideoFailed += OnApplovinVideoFailedCallBack;
        OnChartboostVideoComplete += OnChartboostVideoCompleteCallBack;
        OnChartboostVideoFailed += OnChartboostVideoFailedCallBack;
        OnVungleVideoComplete += OnVungleVideoCompleteCallBack;
        OnVungleVideoFailed += OnVungleVideoFailedCallBack;
        OnAdcolonyVideoComplete += OnAdcolonyVideoCompleteCallBack;
        OnAdcolonyVideoFailed += OnAdcolonyVideoFailedCallBack;
    }

    private void OnDisable()
    {
        OnUnityadsVideoComplate -= OnUnityadsVideoCompleteCallBack;
        OnUnityadsVideoFailed -= OnUnityadsVideoFailedCallBack;
        OnApplovinVideoComplete -= OnApplovinVideoCompleteCallBack;
        OnApplovinVideoFailed -= OnApplovinVideoFailedCallBack;
        OnChartboostVideoComplete -= OnChartboostVideoCompleteCallBack;
        OnChartboostVideoFailed -= OnChartboostVideoFailedCallBack;
        OnVungleVideoComplete -= OnVungleVideoCompleteCallBack;
        OnVungleVideoFailed -= OnVungleVideoFailedCallBack;
        OnAdcolonyVideoComplete -= OnAdcolonyVideoCompleteCallBack;
        OnAdcolonyVideoFailed -= OnAdcolonyVideoFailedCallBack;
    }
    #endregion

    #region unity ads video listener
    private void OnUnityadsVideoCompleteCallBack()
    {
        Debug.Log("unityads video complete");
        CompleteVideo();
    }

    private void OnUnityadsVideoFailedCallBack()
    {
        Debug.Log("unityads video failed");
        // Unlike the other networks, this failure does not call FailVideo, so music and gameplay
        // are not resumed here.
        if (OnBufferingFail != null)
            OnBufferingFail();
    }
    #endregion
    #region applovin video listener
    private void OnApplovinVideoCompleteCallBack()
    {
        Debug.Log("applovin video complete");

        CompleteVideo();
    }

    private void OnApplovinVideoFailedCallBack()
    {
        Debug.Log("applovin video failed");
        FailVideo();
    }
    #endregion
    #region chartboost video listener
    private void OnChartboostVideoCompleteCallBack()
    {
        Debug.Log("chartboost video complete");

        CompleteVideo();
    }

    private void OnChartboostVideoFailedCallBack()
    {
        Debug.Log("chartboost video failed");
        FailVideo();
    }
    #endregion
    #region vungle video listener
    private void OnVungleVideoCompleteCallBack()
    {
        Debug.Log("vungle video complete");

        CompleteVideo();
    }

    private void OnVungleVideoFailedCallBack()
    {
        Debug.Log("vungle video failed");
        FailVideo();
    }
    #endregion
    #region Adcolony video listener
    private void OnAdcolonyVideoCompleteCallBack()
    {
        Debug.Log("adcolony video complete");

        CompleteVideo();
    }

    private void OnAdcolonyVideoFailedCallBack()
    {
        Debug.Log("adcolony video failed");
        FailVideo();
    }
    #endregion

    #region video result
    private void CompleteVideo()
    {
        // Runs only if the game set a callback. Then the pause is lifted and the callback cleared,
        // while any fail callback stays set for a later show.
        if (OnPlayVideoComplete != null)
        {
            OnPlayVideoComplete();
            ResetCallback();
            OnPlayVideoComplete = null;
        }
    }

    private void FailVideo()
    {
        // Mirrors CompleteVideo, and OnPlayVideoComplete is left as it was.
        if (OnPlayVideoFail != null)
        {
            OnPlayVideoFail();
            ResetCallback();
            OnPlayVideoFail = null;
        }
    }
    #endregion
    #region private method
    private void ResetCallback()
    {
        // Undoes exactly the two steps AdsManager.ShowRewardVideo took before showing.
        PlaygroundConfigurationManager.GetInstance._isPaused = false;
        AudioSystem.Instance().ResaumMuic();
    }
    #endregion
}
