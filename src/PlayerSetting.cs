using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Only the sound flags are read by AudioSystem; each setting is checked on every call, so toggling
/// it stops new playback only.
/// </summary>
public class PlayerSetting {
	public bool isNoAds = false;
	public bool doReceivedIncentive = false;
	public bool isSoundEnabled = true; //This corresponds to Background music
	public bool isSoundFxEnabled = true; //This corresponds to in-game sound effects such as button click etc
	public bool isTutorialEnable = true;
	public bool isNotificationEnable = true;
}
