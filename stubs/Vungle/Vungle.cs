// Stand-in for the Vungle SDK's Unity plugin (Vungle class, global namespace): start with the app id, is-an-ad-available, play,
// and the ad-finished event. Starting with an app id caches an ad at once; playing it runs it to its end and raises
// onAdFinishedEvent with IsCompletedView true, after which the SDK caches the next one itself. Playing with nothing cached raises
// onAdFinishedEvent with IsCompletedView false.
// Setting: ADS_NO_FILL=1 makes every cache request fail (nothing is ever available).
using System;
using UnityEngine;

public static class Vungle
{
	static bool started;
	static bool adCached;

	public static event Action<AdFinishedEventArgs> onAdFinishedEvent;

	public static void init(string androidAppId, string iosAppId)
	{
		started = !string.IsNullOrEmpty(androidAppId);
		Debug.Log("Vungle: " + (started ? "started" : "not started (no app id)"));
		Cache();
	}

	public static bool isAdvertAvailable()
	{
		return adCached;
	}

	public static void playAd()
	{
		if (!adCached)
		{
			Debug.Log("Vungle: no ad available");
			Finish(false);
			return;
		}
		adCached = false;
		Debug.Log("Vungle: ad played to its end");
		Finish(true);
		Cache();
	}

	static void Cache()
	{
		adCached = started && Environment.GetEnvironmentVariable("ADS_NO_FILL") != "1";
		if (started && !adCached)
			Debug.Log("Vungle: no fill");
	}

	static void Finish(bool completed)
	{
		if (onAdFinishedEvent != null)
			onAdFinishedEvent(new AdFinishedEventArgs { IsCompletedView = completed });
	}
}

/// <summary>Stand-in for the Vungle plugin's ad-finished arguments: whether the ad was watched to its end.</summary>
public class AdFinishedEventArgs
{
	public bool IsCompletedView { get; set; }
}
