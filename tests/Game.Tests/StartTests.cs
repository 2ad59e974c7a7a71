/*
 * Checks the start: the splash shows once the scene loads, and after seven seconds home is open
 * with the splash animation gone and the land scrolling left behind the menu.
 */
using UnityEngine;
using Xunit;

public class StartTests
{
	[Fact]
	public void SplashLoadsTheGameThenHomeOpensWithTheAttractRunBehind()
	{
		using Play play = new Play();
		Scene.Load();
		Assert.True(Scene.layerSplash.activeSelf);
		Program.Run(7f);
		Assert.True(Scene.layerHome.activeSelf);
		Assert.False(Scene.layerLevelSelection.activeSelf);
		Assert.Null(Object.FindObjectOfType<AnimationSplash>());
		Assert.Contains("(button) Play", Program.Show());
		float x = Scene.manager._land.transform.position.x;
		Program.Run(1f);
		Assert.True(Scene.manager._land.transform.position.x < x);
	}
}
