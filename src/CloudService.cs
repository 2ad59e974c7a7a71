/*
 * Keeps the player's progress in step between local storage and three cloud snapshots. Awake loads
 * local data and Start signs in. The first successful sign-in requests the player, level and
 * marathon snapshots, and each arriving snapshot is parsed into one of three temp fields. Update
 * waits until CompleteSplashScreen has been called and all three temps are filled, then runs
 * checkConflict once. checkConflict either pushes local data to the cloud or asks the player
 * through a dialog, and Solution applies the answer.
 */
using UnityEngine;
using System.Text;
using DataSaverPlugins;
using System.Collections.Generic;

public class CloudService : MonoBehaviour
{
    /// <summary>
    /// Set on the first sign-in success, so later sign-ins do not request the snapshots again.
    /// </summary>
    private bool isLoadOnce = false;
    string decide = "Restore";
    string cancel = "Keep";
    string message = "Do you want to restore or keep";
    string title = "Conflict";
    /// <summary>
    /// Cloud copies are held here until all three snapshots have arrived. They are nulled again
    /// once the conflict is settled, either by overwriting the cloud or by choosing restore.
    /// </summary>
    PlayerData tempCloudData;
    List<Level> tempLevel;
    List<LevelMarathon> tempMarathon;

    // variables
    private bool _isShownConflictDialog = false;
    private bool isPlashScreenComplete = false;

    // Use this for initialization
    void Awake()
    {
        tempCloudData = null;
        tempLevel = null;
        tempMarathon = null;

        //Load data as 1st time
        Storage.LoadAllFromLocal();
        Debug.Log("Load data local at awake");
        Storage.DebugData(GameDataController.getInstance._playerData);

    }

    void Start()
    {

        _isShownConflictDialog = false;


        Prime31.PlayGameServices.authenticate();


    }

    void Update()
    {
        if (!isPlashScreenComplete)
        {
            return;
        }
        // Snapshots arrive one event at a time and in any order, so the check waits until none of
        // the three temps is null.
        if (tempCloudData != null && tempLevel != null && tempMarathon != null)
        {
            if (!_isShownConflictDialog)
            {
                // The flag is set before checkConflict so later frames skip the check; it is
                // cleared again only when the cloud is overwritten.
                _isShownConflictDialog = true;
                checkConflict();
            }
        }
    }


    void OnEnable()
    {
        Prime31.GPGManager.authenticationSucceededEvent += authenticationSucceededEvent;
        Prime31.GPGManager.authenticationFailedEvent += authenticationFailedEvent;
        Prime31.GPGManager.loadSnapshotSucceededEvent += loadSnapshotSucceededEvent;
        Prime31.GPGManager.loadSnapshotFailedEvent += loadSnapshotFailedEvent;
        Prime31.GPGManager.saveSnapshotFailedEvent += saveSnapshotFailedEvent;
        Prime31.GPGManager.saveSnapshotSucceededEvent += saveSnapshotSucceededEvent;
    }



    void OnDisable()
    {
        Prime31.GPGManager.authenticationSucceededEvent -= authenticationSucceededEvent;
        Prime31.GPGManager.authenticationFailedEvent -= authenticationFailedEvent;
        Prime31.GPGManager.loadSnapshotSucceededEvent -= loadSnapshotSucceededEvent;
        Prime31.GPGManager.loadSnapshotFailedEvent -= loadSnapshotFailedEvent;
        Prime31.GPGManager.saveSnapshotSucceededEvent -= saveSnapshotSucceededEvent;
        Prime31.GPGManager.saveSnapshotFailedEvent -= saveSnapshotFailedEvent;

    }

    /// <summary>
    /// Unity3d things
    /// </summary>
    /// <param name="pause"></param>
    public void OnApplicationPause(bool pause)
    {
        // Only the pause transition saves; resuming (pause false) does nothing here.
        if (pause)
        {
            ELVOVEXServiceController.getInstance.InitNotification();
            Storage.SaveAllToLocal();
            Debug.Log("Save On Pause success");

        }
    }

    /// <summary>
    /// Called from outside to let Update start checking; until then, loaded cloud data just waits
    /// in the temps.
    /// </summary>
    public void CompleteSplashScreen()
    {
        isPlashScreenComplete = true;
    }

