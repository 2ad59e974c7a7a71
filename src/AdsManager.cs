/*
 * Lazily creates one persistent object that carries the ads manager, its event listeners and the
 * Chartboost component, then loads the key asset and starts every network. Games check readiness
 * and show videos through it. The matching complete or fail results are handled by
 * AdsManagerEventlistener on the same object.
 */
using UnityEngine;
using ChartboostSDK;

public class AdsManager : MonoBehaviour
{
	#region 
	private const string path_sdk_key = "ADSSDK/Android_ADSSDK";
    private const string ios_path_sdk_key = "ADSSDK/iOS_ADSSDK";

	#endregion
	public AdsKey ads_key;

	private AdSupporter adsupporter;
	static AdsManager instance = null;


    private void LoadChartboostService()
    {
        GameObject go1 = Resources.Load("Chartboost") as GameObject;
        Instantiate(go1, Vector3.zero, Quaternion.identity);
    }
    #region private method
    private void LoadSDKData()
	{

		ads_key= (AdsKey)Resources.Load(path_sdk_key);

        
    }

    /// <summary>
    /// Initialize this instance.
    /// </summary>
	private void Initialize()
	{
		adsupporter = new AdSupporter ();
		// Keys must load before the networks start, because each adapter reads ads_key through
		// Instance().
		LoadSDKData ();
		
		adsupporter.InitializeAdsSDK ();
		adsupporter.RequestRewardVideo (); // Refresh ads
	}
	#endregion
		
	#region public method
	public static AdsManager Instance()
	{

        if (instance == null)
        {
            GameObject adsmanger = new GameObject("AdsManager");

            adsmanger.AddComponent<AdsManager>();
            adsmanger.AddComponent<AdsManagerEventlistener>();
            adsmanger.AddComponent<AppLovinAdEventListener>();
            adsmanger.AddComponent<ChartboostSDK.Chartboost>();
            DontDestroyOnLoad(adsmanger);

            // instance is set before Initialize, so the adapters' nested Instance() calls return
            // this object instead of creating another one.
            instance = adsmanger.GetComponent<AdsManager>();
            instance.Initialize();

            return instance;
        }
        else
        {
            return instance;
        }
	}

	public bool IsLoadRewardVideoCompleted()
	{
        return adsupporter.RequestRewardVideo();
	}

	/// <summary>
	/// Music and gameplay stay paused until AdsManagerEventlistener handles a complete or fail
	/// event that has a game callback set. With no video ready, nothing is paused and the fail
	/// callback runs at once.
	/// </summary>
	public void ShowRewardVideo()
	{
        if (!adsupporter.RequestRewardVideo())
        {
            if (AdsManagerEventlistener.OnPlayVideoFail != null)
            {
                AdsManagerEventlistener.OnPlayVideoFail();
                // Cleared after one call, so a later failure does not fire the same callback
                // again.
                AdsManagerEventlistener.OnPlayVideoFail = null;
            }
            return;
        }
        // Logging the event, pausing music and setting the pause flag happen only when a video is
        // ready, and before the show call.
        ELVOVEXServiceController.getInstance.flurryService.LogEvent(ELVOVEXFlurryService.Show_video);
        AudioSystem.Instance().PauseMusic();
        PlaygroundConfigurationManager.GetInstance._isPaused = true;

		adsupporter.ShowVideoReward ();
	}

    #endregion
}
