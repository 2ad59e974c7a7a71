// The scene's level map: AnimationLevelSelection on its layer (the coins), the map's scroll content with the levels map,
// the "coming soon" sign and one button a level, which starts that level in the playground as the game's map does.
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
		GameObject comingSoon = Obj("ComingSoon", content.transform);
		Text("ComingSoonText", comingSoon.transform);
		Set(scroll, "scrollContent", (RectTransform)content.transform);
		Set(scroll, "comingSoon", (RectTransform)comingSoon.transform);
		Set(scroll, "_levelsMap", levelsMap);
	}

	/// <summary>A level on the map: its button plays the level (the countdown runs on the counter platform).</summary>
	static void LevelButton(Transform content, int level)
	{
		Button button = Button("Level" + level, content, () =>
		{
			manager.SetLevel(level);
			manager.InstanceLevel();
			navigator.NavigateLevelSelectionToPlayground();
			manager.HomeRestart();
		});
		ELVOVEXLevelItem item = Add<ELVOVEXLevelItem>(button.gameObject);
		item.level = level;
		item._button = button;
		item._img = button.GetComponent<Image>();
		item._label = Text("Level" + level + "Label", button.transform, level.ToString());
	}
}
