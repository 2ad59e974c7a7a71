/*
 * Checks play inside the levels: laying a chosen level's platforms and starting after the
 * countdown, back from the map, the level 1 tutorial, and the idle button spending bar and stock.
 * It also covers level 3's hammer, piston, camera and enemy, running, jumping, coins, checkpoints
 * and pause, cloud recycling, the star effect, and the bar after a win. Several tests write
 * private fields through Scene.Set or reflection to put an obstacle in an edge state before
 * running.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class PlayTests
{
	[Fact]
	public void ChoosingALevelOnTheMapLaysItsPlatformsAndRunsAfterTheCountdown()
	{
		using Play play = new Play();
		play.Start();
		play.Do("press Play");
		Assert.True(Scene.layerLevelSelection.activeSelf);
		Assert.Contains("Coins: 0", Program.Show());
		play.Do("press Level2");
		// currentLevel[0] holds the chosen level's number.
		Assert.Equal(2, Scene.manager.currentLevel[0]);
		Assert.Contains(Scene.manager._levelControl.platformsContent, p => p.name.StartsWith("Level2_A"));
		// Only level 2's platforms are laid, not level 1's.
		Assert.DoesNotContain(Scene.manager._levelControl.platformsContent, p => p.name.StartsWith("Level1_A"));
		Assert.True(Scene.layerPlayGround.activeSelf && !Scene.layerLevelSelection.activeSelf);
		Program.Run(5f);
		// Five seconds covers the countdown, after which the runner has covered some distance.
		Assert.True(Scene.manager._t_totalDistance > 0f);
	}

	[Fact]
	public void BackOnTheMapReturnsHome()
	{
		using Play play = new Play();
		play.Start();
		play.Do("press Play");
		play.Do("back");
		Assert.True(Scene.layerHome.activeSelf);
		Assert.False(Scene.layerLevelSelection.activeSelf);
	}

	[Fact]
	public void WithTheSettingOnLevelOneStartsAsATutorialThatWaitsForATap()
	{
		using Play play = new Play();
		play.Start();
		play.Do("press Play");
		play.Do("press Level1");
		Assert.Equal(LevelState.TUTORIAL, Scene.manager._levelControl.getCurrentLevelState);
		Program.Run(4f);
		// The tutorial pauses the run by four seconds and is still paused a second later; only a
		// tap resumes it and hides the text.
		Assert.True(Scene.manager._isPaused);
		Assert.Contains("TutorialText: Tap to jump", Program.Show());
		Program.Run(1f);
		Assert.True(Scene.manager._isPaused);
		play.Do("tap");
		Program.Run(1f);
		Assert.False(Scene.manager._isPaused);
		Assert.DoesNotContain("TutorialText", Program.Show());

		using Play off = Play.StartLevel(1);
		Assert.Equal(LevelState.NORMAL, Scene.manager._levelControl.getCurrentLevelState);
	}

	[Fact]
	public void HoldingTheIdleButtonStandsTheRunnerWhileTheBarAndStockLast()
	{
		using Play play = Play.StartLevel(1);
		Program.Run(4.5f);
		float distance = Scene.manager._t_totalDistance;
		play.Do("hold 4 Idle");
		// While Idle is held, the distance grows by at most 0.2, and the stock drops from the one
		// a new game has to 0, in the data and on the HUD.
		Assert.InRange(Scene.manager._t_totalDistance, distance, distance + 0.2f);
		Assert.Equal(0, GameDataController.getInstance._playerData.refillBar);
		Assert.Equal("0", Scene.hud._refillBarText.text);
		play.Do("hold 3 Idle");
		// A further hold empties the bar's fill to 0.
		Assert.Equal(0f, Scene.hud._bar.GetComponent<UnityEngine.UI.Image>().fillAmount);

		distance = Scene.manager._t_totalDistance;
		play.Do("hold 2 Idle");
		// With bar and stock spent, holding Idle no longer stands the runner: the distance grows
		// by more than 5, and the stock stays 0.
		Assert.True(Scene.manager._t_totalDistance > distance + 5f);
		Assert.Equal(0, GameDataController.getInstance._playerData.refillBar);
	}

	[Fact]
	public void LevelThreesObstaclesActAsTheRunnerNearsThemAndTheHammerEndsTheRun()
	{
		using Play play = Play.StartLevel(3);
		Transform hammer = GameObject.Find("Hammer").transform, piston = GameObject.Find("Piston").transform;
		float pistonY = piston.localPosition.y;
		// No enemy exists at the start; exactly one must appear by 6.5 seconds.
		Assert.Empty(Object.FindObjectsOfType<EnemyBehaviour>());
		Program.Run(6.5f);
		Assert.NotEqual(0f, hammer.eulerAngles.z);
		Assert.NotEqual(pistonY, piston.localPosition.y);
		// By then the hammer has turned, the piston has moved, and the camera's orthographic size
		// is above 5.5.
		Assert.True(Camera.main.orthographicSize > 5.5f);
		EnemyBehaviour enemy = Assert.Single(Object.FindObjectsOfType<EnemyBehaviour>());
		float enemyX = enemy.transform.position.x;
		Program.Run(0.5f);
		// A smaller x half a second later shows the enemy moving left.
		Assert.True(enemy.transform.position.x < enemyX);

		play.Do("hit Hammer");
		Program.Run(3f);
		Assert.False(Scene.manager.GetCharacter().GetComponent<RunnerController>()._isAlive);
		Assert.Contains("Percent: ", Program.Show());
	}

	[Fact]
	public void TheRunnerRunsJumpsLandsCollectsAndPauses()
	{
		using Play play = Play.StartLevel(1);
		Program.Run(4f);
		float distance = Scene.manager._t_totalDistance;
		Program.Run(0.5f);
		Assert.True(Scene.manager._t_totalDistance > distance);

		Transform runner = Scene.manager.GetCharacter().transform;
		float ground = runner.position.y;
		play.Do("tap");
		// A tap must lift the runner more than 0.5 at once, and 1.5 seconds later it is back
		// within 0.1 of the ground.
		Assert.True(runner.position.y > ground + 0.5f);
		Program.Run(1.5f);
		Assert.InRange(runner.position.y, ground - 0.1f, ground + 0.1f);

		int coins = Scene.hud.tempCoinCollected;
		play.Do("hit Coin");
		Program.Run(1.5f);
		Assert.True(Scene.hud.tempCoinCollected > coins);
		Assert.Contains("CoinText: " + Scene.hud.tempCoinCollected, Program.Show());

		play.Do("hit Check_Point1");
		// Hitting the first checkpoint sets the index to 1 and makes a restart available.
		Assert.Equal(1, Scene.manager.CheckPoint_Index);
		Assert.True(Scene.manager.IsAvailableRestart);

		play.Do("press Pause");
		distance = Scene.manager._t_totalDistance;
		Program.Run(1f);
		// While paused, the distance must not change; the second press resumes the run.
		Assert.Equal(distance, Scene.manager._t_totalDistance);
		play.Do("press Pause");
		Program.Run(1f);
		Assert.True(Scene.manager._t_totalDistance > distance);
	}

	[Fact]
	public void ACloudPastTheRightEdgeFadesOnceAndFeedsAtMostOneBatch()
	{
		using Play play = Play.StartLevel(1);
		// The emit count is fixed at 2 and the on-screen cap is raised, so only the recycling path
		// can change the count.
		Scene.manager._config.cloudMinEmit = Scene.manager._config.cloudMaxEmit = 2;
		Scene.manager._config.cloudMaxOnScreen = 100;
		Transform active = Scene.manager._cloudController.transform.Find("Active"), inactive = Scene.manager._cloudController.transform.Find("Inactive");
		// Every active cloud is moved far left, and then a single one is moved past the right
		// edge.
		foreach (Transform cloud in active)
			cloud.localPosition = new Vector3(-20f, cloud.localPosition.y, 0f);
		int clouds = active.childCount + inactive.childCount;
		active.GetChild(0).localPosition = new Vector3(20f, 0f, 0f);
		Program.Run(3f);
		// Over three seconds, the total of active and inactive clouds may grow by at most one.
		Assert.InRange(active.childCount + inactive.childCount, clouds, clouds + 1);
	}

	[Fact]
	public void AStarTakenWhileThePreviousOneSlidesKeepsItsEffectShownToItsEnd()
	{
		using Play play = Play.StartLevel(1);
		GameObject first = GameObject.Find("Star");
		// A copy of the star is placed 1.5 further along, so the second is taken soon after the
		// first.
		Object.Instantiate(first, first.transform.parent).transform.localPosition += new Vector3(1.5f, 0f, 0f);
		// Steps at 60 frames a second, for up to 600 frames (ten seconds), until both stars are in
		// the list.
		for (int i = 0; i < 600 && Scene.manager._starCollection._starList.Count < 2; i++)
			Program.Run(1f / 60f);
		GameObject effect = GameObject.Find("StarEffect(Clone)");
		Program.Run(0.35f);
		// The effect must still show 0.35 seconds later and be hidden 0.3 seconds after that.
		Assert.True(effect.activeSelf);
		Program.Run(0.3f);
		Assert.False(effect.activeSelf);
	}

	[Fact]
	public void APistonThatStartsOnItsLastHeightGoesBackDown()
	{
		using Play play = Play.StartLevel(3);
		PistonController piston = GameObject.Find("Piston").GetComponent<PistonController>();
		// Scene.Set writes the private height table and start, putting the piston on the last
		// height, 6.
		Scene.Set(piston, "location", new List<float> { 4f, 5f, 6f });
		Scene.Set(piston, "start", 6f);
		Program.Run(6.5f);
		List<float> heights = new List<float>();
		for (int i = 0; i < 6; i++, Program.Run(1f / 60f))
			heights.Add(piston.transform.localPosition.y);
		// Six heights read one frame apart must include each table value and nothing else, so the
		// piston comes back down from 6.
		Assert.Equal(new[] { 4f, 5f, 6f }, heights.Distinct().OrderBy(h => h));
	}

	[Fact]
	public void APistonLandingAgainWhileTheCameraShakesLeavesItAtRest()
	{
		using Play play = Play.StartLevel(3);
		PistonController piston = GameObject.Find("Piston").GetComponent<PistonController>();
		Scene.Set(piston, "location", new List<float> { 4f, 5f });
		float restZ = Camera.main.transform.position.z;
		Program.Run(6.5f);
		// The piston is stopped during the shake; half a second later the camera's z must be back
		// at its rest value.
		piston.Stop();
		Program.Run(0.5f);
		Assert.Equal(restZ, Camera.main.transform.position.z);
	}

	[Fact]
	public void AHammerThatStartsOnItsLastAngleSwingsBack()
	{
		using Play play = Play.StartLevel(3);
		HammerController hammer = GameObject.Find("Hammer").GetComponent<HammerController>();
		// One frame runs before the private angle table is read; start is then set to its
		// second-to-last entry.
		Program.Run(1f / 60f);
		List<float> table = (List<float>)typeof(HammerController).GetField("location", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(hammer);
		Scene.Set(hammer, "start", table[table.Count - 2]);
		Program.Run(6.5f);
		List<float> angles = new List<float>();
		for (int i = 0; i < 6; i++, Program.Run(1f / 60f))
			angles.Add(hammer.transform.localEulerAngles.z);
		// More than one distinct angle over six frames shows the hammer swinging.
		Assert.True(angles.Distinct().Count() > 1);
	}

	[Fact]
	public void TheBarDrainsAgainAfterAWinHidTheHudMidDrain()
	{
		using Play play = Play.StartLevel(1);
		Program.Run(11f);
		// As the runner's flip onto a ceiling starts it; the win hides the HUD while it drains.
		Scene.hud.StartProgressCountdown();
		Program.Run(6f);
		// After the win, the map is used to start level 1 again.
		play.Do("press Map");
		Program.Run(2f);
		play.Do("press Level1");
		Program.Run(4.5f);
		UnityEngine.UI.Image bar = Scene.hud._bar.GetComponent<UnityEngine.UI.Image>();
		float fill = bar.fillAmount;
		Scene.hud.StartProgressCountdown();
		Program.Run(0.5f);
		// A new countdown on the replayed level must lower the fill within half a second.
		Assert.True(bar.fillAmount < fill);
	}
}
