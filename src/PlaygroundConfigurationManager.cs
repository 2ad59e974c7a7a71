/*
 * Runs the playground scene of a runner game. It keeps run distance from the land's x position,
 * switches between endless, static and checkpoint platform modes, and resets the land,
 * backgrounds, characters and camera together. Awake builds the endless platform, characters and
 * enemies and starts a home endless run. InstanceLevel or InstanceTutorialLevel then set up a
 * chosen level, and StartRun and the countdown begin play. Distance counting moves from STARTING
 * to COUNTER in CountDownStart, then to RUNNING in StartDistaceCount or CountDownPlatformFinish,
 * after which Update derives the total each frame. Win and continue screens then record progress
 * in the player data.
 */
#region Using
using System;
using System.Collections;
using UnityEngine;
using System.Collections.Generic;
using Spine;
using UnityEngine.UI;
using Assets.Plugins.SmartLevelsMap.Scripts;
#endregion Using

/// <summary>
/// Awake stores each new instance in a static field, so GetInstance returns whichever instance most
/// recently ran Awake.
/// </summary>
public class PlaygroundConfigurationManager : MonoBehaviour
{
	/// <summary>
	/// Each Profiler sample counts the frames over this many seconds and divides by the real time
	/// that passed, so 30 frames in 0.5 s reads as 60 fps.
	/// </summary>
	private float _frequency = 0.5f;		//use to count profiler interval
	public Navigator _navigator;
	public float _dropObstacleDistance;
	public float _distanceDivider;
	#region NEED_TO_CLEAR

	/// <summary>
	/// Only RUNNING makes Update recompute _t_totalDistance. CountDownStart sets COUNTER,
	/// StartDistaceCount or CountDownPlatformFinish set RUNNING, and ResetDistaceRunning returns
	/// the state to STARTING.
	/// </summary>
	private RUNNINGSTATE                        _t_runningState;		//state of running calculation : RUNNING = calculating , STARTING = doing nothing , COUNTER = calculating pre run
	private int                                 _checkPointParentNumber;		//save index for checkpoint platform (use for restart from checkpoint)
	private int                                 _checkPoint_index;		//save index for checkpoint (use for restart from checkpoint)
	/// <summary>
	/// The land moves toward negative x, so total distance is this value minus the land's current
	/// x. After a checkpoint restart it holds the checkpoint distance plus the reset land x: with
	/// 40 saved and the land reset to -3 it is 37, and the land at -10 then gives 47.
	/// </summary>
	private float                               _t_distanceBeforeRun;		//save distance before running (use for counting total distance)
	/// <summary>
	/// Zero means no checkpoint was reached since the last reset. RestartLastCheckPoint and
	/// IsAvailableRestart both read it that way.
	/// </summary>
	private float                               _t_distanceCheckPoint;		//save distance when reach chckpoint (use for restart from checkpoint)
	public float                                _t_totalDistance;		//total distance

	public GameDefaultConfiguration             _config;		//reference for _config (contain all default value for playground)
	private float                               _currentCameraSize;		//use for save current camera size
	private float                               _currentJumpHeight;		//use for save current jump height
	private float                               _currentTimeTaken;		//use for save time taken when use jetpack or flappybird

	public GameObject                           _enemiesController;		//controller of enemies in the game
	public GameObject _missileController;

	public GameObject                           _cloudController;		//background controler

	public GameObject                           _land;		//gameobject _land - gameography for play ground
	public GameObject                           _back_background;		//gameobject _back_background - far landscape
	public GameObject                           _planet_background;		//gameobject _planet_background - far landscape

	/// <summary>
	/// ResetBackground picks this from _back_background or _planet_background. It is null until the
	/// first reset, and each reset hides the previous choice before picking again.
	/// </summary>
	private GameObject                          _far_background;		//gameobject _far_background - far background maybe _back_background
	public GameObject                           _front_background;		//gameobject _front_background - near landscape
	public GameObject                           _gradient_background;		//gameobject _gradient_background - gradient

	public GameObject                           _bonusAnimator;		//gameobject _bonus animation

	public ELVOVEXStarCollection                    _starCollection;		//use for controller star collection (use for reset star collection)
	public ELVOVEXTutorialController                _tutorialController;		//use for control tutorial
	public LevelController                      _levelControl;		//use for controll level selection
	public ELVOVEXWinScreenController               _winScreen;			//controll win screen
	public ELVOVEXContinueScreenController          _continueScreen;				//controll continue screen
	public GameController                       _uiController;			//controller (UI)
	public string[]                             _animationName;		//animation name for enemies
	#endregion NEED_TO_CLEAR

	#region BACKGROUND_
	public Text                                _frameRate;
	public Text                                _memoryConsumed;
	#endregion BACKGROUND_

	#region CharacterProperties
	private GameObject                          _character;		//main character
	private GameObject                          _characterSecondary;		//secondary character
	#endregion CharacterProperties
	#region CameraObject
	public GameObject                           _cameraFollower;
	#endregion CameraObject
	#region PLATFORM_MODE
	private MOVESTATUS                          _currentMoveStatus;		//current moving state
	/// <summary>
	/// Holds the size that SetCameraSize(ZOOM.IN) returns to. A zoom out saves it, and instancing
	/// or restarting a level sets it back to the normal size.
	/// </summary>
	private float                               _tempCameraSize;		//temp camera size
	[HideInInspector]
	public bool _isPaused;		//condition which said that game is paused or not
	private PLATFORM_MODE                       _platformMode;		//current run state
	#endregion PLATFORM_MODE

