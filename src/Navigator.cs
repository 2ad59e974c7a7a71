/*
 * Switches screens by activating and deactivating layer GameObjects, and records a GameState that
 * Update reads to route the Escape (Android back) key. Awake publishes the component through
 * GetInstance and shows the splash layer. Start asks the playground manager's level control to set
 * up its platforms. Navigation methods log analytics, play audio and then call ChangeGameState.
 * The state is what decides the back action, and NONE turns back handling off until another screen
 * sets a state.
 */
using UnityEngine;
using Fenvivan.Facebook;
using Fenvivan.Language;
using System;
using UnityEngine.EventSystems;

public class Navigator : MonoBehaviour 
{
	public enum GameState
	{
		NONE,
		HOME_SCREEN,
		MORE_GAME_SCREEN,
		SETTING_SCREEN,
		LEADERBOARD_SCREEN,
		MAP_SCREEN,
		FENVIVAN_INTERSTITAL
	}

	#region Editor
	public GameObject LayerSplash;
	public GameObject LayerHome;
	public GameObject LayerLevelSelection;
	public GameObject LayerPlayGround;
	public GameObject LayerOption;

	public PlaygroundConfigurationManager gameManger;

	#endregion

	#region private
	private GameObject current;
	private GameObject next;
	private Vector3 destPosition;
	/// <summary>
	/// Assigned in Awake, so GetInstance returns null if it is read before any Navigator has
	/// awoken.
	/// </summary>
	private static Navigator _instance;

	[SerializeField]
	private MoreGame moreGame;

	[SerializeField]
	private ELVOVEXFacebookLeaderboard leaderboard;

	
	#endregion

	#region Getter Setter
	public static Navigator GetInstance
	{get{
			return _instance;
		}
	}
	#endregion

	#region private
	/// <summary>
	/// Starts as NONE, the first enum member, so the back key does nothing until a navigation
	/// method sets a state.
	/// </summary>
	private GameState gameState;
	#endregion

	#region MonoBehavior

	void Awake () 
	{
		_instance = this;
		LayerSplash.SetActive(true);
	}

	void Start () 
	{
		gameManger._levelControl.InitLevelPlatform();
	}

	#endregion

	#region Navigation Handler

	public void NavigateFromSplashToHome()
	{
		LayerSplash.SetActive(false);
		ShowHomeReset();
		LayerPlayGround.SetActive(true);
	}

	public void NavigateFromHomeToLevelSelection()
	{
		ELVOVEXServiceController.getInstance.flurryService.LogEvent(ELVOVEXFlurryService.Map_screen);
		AudioSystem.Instance().PlayVoice("menu");
		LayerHome.SetActive(false);
		ShowLevelSelection();
		gameManger.PauseGame();
		AudioSystem.Instance().PlayLoopMusic("music_home_map");
		ChangeGameState(GameState.MAP_SCREEN);

	}

	public void NavigateLevelSelectionToPlayground()
	{
		ELVOVEXServiceController.getInstance.flurryService.LogEvent(ELVOVEXFlurryService.Play_screen);

		// Increments the saved player-data counter on every entry to the playground.
		GameDataController.getInstance._playerData.increasePlayerDataState();
		LayerPlayGround.SetActive(true);
		LayerLevelSelection.SetActive(false);
		AudioSystem.Instance().PlayLoopMusic("music_playground");
	}


	public void NavigateLevelSelectionToHome()
	{
		AudioSystem.Instance().PlayVoice("menu");
		ELVOVEXServiceController.getInstance.flurryService.LogEvent(ELVOVEXFlurryService.Home_screen);
		ELVOVEXServiceController.getInstance.rateSystem.LogCount();

		LayerLevelSelection.SetActive(false);
		ShowHomeReset();
		gameManger.HomeEndlessRun();
		ELVOVEXServiceController.getInstance.ShowHomeInterstitial();

		ChangeGameState(GameState.HOME_SCREEN);
	}

	public void ShowHomeReset()
	{
		LayerHome.SetActive(true);
		LayerHome.GetComponent<AnimationHome>().HomeReset.SetActive(true);

		AudioSystem.Instance().PlayLoopMusic("music_home_map");
	}

	public void ShowShop()
	{
		LayerOption.SetActive (true);
		LayerOption.GetComponent<AnimationOption> ().ShowShop ();
	}

	public void ShowSetting()
	{
		AudioSystem.Instance().PlayVoice("menu");
		LayerOption.SetActive (true);
		LayerOption.GetComponent<AnimationOption> ().ShowSetting ();
		ELVOVEXServiceController.getInstance.flurryService.LogEvent(ELVOVEXFlurryService.Setting_screen);
	}

	public void ShowConflict()
	{
		LayerOption.SetActive (true);
		LayerOption.GetComponent<AnimationOption> ().ShowConflict ();  
	}

	public void ShowLevelSelection()
	{
		LayerLevelSelection.SetActive(true);
	}

