using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>A fresh game for each test: an empty data folder, a forgotten engine and stand-in state, and the game's
/// singletons and static callbacks cleared, as when the program starts anew.</summary>
public sealed class Play : IDisposable
{
	public readonly string DataDir = Directory.CreateTempSubdirectory("game-test").FullName;

	public Play()
	{
		Environment.SetEnvironmentVariable("GAME_DATA_DIR", DataDir);
		Restart();
	}

	/// <summary>A new run of the game on the same data folder.</summary>
	public void Restart()
	{
		PlayerLoop.Reset();
		Assembly game = typeof(Navigator).Assembly;
		foreach (FieldInfo f in game.GetTypes().Where(t => !t.IsGenericTypeDefinition).SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)))
			if (!f.IsLiteral && !f.IsInitOnly && (typeof(Delegate).IsAssignableFrom(f.FieldType) || f.FieldType.Assembly == game && f.FieldType.IsClass))
				f.SetValue(null, null);
			else if (!f.IsLiteral && f.GetValue(null) is System.Collections.IList list && !list.IsFixedSize)
				list.Clear();
		DialogManager.Instance.Clear();
		Soomla.Store.StoreInventory.ResetForTest();
		Prime31.PlayGameServices.ResetForTest();
		Batch.BatchPlugin.ResetForTest();
		Facebook.Unity.FB.SetTestUser(null);
		MoPub.ResetForTest();
		Assets.Plugins.SmartLevelsMap.Scripts.LevelsMap._isNeedUpdate = false;
	}

	/// <summary>Loads the start program's scene and runs it until the splash has opened home.</summary>
	public void Start()
	{
		Scene.Load();
		Program.Run(7f);
	}

	/// <summary>A fresh game that starts the level from the map with the tutorial switched off; before runs first.</summary>
	public static Play StartLevel(int level, Action before = null)
	{
		Play play = new Play();
		play.Start();
		GameDataController.getInstance._playerSetting.isTutorialEnable = false;
		before?.Invoke();
		play.Do("press Play");
		play.Do("press Level" + level);
		return play;
	}

	public string Do(string command)
	{
		string[] words = command.Split(new[] { ' ' }, 2);
		return Program.Command(words[0], words.Length > 1 ? words[1] : "");
	}

	public void Dispose() { Directory.Delete(DataDir, true); }
}