	[SerializeField]
	private BonusIdleEffectController _bonusIdleController;
	[SerializeField]
	private CoinsController _coinsController;
	
	
	
	/// <summary>
	/// Awake creates this list. Other components add and remove obstacle events here, and
	/// GetAnimateObstacle hands out the list itself, so callers see later changes.
	/// </summary>
	private List<ObstacleEvent>                 _animateObstacle;
	public BACKGROUND _currentBackground;		//current background type

	[HideInInspector]
	public int[]                                currentLevel{ get; set; }
	public int                                  _framesPerSec { get; protected set;}
	/// <summary>
	/// SetLevel sets this to -1 for single levels. Marathon code indexes with this value minus 1,
	/// so a marathon needs a number from 1.
	/// </summary>
	public int _levelMaraton{ get; set; }

	public void SetDropObstacle (List<GameObject> go)
	{
		// Only the primary character receives the drop obstacles.
		_character.GetComponent<RunnerController> ().AddDropObstacle (go);
	}
	public void SetIsDroppingObstacle (GameObject go)
	{
		_land.GetComponent<MovePlatform> ().SetIsDroppingObstacle (go);
	}

	public void AddBonusIdle (List<SpriteRenderer> render)
	{
		_bonusIdleController.AddSprites (render);
	}
	public void RemoveBonusIdle (List<SpriteRenderer> render)
	{
		_bonusIdleController.RemoveSprites (render);
	}
	public void AddCoins (List<SpriteRenderer> render)
	{
		_coinsController.AddSprites (render);
	}
	public void RemoveCoins (List<SpriteRenderer> render)
	{
		_coinsController.RemoveSprites (render);
	}
	public void RemoveCoin (SpriteRenderer render)
	{
		_coinsController.RemoveSprite (render);
	}

	public List<ObstacleEvent> GetAnimateObstacle ()
	{
		return _animateObstacle;
	}

	public void AddAnimateObstacles (List<ObstacleEvent> go)
	{
		// Duplicates are not checked, so the same event added twice appears twice, and each
		// removal call then takes out only one occurrence.
		foreach (ObstacleEvent g in go) {
			_animateObstacle.Add (g);
		}
	}

	public void RemoveAnimateObstacles (List<ObstacleEvent> go)
	{
		foreach (ObstacleEvent g in go) {
			if (_animateObstacle.Contains (g)) {
				_animateObstacle.Remove (g);
			}
		}
	}

	public void RemoveAnimateObstacle (ObstacleEvent go)
	{
		if (_animateObstacle.Contains (go)) {
			_animateObstacle.Remove (go);
		}
	}


	public void StartDistaceCount ()
	{
		// Acts only during the pre-run countdown, so calls made after running has begun do not
		// move the start point.
		if (_t_runningState == RUNNINGSTATE.COUNTER) {
			_t_distanceBeforeRun = _land.transform.position.x;
			_t_runningState = RUNNINGSTATE.RUNNING;		//start running calculation
		}
	}

	/// <summary>
	/// Records the platform and checkpoint to restart from and snapshots the current total. That
	/// snapshot becomes the non-zero marker that RestartLastCheckPoint checks.
	/// </summary>
	public void SetCheckPoint (int indexCheckPoint, Vector2 posCheckPoint, int indexPlatform)
	{
		_checkPointParentNumber = indexPlatform;
		_checkPoint_index = indexCheckPoint;
		_t_distanceCheckPoint = _t_totalDistance;
	}
	public void SetCheckPoint (int indexCheckPoint, Transform checkPoint)
	{
		// The platform index is the position of the checkpoint's parent object in the land's
		// prefab collection.
		SetCheckPoint (indexCheckPoint, checkPoint.localPosition, _land.GetComponent<MovePlatform> ().prefabs.IndexOf (checkPoint.parent.gameObject));
	}

	public int CheckPointPlatformNumber {
		get {
			return _checkPointParentNumber;
		}
	}

	public int CheckPoint_Index {
		get {
			return _checkPoint_index;
		}
	}

	public void ShowWinScreen ()
	{
		// Marathon with 3 or more stars scores 100, otherwise 90 plus 3 per star, so 2 stars give
		// 96. A single level scores 70 plus 10 per star, so 2 stars give 90. Player data is saved
		// and the game UI hidden before the win screen shows, and the camera then moves to the
		// land's end height.
		int result = 0;
		if (CheckIfLevelMarathon) {
			if (_starCollection._starList.Count >= 3) {
				result = 100;
			} else {
				result = 100 - 10 + _starCollection._starList.Count * 3;		//90-97
			}
		} else {
			result = 100 - 30 + _starCollection._starList.Count * 10;		//70 - 100
		}
		UpdatePlayerDataOnWin ();
		_uiController.gameObject.SetActive (false);
		_winScreen.ShowWinScreen (result, _starCollection._starList.Count);
		_cameraFollower.GetComponent<ZoomCamera> ().SetToWinningState (_land.GetComponent<MovePlatform> ().GetHeightEndPosition);
	}

