/*
 * Level and LevelMarathon are serializable progress records, one per level and one per marathon
 * stage, with every property marked DataSaverElement. Each constructor starts a record unfinished,
 * with no stars and zero percent. Level also enables its tutorial but leaves hasTutorial at its
 * default false.
 */
using DataSaverPlugins.DataSaver;

/// <summary>
/// Level holder - hold the entire level data
/// </summary>
[System.Serializable]
public class Level  
{
	public Level(int number)
	{
		this.levelNumber = number;
		this.percentCompleted = 0;
		this.isCompleted = false;
		this.starCollection = 0;
        this.isEnableTutorial = true;
	}

	/// <summary>
	/// Leaves levelNumber at 0, so a caller must set the number afterwards, as
	/// PlayerData.InstanceNewLevel does for 1 to 29.
	/// </summary>
	public Level()
	{
		this.levelNumber = 0;
		this.percentCompleted = 0;
		this.isCompleted = false;
		this.starCollection = 0;
        this.isEnableTutorial = true;
	}

	[DataSaverElement]
	public int levelNumber
	{
		get;
		set;
	}

	[DataSaverElement]
	public int percentCompleted
	{
		get;
		set;
	}

	[DataSaverElement]
	public bool isCompleted
	{
		get;
		set;
	}

	[DataSaverElement]
	public byte starCollection
	{
		get;
		set;
	}

	[DataSaverElement]
	public bool hasTutorial
	{
		get;
		set;
	}

	[DataSaverElement]
	public bool isEnableTutorial
	{
		get;
		set;
	}

}

/// <summary>
/// Level marathon.
/// Use to hold entire data in marathon mode 
/// </summary>
[System.Serializable]
public class LevelMarathon
{
	public LevelMarathon()
	{
		this.levelMarathonNumber = 0;
		this.starCollection = 0;
		this.completedPercent = 0;
		this.isCompleted = false;
	}

	[DataSaverElement]
	public int levelMarathonNumber
	{
		get;
		set;
	}

	[DataSaverElement]
	public byte starCollection
	{
		get;
		set;
	}

	[DataSaverElement]
	public int completedPercent
	{
		get;
		set;
	}

	[DataSaverElement]
	public bool isCompleted
	{
		get;
		set;
	}
}
