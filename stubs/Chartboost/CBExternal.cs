// Stand-in for the Chartboost SDK (ChartboostSDK namespace): the calls that start the session and cache rewarded videos.
// Starting with an app id and signature starts the session; a cache call then loads a rewarded video for that location
// at once, unless the setting ADS_NO_FILL=1 is on, in which case nothing loads and didFailToLoadRewardedVideo is raised.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace ChartboostSDK
{
	public static class CBExternal
	{
		internal static bool sessionStarted;
		internal static readonly HashSet<string> cachedRewardedVideos = new HashSet<string>();

		public static void InitChartBoost(string appId, string appSignature)
		{
			sessionStarted = !string.IsNullOrEmpty(appId) && !string.IsNullOrEmpty(appSignature);
			Debug.Log("Chartboost: session " + (sessionStarted ? "started" : "not started (missing app id or signature)"));
		}

		/// <summary>Names the object that receives the SDK's callbacks; the stand-in raises them as Chartboost's events, so it keeps no name.</summary>
		public static void setGameObjectName(string name)
		{
		}

		public static void cacheRewardedVideo(CBLocation location)
		{
			if (!sessionStarted)
			{
				Chartboost.RaiseFailToLoadRewardedVideo(location, CBImpressionError.SessionNotStarted);
				return;
			}
			if (Environment.GetEnvironmentVariable("ADS_NO_FILL") == "1")
			{
				Chartboost.RaiseFailToLoadRewardedVideo(location, CBImpressionError.NoAdFound);
				return;
			}
			cachedRewardedVideos.Add(location.ToString());
			Debug.Log("Chartboost: rewarded video cached at " + location);
		}
	}
}