	/// <summary>
	/// Updates the player data on win.
	/// </summary>
	public void UpdatePlayerDataOnWin ()
	{
		// Marks the level map for refresh before any record changes, for both single levels and
		// marathons.
		LevelsMap._isNeedUpdate = true;

		if (!CheckIfLevelMarathon) {
			// currentLevel[0] counts from 1, so level 1 uses index 0 of the achievement keys and
			// is posted as 0. Levels past the end of the key array unlock nothing but still post
			// and complete.
			int levelNumber = currentLevel [0] - 1;
			if (levelNumber < GameConstant.ARRAY_KEY_ACHIEVEMENT_UNLOCK_LEVEL.Length) {
				GameCenterService.UnlockAchievement (GameConstant.ARRAY_KEY_ACHIEVEMENT_UNLOCK_LEVEL [levelNumber]);
			}
			GameCenterService.PostScoreToLeaderboard (levelNumber, "LEADERBOARD_ID_PLACEHOLDER");

			LevelsMap.CompleteLevel (currentLevel [0], (byte)_starCollection._starList.Count);		//send to lvmap
		} else {
			// A value of -1, the single-level marker from SetLevel, skips the achievement and map
			// update, but the cloud save below still runs.
			if (_levelMaraton > -1) {
				GameCenterService.UnlockAchievement (GameConstant.ARRAY_KEY_ACHIEVEMENT_UNLCOK_MARATHON [_levelMaraton - 1]);
				LevelsMap.CompleteMarathon (_levelMaraton, (byte)_starCollection._starList.Count);
			}
		}
		Storage.SavePlayerDataToCloud ();
	}

	public bool CheckIfLevelMarathon {
		get {
			return currentLevel.Length >= 2;
		}
	}

	public void ShowContinueScreen (float percent)
	{
		// The percent is floored before scaling, so 50.7 becomes 50.
		int result = (int)Mathf.Floor (percent);

		_uiController.gameObject.SetActive (false);
		PlayerData data = GameDataController.getInstance._playerData;
		if (CheckIfLevelMarathon) {
			// Marathon percentages scale by 0.9, so 50 shows 45 and 100 reaches at most 90, the
			// lowest marathon win score. As in the single-level branch, only a higher value
			// replaces the stored one.
			result = (int)(result * 0.9f);

			if (data.levelMarathon [_levelMaraton - 1].completedPercent < result) {
				data.levelMarathon [_levelMaraton - 1].completedPercent = result;
			}
		} else {
			// Single levels scale to the 0-70 band below the win score, so 50% shows 35. As in
			// the marathon branch only a higher value is stored.
			result = (int)(result * 0.7f);
			if (data.level [currentLevel [0] - 1].percentCompleted < result) {
				data.level [currentLevel [0] - 1].percentCompleted = result;
			}
		}
		_continueScreen.ShowContinueScreen (result);
	}

	public void RestartLastCheckPoint ()
	{
		// Exactly zero means no checkpoint since the last distance reset. The level is then
		// rebuilt from its first section by RestartCurrentLevel and replayed through HomeRestart.
		if (_t_distanceCheckPoint == 0) {
			ELVOVEXServiceController.getInstance.flurryService.LogEvent (ELVOVEXFlurryService.restart_from_beginning);
			RestartCurrentLevel ();
			HomeRestart ();
		} else {
			ELVOVEXServiceController.getInstance.flurryService.LogEvent (ELVOVEXFlurryService.restart_last_check_point);

			// The mode must be set before the resets, because ResetLand, ResetCharacters and
			// ResetCamera all choose their positions from it.
			platformMode = PLATFORM_MODE.CHECKPOINT;
			ResetLand ();
			ResetBackground ();
			ResetCharacters ();
			ResetCamera ();
			IdleCharacterOnReset ();
			ResetGameComponents ();		//reset game components
			StartRun ();		//start run
			ResetTimeScaleCharacter ();
			AudioSystem.Instance ().RestartCurrentMusic ("music_playground");	//restart music
			// This runs after ResetLand, so the new land x is included and Update continues the
			// total from the checkpoint distance.
			_t_distanceBeforeRun = _t_distanceCheckPoint + _land.transform.position.x;
		}
	}

	public void HomeRestart ()
	{
		// Follows the same reset sequence as a checkpoint restart, but in static mode, so
		// everything is placed at the level start.
		_isPaused = false;
		platformMode = PLATFORM_MODE.STATIC;
		ResetLand ();
		ResetBackground ();
		ResetCharacters ();
		ResetCamera ();
		IdleCharacterOnReset ();
		ResetGameComponents ();		//reset game components
		StartRun ();		//start run
		ResetTimeScaleCharacter ();
		AudioSystem.Instance ().RestartCurrentMusic ("music_playground");		//restart music
	}
	public void ResetTimeScaleCharacter ()
	{
		// Restores the Spine playback speed that StopCharacterAnimation set to 0.
		_character.GetComponentInChildren<SkeletonAnimation> ().timeScale = 1.5f;
	}
	public void CountDownOnStart ()
	{
		// The coroutine is started by name because DisablePlayground stops it with
		// StopCoroutine(string), which in Unity only stops coroutines started by string.
		if (_isPaused) {
			return;
		}
		_uiController.ShowCountDown ();
		StartCoroutine ("CountDownStart");
	}
	public void StartRun ()
	{
		_isPaused = false;
		_uiController.gameObject.SetActive (true);
		StartCharacterAnimation ();
		StartBackgroundAnimation ();
		_land.GetComponent<MovePlatform> ().StartMove (GetLandMoveRatio ());
		_character.GetComponent<RunnerController> ().DoRun ();
	}
	public void HomeEndlessRun ()
	{
		_isPaused = false;
		platformMode = PLATFORM_MODE.ENDLESS;
		_uiController.gameObject.SetActive (false);
		ResetLand ();
		ResetBackground ();
		ResetCharacters ();
		ResetCamera ();
		IdleCharacterOnReset ();
		ResetGameComponents ();		//reset game components
		StartBackgroundAnimation ();		//start background
		_character.GetComponent<RunnerController> ().DoRunWithNotControllable ();
		ResetTimeScaleCharacter ();
		_land.GetComponent<MovePlatform> ().StartMove (GetLandMoveRatio ());
	}
	#region Character
	public Transform characterTransfrom {
		get {
			return _character.transform;
		}
	}

