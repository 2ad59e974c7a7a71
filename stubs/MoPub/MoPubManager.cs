// Stand-in for the MoPub SDK's Unity plugin (MoPubManager, global namespace): the static events through which the SDK reports banner and interstitial loads and closes.
using System;

public static class MoPubManager
{
	public static event Action<float> onAdLoadedEvent;
	public static event Action<string> onAdFailedEvent;
	public static event Action<string> onInterstitialLoadedEvent;
	public static event Action<string> onInterstitialFailedEvent;
	public static event Action<string> onInterstitialDismissedEvent;

	internal static void RaiseAdLoaded(float height) { if (onAdLoadedEvent != null) onAdLoadedEvent(height); }
	internal static void RaiseAdFailed(string error) { if (onAdFailedEvent != null) onAdFailedEvent(error); }
	internal static void RaiseInterstitialLoaded(string adUnitId) { if (onInterstitialLoadedEvent != null) onInterstitialLoadedEvent(adUnitId); }
	internal static void RaiseInterstitialFailed(string error) { if (onInterstitialFailedEvent != null) onInterstitialFailedEvent(error); }
	internal static void RaiseInterstitialDismissed(string adUnitId) { if (onInterstitialDismissedEvent != null) onInterstitialDismissedEvent(adUnitId); }
}