	/// <summary>
	/// cancelAll(true) stops every LeanTween tween and still runs its completion callbacks. After
	/// that, the method tears down the playground, the options and the more-game panel.
	/// ShowHomeReset runs last so the home layer is re-enabled after DisableUI.
	/// </summary>
	public void ShowHome()
	{
		LeanTween.cancelAll(true);

		ELVOVEXServiceController.getInstance.HideBanner();
		gameManger.DisablePlayground();

		LayerHome.GetComponent<AnimationHome>().DisableUI();
		LayerOption.SetActive (false);

		LayerLevelSelection.SetActive(false);
		HideMoreGame();
		LayerOption.GetComponent<AnimationOption> ().QuickSetting ();
		ELVOVEXServiceController.getInstance.flurryService.LogEvent(ELVOVEXFlurryService.Home_screen);
		gameManger.HomeEndlessRun();

		ChangeGameState(GameState.HOME_SCREEN);
		ShowHomeReset();
	}

	public void ShowMoreGame()
	{
		moreGame.Show();
	}

	#endregion

	#region Navigation Helper
	/// <summary>
	/// Disables the button's EventTrigger while it runs, so taps cannot restart it. It scales the
	/// button to 1.3 over 0.1s, then back to 1 over 0.6s with an elastic ease. Only then does it
	/// run onComplete and re-enable the trigger.
	/// </summary>
	private void ButtonAnimation(RectTransform button, Action onComplete)
	{
		AudioSystem.Instance().PlayVoice("menu");
		button.GetComponent<EventTrigger>().enabled = false;

		LeanTween.scale(button,new Vector3(1.3f,1.3f,1.3f),0.1f)
			.setEase(LeanTweenType.linear)
				.setOnComplete(()=>{
					LeanTween.scale(button,Vector3.one,0.6f)
						.setEase(LeanTweenType.easeOutElastic)
							.setOnComplete(()=>{
								if(onComplete!=null)onComplete();
								button.GetComponent<EventTrigger>().enabled = true;
							});
				});
	}
	#endregion
	#region public


	public void ChangeGameState(GameState gamestate)
	{
		gameState = gamestate;
	}
	#endregion

	#region Update callback

	private void Update()
	{
		// NONE disables the back key entirely, which is how the more-game and leaderboard handlers
		// ignore repeated presses.
		if(gameState == GameState.NONE)
			return;
		// Checking for android back key is pressed or not.
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			switch(gameState)
			{
			case GameState.HOME_SCREEN:			OnHomeScreen ();		break;
			case GameState.MORE_GAME_SCREEN:	OnMoreGameScreen ();	break;
			case GameState.SETTING_SCREEN:		OnSettingScreen ();		break;
			case GameState.MAP_SCREEN:			OnMapScreen ();			break;
			case GameState.FENVIVAN_INTERSTITAL:	OnElvovexInterstital ();	break;
			case GameState.LEADERBOARD_SCREEN:	OnLeaderboardScreen();	break;
			}
		}
	}

	private void OnHomeScreen()
	{
		DialogManager dialog = DialogManager.Instance ;
		ELVOVEXGameLanguageWord res = ELVOVEXServiceController.getInstance.LanguageWord;
		dialog.SetLabel (res.dialog_native_ok, res.dialog_native_cancel);
		// Only a confirmed exit acts: it saves all storage and sets up notifications before
		// quitting. A cancel leaves the state at HOME_SCREEN.
		dialog.ShowSelectDialog(res.confirm_exit, (bool isExit)=>
		                        {
		                        	if(isExit)
		                        	{
		                        		Storage.SaveAll();
		                        		ELVOVEXServiceController.getInstance.InitNotification();
		                        		Application.Quit();
		                        	}
		                        });
	}

	/// <summary>
	/// The state is left unchanged, so pressing back again calls HideSetting again.
	/// </summary>
	private void OnSettingScreen()
	{
		LayerOption.GetComponent<AnimationOption> ().HideSetting ();
	}

	private void OnMoreGameScreen()
	{
		// The state is cleared before hiding, so further back presses are ignored until a
		// navigation sets a new state.
		gameState = GameState.NONE;
		HideMoreGame();
	}

	private void HideMoreGame()
	{
		moreGame.Hide();
	}

	private void OnLeaderboardScreen()
	{
		gameState = GameState.NONE;
		leaderboard.Back();
	}

	private void OnMapScreen()
	{
		// Back on the map behaves like the home button, which sets HOME_SCREEN.
		NavigateLevelSelectionToHome();
	}

	private void OnElvovexInterstital()
	{
		// Fires the ad-close event, then returns to HOME_SCREEN, so the next back press opens the
		// exit dialog.
		ELVOVEXInterstitial.OnAdsClose.Invoke();
		gameState = GameState.HOME_SCREEN;
	}

	#endregion
}