	private void ResetCharacters ()
	{
		_character.GetComponent<RunnerController> ().enabled = true;
		// Every branch moves the primary under the land's parent, not under the land. The mode
		// picks the spawn point: the checkpoint start raised 0.3, a fixed (0, 1.3) for endless, or
		// the level start shifted by the configured x and raised 0.35.
		if (platformMode == PLATFORM_MODE.CHECKPOINT) {
			_character.transform.parent = _land.transform.parent;
			Vector2 plPos = _land.GetComponent<MovePlatform> ().GetStartPositionFromCheckpoint;
			_character.GetComponent<RunnerController> ().DoReset (new Vector3 (plPos.x, plPos.y + 0.3f, _config.characterPosition.z));
		} else if (platformMode == PLATFORM_MODE.ENDLESS) {
			_character.transform.parent = _land.transform.parent;
			_character.GetComponent<RunnerController> ().DoReset (new Vector3 (0, 1.3f, _config.characterPosition.z));
		} else {
			_character.transform.parent = _land.transform.parent;
			_character.GetComponent<RunnerController> ().DoReset (new Vector3 (_land.GetComponent<MovePlatform> ().GetStartPositionFromBegin.x + _config.characterPosition.x, _land.GetComponent<MovePlatform> ().GetStartPositionFromBegin.y + 0.35f, _config.characterPosition.z));
		}
		_character.GetComponent<RunnerController> ()._isAlive = true;
		
		// The secondary is reset only when it exists and is active, and always to its configured
		// position whatever the mode.
		if (_characterSecondary != null && _characterSecondary.gameObject.activeSelf) {
			_characterSecondary.transform.parent = _land.transform.parent;
			_characterSecondary.GetComponent<RunnerController> ().DoReset (_config.characterSecondaryPosition);
			_characterSecondary.GetComponent<RunnerController> ().enabled = true;
		}
	}

	private void ResetGameComponents ()
	{
		_enemiesController.GetComponent<EnemyController> ().DeactivateAllEnemies ();
	}

	private void ResetCamera ()
	{
		// The camera is given the mode first, then placed: at a fixed (0, 1.5) for endless,
		// otherwise at the land's checkpoint camera position, which static restarts use as well.
		ZoomCamera camfol = _cameraFollower.GetComponent<ZoomCamera> ();
		camfol.ResetDistanceFromCharacter = platformMode;
		if (platformMode == PLATFORM_MODE.ENDLESS) {
			camfol.ResetPosition (new Vector2 (0, 1.5f));
		} else {
			camfol.ResetPosition (_land.GetComponent<MovePlatform> ().CamPositionCheckPoint);
		}
	}
	#endregion Chatacter

	public PLATFORM_MODE platformMode {
		get {
			return _platformMode;
		}
		set {
			_platformMode = value;
		}
	}
	public void SetStaticPlatformMode ()
	{
		platformMode = PLATFORM_MODE.STATIC;
	}
	public void SetCheckPointPlatformMode ()
	{
		platformMode = PLATFORM_MODE.CHECKPOINT;
	}
	public void CharacterDie ()
	{
		// Passes the index of the platform currently showing to the level controller's pause.
		_levelControl.LevelPause (_land.GetComponent<MovePlatform> ().indexPlatformShowing);
	}
	public void DisableRunnerController ()
	{
		if (_character != null) {
			_character.GetComponent<RunnerController> ().enabled = false;
		}
		if (_characterSecondary != null) {

			_characterSecondary.GetComponent<RunnerController> ().enabled = false;
		}
	}

	#region LevelHandling
	/// <summary>
	/// Sets in single level for running player.
	/// </summary>
	/// <param name="s">Level name to be instanciated.</param>
	public void SetSingleRunningSection (String s)
	{
		_currentCameraSize = _config.cameraNormalSize;
		_land.transform.localPosition = _config.landPosition;
		_land.GetComponent<MovePlatform> ().ResetWithCertainSection (s);
	}

	public void SetStaticRunningSection ()
	{
		_currentCameraSize = _config.cameraNormalSize;
		_land.transform.localPosition = _config.landPosition;
		_land.GetComponent<MovePlatform> ().ResetWithOrderSection ();
	}



	public void ResumeGame ()
	{
		// Reverses PauseGame: animations and scrolling restart and the "run_01" voice resumes.
		StartCharacterAnimation ();
		StartBackgroundAnimation ();
		_isPaused = false;
		AudioSystem.Instance ().ResumeVoice ("run_01");
	}
	#endregion LevelHandling	

	#region AnimationControl
	public void StartCharacterAnimation ()
	{
		_character.GetComponent<RunnerController> ()._isAlive = true;
		_character.GetComponent<RunnerController> ().DoRun ();
		_character.GetComponent<RunnerController> ()._particle.GetComponent<ParticleSystem> ().enableEmission = true;
		if (_characterSecondary.activeSelf) {
			_characterSecondary.GetComponent<RunnerController> ()._isAlive = true;
			_characterSecondary.GetComponent<RunnerController> ().DoRun ();
			_characterSecondary.GetComponent<RunnerController> ()._particle.GetComponent<ParticleSystem> ().enableEmission = true;
		}
	}

