/*
 * Checks the game's advertising: interstitials on returning home, a server seed that carries only
 * some configuration rows, the playground banner with and without the no-ads setting, a rewarded
 * video when none is ready, and the HUD's banner callbacks once the HUD is destroyed. Each test
 * builds its own Play. ToTheMapAndBack is the shared round trip; it compares MoPub's
 * shown-interstitial tally before and after the trip, and it also looks for the in-house
 * interstitial object.
 */
using System;
using System.IO;
using System.Reflection;
using Xunit;

public class AdsTests
{
	/// <summary>Goes to the map and back home; returns whether an interstitial (MoPub's or the in-house one, then
	/// closed) showed on the way.</summary>
	static bool ToTheMapAndBack(Play play)
	{
		// The tally is read before the trip so that only interstitials shown during this trip
		// count toward the result.
		int mopub = MoPub.InterstitialsShown;
		play.Do("press Play");
		play.Do("back");
		Program.Run(1f);
		// The in-house interstitial is looked for only after a second of play, and it is closed so
		// that home is showing again before the next trip.
		bool inHouse = UnityEngine.Object.FindObjectOfType<ActionInterstitial>() != null;
		if (inHouse)
		{
			play.Do("press CloseInterstitial");
			Program.Run(1f);
		}
		return inHouse || MoPub.InterstitialsShown > mopub;
	}

	[Fact]
	public void EverySecondReturnHomeShowsAnInterstitial()
	{
		using Play play = new Play();
		play.Start();
		// Only every second return home shows an interstitial, so four trips expect false, true,
		// false, true, and home must be active at the end.
		Assert.False(ToTheMapAndBack(play));
		Assert.True(ToTheMapAndBack(play));
		Assert.False(ToTheMapAndBack(play));
		Assert.True(ToTheMapAndBack(play));
		Assert.True(Scene.layerHome.activeSelf);
	}

	[Fact]
	public void AServerConfigurationLackingRowsStillAppliesTheRowsItHas()
	{
		// This private static field of ParseStore is cleared before the start and again in
		// finally, so a value held from one test is not carried into the next.
		FieldInfo tables = typeof(Parse.ParseStore).GetField("tables", BindingFlags.Static | BindingFlags.NonPublic);
		using Play play = new Play();
		string seed = Path.Combine(play.DataDir, "tables.json");
		// The seed holds a single AppConfiguration row, which enables the home-screen
		// interstitial; the every-second-return pattern must still follow.
		File.WriteAllText(seed, "{\"AppConfiguration\": [{ \"PropertyName\": \"isEnabledInterstitialHomeScreen\", \"IsEnable\": true }]}");
		Environment.SetEnvironmentVariable("PARSE_SEED_FILE", seed);
		tables.SetValue(null, null);
		try
		{
			play.Start();
			Assert.False(ToTheMapAndBack(play));
			Assert.True(ToTheMapAndBack(play));
		}
		finally
		{
			Environment.SetEnvironmentVariable("PARSE_SEED_FILE", null);
			tables.SetValue(null, null);
		}
	}

	[Fact]
	public void ThePlaygroundShowsTheBannerUnlessAdsAreRemoved()
	{
		using Play play = Play.StartLevel(2, () => Assert.False(MoPub.AnyBannerShown));
		Program.Run(2f);
		Assert.True(MoPub.AnyBannerShown);

		using Play noAds = Play.StartLevel(2, () => GameDataController.getInstance._playerSetting.isNoAds = true);
		Program.Run(2f);
		Assert.False(MoPub.AnyBannerShown);
	}

	[Fact]
	public void ARewardedVideoWithNoneReadyFailsAndLeavesTheGameRunning()
	{
		System.Environment.SetEnvironmentVariable("ADS_NO_FILL", "1");
		try
		{
			using Play play = new Play();
			ChartboostSDK.Chartboost.showRewardedVideo(ChartboostSDK.CBLocation.Default); // uses up a video an earlier test cached
			play.Start();
			bool failed = false;
			// The failure callback is set after Start, and ShowRewardVideo must call it straight
			// away because no video is ready.
			AdsManagerEventlistener.OnPlayVideoFail = () => failed = true;
			AdsManager.Instance().ShowRewardVideo();
			Assert.True(failed);
			// A failed video must not leave the playground paused.
			Assert.False(PlaygroundConfigurationManager.GetInstance._isPaused);
		}
		finally
		{
			System.Environment.SetEnvironmentVariable("ADS_NO_FILL", null);
		}
	}

	[Fact]
	public void AClosedPlaygroundHudNoLongerHearsTheBanner()
	{
		using Play play = Play.StartLevel(2);
		Program.Run(4.5f);
		// A scene change destroys the HUD.
		UnityEngine.Object.Destroy(Scene.hud.gameObject);
		Program.Run(0.1f);
		// Both banner callbacks must be null after the HUD is destroyed and a short run has
		// passed.
		Assert.Null(ELVOVEXServiceController.onShowBanner);
		Assert.Null(ELVOVEXServiceController.onHideBanner);
	}
}
