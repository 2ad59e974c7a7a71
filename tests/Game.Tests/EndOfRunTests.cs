/*
 * Checks how a run ends. A death in level 2 shows the continue screen, and continuing from a video
 * restarts at the checkpoint. A marathon chains several levels' platforms, scores its death in one
 * game and records its win in a second. Finishing level 1 shows its score and unlocks its
 * achievement. Saving, Restart and loading check that the results come back in a new run.
 */
using System.Linq;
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
		// The level list is zero-based, so level[1] holds level 2's percentage, the same 45 the
		// screen shows.
		Assert.Equal(45, GameDataController.getInstance._playerData.level[1].percentCompleted);

		play.Do("press Continue");
		Program.Run(1f);
		Assert.True(runner._isAlive);
		// After continuing, the distance lies between 10 and 12, near the checkpoint rather than
		// at the start.
		Assert.InRange(Scene.manager._t_totalDistance, 10f, 12f);
	}

	[Fact]
	public void AMarathonJoinsItsLevelsScoresItsDeathAndRecordsItsWin()
	{
		using Play play = new Play();
		play.Start();
		play.Do("press Play");
		play.Do("press Marathon1");
		// The first platform is skipped; the rest must be the marathon's level pieces in this
		// order, once the "(Clone)" suffix of instantiated objects is removed.
		Assert.Equal(new[] { "Level1_A", "Level1_B", "Level2_A", "Level3_A", "Level3_B" },
			Scene.manager._levelControl.platformsContent.Skip(1).Select(p => p.name.Replace("(Clone)", "")));
		Program.Run(16f);
		Assert.Contains("Percent: 47%", Program.Show());
		// The first marathon's entry records the same 47 percent.
		Assert.Equal(47, GameDataController.getInstance._playerData.levelMarathon[0].completedPercent);

		using Play win = new Play();
		win.Start();
		win.Do("press Play");
		win.Do("press Marathon1");
		Program.Run(15f);
		win.Do("hold 0.3");
		Program.Run(20f);
		Assert.Contains("ScoreHundreds: 1", Program.Show());
		// The win is saved, the game is restarted on the same folder, and the data is loaded back
		// before it is checked.
		Storage.SaveAllToLocal();
		win.Restart();
		Storage.LoadAllFromLocal();
		PlayerData data = GameDataController.getInstance._playerData;
		Assert.True(data.levelMarathon[0].isCompleted);
		Assert.Equal(1, data.lastMarathonCompleted);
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
		// The first entry of the level-unlock achievement array must be among the unlocked
		// achievements.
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