	public void StopCharacterAnimation ()
	{
		// A timeScale of 0 freezes the Spine skeleton. The primary's skeleton is looked up in its
		// children, the secondary's on its own object.
		_character.GetComponentInChildren<SkeletonAnimation> ().timeScale = 0;
		_character.GetComponent<RunnerController> ()._particle.GetComponent<ParticleSystem> ().enableEmission = false;
		if (_characterSecondary.activeSelf) {
			_characterSecondary.GetComponent<SkeletonAnimation> ().timeScale = 0;
			_characterSecondary.GetComponent<RunnerController> ()._particle.GetComponent<ParticleSystem> ().enableEmission = false;
		}
	}

	public void IdleCharacter ()
	{
		_character.GetComponent<RunnerController> ().DoIdle ();
		if (_characterSecondary.activeSelf) {
			_characterSecondary.GetComponent<RunnerController> ().DoIdle ();
		}
	}

	public void IdleCharacterOnReset ()
	{
		_character.GetComponent<RunnerController> ().DoIdleOnReset ();
		if (_characterSecondary.activeSelf) {
			_characterSecondary.GetComponent<RunnerController> ().DoIdleOnReset ();
		}
	}

	public void MoveCharacter ()
	{
		_character.GetComponent<RunnerController> ().DoRun ();
		if (_characterSecondary.activeSelf) {
			_characterSecondary.GetComponent<RunnerController> ().DoRun ();
		}
	}
	#endregion AnimationControl

	public void PauseGame ()
	{
		// Land and terrain speeds drop to 0 through StopBackgroundAnimation, and the running voice
		// is paused by name for ResumeGame to restore.
		StopCharacterAnimation ();
		StopBackgroundAnimation ();
		_isPaused = true;
		AudioSystem.Instance ().PauseVoiceByName ("run_01");
	}

	public void PausePlatform ()
	{
		// Stops scrolling only; character animation and audio keep playing.
		StopBackgroundAnimation ();
		_isPaused = true;
	}

	public void KillAllCharacter ()
	{
		// Only living characters get DoDie, so repeated calls do not replay the death. The
		// secondary must also exist and be active, and Unity's object-to-bool test is false for
		// destroyed objects.
		if (_character.GetComponent<RunnerController> ()._isAlive) {
			_character.GetComponent<RunnerController> ().DoDie ();
		}
		if (_characterSecondary && _characterSecondary.activeSelf && _characterSecondary.GetComponent<RunnerController> ()._isAlive) {
			_characterSecondary.GetComponent<RunnerController> ().DoDie ();
		}
	}

	public void DisablePlayground ()
	{
		// The name must match the one used in CountDownOnStart for the stop to take effect.
		StopCoroutine ("CountDownStart");
		_tutorialController.HideTutorial ();
		_continueScreen.HideContinueScreen ();
		_winScreen.HideWinScreen ();
	}

	#region Countdown Function
	public IEnumerator CountDownRestart ()
	{
		// Shows 3, 2, 1 on the UI timer one second apart, using scaled time, then clears the text
		// and starts the run.
		int count = 3;
		while (count > 0) {
			_uiController._timer.text = count.ToString ();
			yield return new WaitForSeconds (1);
			count--;
		}
		_uiController._timer.text = string.Empty;
		StartRun ();
	}
	/// <summary>
	/// Serves as a handler for the land's onDisablePlatform event. It starts distance counting from
	/// the current land x and unsubscribes itself, so later events do not restart the count.
	/// </summary>
	private void CountDownPlatformFinish ()
	{
		_t_distanceBeforeRun = _land.transform.position.x;
		_t_runningState = RUNNINGSTATE.RUNNING;		//start running calculation
		_land.GetComponent<MovePlatform> ().onDisablePlatform -= CountDownPlatformFinish;
	}
	private IEnumerator CountDownStart ()
	{
		// Setting COUNTER here is what lets StartDistaceCount switch to RUNNING. The coroutine
		// itself only shows three seconds of digits and one second of "Go !" before hiding the
		// countdown.
		_t_runningState = RUNNINGSTATE.COUNTER;		//start precount
		int count = 3;
		while (count > 0) {
			_uiController.SetTextCountDown (count.ToString ());
			yield return new WaitForSeconds (1);
			count--;
		}
		_uiController.SetTextCountDown ("Go !");
		yield return new WaitForSeconds (1);
		_uiController.HideCountDown ();
	}
	#endregion Countdown Function

	//#########################>>>Class Managing
	private static PlaygroundConfigurationManager      _instance;

	void Awake ()
	{
		// Order matters: the instance, background type, level array and obstacle list are set
		// first. The endless platform, characters and enemies are built before HomeEndlessRun uses
		// them. RUN status then sets camera size and jump height, and the last call flips the
		// secondary character's active state.
		_instance = this;
		_currentBackground = BACKGROUND.MOUNTAIN;
		currentLevel = new int[1];
		_animateObstacle = new List<ObstacleEvent> ();

		// The normal camera size times the aspect ratio, negated, gives the left screen edge; a
		// size of 5 at 16:9 gives about -8.89.
		_land.GetComponent<MovePlatform> ().SetScreenLeftEdge (-Camera.main.aspect * _config.cameraNormalSize / 1);
		InstanceEndlessPlatform ();
		InstanceCharacters ();
		InstanceEnemies ();
		HomeEndlessRun ();

		DoRun ();
		ActivateCharacterSecondary ();
	}

