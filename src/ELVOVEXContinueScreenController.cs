/*
 * Runs the continue screen shown after a failed run. ShowContinueScreen picks an offer from the
 * restart-count state, connectivity, reward-video availability and the player's refill stock;
 * SetMode then sets the text and button sprite and slides the board down. Once the board lands, a
 * 5 s fill timer starts, and a tap on Continue pauses it and runs the offer's action (reward
 * video, purchase or stock change). The action's success handler sets OnCompleteRequest and slides
 * the board up, and SlideUp's tween completion runs that request and hides the screen. The timer
 * running out, or a tap on the background, leads to level select instead.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using System;


/// <summary>
/// Root class for control continue screen when wake up by countdown.
/// </summary>
public class ELVOVEXContinueScreenController : MonoBehaviour {
    [SerializeField]
	Text percentText;

    [SerializeField]
    GameObject Option;

    [SerializeField]
    GameObject board;

    [SerializeField]
    PlaygroundConfigurationManager gameManager;

    [SerializeField]
    Text description;

    [SerializeField]
    Image waitingProgress;

    [SerializeField]
    Image buttonContinue;

    [SerializeField]
    Image[] spriteLoads;

    RectTransform rectBoard;

    /// <summary>
    /// isAllow gates both Continue and background taps; it is true only from the end of the
    /// slide-down tween until the player acts or the board starts sliding up.
    /// </summary>
    bool        isAllow;
    /// <summary>
    /// Set while a Continue action is in progress; it freezes the fill timer without stopping its
    /// coroutine.
    /// </summary>
    bool        isPauseWaiting;

    Vector3 downPos;
    Vector3 upPos;

    /// <summary>
    /// While true, Update ignores touches, so a tap on the Continue button is not also taken as a
    /// background tap.
    /// </summary>
    bool isTouchButtonContinue = false;
    bool isStartTouchBG = false;

    /// <summary>
    /// OnContinueClick is the current offer's action, run after the button animation;
    /// OnCompleteRequest is the destination, run once SlideUp finishes.
    /// </summary>
    Action      OnContinueClick;
    Action      OnCompleteRequest;

    /// <summary>
    /// Counts offers within one failure sequence: FIRST and SECOND give checkpoint offers, and
    /// THIRD falls through to the stock-based offers. Only ResetContinueScreen sets it back to
    /// FIRST.
    /// </summary>
    private CONTINUESTATE state;
    private CONTINUEMODE mode;

    private enum CONTINUESTATE
    {
    	FIRST, SECOND, THIRD, END
    }

    private enum CONTINUEMODE
    {
    	RESTART_LAST_CHECK_POINT,
    	RESTART_FROM_BEGINNING,
    	RESTART_LAST_CHECK_POINT_CONSUME_PLAY_VIDEO,
    	RESTART_LAST_CHECK_POINT_EXCHANGE_BUYING_CONTINUE,
		RESTART_CHECK_LAST_POINT_WITH_CONSUME_STOCK,
		RESTART_FROM_BEGINNING_WITH_PURCHASE_IDLE_STOCK,
		RESTART_FROM_BEGINNING_WITH_PLAY_VIDEO_BONUS_IDLE_STOCK
	}

	private void Update()
	{
        // A background tap needs a Began followed by an Ended while input is allowed, so a touch
        // that began before the countdown went live does not close the screen when it is released.
        if(Input.touchCount > 0 && !isTouchButtonContinue && isAllow)
        {
            Touch touch = Input.GetTouch(0);
            if(touch.phase == TouchPhase.Began)
            {
                isStartTouchBG = true;
            }
            if(touch.phase == TouchPhase.Ended && isStartTouchBG)
            {
                ForceBackLevelSelect();
            }
        }
	}

	private void Start() {
        // The guard lets ShowContinueScreen call Start early, when the screen is shown before
        // Unity has run Start, without repeating the setup.
        if(rectBoard != null) return;

        rectBoard = board.GetComponent<RectTransform>();

        downPos = rectBoard.anchoredPosition;
        // upPos starts as the zero vector, so the board's hidden position is (0, 450) whatever
        // downPos.x is.
        upPos.y += 450;

        AssetsController assets = AssetsController.getInstance;

        foreach(Image img in spriteLoads) {
            img.sprite = assets.getSprite("terrain",img.gameObject.name);
        }

        gameObject.SetActive(false);
    }

    /// <summary>
    /// Call after level failed
    /// </summary>
    public void  ResetContinueScreen() 
    {
        // Setting FIRST restarts the offer sequence, so the next failure gets the reward-video
        // offer again if a video is loaded.
        state               = CONTINUESTATE.FIRST;
        isPauseWaiting      = false;
        OnContinueClick     = null;
    }

    /// <summary>
    /// Hide continue screen
    /// </summary>
    public void  HideContinueScreen() {
        StopAllCoroutines();
        // Cancelling the board tweens also drops their completion callbacks, so no pending restart
        // or level-select request runs after the screen is hidden.
        LeanTween.cancel(board);
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Call when countdown wake up player and not beat the level.
    /// </summary>
    /// <param name="percent">Percent score beat the level</param>
	public void ShowContinueScreen(int percent) {
        ELVOVEXServiceController.getInstance.flurryService.LogEvent(ELVOVEXFlurryService.Game_over_fail);

        if(rectBoard == null) {
            Start();
        }

		percentText.text    = percent + "%";
        isAllow             = false;

        // CheckCondition only chooses the mode and advances the state; SetMode then builds the
        // screen for that mode, so the two must run in this order.
        CheckCondition();
        SetMode();

        
    }

    /// <summary>
    /// Call when user click on continue
    /// </summary>
    /// <param name="button">Button Rect transform for animation animation when click</param>
    public void Continue(RectTransform button) {

        // This check stops double taps: after the first tap, input stays blocked until a failure
        // callback calls ResaumeWaitingConfirm or the board slides up.
        if(!isAllow) return;

        isAllow = false;

        PauseWaitingConfirm();

        AudioSystem.Instance().PlayVoice("menu", 1f);

        // The button pops to 1.3× in 0.1 s and settles back in 0.6 s, so the offer's action starts
        // about 0.7 s after the tap.
        LeanTween.scale(button,new Vector3(1.3f,1.3f,1.3f),0.1f)
            .setEase(LeanTweenType.easeOutQuad)
            .setOnComplete(()=>{ 
                LeanTween.scale(button,Vector3.one,0.6f)
                    .setEase(LeanTweenType.easeOutElastic)
                    .setOnComplete(()=>{

                        if(OnContinueClick != null) {
                            OnContinueClick();    
                        }

                });
        });
    }

    #region Action waiting
    /// <summary>
    /// Fill equals elapsed time divided by second; with second = 5 at 60 fps, each frame adds about
    /// 0.0033, so the bar fills after about 5 s of unpaused frames. While paused, the inner loop
    /// yields without adding time, so the fill resumes where it stopped.
    /// </summary>
    IEnumerator WaitingConfirm(float second) {
        float currentFill = 0;

        while(waitingProgress.fillAmount < 1) {

            currentFill +=  Time.deltaTime;

            waitingProgress.fillAmount  = (1 / second) * currentFill;

            if(!isPauseWaiting) {
                yield return null;
            } else {
                while(isPauseWaiting) {
                    yield return null;
                }
            }
        }

        waitingProgress.fillAmount = 1;

        if(isAllow) {
            // A time-out sends the player to level select through the same slide-up path as a
            // background tap.
            OnCompleteRequest = ShowLevelSelect;
            SlideUp();
        }
    }

    /// <summary>
    /// Function call when needed stop count down time
    /// </summary>
    void PauseWaitingConfirm() {
        isPauseWaiting = true;
    }

    /// <summary>
    /// Function call when needed resume count down time.Must not using after <see cref="PauseWaitingConfirm"/>
    /// </summary>
    void ResaumeWaitingConfirm() {
        // Used as the failure callback for videos and purchases: resuming the timer and allowing
        // input again lets the player retry or let the timer run out.
        isPauseWaiting  = false;
        isAllow         = true;
    }

    /// <summary>
    /// Function call when needed cancel count down time.
    /// </summary>
    void CancelWaitingConfirm() {
        // StopAllCoroutines ends WaitingConfirm; clearing the pause flag keeps it from freezing
        // the next timer.
        StopAllCoroutines();
        isPauseWaiting  = false;
    }
    #endregion

    # region Workflow

    /// <summary>
    /// What mode need to be.
    /// </summary>
    private void CheckCondition()
    {
    	// Example: restart is available, the device is online, state is FIRST and no video is
    	// loaded. State becomes SECOND, and the recursive call moves it to THIRD with the
    	// purchase-continue mode. Offline play, or no restart available, goes straight to the
    	// stock-based offers.
    	if (gameManager.IsAvailableRestart && Application.internetReachability != NetworkReachability.NotReachable)
    	{
	    	if (state == CONTINUESTATE.FIRST)
	    	{
	    		state = CONTINUESTATE.SECOND;	    		

	    		if (AdsManager.Instance().IsLoadRewardVideoCompleted())
	    		{
	    			mode = CONTINUEMODE.RESTART_LAST_CHECK_POINT_CONSUME_PLAY_VIDEO;	
	    		}
	    		else
	    		{
	    			CheckCondition();	    			
	    		}
	    		
	    	}
	    	else if(state == CONTINUESTATE.SECOND)
	    	{
	    		state = CONTINUESTATE.THIRD;
		    	mode = CONTINUEMODE.RESTART_LAST_CHECK_POINT_EXCHANGE_BUYING_CONTINUE;
	    	}
	    	else if (state == CONTINUESTATE.THIRD)
	    	{
	    		OnDontMeetCheckPoint();
	    	}
	    }
	    else
	    {
	    	OnDontMeetCheckPoint();
	    }
    }

    private void OnDontMeetCheckPoint()
    {    
    	// Stock 1 to 4 gives the video bonus if the device is online with a loaded video, and
    	// otherwise a plain restart from the beginning. Stock 0 gives the video bonus, and
    	// otherwise an offer to buy stock. Any other value, 5 or more or negative, gives a plain
    	// restart.
    	int stock = GameDataController.getInstance._playerData.refillBar;


    	if (stock > 0 && stock < 5)
    	{
    		if (Application.internetReachability != NetworkReachability.NotReachable && AdsManager.Instance().IsLoadRewardVideoCompleted())
    		{
    			mode = CONTINUEMODE.RESTART_FROM_BEGINNING_WITH_PLAY_VIDEO_BONUS_IDLE_STOCK;

    		}
    		else
    		{
    			mode = CONTINUEMODE.RESTART_FROM_BEGINNING;
    		}
    	}
    	else if (stock == 0)
    	{
			if (Application.internetReachability != NetworkReachability.NotReachable && AdsManager.Instance().IsLoadRewardVideoCompleted())
    		{
    			mode = CONTINUEMODE.RESTART_FROM_BEGINNING_WITH_PLAY_VIDEO_BONUS_IDLE_STOCK;    			

    		}
    		else
    		{
    			mode = CONTINUEMODE.RESTART_FROM_BEGINNING_WITH_PURCHASE_IDLE_STOCK;
    			
    		}
    	}
    	else
    	{
    		mode = CONTINUEMODE.RESTART_FROM_BEGINNING;
    	}
    }

    private void SetMode()
    {
    	// Each mode maps to one setup method; each of these sets the text, slides the board down
    	// and assigns OnContinueClick.
    	switch (mode)
    	{
    		case CONTINUEMODE.RESTART_LAST_CHECK_POINT:
    			RestartCheckPointMode();			
    			break;
    		case CONTINUEMODE.RESTART_FROM_BEGINNING:
    			RestartBeginningMode();
    			break;
    		case CONTINUEMODE.RESTART_LAST_CHECK_POINT_CONSUME_PLAY_VIDEO:
    			RestartLastCheckPointByConsumeVideoMode();
    			break;
    		case CONTINUEMODE.RESTART_LAST_CHECK_POINT_EXCHANGE_BUYING_CONTINUE:
    			ExchangeBuyingContinueMode();
    			break;
			case CONTINUEMODE.RESTART_CHECK_LAST_POINT_WITH_CONSUME_STOCK:
				ConsumeStockMode ();
				break;
			case CONTINUEMODE.RESTART_FROM_BEGINNING_WITH_PURCHASE_IDLE_STOCK:
				PurchaseIdleStockMode ();
				break;
			case CONTINUEMODE.RESTART_FROM_BEGINNING_WITH_PLAY_VIDEO_BONUS_IDLE_STOCK:
				RestartBeginningByConsumeVideoMode ();
				break;
    	}
    }

    public void SetTouchButtonContinue(bool isOver)
    {
        isTouchButtonContinue = isOver;
    }

	private void RestartCheckPointMode()
	{
		description.text = "Restart from the last checkpoint";    
        buttonContinue.sprite = AssetsController.getInstance.getSprite("terrain","play");
		SlideDown();
		OnContinueClick 	= OnSuccessToRestartCheckPoint;	
	}

	private void RestartBeginningMode()
	{
		description.text = ELVOVEXServiceController.getInstance.LanguageWord.continue_restart_from_beginning;
        buttonContinue.sprite = AssetsController.getInstance.getSprite("terrain","play");
        SlideDown();    
		OnContinueClick 	= OnSuccessToRestartFromBeginning;
	}

	private void RestartLastCheckPointByConsumeVideoMode()
	{
        description.text        = ELVOVEXServiceController.getInstance.LanguageWord.continue_play_video_for_restart_last_check_point;

        buttonContinue.sprite   = AssetsController.getInstance.getSprite("terrain","play");

		SlideDown();

		// The ad callbacks are shared statics, so they are pointed at this screen's handlers at
		// click time, just before the video plays. A buffering failure abandons the offer and goes
		// to level select.
		OnContinueClick         = () => {
            AdsManagerEventlistener.OnPlayVideoComplete    = OnSuccessToRestartCheckPoint; 
            AdsManagerEventlistener.OnPlayVideoFail        = ResaumeWaitingConfirm;
            AdsManagerEventlistener.OnBufferingFail        = ForceBackLevelSelect;
			AdsManager.Instance().ShowRewardVideo();
        };
	}

	private void RestartBeginningByConsumeVideoMode()
	{
        description.text = ELVOVEXServiceController.getInstance.LanguageWord.continue_play_video_for_bonus_stock;
        buttonContinue.sprite = AssetsController.getInstance.getSprite("terrain","powerup");
		SlideDown();

		OnContinueClick		= () => {
            AdsManagerEventlistener.OnPlayVideoComplete    = OnSuccessVideoBeginningRestart;
            AdsManagerEventlistener.OnPlayVideoFail        = ResaumeWaitingConfirm;
            AdsManagerEventlistener.OnBufferingFail        = ForceBackLevelSelect;            
			AdsManager.Instance().ShowRewardVideo();
		};
	}

	private void ExchangeBuyingContinueMode()
	{

        description.text        = ELVOVEXServiceController.getInstance.LanguageWord.continue_purchase_for_restart_last_check_point;

        buttonContinue.sprite   = AssetsController.getInstance.getSprite("terrain","play");
		SlideDown();

		OnContinueClick			= () => {
			// Success restarts at the last checkpoint; the failure callback resumes the timer.
			ELVOVEXServiceController.getInstance.inAppPurchaseService.PurchaseConsumableItem(
                "com.fenvivan.runner.continue_check_point",OnSuccessToRestartCheckPoint,ResaumeWaitingConfirm
            );
		};
	}

	private void ConsumeStockMode()
	{
		description.text = "Restart from beginning";

		OnContinueClick = ()=> {	
			// Spends one refill stock, then restarts the level from the beginning.
			gameManager._uiController.UpdateRefillBar(-1);	
			OnSuccessToRestartFromBeginning();											
		};

		SlideDown();
	}

	private void PurchaseIdleStockMode()
	{

        description.text        = ELVOVEXServiceController.getInstance.LanguageWord.continue_purchase_stock_and_restart_from_beginning;

        buttonContinue.sprite   = AssetsController.getInstance.getSprite("terrain","powerup");
		SlideDown();
		OnContinueClick			= ()=>{
			ELVOVEXServiceController.getInstance.inAppPurchaseService.PurchaseConsumableItem(
                "com.fenvivan.runner.consumable_idle_stock",OnSuccessPurchaseStock,ResaumeWaitingConfirm
            );
		};

	}

    private void ForceBackLevelSelect()
    {
        isStartTouchBG = false;
        OnCompleteRequest = ShowLevelSelect;
        SlideUp();
    }

	private void OnSuccessToRestartCheckPoint()
	{		
		OnCompleteRequest = RestartFromCheckPoint;
        SlideUp();
	}

	private void OnSuccessPurchaseStock()
	{
		// A purchase adds 5 stock and the video reward in OnSuccessVideoBeginningRestart adds 1;
		// both then restart from the beginning.
		gameManager._uiController.UpdateRefillBar(5);
		OnSuccessToRestartFromBeginning();
	}

	private void OnSuccessToRestartFromBeginning()
	{
        OnCompleteRequest = RestartFromBeginning;
        SlideUp();
	}

	private void OnSuccessVideoBeginningRestart()
	{
		gameManager._uiController.UpdateRefillBar(1);
		OnSuccessToRestartFromBeginning();
	}

	#endregion

    void SlideDown() {

        rectBoard.anchoredPosition 	= upPos;
        gameObject.SetActive(true);

        waitingProgress.fillAmount  = 0;

        AudioSystem.Instance().PlayVoice("menu", 1f);

        LeanTween.move(rectBoard,downPos,0.3f)
            .setEase(LeanTweenType.easeOutSine)
            .setOnComplete(()=>{
                StartCoroutine(WaitingConfirm(5));
                isAllow	= true;
        });
    }

    void SlideUp() {
    	// Blocking input first keeps background taps and the timer from starting a second SlideUp
    	// while this one runs.
    	isAllow 					= false;
        CancelWaitingConfirm();
        rectBoard.anchoredPosition 	= downPos;
        AudioSystem.Instance().PlayVoice("menu", 1f);
        LeanTween.move(rectBoard,upPos,0.15f)
            .setEase(LeanTweenType.easeInSine)
            .setOnComplete(()=>{
            	// The request runs once and is cleared, and OnContinueClick is dropped too, so the
            	// next showing starts with no leftover action.
            	if(OnCompleteRequest != null) {
	                OnCompleteRequest();
					OnCompleteRequest = null;
				}

				OnContinueClick = null;
                gameObject.SetActive(false);
                Option.SetActive(false);
        });
    }

    void ShowLevelSelect() {
        // The run's coins are banked before leaving, as in RestartFromBeginning;
        // RestartFromCheckPoint does not call CollectFinalCoin.
        gameManager._uiController.CollectFinalCoin();
        gameManager._levelControl.ShowLevelSelect();
        gameObject.SetActive(false);
    }

    void RestartFromCheckPoint()
    {
        gameManager.RestartLastCheckPoint();
        gameObject.SetActive(false);
    }

    void RestartWithInAppPurchase()
    {

    }
    void ShowGameOver()
    {

    }

    void ShowInAppPurchaseStock()
    {

    }

    void RestartFromBeginning() {
        gameManager._uiController.CollectFinalCoin();
        gameManager._levelControl.RestartCurrentLevel();
        gameObject.SetActive(false);
    }
}
