/*
 * Drives the in-run HUD and touch input. Each frame, Update reads the first touch and, unless a
 * tutorial step or the power button claims it, tells the configuration manager to hold height,
 * jump or drop. A fill bar drains at one third per second in two coroutines: one for plain holding
 * and one for idling while the power button is pressed. When the bar empties, one refill stock
 * refills it. The class also keeps the run's coin count until CollectFinalCoin banks it, shifts
 * the top panel when a banner shows or hides, and controls the pause text and the countdown panel.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class GameController : MonoBehaviour {
	public GameObject _bar;
    public GameObject _btnRestart;
    public GameObject _btnPause;
	public Text _timer;
    public Text _refillBarText;
    public GameObject _idle;
    [SerializeField]
    Text                _coinText;

    /// <summary>
    /// _isReducingBar guards against starting a second ProgressCountDown; both flags tell the stop
    /// methods whether a drain is running.
    /// </summary>
    bool                _isReducingBar;
    bool                _isReducingIdleBar;

    [SerializeField]
    GameObject          _coinStock;
    [SerializeField]
    GameObject          _countDownPanel;
	// Directions speeds for character (Run & height)
    public Vector2 _basicVelocity;
    public Vector2 _holdVelocity;

	// Matching slot touch position with finger
    public int _touchIdMatchingJump = 0;
    /// <summary>
    /// The finger id and this Touch are both copied when a jump starts.
    /// </summary>
    public Touch  touchRef;

    /// <summary>
    /// When set, the next release skips clearing the hold and the downward push; a press made while
    /// airborne sets it, and a jump clears it.
    /// </summary>
    public bool _shouldIgnoreTouchEvents = false;

    PlaygroundConfigurationManager  _configManager;

    float                           _lastTouchTime = 0f;

    /// <summary>
    /// tutorialAction runs once, when input matching tutorialType arrives while isTutorialState is
    /// set.
    /// </summary>
    Action              tutorialAction;
    bool                isTutorialState = false;
    TutorialType        tutorialType;

    [SerializeField]
    RectTransform _topPenel;

    #region Extension Old Project
    public int tempCoinCollected = 0;
    #endregion

    void                            Awake()
    {
        ResetTempCoin();
        // Needs a scene object named GameManager that carries a PlaygroundConfigurationManager;
        // every later handler goes through it.
        _configManager = GameObject.Find("GameManager").GetComponent<PlaygroundConfigurationManager>();
        _isReducingBar = false;
        _isReducingIdleBar = false;

        AssetsController assets = AssetsController.getInstance;

        // Each child Image takes the sprite from the terrain set whose name matches its
        // GameObject's name.
        foreach(Image img in GetComponentsInChildren<Image>()) {
            img.sprite = assets.getSprite("terrain",img.name);
        }
    }

    private void Start()
    {
        _refillBarText.text = GameDataController.getInstance._playerData.refillBar.ToString();
        // These handlers are added in Start and removed in OnDestroy.
        ELVOVEXServiceController.onShowBanner += ViewUIWithBanner;
        ELVOVEXServiceController.onHideBanner += ViewUIWithoutBanner;
    }

    void ViewUIWithBanner()
    {
        // Lowering the panel's top edge by 65 leaves room for the banner.
        Vector2 offset = Vector3.zero;
        offset.y = -65;
        // Coroutines can't start on an inactive GameObject, so while the object is inactive the
        // offset is set directly.
        if (gameObject.activeSelf)
        {
            StartCoroutine(MoveTopUI(_topPenel,offset));
        }
        else
        {
            _topPenel.offsetMax = offset;
        }
        

    }

    void ViewUIWithoutBanner()
    {
        Vector2 offset = Vector3.zero;

        if (gameObject.activeSelf)
        {
            StartCoroutine(MoveTopUI(_topPenel, offset));
        }
        else
        {
            _topPenel.offsetMax = offset;
        }
        

    }

    IEnumerator MoveTopUI(RectTransform rect,Vector2 target)
    {
        Vector2 current = rect.offsetMax;

        // MoveTowards moves 150 units per second and never overshoots, so the loop ends exactly on
        // the target; going from 0 to -65 takes about 0.43 s.
        while(Vector2.Distance(current,target) > 0)
        {
            rect.offsetMax = current;
            yield return null;
            current = Vector2.MoveTowards(current, target, Time.deltaTime * 150);
        }

        rect.offsetMax = target;
    }

    void OnEnable()
    {
        // Clears any power-button press that was held when the object was disabled, so touch
        // handling works again.
        IsEnterPowerButton = false;
    }

    void OnDisable()
    {

        CancelTween(_coinStock);
        CancelTween(_bar);
        // The drain coroutine stops with the object, so its flag is cleared for the next start.
        _isReducingBar = false;
    }

    void OnDestroy()
    {
        ELVOVEXServiceController.onShowBanner -= ViewUIWithBanner;
        ELVOVEXServiceController.onHideBanner -= ViewUIWithoutBanner;
    }

    void CancelTween(GameObject go)
    {
        if(LeanTween.isTweening(go))
        {
            LeanTween.cancel(go);
        }
    }

    public void SetTutorial(Action action,TutorialType type)
    {
    	tutorialAction  = action;
    	isTutorialState = true;
        tutorialType    = type;
    }

    public void StartHandler() {
        _configManager.StartRun();
    }
    public void RunHandler()
    {
		_configManager.DoRun();
    }

    public void JetPackHandler()
    {
        _configManager.DoJetPack();
    }

    public void FlappyHandler()
    {
        _configManager.DoFlappy();
    }

    public void ShootHandler()
    {
        _configManager.GetCharacter().GetComponent<SkeletonAnimation>().loop = true;
        _configManager.GetCharacter().GetComponent<SkeletonAnimation>().AnimationName = "shoot";

    }

    /// <summary>
    /// Reads touch 0, so callers need Input.touchCount &gt; 0; any UI hit under the touch counts.
    /// </summary>
    private bool IsPointerOverUIObject()
    {
        //Reference to PointerEventData
        PointerEventData pointer = new PointerEventData(EventSystem.current);

        Touch touch = Input.GetTouch(0);
        //Get World position to MousePosition
        pointer.position = new Vector2(touch.position.x,touch.position.y);

        //save Results
        List<RaycastResult> results = new List<RaycastResult>();
        EventSystem.current.RaycastAll(pointer, results);

        //Return true if cursor is over a UI element
        return (results.Count > 0);
    }

    private bool IsEnterPowerButton { get; set; }

	void Update () {
        if (Input.touchCount > 0) {
            //if has touch event then stop tutorial step.
            if(isTutorialState && tutorialType == TutorialType.TOUCH) {
            	// In a TOUCH tutorial step, any touch completes the step and the rest of this
            	// frame's input is skipped.
            	CompleteTargetTutorial();
                return;
            }
            Touch singleTouch = Input.GetTouch(0);

            var stateEnter = IsEnterPowerButton;

            // While the power button is held, screen touches do nothing; IdleTouchUp clears the
            // flag.
            if (!stateEnter)
            {
                if (singleTouch.phase == TouchPhase.Began)
                {
                    RunnerController rc = _configManager.GetCharacter().GetComponent<RunnerController>();

                    // Holding at max height needs bar fill and a live character, whether or not
                    // the jump below happens.
                    if (_bar.GetComponent<Image>().fillAmount > 0f && rc._isAlive)
                    {
                        // Set running at max height
                        _configManager.SetIsHolding(true);
                    }

                    if (rc._isAlive && rc._isTouchingGround)
                    {

                        // if exist touch slot (because player could be touching slot with more than one finger)
                        Touch jumpSlotTouch = Input.GetTouch(0);
                        if (jumpSlotTouch.phase == TouchPhase.Began)
                        {
                            _touchIdMatchingJump = jumpSlotTouch.fingerId;
                            //check if tutorial check touch it's equal tutorial.
                            if (isTutorialState)
                            {
                                //Ignore if evoid jump in tutorial.
                                if(tutorialType != TutorialType.JUMP) return;
                                // Reached only in a JUMP tutorial step; any other step type
                                // returned above, swallowing the touch without a jump.
                                CompleteTargetTutorial();
                            }
                            _configManager.SetTouchPositionForEyeMove(Camera.main.ScreenToWorldPoint(Input.touches[0].position));

                            // Set touch reference
                            this.touchRef = jumpSlotTouch;
                            // Causes to don't ignore touch events
                            this._shouldIgnoreTouchEvents = false;
                            _configManager.DoJump();
                        }
                    }
                    else if (!rc._isTouchingGround)
                    {
                        // Causes to ignore touch events
                        this._shouldIgnoreTouchEvents = true;
                    }
                }
                else if (singleTouch.phase == TouchPhase.Stationary || singleTouch.phase == TouchPhase.Moved)
                {
                    // Sets running at lowest height
                    if (_bar.GetComponent<Image>().fillAmount <= 0f && GameDataController.getInstance._playerData.refillBar == 0)
                    {
                        // Holding ends during a touch only when the bar is empty and no refill
                        // stock is left to refill it.
                        _configManager.SetIsHolding(false);
                    }
                }
                else if (singleTouch.phase == TouchPhase.Ended || singleTouch.phase == TouchPhase.Canceled)
                {
                    if (!this._shouldIgnoreTouchEvents)
                    {
                        _configManager.SetIsHolding(false);
                        _configManager.SetTouchPositionForEyeMove(new Vector3(0f, 0f, -1f));
                        // On release, an upward speed above 1 is cut to zero and a small downward
                        // force is added: at 60 fps that is about -5 × 0.0167 ≈ -0.083.
                        if (_configManager.GetCharacter().GetComponent<Rigidbody2D>().velocity.y > 1f)
                        {
                            _configManager.GetCharacter().GetComponent<Rigidbody2D>().velocity = Vector2.zero;
                        }
                        _configManager.GetCharacter().GetComponent<Rigidbody2D>().AddForce(new Vector2(0, -5f * Time.deltaTime));
                    }
                    
                }
            }
        }
	}

 	void CompleteTargetTutorial() {
 		// Clearing the state before invoking the action, and nulling the action after, makes each
 		// tutorial action fire at most once.
 		isTutorialState = false;
    	if(tutorialAction != null) {
    		tutorialAction();
    		tutorialAction = null;
    	}
    }

    public void ClearTutorial() {
    	isTutorialState = false;
    	tutorialAction = null;
    }

    public void IdleTouchDown() {
        IsEnterPowerButton = true;

        // During a tutorial only an IDLE step lets the press continue, and the press completes
        // that step.
        if(isTutorialState) {

            if(tutorialType != TutorialType.IDLE) return;

            CompleteTargetTutorial();
        }

        if(_bar.GetComponent<Image>().fillAmount > 0f && _configManager.GetCharacter().GetComponent<RunnerController>()._isAlive)
        {
            // Started by name so that IdleTouchUp can stop it with StopCoroutine(string).
            StartCoroutine("ProgressIdleCountDown");
            _configManager.IdleCharacter();
        }
        

    }

    public void IdleTouchUp() {
        IsEnterPowerButton = false;

        // While a tutorial step is still pending, a release changes nothing beyond the flag.
        if (isTutorialState)
        {
            return;
        }

        if (_isReducingIdleBar) {
            _isReducingIdleBar = false;
            StopCoroutine("ProgressIdleCountDown");
        }
        
        ResumeCharacterMoving();
    }

    public void StartProgressCountdown() {
        // The flag is set on the coroutine's first line, which runs inside StartCoroutine, so a
        // second call in the same frame already sees it.
        if(!_isReducingBar) {
            StartCoroutine("ProgressCountDown");
        }
    }

    public void StopProgressCountdown() {
        if(_isReducingBar) {
            _isReducingBar = false;
            StopCoroutine("ProgressCountDown");
        }
    }

    public Transform BarTransform
    {
        get { return _bar.transform;}
    }

    public Transform IdleTransform
    {
        get { return _idle.transform; }
    }

    void ResumeCharacterMoving()
    {
        _configManager.MoveCharacter();
    }

    public void RestartWithSectionName(string name) {
        _configManager.SetSingleRunningSection(name);
    }

    public void RestartWithStaticSection()
    {
        _configManager.SetStaticRunningSection();
    }

    public void GamePause()
    {
        if (!_configManager._isPaused)
        {
            _btnPause.GetComponentInChildren<Text>().text = "Resume";
            _configManager.PauseGame();
        }
        else
        {
            RunnerController rc = _configManager.GetCharacter().GetComponent<RunnerController>();
            
            // A dead character stays paused; the button text only goes back to Pause on a
            // successful resume.
            if (rc._isAlive)
            {
                _btnPause.GetComponentInChildren<Text>().text = "Pause";
                _configManager.ResumeGame();

            }
        }
    }

    IEnumerator ProgressCountDown() {
        _isReducingBar = true;
        Image barImg = _bar.GetComponent<Image>();

		while (barImg.fillAmount > 0f) {
            // A full bar lasts 3 s, and each time it empties with stock left, it refills and one
            // stock is spent, so a stock of 2 gives up to 9 s. The check runs after the yield and
            // uses the value left by this frame's subtraction.
            barImg.fillAmount -= (1f / 3f) * Time.deltaTime;
            yield return null;
            if (barImg.fillAmount <= 0f && GameDataController.getInstance._playerData.refillBar > 0)
            {
                barImg.fillAmount = 1f;
                UpdateRefillBar(-1);
            }
        }

		// Fill may have gone slightly below zero, so it is pinned to 0 before the character
		// resumes normal movement.
		barImg.fillAmount = 0f;
        _isReducingBar = false;
        ResumeCharacterMoving();
    }
    IEnumerator ProgressIdleCountDown() {
        _isReducingIdleBar = true;
        Image barImg = _bar.GetComponent<Image>();

		while (barImg.fillAmount > 0f) {
            barImg.fillAmount -= (1f / 3f) * Time.deltaTime;
            yield return null;
            if(barImg.fillAmount <= 0f)
            {
                if(GameDataController.getInstance._playerData.refillBar > 0)
                {
                    barImg.fillAmount = 1f;
                    UpdateRefillBar(-1);
                }
                else
                {
                    // Unlike ProgressCountDown, running out here with no stock also drops the hold
                    // before the loop ends.
                    _configManager.SetIsHolding(false);
                }
            }
        }

		barImg.fillAmount = 0f;
        _isReducingIdleBar = false;
        ResumeCharacterMoving();
    }

    public void UpdateRefillBar(int amountAdd) {
        Debug.Log("Stock" + amountAdd);

        PlayerData player   = GameDataController.getInstance._playerData;
        // Negative amounts spend stock; the label shows whatever value PlayerData holds after the
        // change.
        player.AddRefillBar(amountAdd);

        _refillBarText.text = player.refillBar.ToString();
    }
    
    public void IncreaseIdleCountDown(float sec)
    {
        Image barImg        = _bar.GetComponent<Image>();
        // sec/3 turns seconds into fill because a full bar drains in 3 s; for example, 0.8 plus 1
        // s gives 1.133, which is clamped to 1.
        float amount        = barImg.fillAmount + (sec/3);

        if(amount > 1f) {
            amount      = 1f;
        }

        barImg.fillAmount   = amount;

    }

    public void ResetProgressCountDown() {
        _bar.GetComponent<Image>().fillAmount   = 1;
    }

    public void UpdateCoin(int amountAdd)
    {
		// Coins are held here for the run and are added to the saved total only in
		// CollectFinalCoin.
		tempCoinCollected += amountAdd;
        _coinText.text = tempCoinCollected.ToString();
    }

    public void ShowCountDown() {
        _countDownPanel.SetActive(true);        
        // Showing the countdown also requests the banner.
        ELVOVEXServiceController.getInstance.ShowBanner();

    }

    public void HideCountDown() {
		// The timer text is cleared before hiding, so the next showing starts blank.
		SetTextCountDown(string.Empty);
        _countDownPanel.SetActive(false);
    }

    public void SetTextCountDown(string text) {
		_timer.text = text;
	}

    private void ResetTempCoin()
    {
		tempCoinCollected = 0;
		_coinText.text	= tempCoinCollected.ToString();
    }

    public void CollectFinalCoin()
    {
        // Banks the run's coins into the player's saved total, then zeroes the run counter and its
        // label.
        GameDataController.getInstance._playerData.coin += tempCoinCollected;

        ResetTempCoin();
    }
}
