/*
 * Drives the home screen menu. On Start it reskins every child Image from the "terrain" sprite
 * set, logs the home-screen event, and saves the original positions of the more-games and settings
 * buttons. It then lays those buttons out for the saved no-ads flag, shows the right Facebook
 * button and sets the navigator state. Button handlers share the isBusy flag, which
 * ButtonAnimation holds for the length of its two-stage tween, so a second tap is ignored until
 * the first action has run. The remove-ads purchase and the onResetData event both lead to
 * SetAdsMode or SetNonAdsMode, while OnEnable and OnDisable slide the Facebook panel in or snap it
 * back.
 */
using UnityEngine;
using UnityEngine.UI;
using Fenvivan.SendMail;
using Fenvivan.Language;
using System;

public class AnimationHome : MonoBehaviour {

#region Member Fields

	/// <summary>
	/// Root of the home menu; hidden in Awake and by DisableUI, and swapped with fbLeaderboard when
	/// the leaderboard opens or closes.
	/// </summary>
	[SerializeField]
	private GameObject _homeReset;

	[SerializeField]
	private GameObject noads;
	[SerializeField]
	private RectTransform moreGame;
	[SerializeField]
	private RectTransform setting;
	/// <summary>
	/// Turned on when a purchase starts and off when the transaction succeeds or fails, and also by
	/// DisableUI.
	/// </summary>
	[SerializeField]
	private GameObject hideEvent;
	[SerializeField]
	private SendEmail mail;
	/// <summary>
	/// True from the start of ButtonAnimation until its final callback; every handler except
	/// HideLeaderboard returns at once while it is set.
	/// </summary>
	private bool isBusy;

	/// <summary>
	/// Index 0 holds moreGame's and index 1 setting's anchored position, captured in Start and
	/// restored by SetAdsMode, so ResetAdsMode needs Start to have filled it.
	/// </summary>
	private Vector3[] backupPosition;

	/// <summary>
	/// Slid up from 200 units below (155, 80) by SlideUpFacebook, and snapped to (155, 80) by
	/// ForceSlideUpFacebook.
	/// </summary>
	[SerializeField]
	private RectTransform fbButtonPanel;
	[SerializeField]
	private GameObject fbBtLeaderboard;
	[SerializeField]
	private GameObject fbLogin;

	[SerializeField]
	private GameObject fbLeaderboard;

#endregion

#region Public Methods

	/// <summary>
	/// Hides the home root at wake; within this class it is shown again only by HideLeaderboard.
	/// </summary>
	private void Awake() {
		_homeReset.SetActive (false);
	}

	// Use this for initialization
	void Start () {
		AssetsController assetsController = AssetsController.getInstance;
		
		Image[] imgs = transform.GetComponentsInChildren<Image>();
		foreach(Image img in imgs) {
			// Only the image named "connect_en" on a French system gets the "connect_fr" sprite;
			// every other image, including connect_en in other languages, loads the sprite
			// matching its own object name.
			if(img.name == "connect_en" && Application.systemLanguage == SystemLanguage.French) {
				img.sprite = assetsController.getSprite("terrain", "connect_fr");
			}
			else {
				img.sprite = assetsController.getSprite("terrain", img.name);
			}
		}

		ELVOVEXServiceController.getInstance.flurryService.LogEvent(ELVOVEXFlurryService.Home_screen);

		// Positions must be captured before ResetAdsMode, because SetNonAdsMode overwrites them
		// with ±60 and SetAdsMode restores them from this array.
		backupPosition   = new Vector3[2];
		backupPosition[0] = moreGame.anchoredPosition;
		backupPosition[1] = setting.anchoredPosition;
		ResetAdsMode ();

		RefreshButtonFacebook ();
		// Subscribed here and removed in OnDestroy, so the static event does not keep this instance.
		ELVOVEXServiceController.onResetData+=ResetAdsMode;
		Navigator.GetInstance.ChangeGameState(Navigator.GameState.HOME_SCREEN);

	}

	public GameObject HomeReset{
		get { return _homeReset;}
	}
	       
	/// <summary>
	/// Clears isBusy on each enable, so a flag left set when the panel was hidden does not lock the
	/// buttons.
	/// </summary>
	void OnEnable() {
		isBusy = false;

		SlideUpFacebook ();
	}
	
	void OnDisable() {
		DisableUI ();

	}

	void OnDestroy() {
		ELVOVEXServiceController.onResetData-=ResetAdsMode;
	}

	/// <summary>
	/// Runs from OnDisable and can be called from outside; returns the menu to its hidden state and
	/// snaps the Facebook panel to rest without a tween.
	/// </summary>
	public void DisableUI(){
		_homeReset.SetActive (false);
		hideEvent.SetActive(false);
		isBusy = false;

		ForceSlideUpFacebook ();
	}

