using Xunit;

public class AdsTests
{
	static void ToTheMapAndBack(Play play)
	{
		play.Do("press Play");
		play.Do("back");
		Program.Run(1f);
	}

	[Fact]
	public void EverySecondReturnHomeShowsAnInterstitial()
	{
		using Play play = new Play();
		play.Start();
		int shown = MoPub.InterstitialsShown;
		ToTheMapAndBack(play);
		Assert.Equal(shown, MoPub.InterstitialsShown);
		ToTheMapAndBack(play);
		Assert.Equal(shown + 1, MoPub.InterstitialsShown);
		ToTheMapAndBack(play);
		Assert.Equal(shown + 1, MoPub.InterstitialsShown);
		ToTheMapAndBack(play);
		Assert.Equal(shown + 2, MoPub.InterstitialsShown);
	}

	[Fact]
	public void ThePlaygroundShowsTheBannerUnlessAdsAreRemoved()
	{
		using Play play = new Play();
		play.Start();
		Assert.False(MoPub.AnyBannerShown);
		play.Do("press Play");
		play.Do("press Level1");
		Program.Run(2f);
		Assert.True(MoPub.AnyBannerShown);

		using Play noAds = new Play();
		noAds.Start();
		GameDataController.getInstance._playerSetting.isNoAds = true;
		noAds.Do("press Play");
		noAds.Do("press Level1");
		Program.Run(2f);
		Assert.False(MoPub.AnyBannerShown);
	}
}
