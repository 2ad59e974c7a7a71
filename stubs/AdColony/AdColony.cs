// Stand-in for the AdColony SDK's Unity plugin (AdColony class, global namespace): configure with the app id and zones,
// is-a-rewarded-video-available in a zone, show it, and the video-finished callback. Configuring loads an ad in each zone at once;
// showing a zone's loaded ad plays it to its end and calls OnVideoFinished(true), after which the SDK loads the zone's next ad
// itself. Showing a zone with nothing loaded calls OnVideoFinished(false).
// Setting: ADS_NO_FILL=1 makes every load fail (no zone ever has an ad).
using System;
using System.Collections.Generic;
using UnityEngine;

public static class AdColony
{
	static readonly HashSet<string> loadedZones = new HashSet<string>();

	public static Action<bool> OnVideoFinished;

	public static void Configure(string appId, params string[] zoneIds)
	{
		loadedZones.Clear();
		if (string.IsNullOrEmpty(appId))
		{
			Debug.Log("AdColony: not configured (no app id)");
			return;
		}
		Debug.Log("AdColony: configured");
		foreach (string zoneId in zoneIds)
			Load(zoneId);
	}

	public static bool IsV4VCAvailable(string zoneId)
	{
		return zoneId != null && loadedZones.Contains(zoneId);
	}

	public static void ShowV4VC(bool popup, string zoneId)
	{
		if (!IsV4VCAvailable(zoneId))
		{
			Debug.Log("AdColony: no ad in zone " + zoneId);
			Finish(false);
			return;
		}
		loadedZones.Remove(zoneId);
		Debug.Log("AdColony: ad in zone " + zoneId + " played to its end");
		Finish(true);
		Load(zoneId);
	}

	static void Load(string zoneId)
	{
		if (string.IsNullOrEmpty(zoneId)) return;
		if (Environment.GetEnvironmentVariable("ADS_NO_FILL") == "1")
		{
			Debug.Log("AdColony: no fill in zone " + zoneId);
			return;
		}
		loadedZones.Add(zoneId);
	}

	static void Finish(bool adShown)
	{
		if (OnVideoFinished != null)
			OnVideoFinished(adShown);
	}
}
