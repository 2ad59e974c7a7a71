using Xunit;

public class AdsTests
{
	/// <summary>Goes to the map and back home; returns whether an interstitial (MoPub's or the in-house one, then
	/// closed) showed on the way.</summary>
	static bool ToTheMapAndBack(Play play)
	{
		int mopub = MoPub.InterstitialsShown;
		play.Do("press Play");
		play.Do("back");
		Program.Run(1f);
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
		Assert.False(ToTheMapAndBack(play));
		Assert.True(ToTheMapAndBack(play));
		Assert.False(ToTheMapAndBack(play));
		Assert.True(ToTheMapAndBack(play));
		Assert.True(Scene.layerHome.activeSelf);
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
}