    public void checkConflict()
    {
        Debug.Log("Check Conflict  Temp" + tempCloudData.playerDataState + "\t current" + GameDataController.getInstance._playerData.playerDataState);
        // playerDataState acts as a version number. With cloud 3 and local 3 (or local 5), the
        // local data wins and is written over the cloud without asking. With cloud 5 and local 3,
        // the dialog is shown.
        if (tempCloudData.playerDataState <= GameDataController.getInstance._playerData.playerDataState)
        {
            Storage.SavePlayerDataToCloud();
            Debug.Log("Data after sync :\n");
            Storage.DebugData(GameDataController.getInstance._playerData);
            Debug.Log("override cloud");
            tempCloudData = null;
            tempLevel = null;
            tempMarathon = null;
            // Clearing the flag lets a later full set of snapshots be checked again.
            _isShownConflictDialog = false;
            return;
        }
        else
        {
            Debug.Log("\nSHOW DIALOG BOX\n");
            // Dialog texts come from the current language and replace the English defaults held in
            // the fields.
            Fenvivan.Language.ELVOVEXGameLanguageWord gameLanguageWord = ELVOVEXServiceController.getInstance.LanguageWord;
            decide = gameLanguageWord.synchronise_agree;
            cancel = gameLanguageWord.synchronise_cancel;
            title = gameLanguageWord.synchronise_title;
            message = gameLanguageWord.synchronise_message;

            Navigator.GetInstance.ShowHome();
            DialogManager manager = DialogManager.Instance;
            manager.SetLabel(decide, cancel, "CLOSE");
            manager.ShowSelectDialog(title, message, (result) => { Solution(result); });
        }
    }

    /// <summary>
    /// A true result takes the cloud data. A false result keeps the local data and writes it both
    /// locally and to the cloud through Storage.SaveAll. In the false case the temps stay filled
    /// and the flag stays set, so Update does not raise the dialog again.
    /// </summary>
    void Solution(bool result)
    {
        if (result)
        {
            //Use data from clound
            GameDataController.getInstance._playerData = tempCloudData;
            tempCloudData = null;

            // The level and marathon lists come from their own snapshots and replace those in the
            // parsed player object.
            GameDataController.getInstance._playerData.level = tempLevel;
            GameDataController.getInstance._playerData.levelMarathon = tempMarathon;
            tempLevel = null;
            tempMarathon = null;
			// A positive _extraBatchIdle is passed to UpdateRefillBar and then zeroed, so it is
			// applied only once on top of the restored data.
			if(ELVOVEXServiceController.getInstance._extraBatchIdle>0)
			{
				PlaygroundConfigurationManager.GetInstance._uiController.UpdateRefillBar(ELVOVEXServiceController.getInstance._extraBatchIdle);
				ELVOVEXServiceController.getInstance._extraBatchIdle=0;
			}
			ELVOVEXServiceController.getInstance.OnResetData();

        }
        else
        {
            //Save my own data to cloud
            Storage.SaveAll();
        }
    }


    #region reload snapshot
    void authenticationSucceededEvent(string param)
    {
        if (!isLoadOnce)
        {
            Debug.Log("Load Cloud On Authen. Success");
            isLoadOnce = true;

            Storage.LoadPlayerDataFromCloud();
        }
    }

    void authenticationFailedEvent(string param)
    {

        Debug.Log("Load Cloud On Authen. Failed");


    }

    void loadSnapshotSucceededEvent(Prime31.GPGSnapshot snapshot)
    {
        Debug.Log("loadSnapshotSucceededEvent");
        // Snapshot bytes are read as UTF-8 JSON. An empty payload is ignored, which leaves the
        // matching temp null, so the conflict check does not start.
        string str = System.Text.Encoding.UTF8.GetString(snapshot.snapshotData);
        Debug.Log("Recover Data :" + str);
        if (!string.IsNullOrEmpty(str))
        {
            // These names match the ones Storage uses when saving; a snapshot with any other name
            // is ignored.
            if (snapshot.metadata.name.Equals("Runner_Level_1"))
            {
                Debug.Log("level load");
                tempLevel = DataSaver.JSON.DeserializeObject<List<Level>> (System.Text.Encoding.UTF8.GetString(snapshot.snapshotData));

            }
            else if (snapshot.metadata.name.Equals("Runner_Data_1"))
            {
                Debug.Log("player load");
                tempCloudData = DataSaver.JSON.DeserializeObject<PlayerData> (System.Text.Encoding.UTF8.GetString(snapshot.snapshotData));
                Debug.Log("Cloud : " + tempCloudData.playerDataState + "\t Local : " + GameDataController.getInstance._playerData.playerDataState);
            }
            else if (snapshot.metadata.name.Equals("Runner_Marathon_1"))
            {
                Debug.Log("Marathon load");
                tempMarathon = DataSaver.JSON.DeserializeObject<List<LevelMarathon>> (System.Text.Encoding.UTF8.GetString(snapshot.snapshotData));
            }
        }

    }
    /// <summary>
    /// A failure is only logged, and the matching temp stays null.
    /// </summary>
    void loadSnapshotFailedEvent(string error)
    {
        Debug.Log("loadSnapshotFailedEvent: " + error);
    }

    void saveSnapshotSucceededEvent()
    {
        Debug.Log("saveSnapshotSucceededEvent");

    }

    void saveSnapshotFailedEvent(string error)
    {
        Debug.Log("saveSnapshotFailedEvent: " + error);

    }
    #endregion
}