	void InstanceCharacters ()
	{
		// Two copies of the same character prefab are placed under this object's parent, and both
		// are wired to the UI and bonus animator and start not alive. Only the primary copy gets
		// the star collection, the tutorial controller and a reset to the origin.
		AssetsController cacheScript = AssetsController.getInstance;
		//instance character on "root"
		GameObject primaryChara = (GameObject)Instantiate (cacheScript.getCharacter("player","Ninja_Parent"));
		primaryChara.name = "Primary Character";			
		primaryChara.transform.SetParent (this.transform.parent);
		primaryChara.GetComponent<RunnerController> ().uiController = _uiController.GetComponent<GameController> ();
		primaryChara.GetComponent<RunnerController> ()._coinParticle = _bonusAnimator;
		primaryChara.GetComponent<RunnerController> ().DoReset (Vector3.zero);
		primaryChara.GetComponent<RunnerController> ()._isAlive = false;
		primaryChara.GetComponent<RunnerController> ()._starCollection = _starCollection;
		primaryChara.GetComponent<RunnerController> ()._tutorialController = _tutorialController;

		GameObject secondaryChara = (GameObject)Instantiate (cacheScript.getCharacter ("player","Ninja_Parent"));
		secondaryChara.name = "Secondary Character";
		secondaryChara.transform.SetParent (this.transform.parent);
		secondaryChara.GetComponent<RunnerController> ().uiController = _uiController.GetComponent<GameController> ();
		secondaryChara.GetComponent<RunnerController> ()._coinParticle = _bonusAnimator;
		secondaryChara.GetComponent<RunnerController> ()._isAlive = false;
	}

	void InstanceEnemies ()
	{
		GameObject enemyCache;
		// Each configured enemy prefab is created once under the enemies controller's second
		// child, so that controller needs at least two children.
		foreach (GameObject prefabEnemy in _config.enemies) {
			enemyCache = (GameObject)Instantiate (prefabEnemy);
			enemyCache.transform.SetParent (_enemiesController.transform.GetChild (1));
		}
	}

	void Update ()
	{
		// With 2 stored before the run and the land now at -18, the total is 20.
		if (_t_runningState == RUNNINGSTATE.RUNNING) {
			_t_totalDistance = -(_land.transform.position.x) + _t_distanceBeforeRun;
		}
	}
	void OnEnable ()
	{
	}
	public void SetLevel (int level)
	{
		// -1 marks "not a marathon", and the one-element array makes CheckIfLevelMarathon false.
		_levelMaraton = -1;
		this.currentLevel = new int[]{ level };
	}

	public void SetLevels (int[] level)
	{
		// Stores the caller's array itself. Two or more entries make it a marathon, and
		// _levelMaraton is not changed here.
		currentLevel = level;
	}
	
	
	

	/*########################Running Level#####################*/

	private void ResetDistaceRunning ()
	{
		_t_distanceBeforeRun = 0;	//reset _t_distanceBeforeRun
		_t_distanceCheckPoint = 0;	//reset _t_distanceCheckPoint
		_t_totalDistance = 0;		//reset _t_totalDistance
		_t_runningState = RUNNINGSTATE.STARTING;		//revert state to starting state
	}

	private void ResetLevelData ()
	{
		// Distance is cleared, collected stars come back and the continue screen resets before
		// stars are placed. Marathons get three random levels, and single levels enable the stars
		// of their one level.
		ResetDistaceRunning ();
		_starCollection.ReenableAllCollectedStar ();
		_continueScreen.ResetContinueScreen ();
		if (CheckIfLevelMarathon) {
			RandomStarsSelection ();
		} else {
			ResetStarSelection ();
		}
	}
	private void RandomStarsSelection ()
	{
		// Picks three entries without replacement from a copy of currentLevel, so no level repeats
		// unless it is listed twice. For {4, 7, 9, 12}, picking 7 leaves {4, 9, 12}, then 12
		// leaves {4, 9}, then 4. Fewer than three entries runs out and fails on the empty list.
		List<int> checkedLevel = new List<int>();
		int[] randomChecked = new int[3];

		foreach(int item in currentLevel){
			checkedLevel.Add(item);
		}

		int randomCheckedId = 0;
		for (int i = 0; i < 3; ++i) {
			randomCheckedId = UnityEngine.Random.Range (0, checkedLevel.Count);
			
			randomChecked[i] = checkedLevel[randomCheckedId];
			checkedLevel.RemoveAt(randomCheckedId);
		}
		_levelControl.SetRandomStar (randomChecked, currentLevel);		//randoming check star on each level
	}

	private void ResetStarSelection ()
	{
		_levelControl.SetEnableStarOnLevel (currentLevel[0]);		//enable star on that level
	}

	public void InstanceLevel (){
		// A level (not a marathon) listed with a tutorial plays it first while its record and the setting keep it on.
		PlayerData data = GameDataController.getInstance._playerData;
		if (!CheckIfLevelMarathon && GameDataController.getInstance._playerSetting.isTutorialEnable && Array.IndexOf (GameConstant.LevelWithTutorial, currentLevel [0]) >= 0
			&& data.level [currentLevel [0] - 1].isEnableTutorial) {
			InstanceTutorialLevel ();
			return;
		}
		// All three Instance methods share this sequence: mode, camera sizes, background type,
		// land sections, backgrounds, gradient and level data reset. They differ only in mode,
		// level array and the tutorial flag passed to InstanceSection.
		platformMode = PLATFORM_MODE.STATIC;			//set mode to static
		_tempCameraSize = _currentCameraSize = _config.cameraNormalSize;		//enable static camera
		_currentBackground = BACKGROUND.MOUNTAIN;

		_land.GetComponent<MovePlatform> ().InstanceSection (_config.landPosition, currentLevel, false, _currentBackground);		//run platform
		ResetBackground ();		//reset background
		// Must come after ResetBackground, which chooses the far layer and leaves it null before
		// the first reset.
		_far_background.GetComponent<MoveTerrain> ().InstanceBackground ();		//instance background position
		_front_background.GetComponent<MoveTerrain> ().InstanceBackground ();
		_gradient_background.GetComponent<GradientBackground> ().SwitchBackground (_currentBackground);
		ResetLevelData ();
	}

