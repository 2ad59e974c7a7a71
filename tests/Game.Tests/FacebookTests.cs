/*
 * Checks login through the SDK's test user. A logged-in user swaps the login button for a
 * Leaderboard, which ranks the user among friends. A friend's tall picture keeps its 200 by 300
 * size. With no user, the login is cancelled and the button stays.
 */
using System;
using System.IO;
using Facebook.Unity;
using Fenvivan.Facebook;
using UnityEngine;
using Xunit;

public class FacebookTests
{
	[Fact]
	public void LoginShowsTheLeaderboardRankingTheUserAmongFriends()
	{
		using Play play = new Play();
		// Each friend entry ends in a number after the name. The user's lastLevelCompleted is set
		// to 3 below, so the board is expected in the order of 5, then 3, then 1.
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
		// Positions in the shown text give the ranking; passing the board as the message prints it
		// if the order is wrong.
		Assert.True(bob >= 0 && bob < ann && ann < cy, board);
	}

	[Fact]
	public void AFriendsTallPictureKeepsItsWidthAndHeight()
	{
		using Play play = new Play();
		string web = Path.Combine(play.DataDir, "web");
		Directory.CreateDirectory(Path.Combine(web, "graph.facebook.com", "200"));
		// The friend's picture is a 200 by 300 PNG, written under that friend's id in the local
		// web folder.
		File.WriteAllBytes(Path.Combine(web, "graph.facebook.com", "200", "picture"), new Texture2D(200, 300).EncodeToPNG());
		FB.SetTestUser("100:Ann Player", "200:Bob Friend:5");
		play.Start();
		play.Do("press FacebookLogin");
		Program.Run(1f);
		play.Do("press OK");
		Program.Run(1f);
		// The web root is set only while the leaderboard opens and loads, then cleared in finally.
		Environment.SetEnvironmentVariable("GAME_WEB_ROOT", web);
		try
		{
			play.Do("press Leaderboard");
			Program.Run(2f);
		}
		finally
		{
			Environment.SetEnvironmentVariable("GAME_WEB_ROOT", null);
		}
		ELVOVEXFacebookLeaderboardItem bob = Array.Find(UnityEngine.Object.FindObjectsOfType<ELVOVEXFacebookLeaderboardItem>(), i => i.name_text.text == "Bob Friend");
		Texture2D picture = bob.sp_img.sprite.texture;
		// The sprite's texture must keep the picture's own width and height.
		Assert.Equal((200, 300), (picture.width, picture.height));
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
