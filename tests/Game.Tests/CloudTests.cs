/*
 * Checks the choice that a fresh local game is offered when the cloud already holds progress.
 * Before each test, the constructor plays an earlier game, gives it 50 coins and completes its
 * first level, then saves it to a temporary cloud folder. Restore must take the cloud progress.
 * Keep must hold on to the local game, and after it a later run shows no dialog.
 */
using System;
using System.IO;
using Xunit;

public class CloudTests : IDisposable
{
	readonly string cloud = Directory.CreateTempSubdirectory("game-cloud").FullName;

	public CloudTests()
	{
		Environment.SetEnvironmentVariable("PLAYGAMES_DIR", cloud);
		using Play earlier = new Play();
		earlier.Start();
		PlayerData data = GameDataController.getInstance._playerData;
		data.coin = 50;
		data.level[0].isCompleted = true;
		data.increasePlayerDataState();
		Storage.SavePlayerDataToCloud();
		// The short run after the save gives it time to finish before the earlier game is
		// disposed.
		Program.Run(0.1f);
	}

	public void Dispose()
	{
		Environment.SetEnvironmentVariable("PLAYGAMES_DIR", null);
		Directory.Delete(cloud, true);
	}

	[Fact]
	public void RestoreTakesTheCloudsProgressOverAFreshLocalGame()
	{
		using Play play = new Play();
		play.Start();
		Assert.Contains("[dialog] SYNCHRONISE DATA", Program.Show());
		play.Do("press Restore");
		PlayerData data = GameDataController.getInstance._playerData;
		Assert.Equal(50, data.coin);
		Assert.True(data.level[0].isCompleted);
	}

	[Fact]
	public void KeepLeavesTheLocalGameAndSavesItToTheCloud()
	{
		using (Play play = new Play())
		{
			play.Start();
			play.Do("press Keep");
			// After Keep the local coins stay at 0, not the cloud's 50.
			Assert.Equal(0, GameDataController.getInstance._playerData.coin);
			Program.Run(0.1f);
		}
		using Play later = new Play();
		later.Start();
		// A second fresh game no longer shows the dialog, because Keep saved the local game to the
		// cloud.
		Assert.DoesNotContain("[dialog]", Program.Show());
	}
}
