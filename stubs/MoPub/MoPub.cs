// Stand-in for the MoPub SDK's Unity plugin (MoPub class, global namespace): banner create/show/hide/destroy and interstitial
// request/show per ad unit. It keeps each banner's state (see BannerState). Creating a banner loads it at once (MoPubManager
// onAdLoadedEvent) or fails (onAdFailedEvent); requesting an interstitial loads it at once (onInterstitialLoadedEvent) or fails
// (onInterstitialFailedEvent). Showing a loaded interstitial shows it until it closes,
// raises onInterstitialDismissedEvent and uses it up; showing with nothing loaded raises onInterstitialFailedEvent.
// Setting: ADS_NO_FILL=1 makes every banner and interstitial load fail.
using System;
using System.Collections.Generic;
using UnityEngine;

public enum MoPubAdPosition
{
	BottomCenter
}

public enum MoPubBannerState
{
	None,
	Hidden,
	Shown,
	Destroyed
}

public static class MoPub
{
	static readonly Dictionary<string, MoPubBannerState> banners = new Dictionary<string, MoPubBannerState>();
	static readonly HashSet<string> loadedInterstitials = new HashSet<string>();

	/// <summary>How many interstitials were shown (for the start program's show and the tests).</summary>
	public static int InterstitialsShown { get; private set; }

	/// <summary>Whether any banner is shown now.</summary>
	public static bool AnyBannerShown { get { return banners.ContainsValue(MoPubBannerState.Shown); } }

	/// <summary>Forgets every banner and loaded interstitial (a test's fresh device).</summary>
	public static void ResetForTest()
	{
		banners.Clear();
		loadedInterstitials.Clear();
	}

	public static MoPubBannerState BannerState(string adUnitId)
	{
		MoPubBannerState state;
		return banners.TryGetValue(adUnitId, out state) ? state : MoPubBannerState.None;
	}

	static bool NoFill
	{
		get { return Environment.GetEnvironmentVariable("ADS_NO_FILL") == "1"; }
	}

	public static void createBanner(string adUnitId, MoPubAdPosition position)
	{
		if (NoFill)
		{
			banners.Remove(adUnitId);
			Debug.Log("MoPub: banner " + adUnitId + " failed to load");
			MoPubManager.RaiseAdFailed("no fill");
			return;
		}
		// A new banner shows as soon as it has loaded.
		banners[adUnitId] = MoPubBannerState.Shown;
		Debug.Log("MoPub: banner " + adUnitId + " loaded at " + position);
		MoPubManager.RaiseAdLoaded(50f);
	}

	public static void showBanner(string adUnitId, bool shouldShow)
	{
		MoPubBannerState state = BannerState(adUnitId);
		if (state != MoPubBannerState.Shown && state != MoPubBannerState.Hidden)
		{
			Debug.Log("MoPub: no banner " + adUnitId + " to " + (shouldShow ? "show" : "hide"));
			return;
		}
		banners[adUnitId] = shouldShow ? MoPubBannerState.Shown : MoPubBannerState.Hidden;
	}

	public static void destroyBanner(string adUnitId)
	{
		if (BannerState(adUnitId) == MoPubBannerState.None) return;
		banners[adUnitId] = MoPubBannerState.Destroyed;
		Debug.Log("MoPub: banner " + adUnitId + " destroyed");
	}

	public static void requestInterstitialAd(string adUnitId)
	{
		if (NoFill)
		{
			Debug.Log("MoPub: interstitial " + adUnitId + " failed to load");
			MoPubManager.RaiseInterstitialFailed("no fill");
			return;
		}
		loadedInterstitials.Add(adUnitId);
		MoPubManager.RaiseInterstitialLoaded(adUnitId);
	}

	public static void showInterstitialAd(string adUnitId)
	{
		if (!loadedInterstitials.Remove(adUnitId))
		{
			MoPubManager.RaiseInterstitialFailed("no interstitial loaded for " + adUnitId);
			return;
		}
		InterstitialsShown++;
		Debug.Log("MoPub: interstitial " + adUnitId + " shown");
		Debug.Log("MoPub: interstitial " + adUnitId + " dismissed");
		MoPubManager.RaiseInterstitialDismissed(adUnitId);
	}
}
