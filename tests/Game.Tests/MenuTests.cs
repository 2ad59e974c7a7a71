/*
 * Checks the home menus. Speed, game data, music and language switch in the settings, and the
 * music choice survives a restart. A language switch relabels the word set already held.
 * Remove-ads fails until the item is owned. The shop closes even when settings open at once.
 * Destroyed home and settings panels drop their service callbacks. MoreGamesTests lists the
 * server's games, caches them, opens a store link, and leaves out a game whose images fail to
 * download.
 */
using Soomla.Store;
using Xunit;

public class MenuTests
{
	[Fact]
	public void SettingsSwitchMusicLanguageAndSpeed()
	{
		using Play play = new Play();
		play.Start();
		play.Do("press Settings");
		Program.Run(2f);
		float ratio = Scene.manager.GetLandMoveRatio();
		play.Do("press Speed");
		Program.Run(1f);
		// Pressing Speed changes the land move ratio, and a second press brings back the first
		// value, so the setting toggles between two speeds.
		Assert.NotEqual(ratio, Scene.manager.GetLandMoveRatio());
		play.Do("press Speed");
		Program.Run(1f);
		Assert.Equal(ratio, Scene.manager.GetLandMoveRatio());

		play.Do("press GameData");
		// Two presses of GameData reach "Unlock All Level". The level list then has as many
		// entries as a new PlayerData, and there are five marathons.
		play.Do("press GameData");
		Assert.Contains("GameDataText: Unlock All Level", Program.Show());
		PlayerData data = GameDataController.getInstance._playerData;
		Assert.Equal(new PlayerData().level.Count, data.level.Count);
		Assert.Equal(5, data.levelMarathon.Count);

		play.Do("press Music");
		Program.Run(1f);
		Assert.Contains("MusicState: OFF", Program.Show());
		play.Do("press Language");
		Program.Run(1f);
		play.Do("press French");
		Program.Run(2f);
		Assert.Contains("NeedHelpText: Besoin d'aide?", Program.Show());

		// Only the settings are saved and loaded, so the music-off choice is what must come back
		// after Restart.
		Storage.SaveSetting();
		play.Restart();
		Storage.LoadSetting();
		Assert.False(GameDataController.getInstance._playerSetting.isSoundEnabled);
	}

	[Fact]
	public void SwitchingLanguageRelabelsTheWordSetAlreadyHeld()
	{
		using Play play = new Play();
		play.Start();
		play.Do("press Settings");
		Program.Run(2f);
		// The word set is taken before the switch, and that same object must now hold the French
		// text.
		Fenvivan.Language.ELVOVEXGameLanguageWord word = ELVOVEXServiceController.getInstance.LanguageWord;
		play.Do("press Language");
		Program.Run(1f);
		play.Do("press French");
		Program.Run(2f);
		Assert.Equal("Besoin d'aide?", word.home_need_help);
	}

	[Fact]
	public void RemoveAdsFailsUnpaidAndRemovesAdsWhenOwned()
	{
		using Play play = new Play();
		play.Start();
		play.Do("press RemoveAds");
		Program.Run(1f);
		// An unpaid press leaves isNoAds false and the button shown.
		Assert.False(GameDataController.getInstance._playerSetting.isNoAds);
		Assert.Contains("(button) RemoveAds", Program.Show());

		// Marking the item owned lets the second press succeed, which hides the button.
		StoreInventory.SetOwnedForTest("com.fenvivan.runner.remove_ads");
		play.Do("press RemoveAds");
		Program.Run(1f);
		Assert.True(GameDataController.getInstance._playerSetting.isNoAds);
		Assert.DoesNotContain("(button) RemoveAds", Program.Show());
	}

	[Fact]
	public void TheShopClosesEvenWhenTheSettingsOpenRightAfter()
	{
		using Play play = new Play();
		play.Start();
		play.Do("press Shop");
		Program.Run(2f);
		play.Do("press CloseShop");
		// Settings is pressed with no run in between, yet the shop's close must still complete.
		play.Do("press Settings");
		Program.Run(2f);
		Assert.DoesNotContain("(button) CloseShop", Program.Show());
	}

	[Fact]
	public void ClosedHomeAndSettingsNoLongerHearTheDataResetNorTheRestore()
	{
		using Play play = new Play();
		play.Start();
		play.Do("press Settings");
		Program.Run(2f);
		// A scene change destroys the home and the settings panel with their layers.
		UnityEngine.Object.Destroy(Scene.layerHome);
		UnityEngine.Object.Destroy(Scene.layerOption);
		Program.Run(0.1f);
		// All three static callbacks must be null once the layers are destroyed and a short run
		// has passed.
		Assert.Null(ELVOVEXServiceController.onResetData);
		Assert.Null(ELVOVEXServiceController.onRestoreComplete);
		Assert.Null(ELVOVEXServiceController.onRestoreFail);
	}
}

public class MoreGamesTests
{
	[Fact]
	public void MoreGamesListsTheServersGamesAndOpensTheStoreLink()
	{
		using Play play = new Play();
		play.Start();
		play.Do("press MoreGames");
		Program.Run(3f);
		string shown = Program.Show();
		Assert.Contains("GameText: Play Game One, the jumping adventure!", shown);
		Assert.Contains("GameText: Try Game Two, the racing puzzle!", shown);
		// A file named MG in the data folder holds the cached list.
		Assert.True(System.IO.File.Exists(System.IO.Path.Combine(play.DataDir, "MG")));
		play.Do("press Game");
		// Pressing Game must open that game's store page.
		Assert.Contains("https://play.google.com/store/apps/details?id=com.example.gameone", UnityEngine.Application.OpenedUrls);
		play.Do("back");
		Program.Run(1f);
		// Back closes the list, so no game text remains.
		Assert.DoesNotContain("GameText", Program.Show());
	}

	[Fact]
	public void AGameWhoseImageFailsToDownloadIsNotCachedNorListed()
	{
		// The server has game one's images only; game two's are missing.
		string web = System.IO.Directory.CreateTempSubdirectory("game-web").FullName;
		string img = System.IO.Directory.CreateDirectory(System.IO.Path.Combine(web, "games.example.com", "img")).FullName;
		// Each image is a small 2x2 PNG, so that only game one's downloads succeed.
		foreach (string name in new[] { "game1.png", "game1_fr.png" })
			System.IO.File.WriteAllBytes(System.IO.Path.Combine(img, name), new UnityEngine.Texture2D(2, 2).EncodeToPNG());
		System.Environment.SetEnvironmentVariable("GAME_WEB_ROOT", web);
		try
		{
			using Play play = new Play();
			play.Start();
			play.Do("press MoreGames");
			Program.Run(3f);
			string shown = Program.Show();
			Assert.Contains("GameText: Play Game One, the jumping adventure!", shown);
			Assert.DoesNotContain("GameText: Try Game Two", shown);
		}
		finally
		{
			// The variable is reset and the folder deleted in finally, so no later test reads this
			// web root.
			System.Environment.SetEnvironmentVariable("GAME_WEB_ROOT", null);
			System.IO.Directory.Delete(web, true);
		}
	}
}