	/// <summary>
	/// The purchase starts only after the button tween finishes; both success and failure clear
	/// hideEvent, and success also saves the no-ads flag.
	/// </summary>
	public void RemoveAds(RectTransform button) {
		if (isBusy)
			return;
		hideEvent.SetActive(true);
		ButtonAnimation(button, ()=> {
			ELVOVEXServiceController.getInstance.inAppPurchaseService.PurchaseNONConsumableItem("com.fenvivan.runner.remove_ads", OnTransactionSuccess, OnTransactionFail);
		});

	}

	/// <summary>
	/// Reapplies the layout from the saved isNoAds flag; as the onResetData handler, a reset that
	/// clears the flag brings back the ads button and the original positions.
	/// </summary>
	public void ResetAdsMode(){
		Debug.Log ("Remove Ads" + GameDataController.getInstance._playerSetting.isNoAds);
		if (GameDataController.getInstance._playerSetting.isNoAds) {
			SetNonAdsMode();
		} else {
			SetAdsMode();
		}


	}
		
	private void OnTransactionSuccess() {
		GameDataController.getInstance._playerSetting.isNoAds = true;
		SetNonAdsMode();
		hideEvent.SetActive(false);
	}
	
	private void OnTransactionFail() {
		hideEvent.SetActive(false);
	}

	/// <summary>
	/// Example: with ads removed, moreGame's x becomes -60 and setting's x becomes 60, and setting
	/// takes moreGame's current y because the same vector is reused.
	/// </summary>
	private void SetNonAdsMode() {
		noads.SetActive(false);
		Vector3 moreGamePos = moreGame.anchoredPosition;
		moreGamePos.x = -60f;
		moreGame.anchoredPosition = moreGamePos;

		moreGamePos.x = 60f;
		setting.anchoredPosition = moreGamePos;
	}

	private void SetAdsMode() {
		moreGame.anchoredPosition = backupPosition [0];
		setting.anchoredPosition = backupPosition [1];
		noads.SetActive(true);
	}

	/// <summary>
	/// Scales the button to 1.3 over 0.1 s, then back to 1 with an elastic ease over 0.6 s;
	/// onComplete runs only after both stages and isBusy clears after it, so input is locked for
	/// about 0.7 s.
	/// </summary>
	private void ButtonAnimation(RectTransform button, Action onComplete) {
		isBusy = true;
		AudioSystem.Instance().PlayVoice("menu", 1f);

		LeanTween.scale(button, new Vector3(1.3f, 1.3f, 1.3f), 0.1f).setEase(LeanTweenType.easeOutQuad).setOnComplete(() => {
			LeanTween.scale(button, Vector3.one, 0.6f).setEase(LeanTweenType.easeOutElastic).setOnComplete(() => {
				if (onComplete != null) {
					onComplete();
				}
				isBusy = false;
			});
		});
	}


	public void ShowMoreGame(RectTransform button) {
		if (isBusy)
			return;

		ButtonAnimation (button, () => { Navigator.GetInstance.ShowMoreGame ();});
	}

	public void ShowSetting(RectTransform button) {
		if (isBusy)
			return;
		ButtonAnimation (button, () => { 
			AudioSystem.Instance().PlayVoice("menu", 1f);
			Navigator.GetInstance.ShowSetting ();
			ELVOVEXServiceController.getInstance.flurryService.LogEvent(ELVOVEXFlurryService.Setting_screen);
		});

	}

	/// <summary>
	/// Checks isBusy but neither sets it nor animates, so navigation happens immediately.
	/// </summary>
	public void ShowLevelSelect() {
		if (isBusy)
			return;

		Navigator.GetInstance.NavigateFromHomeToLevelSelection ();
	}

	public void SendMail(RectTransform button) {
		if (isBusy)
			return;
		
		ELVOVEXServiceController.getInstance.flurryService.LogEvent(ELVOVEXFlurryService.Do_need_help);
		AudioSystem.Instance().PlayVoice("menu", 1f);
		ButtonAnimation(button, () => {
			mail.SendEmailTO();
		});

	}

	/// <summary>
	/// Places the panel at y = -120 (80 - 200), then tweens it back to y = 80 over 0.5 s after a
	/// 0.3 s delay.
	/// </summary>
	private void SlideUpFacebook(){
		Vector3 fbPanelPos = new Vector3 (155f, 80f, 0f);
				fbPanelPos.y -= 200f;
		fbButtonPanel.anchoredPosition = fbPanelPos;
		
		fbPanelPos.y += 200f;
		LeanTween.move(fbButtonPanel,fbPanelPos,0.5f).setDelay(0.3f).setEase(LeanTweenType.easeInSine);
	}
	
	private void ForceSlideUpFacebook(){
		fbButtonPanel.anchoredPosition = new Vector3 (155f, 80f, 0f);
	}

