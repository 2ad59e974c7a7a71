// Stand-in for the Unity Ads SDK (UnityEngine.Advertisements namespace): start with the game id, is-a-placement-ready, show with a
// result callback. Starting with a game id makes every placement's ad load at once; showing a ready placement plays its ad to its
// end and reports ShowResult.Finished (the placement is not ready while that result is handled), after which the SDK loads the
// placement's next ad itself. Showing a placement with nothing ready reports ShowResult.Failed.
// Setting: ADS_NO_FILL=1 makes every load fail (no placement is ever ready).
using System;
using System.Collections.Generic;
using UnityEngine;

namespace UnityEngine.Advertisements
{
	public static class Advertisement
	{
		static bool initialized;
		static readonly HashSet<string> playingPlacements = new HashSet<string>();

		public static void Initialize(string gameId)
		{
			initialized = !string.IsNullOrEmpty(gameId);
			playingPlacements.Clear();
			Debug.Log("Unity Ads: " + (initialized ? "initialized" : "not initialized (no game id)"));
		}

		public static bool IsReady(string placementId)
		{
			return initialized && Environment.GetEnvironmentVariable("ADS_NO_FILL") != "1" && !playingPlacements.Contains(placementId);
		}

		public static void Show(string placementId, ShowOptions options)
		{
			if (!IsReady(placementId))
			{
				Debug.Log("Unity Ads: placement " + placementId + " not ready");
				Report(options, ShowResult.Failed);
				return;
			}
			playingPlacements.Add(placementId);
			Debug.Log("Unity Ads: " + placementId + " played to its end");
			try
			{
				Report(options, ShowResult.Finished);
			}
			finally
			{
				playingPlacements.Remove(placementId);
			}
		}

		static void Report(ShowOptions options, ShowResult result)
		{
			if (options != null && options.resultCallback != null)
				options.resultCallback(result);
		}
	}
}
