/*
 * Keeps the keys for each network in a ScriptableObject asset that AdsManager loads from
 * Resources, and each network adapter reads its own group.
 */
using UnityEngine;
[System.Serializable]
public class AdsKey : ScriptableObject{
	
	public VungleSDK vunge_sdk;
	public UnityAdsSDK unity_ads_sdk;
    public AdColonySDK adcolony_sdk;
    public ApplovinSDK applovin_sdk;
    public ChartBoostSDK chartboost_sdk;

    /// <summary>
    /// Creating every group here means a new asset starts with empty groups that are not null,
    /// ready to fill in the inspector.
    /// </summary>
    public AdsKey()
	{
		vunge_sdk = new VungleSDK();
		unity_ads_sdk = new UnityAdsSDK ();
        adcolony_sdk = new AdColonySDK();
        applovin_sdk = new ApplovinSDK();
        chartboost_sdk = new ChartBoostSDK();
	}
	
}

[System.Serializable]
public class VungleSDK
{
    public string app_name;
    public string bundle_name;
}

[System.Serializable]
public class UnityAdsSDK
{
    public string ads_id;
}

[System.Serializable]
public class AdColonySDK
{
    public string zone_key;
    public string zone_id;
    public string app_id;
}

[System.Serializable]
public class ApplovinSDK
{
    public string sdk_id;
    /// <summary>
    /// Name of the object that AppLovin callbacks are sent to.
    /// </summary>
    public string gameobject_name;
}

[System.Serializable]
public class ChartBoostSDK
{
    public string app_id;
    public string app_signature;
}
