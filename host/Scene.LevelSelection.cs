// The scene's level map: AnimationLevelSelection on its layer (the coins), the map's scroll content with the levels map,
// the "coming soon" sign, one button a level and the marathon's button, each of which starts its run in the playground
// as the game's map does.
using Assets.Plugins.SmartLevelsMap.Scripts;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scene
{
	/// <summary>The levels the playground builds (Level1 to Level3).</summary>
	const int MapLevels = 3;

	static partial void BuildLevelSelection()
	{
		AnimationLevelSelection animation = Add<AnimationLevelSelection>(layerLevelSelection);

		// The map's top bar: the player's coins and the way home.
		GameObject ui = Obj("UI", layerLevelSelection.transform);
		Image coin = Image("coin", ui.transform);
		Text coins = Text("Coins", ui.transform);
		Button("Home", ui.transform, () => navigator.NavigateLevelSelectionToHome());
		Set(animation, "UI", ui);
		Set(animation, "_gameController", hud);
		Set(animation, "_coinText", coins);
		Set(animation, "_coinSprite", coin);

		// The scrolled map: its content holds the levels map, the level buttons and the "coming soon" sign.
		GameObject map = Obj("Map", layerLevelSelection.transform);
		Add<ScrollRect>(map);
		ELVOVEXScrollContent scroll = Add<ELVOVEXScrollContent>(map);
		GameObject content = Obj("Content", map.transform);
		LevelsMap levelsMap = Add<LevelsMap>(content);
		for (int n = 1; n <= MapLevels; n++) LevelButton(content.transform, n);
		MarathonButton(content.transform, 1, new[] { 1, 2, 3 });
		GameObject comingSoon = Obj("ComingSoon", content.transform);
		Text("ComingSoonText", comingSoon.transform);
		Set(scroll, "scrollContent", (RectTransform)content.transform);
		Set(scroll, "comingSoon", (RectTransform)comingSoon.transform);
		Set(scroll, "_levelsMap", levelsMap);
	}

	/// <summary>A level on the map: its button plays the level.</summary>
	static void LevelButton(Transform content, int level)
	{
		MapButton<ELVOVEXLevelItem>(content, "Level" + level, level, () => manager.SetLevel(level)).level = level;
	}

	/// <summary>A marathon on the map: its button plays its levels in one run. The game picks one star in each of three
	/// of its levels, so a marathon holds three levels or more.</summary>
	static void MarathonButton(Transform content, int index, int[] levels)
	{
		ELVOVEXLevelMarathonItem item = MapButton<ELVOVEXLevelMarathonItem>(content, "Marathon" + index, index, () =>
		{
			manager.SetLevels(levels);
			manager._levelMaraton = index;
		});
		item.marathonIndex = index;
		item.level = levels;
	}

	/// <summary>A map entry: its button chooses the run, lays it and starts it in the playground (the countdown runs on
	/// the counter platform).</summary>
	static T MapButton<T>(Transform content, string name, int number, System.Action choose) where T : ELVOVEXLevel
	{
		Button button = Button(name, content, () =>
		{
			choose();
			manager.InstanceLevel();
			navigator.NavigateLevelSelectionToPlayground();
			manager.HomeRestart();
		});
		T item = Add<T>(button.gameObject);
		item._button = button;
		item._img = button.GetComponent<Image>();
		item._label = Text(name + "Label", button.transform, number.ToString());
		return item;
	}
}
