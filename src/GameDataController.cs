using UnityEngine;

/// <summary>
/// Player data controller - initializing and hold entire Player relative data
/// </summary>
public class GameDataController 
{
	private static GameDataController _instance;
	
	/// <summary>
	/// Private so that getInstance is the only way to get the object.
	/// </summary>
	private GameDataController () {}
	
	public static GameDataController getInstance
	{
		get
		{
			// Created lazily on first access, together with empty player data and settings, so
			// callers never see null members.
			if (_instance == null)
			{
				_instance = new GameDataController ();
				_instance._playerData = new PlayerData ();
				_instance._playerSetting = new PlayerSetting ();
			}
			return _instance;
		}
	}
	
	public PlayerData _playerData
	{
		get;
		set;
	}
	
	public PlayerSetting _playerSetting
	{
		get;
		set;
	}
}