	public void InstanceTutorialLevel ()
	{
		platformMode = PLATFORM_MODE.STATIC;			//set mode to static
		_tempCameraSize = _currentCameraSize = _config.cameraNormalSize;		//enable static camera
		_currentBackground = BACKGROUND.MOUNTAIN;

		_land.GetComponent<MovePlatform> ().InstanceSection (_config.landPosition, currentLevel, true, _currentBackground);		//run platform

		ResetBackground ();		//reset background
		_far_background.GetComponent<MoveTerrain> ().InstanceBackground ();		//instance background position
		_front_background.GetComponent<MoveTerrain> ().InstanceBackground ();
		_gradient_background.GetComponent<GradientBackground> ().SwitchBackground (_currentBackground);
		ResetLevelData ();
	}

	private void InstanceEndlessPlatform ()
	{
		platformMode = PLATFORM_MODE.ENDLESS;			//set mode to endless
		_tempCameraSize = _currentCameraSize = _config.cameraNormalSize;		//enable static camera
		_currentBackground = BACKGROUND.MOUNTAIN;

		// Passes a fresh one-entry array {0} rather than currentLevel, and uses endless mode so
		// ResetBackground always picks the planet layer.
		_land.GetComponent<MovePlatform> ().InstanceSection (_config.landPosition, new int[1], false, _currentBackground);		//run platform
		ResetBackground ();		//reset background
		_far_background.GetComponent<MoveTerrain> ().InstanceBackground ();		//instance background position
		_front_background.GetComponent<MoveTerrain> ().InstanceBackground ();
		_gradient_background.GetComponent<GradientBackground> ().SwitchBackground (_currentBackground);
		ResetLevelData ();
	}

	public void RestartCurrentLevel ()
	{
		platformMode = PLATFORM_MODE.STATIC;			//set mode to static
		_tempCameraSize = _currentCameraSize = _config.cameraNormalSize;		//enable static camera
		// Rebuilds the land sections and level data only; backgrounds and characters are reset
		// later by HomeRestart or StartRun callers.
		_land.GetComponent<MovePlatform> ().RestartSection ();		//reset platform
		ResetLevelData ();
	}

	public void RestartAndRemoveTutorialLevel (List<GameObject> tutorialPlatform, Transform content)
	{
		_land.GetComponent<MovePlatform> ().RemovePlatformForStart (tutorialPlatform, content);
		RestartCurrentLevel ();
	}

	public bool IsAvailableRestart {
		get {
			return (_t_distanceCheckPoint > 0);
		}
	}

	//#######################Character Handling#####################
	public void SetCharacter (GameObject c)
	{
		_character = c;
	}

	public GameObject GetCharacter ()
	{
		return _character;
	}

	/* switch activation secondary character true for activated*/
	public bool ActivateCharacterSecondary ()
	{
		// Flips the secondary's active state and returns the new state: true when it was just
		// shown, false when hidden.
		bool resultActivate = false;
		if (_characterSecondary.activeSelf) {
			_characterSecondary.SetActive (false);
			resultActivate = false;
		} else {
			_characterSecondary.SetActive (true);
			resultActivate = true;
		}
		return resultActivate;
	}

	public void SetCharacterSecondary (GameObject c)
	{
		_characterSecondary = c;
	}

	/* use for getting secondary chracter from aniother _class*/
	public GameObject GetCharacterSecondary ()
	{
		return _characterSecondary;
	}


	//##################CHARACTER JUMPING#########################//
	public void SetIsHolding (bool ishold)
	{
		_character.GetComponent<RunnerController> ().isHolding = ishold;
	}
	public void DoRun ()
	{
		SetCurrentMoveStatus (MOVESTATUS.RUN);
	}
	public void DoJetPack ()
	{
		SetCurrentMoveStatus (MOVESTATUS.JETPACK);
	}
	public void DoFlappy ()
	{
		SetCurrentMoveStatus (MOVESTATUS.FLAPPY);
	}
	public void DoJump ()
	{
		_character.GetComponent<RunnerController> ().DoJump (_currentMoveStatus);
	}
	public void DoJumpCharacterSecondary ()
	{
		_characterSecondary.GetComponent<RunnerController> ().DoJump (_currentMoveStatus);
	}
	public MOVESTATUS getCurrentMovesStatus ()
	{
		return _currentMoveStatus;
	}
	//use for camera follower access size
	public float GetCameraSize ()
	{
		return _currentCameraSize;
	}

	public void SetCurrentCameraSize (float size)
	{
		_currentCameraSize = size;
	}
	public void SetNormalCameraSize (float size)
	{
		_config.cameraNormalSize = size;
	}
	//************* HANDELING ZOOMING CAMERA FOR DOUBLE LAYER AND SET DEFAULT CAMERA
	public void SetCameraSize (ZOOM z)
	{
		// A zoom out saves the current size before switching to the double-layer size, and IN
		// restores what was saved. Only the last saved size is kept, so OUT, OUT, IN ends at the
		// double-layer size.
		if (z == ZOOM.IN) {//for setting default camera
			_currentCameraSize = _tempCameraSize;
		} else {					//enable double layer camera
			_tempCameraSize = _currentCameraSize;
			_currentCameraSize = _config.cameraDoubleLayerSize;
		}
	}

