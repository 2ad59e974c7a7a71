// Stand-in for the Chartboost SDK (ChartboostSDK namespace): the component that receives the SDK's callbacks, the rewarded video
// calls and the static events they raise. Showing a cached video plays it to its end (didCompleteRewardedVideo) and uses it up;
// showing with nothing cached raises didFailToLoadRewardedVideo.
using System;
using UnityEngine;

namespace ChartboostSDK
{
	public class Chartboost : MonoBehaviour
	{
		public static event Action<CBLocation> didCompleteRewardedVideo;
		public static event Action<CBLocation, CBImpressionError> didFailToLoadRewardedVideo;

		public static bool hasRewardedVideo(CBLocation location)
		{
			return CBExternal.cachedRewardedVideos.Contains(location.ToString());
		}

		public static void showRewardedVideo(CBLocation location)
		{
			if (!CBExternal.cachedRewardedVideos.Remove(location.ToString()))
			{
				RaiseFailToLoadRewardedVideo(location, CBExternal.sessionStarted ? CBImpressionError.NoAdFound : CBImpressionError.SessionNotStarted);
				return;
			}
			Debug.Log("Chartboost: rewarded video at " + location + " played to its end");
			if (didCompleteRewardedVideo != null)
				didCompleteRewardedVideo(location);
		}

		internal static void RaiseFailToLoadRewardedVideo(CBLocation location, CBImpressionError error)
		{
			Debug.Log("Chartboost: no rewarded video at " + location + " (" + error + ")");
			if (didFailToLoadRewardedVideo != null)
				didFailToLoadRewardedVideo(location, error);
		}
	}
}
