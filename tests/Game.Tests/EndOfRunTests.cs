using UnityEngine;
using Xunit;

public class EndOfRunTests
{
	[Fact]
	public void ADeathShowsTheContinueScreenAndAVideoContinuesFromTheCheckpoint()
	{
		using Play play = Play.StartLevel(2);
		Program.Run(8f);
		RunnerController runner = Scene.manager.GetCharacter().GetComponent<RunnerController>();
		Assert.False(runner._isAlive);
		Assert.Contains("Percent: 45%", Program.Show());
		Assert.Equal(45, GameDataController.getInstance._playerData.level[1].percentCompleted);

		play.Do("press Continue");
		Program.Run(1f);
		Assert.True(runner._isAlive);
		Assert.InRange(Scene.manager._t_totalDistance, 10f, 12f);
	}

	[Fact]
	public void FinishingALevelShowsTheWinScreenAndRecordsTheLevel()
	{
		using Play play = Play.StartLevel(1);
		Program.Run(4f);
		play.Do("hit Star");
		Program.Run(14f);
		string shown = Program.Show();
		Assert.Contains("ScoreTens: 8", shown);
		Assert.Contains("ScoreUnits: 0", shown);
		Assert.Contains(GameConstant.ARRAY_KEY_ACHIEVEMENT_UNLOCK_LEVEL[0], Prime31.PlayGameServices.UnlockedAchievements);

		Storage.SaveAllToLocal();
		play.Restart();
		Storage.LoadAllFromLocal();
		PlayerData data = GameDataController.getInstance._playerData;
		Assert.True(data.level[0].isCompleted);
		Assert.Equal(1, data.level[0].starCollection);
		Assert.Equal(1, data.lastLevelCompleted);
	}
}
