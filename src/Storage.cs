/*
 * Static save and load routines for player settings and progress. Local storage uses PlayerPrefs,
 * with PlayerPrefsX for booleans. Cloud storage writes three separate UTF-8 JSON snapshots: the
 * player object, the level list and the marathon list. Loading from the cloud only requests the
 * snapshots, and the data comes back through the snapshot events that CloudService handles. Loads
 * replace GameDataController.getInstance's _playerData and _playerSetting whole.
 */
using UnityEngine;
using Prime31;
using DataSaverPlugins;
using System.Text;
using System.Collections.Generic;

public class Storage
{

    public static void SaveAllToLocal()
    {
        SaveSetting();
        SavePlayerDataToLocal();

    }

    /// <summary>
    /// The local write happens first, then the cloud write.
    /// </summary>
    public static void SaveAll()
    {
        SaveAllToLocal();
        SavePlayerDataToCloud();
    }   
    /// <summary>
    /// Keys here must match those in LoadSetting; the notification and tutorial keys differ from
    /// their field names.
    /// </summary>
    public static void SaveSetting()
    {
        PlayerSetting setting = GameDataController.getInstance._playerSetting;
        PlayerPrefsX.SetBool("isSoundEnabled", setting.isSoundEnabled);
        PlayerPrefsX.SetBool("isSoundFxEnabled", setting.isSoundFxEnabled);
        PlayerPrefsX.SetBool("isEnableNotification", setting.isNotificationEnable);
        PlayerPrefsX.SetBool("isEnableTutorial", setting.isTutorialEnable);
        PlayerPrefsX.SetBool("doReceivedIncentive", setting.doReceivedIncentive);
        PlayerPrefsX.SetBool("playerDataIsNoAds", setting.isNoAds);
		Debug.Log("Remove Ads"+GameDataController.getInstance._playerSetting.isNoAds);
        Debug.Log("\n Setting save completed \n");

    }


    /// <summary>
    /// Sends three snapshots in separate calls: player object, then levels, then marathon. Their
    /// names must stay equal to those checked in CloudService.loadSnapshotSucceededEvent.
    /// </summary>
    public static void SavePlayerDataToCloud()
    {
        PlayerData player = GameDataController.getInstance._playerData;
        SavePlayerData();
        SavePlayerLevel();
        SavePlayerMarathon();
        Debug.Log("Data after save");
        DebugData(GameDataController.getInstance._playerData);

        Debug.Log("Save data to cloud completed");
    }

    public static void SavePlayerData()
    {
        PlayerData player = GameDataController.getInstance._playerData;
        string playerData = DataSaver.JSON.SerializeObject(player);
        Debug.Log("Save Player Data" + playerData);

        var bytes = System.Text.Encoding.UTF8.GetBytes(playerData);
        // All three snapshots are saved with the Longest conflict policy.
        Prime31.PlayGameServices.saveSnapshot("Runner_Data_1", true, bytes, "PlayerData", Prime31.GPGSnapshotConflictPolicy.Longest);
    }

    public static void SavePlayerLevel()
    {
        PlayerData player = GameDataController.getInstance._playerData;
        string level = DataSaver.JSON.SerializeObject(player.level);
        Debug.Log("Save Player Level" + level);

        var bytes = System.Text.Encoding.UTF8.GetBytes(level);
        Prime31.PlayGameServices.saveSnapshot("Runner_Level_1", true, bytes, "Level", Prime31.GPGSnapshotConflictPolicy.Longest);
    }
    public static void SavePlayerMarathon()
    {
        PlayerData player = GameDataController.getInstance._playerData;
        string marathon = DataSaver.JSON.SerializeObject(player.levelMarathon);
        Debug.Log("Save Player Marathon" + marathon);
        var bytes = System.Text.Encoding.UTF8.GetBytes(marathon);
        Prime31.PlayGameServices.saveSnapshot("Runner_Marathon_1", true, bytes, "Marathon", Prime31.GPGSnapshotConflictPolicy.Longest);
    }

    public static void SavePlayerDataToLocal()
    {
        PlayerData player = GameDataController.getInstance._playerData;
        // playerDataState is stored so that checkConflict can later compare it with the cloud
        // copy's value.
        PlayerPrefs.SetInt("playerDataState", player.playerDataState);
        PlayerPrefs.SetString("playerDataLevel", DataSaver.JSON.SerializeObject(player.level));
        PlayerPrefs.SetString("playerDataLevelMarathon", DataSaver.JSON.SerializeObject(player.levelMarathon));
        PlayerPrefs.SetInt("playerLastLevelCompleted", player.lastLevelCompleted);
        PlayerPrefs.SetInt("playerLastMarathonCompleted", player.lastMarathonCompleted);
        PlayerPrefs.SetInt("currentCharacterUsed", player.currentCharacterUsed);
        PlayerPrefs.SetInt("playerRefillBar", player.refillBar);
        PlayerPrefs.SetInt("playerCoin", player.coin);
        Debug.Log("Save data local completed ");
    }

