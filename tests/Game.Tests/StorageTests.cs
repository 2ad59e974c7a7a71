/*
 * Checks that local storage survives a new run. A new game loads with one refill, sound on and ads
 * not removed. Progress and every setting flag are then changed and saved, and after Restart on
 * the same data folder a load must bring back the same values.
 */
using System.Collections.Generic;
using Xunit;

public class StorageTests
{
	[Fact]
	public void ProgressAndSettingsComeBackInALaterRun()
	{
		using Play play = new Play();
		Storage.LoadAllFromLocal();
		PlayerData data = GameDataController.getInstance._playerData;
		PlayerSetting setting = GameDataController.getInstance._playerSetting;
		Assert.Equal(1, data.refillBar);
		Assert.True(setting.isSoundEnabled);
		Assert.False(setting.isNoAds);

		data.coin = 42;
		data.refillBar = 3;
		data.lastLevelCompleted = 2;
		// The level list is replaced by two entries, so a count of 2 shows the saved list is
		// restored rather than a new game's default.
		data.level = new List<Level> { new Level(1) { isCompleted = true, starCollection = 2, percentCompleted = 70 }, new Level(2) };
		setting.isSoundEnabled = false;
		setting.isSoundFxEnabled = false;
		setting.isNotificationEnable = false;
		setting.isTutorialEnable = false;
		setting.isNoAds = true;
		Storage.SaveAllToLocal();

		// Restart clears the game's singletons, so the data and settings are fetched again after
		// loading.
		play.Restart();
		Storage.LoadAllFromLocal();
		data = GameDataController.getInstance._playerData;
		setting = GameDataController.getInstance._playerSetting;
		Assert.Equal(new[] { 42, 3, 2 }, new[] { data.coin, data.refillBar, data.lastLevelCompleted });
		Assert.Equal(2, data.level.Count);
		Assert.True(data.level[0].isCompleted);
		Assert.Equal(2, data.level[0].starCollection);
		Assert.Equal(70, data.level[0].percentCompleted);
		// Each of the four flags switched off must load as false, and isNoAds as true.
		Assert.False(setting.isSoundEnabled || setting.isSoundFxEnabled || setting.isNotificationEnable || setting.isTutorialEnable);
		Assert.True(setting.isNoAds);
	}
}
