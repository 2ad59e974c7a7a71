// Stand-in for the AppLovin SDK's Unity plugin (AppLovin class, global namespace): SDK key, start, the rewarded video calls.
// The SDK sends its events as a message "onAppLovinEventReceived" with the event's name to the object named by
// SetUnityAdListener: LOADEDREWARDED / LOADREWARDEDFAILED after a load, REWARDAPPROVEDINFO then HIDDENREWARDED when a loaded
// video has played to its end, DISPLAYFAILEDREWARDED when a show finds nothing loaded.
// Setting: ADS_NO_FILL=1 makes every load fail (nothing loads).
using System;
using UnityEngine;

public static class AppLovin
{
	static string sdkKey;
	static bool initialized;
	static string listenerName;
	static bool rewardedLoaded;

	public static void SetSdkKey(string key)
	{
		sdkKey = key;
	}

	public static void InitializeSdk()
	{
		initialized = !string.IsNullOrEmpty(sdkKey);
		Debug.Log("AppLovin: " + (initialized ? "initialized" : "not initialized (no SDK key)"));
	}

	public static void SetUnityAdListener(string gameObjectName)
	{
		listenerName = gameObjectName;
	}

	public static void LoadRewardedInterstitial()
	{
		if (!initialized || Environment.GetEnvironmentVariable("ADS_NO_FILL") == "1")
		{
			rewardedLoaded = false;
			Send("LOADREWARDEDFAILED");
			return;
		}
		rewardedLoaded = true;
		Send("LOADEDREWARDED");
	}

	public static bool IsIncentInterstitialReady()
	{
		return rewardedLoaded;
	}

	public static void ShowRewardedInterstitial()
	{
		if (!rewardedLoaded)
		{
			Send("DISPLAYFAILEDREWARDED");
			return;
		}
		rewardedLoaded = false;
		Send("REWARDAPPROVEDINFO");
		Send("HIDDENREWARDED");
	}

	static void Send(string ev)
	{
		Debug.Log("AppLovin: " + ev);
		GameObject listener = string.IsNullOrEmpty(listenerName) ? null : GameObject.Find(listenerName);
		if (listener == null)
		{
			Debug.Log("AppLovin: no listener object named '" + listenerName + "' for " + ev);
			return;
		}
		listener.SendMessage("onAppLovinEventReceived", ev);
	}
}