    /// <summary>
    /// Builds a new PlayerData instead of changing the current one, so any field not read here
    /// keeps the PlayerData default.
    /// </summary>
    public static void LoadPlayerDataFromLocal()
    {
        PlayerData player = new PlayerData();
        player.playerDataState = PlayerPrefs.GetInt("playerDataState", 0);
        Debug.Log("Loading Data From local");
        string tempData = PlayerPrefs.GetString("playerDataLevel");
        Debug.Log("Local Data" + tempData);
        if (System.String.IsNullOrEmpty(tempData) == false)
        {
            List<Level> tempLevel = DataSaver.JSON.DeserializeObject<List<Level>> (tempData);
            // A stored list is used only if it parses to at least one element. An empty string or
            // an empty list keeps the new PlayerData's default list.
            if (tempLevel.Count >= 1)
            {
                player.level = tempLevel;
            }
        }
        tempData = PlayerPrefs.GetString("playerDataLevelMarathon");
        Debug.Log("Local Marathon Data" + tempData);
        if (System.String.IsNullOrEmpty(tempData) == false)
        {
            List<LevelMarathon> tempMarathon = DataSaver.JSON.DeserializeObject<List<LevelMarathon>> (tempData);
            if (tempMarathon.Count >= 1)
            {
                player.levelMarathon = tempMarathon;
            }
        }

        player.lastLevelCompleted = PlayerPrefs.GetInt("playerLastLevelCompleted", 0);
        player.lastMarathonCompleted = PlayerPrefs.GetInt("playerLastMarathonCompleted", 0);
        player.currentCharacterUsed = PlayerPrefs.GetInt("currentCharacterUsed", 0);
        // Missing keys default to 0, except refillBar, which starts at 1.
        player.refillBar = PlayerPrefs.GetInt("playerRefillBar", 1);
        player.coin = PlayerPrefs.GetInt("playerCoin", 0);
        GameDataController.getInstance._playerData = player;
        Debug.Log("Load data local completed");
    }

    public static void LoadSetting()
    {
        PlayerSetting setting = new PlayerSetting();
        setting.isSoundEnabled = PlayerPrefsX.GetBool("isSoundEnabled", true);
        setting.isSoundFxEnabled = PlayerPrefsX.GetBool("isSoundFxEnabled", true);
        setting.isNotificationEnable = PlayerPrefsX.GetBool("isEnableNotification", true);
        setting.isTutorialEnable = PlayerPrefsX.GetBool("isEnableTutorial", true);
        setting.doReceivedIncentive = PlayerPrefsX.GetBool("doReceivedIncentive", true);
        setting.isNoAds = PlayerPrefsX.GetBool("playerDataIsNoAds", false);
        Debug.Log("Remove Ads" + setting.isNoAds);
		GameDataController.getInstance._playerSetting = setting;
        Debug.Log("Setting load completed");
    }

    /// <summary>
    /// Local data is set at once, but the cloud part only starts requests, so LoadAll returns
    /// before any cloud data exists.
    /// </summary>
    public static void LoadAll()
    {
        LoadAllFromLocal();
        LoadPlayerDataFromCloud();
    }

    public static void LoadAllFromLocal()
    {
        //Load local data
        LoadSetting();
        LoadPlayerDataFromLocal();
    }

    /// <summary>
    /// Returns null. The three snapshots requested here arrive through loadSnapshotSucceededEvent,
    /// where CloudService parses them by name.
    /// </summary>
    public static PlayerData LoadPlayerDataFromCloud()
    {
        Debug.Log("Cloud Loading\t");

        PlayGameServices.loadSnapshot("Runner_Data_1");
        PlayGameServices.loadSnapshot("Runner_Marathon_1");
        PlayGameServices.loadSnapshot("Runner_Level_1");

        Debug.Log("Load data from cloud");
        return null;
    }



    #region Debug Functions

    /// <summary>
    /// Reads level.Count and levelMarathon.Count, so both lists must be non-null.
    /// </summary>
    public static void DebugData(PlayerData play)
    {
        Debug.Log("All Player Data debug" + "\nData state" + play.playerDataState + "\nLevel count" + play.level.Count + "\nMarathon count" + play.levelMarathon.Count + "\nLast level completed " + play.lastLevelCompleted + "\nLast Marathon Completed " + play.lastMarathonCompleted + "\nCurrent Character used " + play.currentCharacterUsed + "\nRefill bar" + play.refillBar);
    }

    public static void DebugSetting()
    {
    }
    #endregion
}
