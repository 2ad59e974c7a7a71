using UnityEngine;
using DataSaverPlugins.DataSaver;
using System.Collections.Generic;

/// <summary>
/// Player data.
/// </summary>
[System.Serializable]
public class PlayerData 
{
	public PlayerData()
	{
		// Initialize level data: a fresh game holds every level's and marathon's record, locked and unscored
		level = InstanceDefaultLevel();
		levelMarathon = InstanceNewMarathon();
	}

	[DataSaverElement]
	public int playerDataState
	{
		get; 
		set;
	}

	/// <summary>
	/// Level collection - hold every level data
	/// </summary>
	/// <value>The level.</value>
	public List<Level> level { get; set;}
	/// <summary>
	/// Marathon Level collection
	/// </summary>
	public List<LevelMarathon> levelMarathon { get; set;}

	/// <summary>
	/// Last level that player has completed or unlocked
	/// Use this to control next level unlocked
	/// Default has 0 mean no room is unlocked
	/// </summary>
	/// <value>The last level completed.</value>
	[DataSaverElement]
	public int lastLevelCompleted
	{
		get;
		set;
	}

	[DataSaverElement]
	public int lastMarathonCompleted
	{
		get;
		set;
	}

	/// <summary>
	/// Character holder
	/// </summary>
	/// <value>The current character used.</value>
	[DataSaverElement]
	public int currentCharacterUsed
	{
		get;
		set;
	}

	[DataSaverElement]
	public int refillBar
	{
		get;
		set;
	}

	/// <summary>
	/// Collected Golden items
	/// </summary>
	[DataSaverElement]
	public int coin
	{
		get;
		set;
	}

	public void increasePlayerDataState()
	{
		playerDataState ++;
	}

	public void AddRefillBar(int amount)
	{
		refillBar += amount;
		// The refill bar is capped at 5, for example 4 plus 3 stores 5; negative amounts are not
		// bounded below.
		if(refillBar > 5)
		{
			refillBar = 5;
		}
		// Written to PlayerPrefs right away, separately from the other saved fields.
		PlayerPrefs.SetInt("playerRefillBar", refillBar);
	}

	public bool isUnlockedLevel;

	/// <summary>
	/// Switchs the data to unlock the level 
	/// </summary>
	public void SwithDataToUnlock()
	{
		isUnlockedLevel = true;
		currentCharacterUsed = 0;
		refillBar = 5;
		level = InstanceNewLevel();
		levelMarathon=InstanceNewMarathon();
		// Marks all 29 created levels as done, so lastLevelCompleted becomes 29.
		lastLevelCompleted=level.Count;					
	}

	/// <summary>
	/// Switchs the data to default level 
	/// </summary>
	public void SwithDataToDefault()
	{
		isUnlockedLevel = false;
		currentCharacterUsed = 0;
		refillBar = 5;
		// Refills in place rather than replacing the lists, so any holder of the same list objects
		// sees a fresh game's records.
		level.Clear();
		levelMarathon.Clear();
		level.AddRange(InstanceDefaultLevel());
		levelMarathon.AddRange(InstanceNewMarathon());
		lastLevelCompleted = 0;
		// Only the reset to default zeroes the coins; unlocking keeps the coin count.
		coin = 0;
	}

	/// <summary>
	/// A fresh game's levels 1 to 29, locked and unscored.
	/// </summary>
	private List<Level> InstanceDefaultLevel()
	{
		List<Level> _tempLevel = new List<Level>();
		for (int i = 0; i < 29; i++)
		{
			_tempLevel.Add(new Level(i + 1));
		}
		return _tempLevel;
	}

	/// <summary>
	/// Instances the level .
	/// </summary>
	private List<Level> InstanceNewLevel()
	{
		List<Level> _tempLevel=new List<Level>();

		// Creates levels 1 to 29, all marked completed with no stars.
		for(int i = 0; i < 29; i ++)
		{
			Level _newLevel = new Level();
			_newLevel.levelNumber = i+1;
            _newLevel.isEnableTutorial = true;
            _newLevel.isCompleted = true;
            _newLevel.starCollection = 0;
			_tempLevel.Add (_newLevel);
		}

		return _tempLevel;
	}

	/// <summary>
	/// Instances the marathon.
	/// </summary>
	/// <returns>The marathon.</returns>
	private List<LevelMarathon> InstanceNewMarathon()
	{
		List<LevelMarathon> _tempMarathon= new List<LevelMarathon>();

		// Creates marathon stages 1 to 5, none completed.
		for(int i=0;i<5;i++)
		{
			LevelMarathon _newMarathon = new LevelMarathon();
			_newMarathon.levelMarathonNumber=i+1;
			_newMarathon.starCollection=0;
			_newMarathon.completedPercent=0;
			_newMarathon.isCompleted=false;
			_tempMarathon.Add(_newMarathon);
		}

		return _tempMarathon;
	}
	

}
