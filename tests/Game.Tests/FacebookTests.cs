using Facebook.Unity;
using Xunit;

public class FacebookTests
{
	[Fact]
	public void LoginShowsTheLeaderboardRankingTheUserAmongFriends()
	{
		using Play play = new Play();
		FB.SetTestUser("100:Ann Player", "200:Bob Friend:5,300:Cy Friend:1");
		play.Start();
		GameDataController.getInstance._playerData.lastLevelCompleted = 3;
		play.Do("press FacebookLogin");
		Program.Run(1f);
		play.Do("press OK");
		Program.Run(1f);
		string home = Program.Show();
		Assert.Contains("(button) Leaderboard", home);
		Assert.DoesNotContain("(button) FacebookLogin", home);

		play.Do("press Leaderboard");
		Program.Run(2f);
		string board = Program.Show();
		int bob = board.IndexOf("Name: Bob Friend"), ann = board.IndexOf("Name: Ann Player"), cy = board.IndexOf("Name: Cy Friend");
		Assert.True(bob >= 0 && bob < ann && ann < cy, board);
	}

	[Fact]
	public void WithNoUserTheLoginIsCancelledAndTheButtonStays()
	{
		using Play play = new Play();
		FB.SetTestUser(null);
		play.Start();
		play.Do("press FacebookLogin");
		Program.Run(1f);
		Assert.Contains("(button) FacebookLogin", Program.Show());
	}
}