	public float GetJumpHeight ()
	{
		return _currentJumpHeight;
	}
	//******** HANDELING MOVE STATUS >>
	public float JumpHeight ()
	{
		return _currentJumpHeight;
	}
	public float JetPackHeight ()
	{
		// Fixed at 0, unlike JumpHeight and FlappyHeight, which return the height set by
		// SetCurrentMoveStatus.
		return 0;
	}
	public float FlappyHeight ()
	{
		return _currentJumpHeight;
	}

	public float FallSpeed ()
	{
		// Gravity scaled by this frame's time gives a negative per-frame fall step; with gravity
		// 10 at 60 fps it is about -0.17.
		return (-_config.gravity * (Time.deltaTime));
	}
	public float JetPackFallSpeed ()
	{
		// Uses the fixed time set by SetCurrentMoveStatus instead of frame time, so with gravity
		// 10 a jetpack (0.4) gives -4 and flappy (4) gives -40.
		return (-_config.gravity * _currentTimeTaken);
	}
	// use to control all platform movement speed
	public float GetLandMoveRatio ()
	{
		return _config.landMoveRatio;
	}
	public void SetLandMoveRatio (int ratio)
	{
		// Writes into _config, so later StartRun and StartBackgroundAnimation calls use the new
		// ratio.
		_config.landMoveRatio = ratio;
	}

	public void SetCurrentMoveStatus (MOVESTATUS status)
	{
		// Each status sets camera size, jump height and fall time together. A status not listed
		// leaves those values as they were and only stores the status.
		switch (status) {
		case MOVESTATUS.RUN:
			_currentCameraSize = _config.cameraNormalSize;
			_currentJumpHeight = _config.jumpHeight;
			_currentTimeTaken = 2;		//not use
			break;
		case MOVESTATUS.JETPACK:
			_currentCameraSize = _config.cameraMaxSize;
			_currentJumpHeight = _config.jetPackHeight;
			_currentTimeTaken = 0.4f;
			break;
		case MOVESTATUS.FLAPPY:
			_currentCameraSize = _config.cameraMaxSize;
			_currentJumpHeight = _config.flappyHeight;
			_currentTimeTaken = 4;
			break;
		}
		_currentMoveStatus = status;
	}

	//######################2-Layer BACKGROUND##################

	#region backgroundHandling
	/*
	 * Reset landscape component into pre-defined position
	 */
	private void ResetLand ()
	{
		_land.GetComponent<MovePlatform> ().ResetPlatform (platformMode);
	}
	public void StopBackgroundAnimation ()
	{
		// Land speed is zeroed along with both terrain layers; StartBackgroundAnimation restores
		// all three from the config ratios.
		_land.GetComponent<MovePlatform> ().speed = 0;
		_front_background.GetComponent<MoveTerrain> ().SetSpeed (0);
		_far_background.GetComponent<MoveTerrain> ().SetSpeed (0);
		
	}
	
	public void StartBackgroundAnimation ()
	{
		_land.GetComponent<MovePlatform> ().speed = _config.landMoveRatio;
		_front_background.GetComponent<MoveTerrain> ().SetSpeed (_config.frontBG_MoveRatio);
		_far_background.GetComponent<MoveTerrain> ().SetSpeed (_config.backBG_MoveRatio);
		                    
	}

	private void ResetBackground ()
	{
		// The front layer is reactivated and the old far layer hidden. Outside endless mode,
		// Random.Range(0, 2) returns 0 or 1, so each far layer has even odds; endless always uses
		// the planet. The layer's mode is set before its own reset.
		if (!_front_background.activeSelf) {
			_front_background.SetActive (true);
		}
		_front_background.GetComponent<MoveTerrain> ().ResetBackground ();
		if (_far_background != null) {
			_far_background.SetActive (false);
			_far_background = null;
		}
		if (platformMode != PLATFORM_MODE.ENDLESS) {
			int prob = UnityEngine.Random.Range (0, 2);
			if (prob == 0) {
				_far_background = _back_background;
			} else {
				_far_background = _planet_background;
			}
			_far_background.GetComponent<MoveTerrain> ().mode = PLATFORM_MODE.STATIC;
		} else {
			_far_background = _planet_background;
			_far_background.GetComponent<MoveTerrain> ().mode = PLATFORM_MODE.ENDLESS;
		}
		_far_background.SetActive (true);
		_far_background.GetComponent<MoveTerrain> ().ResetBackground ();
	}
	#endregion backgroundHandling

	public static PlaygroundConfigurationManager GetInstance {
		get {
			return _instance;
		}
	}
	public void SetTouchPositionForEyeMove (Vector2 touch)
	{
		_character.GetComponent<RunnerController> ().SetTouchPosition (touch);
		if (_characterSecondary != null) {
			_characterSecondary.GetComponent<RunnerController> ().SetTouchPosition (touch);
		}
	}
	#region Profiler
	/// <summary>
	/// Loops until the object stops it. The wait uses scaled time, but the span is measured in real
	/// time, so a slowed timeScale lengthens the sample without skewing the rate.
	/// </summary>
	private IEnumerator Profiler() {
		while(true) {
			int lastFrameCount = Time.frameCount;
			float lastTime = Time.realtimeSinceStartup;
			
			yield return new WaitForSeconds(_frequency);
			
			float timeSpan = Time.realtimeSinceStartup - lastTime;
			int frameCount = Time.frameCount - lastFrameCount;
			
			_framesPerSec = Mathf.RoundToInt (frameCount / timeSpan);
			_frameRate.text = _framesPerSec.ToString() + " fps";
			
		}
	}
	#endregion Profiler
}