	/// <summary>
	/// Offline, this shows a no-internet dialog with a single "Close" label and skips login;
	/// otherwise Login runs after the button tween.
	/// </summary>
	public void PerformLogin(RectTransform button) {
		if (isBusy)
			return;
		ButtonAnimation (button, () => { 
			if(Application.internetReachability == NetworkReachability.NotReachable){
				ELVOVEXGameLanguageWord word = ELVOVEXServiceController.getInstance.LanguageWord;
				DialogManager.Instance.SetLabel(string.Empty, string.Empty, "Close");
				DialogManager.Instance.ShowSubmitDialog(word.dialog_no_internet_connection, (result) =>{});
				return;
			}
			Login();

		});

	}

	private void Login(){
		ELVOVEXServiceController sc= ELVOVEXServiceController.getInstance;
		// A successful result is not enough on its own: IsLoginFb decides between the success path
		// and logging a cancel, and a failed result refreshes the buttons.
		sc.facebookService.PerformFacebookLogin((result) => {
			if(result.IsSuccessful) {
				if(sc.IsLoginFb) {
					/* Facebook Service Method Invoke */
					CompleteLogInRequest();
					sc.flurryService.LogEvent(ELVOVEXFlurryService.Facebook_login_success);

				}else{
					sc.flurryService.LogEvent(ELVOVEXFlurryService.Facebook_login_cancel);
				}
			}else{
				RefreshButtonFacebook();
				sc.flurryService.LogEvent(ELVOVEXFlurryService.Facebook_login_fail);
			}
		});
	}

	/// <summary>
	/// Refreshes the buttons first; if publish permission is missing, it asks with an OK/Cancel
	/// dialog and requests the permission only on a positive answer.
	/// </summary>
	private void CompleteLogInRequest(){
		RefreshButtonFacebook();
		ELVOVEXFacebookService facebookService = ELVOVEXServiceController.getInstance.facebookService;
		if(!facebookService.ContainsPermission(ELVOVEXFacebookService.PUBLISH_ACTIONS_PERMISSION)) {
			ELVOVEXGameLanguageWord word = ELVOVEXServiceController.getInstance.LanguageWord;
			DialogManager.Instance.SetLabel(word.dialog_native_ok, word.dialog_native_cancel, string.Empty);
			DialogManager.Instance.ShowSelectDialog(word.fb_ask_publish_permission, (result) => {
				if (result) {
					facebookService.PerformRequestPublishPermission((requestResult) => {
						if(requestResult.IsSuccessful) {
							Debug.Log("Publish Permission succeed");
						}
					});
				}
			});
		}
	}

	/// <summary>
	/// With Facebook disabled both buttons are hidden; otherwise exactly one shows, the leaderboard
	/// button when logged in and the login button when not.
	/// </summary>
	private void RefreshButtonFacebook(){
		if (ELVOVEXServiceController.getInstance == null)
						return;
				if (!ELVOVEXServiceController.getInstance.IsEnableFacebook) {
			fbBtLeaderboard.SetActive(false);
			fbLogin.SetActive(false);
			return;
		}

				if (ELVOVEXServiceController.getInstance.IsLoginFb) {
						fbBtLeaderboard.SetActive (true);
						fbLogin.SetActive (false);
				} else {
						fbBtLeaderboard.SetActive (false);
						fbLogin.SetActive (true);
				}
		}


	/// <summary>
	/// Uses the same offline guard as PerformLogin; when online, it swaps the home root for the
	/// leaderboard panel and sets the leaderboard state.
	/// </summary>
	public void ShowLeaderboard(RectTransform button) {
		if (isBusy)
			return;
		ButtonAnimation (button, () => {
			if (Application.internetReachability == NetworkReachability.NotReachable) {
				ELVOVEXGameLanguageWord word = ELVOVEXServiceController.getInstance.LanguageWord;
				DialogManager.Instance.SetLabel (string.Empty, string.Empty, "Close");
				DialogManager.Instance.ShowSubmitDialog (word.dialog_no_internet_connection, (result) => {
				});
				return;
			}
			_homeReset.SetActive (false);
			fbLeaderboard.gameObject.SetActive (true);
			ELVOVEXServiceController.getInstance.flurryService.LogEvent (ELVOVEXFlurryService.Do_Show_Leaderboard);
			Navigator.GetInstance.ChangeGameState (Navigator.GameState.LEADERBOARD_SCREEN);
		});
	}

	/// <summary>
	/// Reverses ShowLeaderboard: restores the home root, hides the leaderboard, logs the
	/// home-screen event and sets the home state.
	/// </summary>
	public void HideLeaderboard(RectTransform button) {
		ButtonAnimation (button, () => {
			_homeReset.SetActive (true);
			fbLeaderboard.gameObject.SetActive (false);
			ELVOVEXServiceController.getInstance.flurryService.LogEvent (ELVOVEXFlurryService.Home_screen);
			Navigator.GetInstance.ChangeGameState (Navigator.GameState.HOME_SCREEN);
		});
	}

#endregion
}
