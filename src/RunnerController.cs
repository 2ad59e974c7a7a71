/*
 * Drives a physics-based runner character in Unity, handling ground and obstacle detection,
 * gravity flipping toward ceilings, jumping, death, pickups and checkpoints. Update works only
 * while playing and triggers nearby drop and animated obstacles held by the shared
 * PlaygroundConfigurationManager. FixedUpdate probes the ground each physics step, decides whether
 * the body is pulled toward the floor or a ceiling, and starts the FlipUp or FlipDown coroutine on
 * each change of direction. The public Do methods, collisions and triggers all switch the same
 * flags (_isAlive, _isPlaying, _isIdle). The uiController setter has to be called before DoDie,
 * DoReset or any flip, since they call into it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// RUN is an alias of FORWARD with the same value 0, so DoJump's FORWARD case also handles RUN;
/// DoJump has no case for JETPACK or FLAPPY, so those values do nothing there.
/// </summary>
public enum MOVESTATUS
{
    FORWARD = 0,
    RUN = FORWARD,
    WAIT = 1,
    JETPACK = 2,
    FLAPPY = 3
}

public class RunnerController : MonoBehaviour {
    
    private PlaygroundConfigurationManager _gameManager;
    private GameController _uiController;
    public LayerMask _mask;
    /// <summary>
    /// One-slot buffer for the non-allocating overlap queries; the ground probe and the obstacle
    /// probe in FixedUpdate both write into it, so element 0 holds whichever query last filled it.
    /// </summary>
    public Collider2D[] _col2DGrounded = new Collider2D[1];
    /// <summary>
    /// One-slot buffer for the ceiling linecast in FixedUpdate.
    /// </summary>
    RaycastHit2D[] _ray2D = new RaycastHit2D[1];
    /// <summary>
    /// Obstacles registered through AddDropObstacle that Update checks against the character's x
    /// position; created in Awake and replaced with an empty list by DoReset.
    /// </summary>
    private List<GameObject> _dropObstacle;
    /// <summary>
    /// The drop obstacle matched in the previous Update; it is taken out of _dropObstacle at the
    /// start of the next frame.
    /// </summary>
    private GameObject _tempDrop;
    public GameObject _coinParticle;
    public GameObject _particle;
    public ELVOVEXStarCollection _starCollection;
    public ELVOVEXTutorialController _tutorialController;
    
    /// <summary>
    /// Horizontal lead: an animated obstacle starts playing once the character is less than this
    /// far to its left.
    /// </summary>
    float _distanceFromObstacle = 20.0f;
    public float _eyeDistance;
    public GameObject _leftEye;
    public GameObject _rightEye;
    public float _eyeSpeed = 0.1f;
    Vector3 _targetPositionLeft;
    Vector3 _targetPositionRight;
    
    Vector2 _normalVector;
    
    public GameObject _groundDetector;
    
    public bool _isIdle;
    private bool _isGoingUpToCelling;
    /// <summary>
    /// Set by FixedUpdate when the ground probe hits ground or ceiling at or below the character's
    /// y, and cleared on jump; isHolding can only turn ceiling holding on while this is true.
    /// </summary>
    private bool _isAllowToFlip;
    public bool _isTouchingGround;
    public bool _isAlive;
    public bool _isReset;
    /// <summary>
    /// True for the 0.1 s after a jump (see delayGrounded), during which OnCollisionEnter2D ignores
    /// contacts.
    /// </summary>
    private bool _isStartJumped;
    /// <summary>
    /// Records which flip coroutine was last started, so each change of direction starts exactly
    /// one flip.
    /// </summary>
    private bool _isFlipUpward;
    private bool _isAllowToHoldOnCelling;
    private bool _isPlaying;
    
    /// <summary>
    /// Animated obstacles that played this frame, buffered so they are removed from the manager
    /// after the loop over its collection.
    /// </summary>
    List<ObstacleEvent> willRemoveAnim;
    
    public GameController uiController {
        set
        {
            _uiController = value;
        }
    }
    
    /// <summary>
    /// Turning holding on only succeeds while _isAllowToFlip is set, otherwise it stays off;
    /// turning it off also revokes flip permission, so a fresh ground contact is needed before
    /// holding can be turned on again.
    /// </summary>
    public bool isHolding {
        get {
            return _isAllowToHoldOnCelling;
        }
        set
        {
            if(value)
            {
                if (_isAllowToFlip) 
                {
                    _isAllowToHoldOnCelling = true;
                } 
                else 
                {
                    _isAllowToHoldOnCelling = false;
                }
            } 
            else 
            {
                _isAllowToFlip = false;
                _isAllowToHoldOnCelling = false;
            }
        }
    }
    
    public void SetTouchPosition(Vector2 touch) 
    {
    }
    
    /// <summary>
    /// Appends every object in the given list, keeping duplicates; the list only exists once Awake
    /// has run.
    /// </summary>
    public void AddDropObstacle(List<GameObject> go) {
        foreach (GameObject tempGo in go) {
            _dropObstacle.Add(tempGo);
        }
    }
    
	// Use this for initialization
	void Awake () 
    {
        // The first runner to wake registers as the primary character with the manager; any later
        // one registers as secondary.
        _gameManager = PlaygroundConfigurationManager.GetInstance;
        willRemoveAnim = new List<ObstacleEvent>();
        
        if (!_gameManager.GetCharacter())
        {
            _gameManager.SetCharacter(gameObject);
        } 
        else
        {
            _gameManager.SetCharacterSecondary(gameObject);
        }
        
        _isReset = false;
        // Starts not alive, so FixedUpdate takes its not-alive branch until _isAlive is set to
        // true.
        _isAlive = false;
        
        _isTouchingGround = true;
        _isAllowToHoldOnCelling = false;
        _isGoingUpToCelling = false;
        
        // Only colliders on the GroundMask layer count for the ground probe and the ceiling
        // linecast.
        _mask = LayerMask.GetMask("GroundMask");
        _dropObstacle = new List<GameObject>();
        
        GetComponent<Rigidbody2D>().mass = 0.5f;
        GetComponentInChildren<SkeletonAnimation>().timeScale = 1.5f;
    }
    
    void Start () 
    {

	}

    // Update is called once per frame
    void Update () 
    {
        // Obstacle animation
        // NOTE: Select the near obstacle and play initiate obstacle animation
        if (_isPlaying) 
        {
            // Only the last match of the previous frame is stored, so when several obstacles are
            // in range at once the earlier ones stay in the list and are reported to the manager
            // again on following frames, one leaving per frame.
            if (_tempDrop != null) 
            {
                _dropObstacle.Remove(_tempDrop);
                _tempDrop = null;
            }
            
            for (int i=0; i < _dropObstacle.Count; i++) {
                // With a drop distance of 3 and the character at x 10, an obstacle at x 12 or x 8
                // matches, since |10 - 12| = 2 is within 3.
                if (Mathf.Abs(transform.position.x - _dropObstacle[i].transform.position.x) <= _gameManager._dropObstacleDistance) {
                    _tempDrop = _dropObstacle[i];
                    _gameManager.SetIsDroppingObstacle(_dropObstacle[i]);
                }
            }
            
            foreach (ObstacleEvent anim in _gameManager.GetAnimateObstacle()) {
                // Fires once the character is within _distanceFromObstacle to the left of the
                // obstacle or past it: with the default 20, an obstacle at x 50 plays when the
                // character passes x 30.
                if (transform.position.x > (anim.GetGameObject().transform.position.x - _distanceFromObstacle)) {
                    anim.Play();
                    willRemoveAnim.Add(anim);
                }
            }
            
            // Removal waits until after the loop so the manager's collection is not changed while
            // it is being enumerated.
            if (willRemoveAnim.Count > 0) {
                foreach (ObstacleEvent anim in willRemoveAnim) {
                    _gameManager.RemoveAnimateObstacle(anim);
                }
                willRemoveAnim.Clear();
            }
        }
	}
    
    void FixedUpdate () 
    {
        // The hit count is compared with < 1, so the flag first means nothing was hit and the
        // branch below inverts it. The probe circle has radius 0.32 and is centred 0.1 left of and
        // 0.3 below the ground detector.
        _isTouchingGround = Physics2D.OverlapCircleNonAlloc(new Vector2 (_groundDetector.transform.position.x-0.1f, _groundDetector.transform.position.y-0.3f), 0.32f, _col2DGrounded, _mask) < 1;        
        if (_isTouchingGround) 
        {
            _isTouchingGround = false;
            // Dust emission stops as soon as the character is airborne.
            _particle.GetComponent<ParticleSystem>().enableEmission = false;
        }
        else 
        {
            _isTouchingGround = true;
            if(_col2DGrounded[0].tag.Contains("Ground") || _col2DGrounded[0].tag.Contains("Celling"))
            {
                // Only surfaces whose position is at or below the character's y grant flip
                // permission; a collider positioned above it does not.
                if(_col2DGrounded[0].transform.position.y <= transform.position.y)
                {
                    _isAllowToFlip = true;
                }
            }
        }
        
        if (_isAlive) {
            // Collide with obstacle on run time
            if (_isPlaying) 
            {
                // When this query hits, element 0 of the shared buffer is overwritten with the
                // obstacle collider, replacing the ground hit read above.
                bool isCollideObstacle = Physics2D.OverlapCircleNonAlloc((Vector2)_groundDetector.transform.position, 0.35f, _col2DGrounded, LayerMask.GetMask("ObstacleMask")) > 0;
                if (isCollideObstacle && _col2DGrounded[0].tag == "Obstacle") 
                {
                    DoDie();
                    _gameManager.KillAllCharacter();
                    if(_col2DGrounded[0].name == "hammer") 
                    {
                        StartCoroutine(Shake(1f, 0.1f));
                    }
                }
            }
            
            // Gravitation rigidbody and flip
            if ((int)_gameManager.getCurrentMovesStatus() == (int)MOVESTATUS.FORWARD) 
            {  
                // Ceiling pull needs holding enabled and a Celling-tagged collider found by a
                // linecast from 0.3 above the character to 0.5 ahead and 1 above; any other hit,
                // or none, keeps normal gravity.
                if (_isAllowToHoldOnCelling) 
                {
                    if (Physics2D.LinecastNonAlloc(transform.position + new Vector3(0,0.3f), transform.position + new Vector3(0.5f,1f, 0f), _ray2D, _mask) > 0) 
                    {
                        if (_ray2D[0].transform.tag.Contains("Celling")) 
                        {
                            _isGoingUpToCelling = true;
                        } 
                        else
                        {
                            _isGoingUpToCelling = false;
                        }
                    } 
                    else 
                    {
                        _isGoingUpToCelling = false;
                    }
                } 
                else 
                {
                    _isGoingUpToCelling = false;
                }
                
                // The string forms of StopCoroutine and StartCoroutine are paired, since
                // StopCoroutine by name only stops coroutines that were started by name.
                if (!_isGoingUpToCelling) 
                {
                    if (_isFlipUpward) 
                    {
                        _isFlipUpward = false;
                        StopCoroutine("FlipUp");
                        StartCoroutine("FlipDown");
                    }
                    // Normal gravity is an impulse of FallSpeed on y every physics step; the
                    // ceiling pull below applies the negated value as a continuous force, so the
                    // two differ in both sign and force mode.
                    GetComponent<Rigidbody2D>().AddForce(new Vector2(0, _gameManager.FallSpeed()), ForceMode2D.Impulse);
                } 
                else 
                {
                    if (!_isFlipUpward) 
                    {
                        _isFlipUpward = true;
                        StopCoroutine("FlipDown");
                        StartCoroutine("FlipUp");
                    }
                    GetComponent<Rigidbody2D>().AddForce(new Vector2(0, -1 * _gameManager.FallSpeed()), ForceMode2D.Force);
                }
            } 
            
            if (!_isIdle) 
            {
                // While running, the character is reparented under the manager's parent and held
                // at a fixed x with no rotation; only vertical movement stays free.
                transform.SetParent(_gameManager.transform.parent.transform);
                if (GetComponent<Rigidbody2D>().constraints != RigidbodyConstraints2D.FreezePositionX) {
                    GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.FreezePositionX | RigidbodyConstraints2D.FreezeRotation;
                }
            } 
            else 
            {
                // While idle, the character is parented to the platform it stands on so it moves
                // with that platform; the tag read uses whatever element 0 holds after this step's
                // queries.
                if (_col2DGrounded[0].gameObject.tag.Contains("Ground") || _col2DGrounded[0].gameObject.tag.Contains("Celling"))
                {
                    transform.SetParent(_col2DGrounded[0].transform.parent.transform);
                    if (_particle.GetComponent<ParticleSystem>().enableEmission) {
                        _particle.GetComponent<ParticleSystem>().enableEmission = false;
                    }
                }
            }
            
            // Dropping to y -1 or lower is a death: DoDie does the alive-only work, then
            // KillCharacter stops play and reports to the manager.
            if (transform.position.y <= -1f) 
            {
                DoDie();
                KillCharacter();
            }   
        } 
        else 
        {
            // When not alive (after DoDie or a win), the body is pushed down with a force of 10
            // while above y -1, and once at or below it KillCharacter runs on each physics step.
            if (transform.position.y > -1f) 
            {
                GetComponent<Rigidbody2D>().AddForce(new Vector2(0, -10f), ForceMode2D.Force);
            } 
            else 
            {
                KillCharacter();
            }
        }
    }
    
    /// <summary>
    /// Stops trigger and obstacle handling and zeroes velocity; it does not check _isAlive, so
    /// callers decide when it applies.
    /// </summary>
    void KillCharacter() {
        _isPlaying = false;
        _gameManager.CharacterDie();
        GetComponent<Rigidbody2D>().velocity = Vector2.zero;
    }

    void OnCollisionEnter2D(Collision2D col) 
    {
        // Contacts are ignored while idle, dead, or within 0.1 s after a jump.
        if (!_isIdle && _isAlive && !_isStartJumped) {
            if(col.gameObject.tag.Contains("Ground") || col.gameObject.tag.Contains("Celling"))
            {
                if(col.gameObject.tag.Contains("Ground")) 
                {
                    // Unless the character's y is at least 0.2 above the ground piece's y, a
                    // ground piece to its right counts as a side hit: a character at (5, 1.1)
                    // against ground at (6, 1.0) gives 0.1 < 0.2 and 5 < 6, so it dies and the
                    // camera shakes.
                    if (transform.position.y - col.transform.position.y < 0.2f) 
                    {
                        if (transform.position.x < col.transform.position.x) 
                        {
                            DoDie();
                            StartCoroutine(Shake(0.75f, 0.1f));
                        }
                    }
                }
                
                // Checked again because the side-hit test above may just have killed the
                // character; the run loop and animation restart only when the run animation is not
                // already playing.
                if (_isAlive) {
                    if (GetComponentInChildren<SkeletonAnimation>().AnimationName != _gameManager._animationName[(int)ANIM.RUN]) {
                        AudioSystem.Instance().PlayLoopVoice("run_01");
                        GetComponentInChildren<SkeletonAnimation>().timeScale = 1.5f;
                        GetComponentInChildren<SkeletonAnimation>().loop = true;
                        GetComponentInChildren<SkeletonAnimation>().AnimationName = _gameManager._animationName[(int)ANIM.RUN];
                    }
                }
                _particle.GetComponent<ParticleSystem>().enableEmission = true;
            }
        }
    }
    
    void OnTriggerEnter2D(Collider2D col)
    {
        // Pickups, hazards and markers count only while playing, so a run started by
        // DoRunWithNotControllable passes through them.
        if (!_isPlaying) {
            return;
        }
        
        switch (col.gameObject.tag) 
        {
            case "Coin":
                col.gameObject.SetActive(false);
                // The coin is deactivated rather than destroyed, handed to the manager, and used
                // as the source position and sprite for the particle burst.
                _gameManager.RemoveCoin(col.GetComponent<SpriteRenderer>());
                _coinParticle.GetComponent<Instantor>().EmitCoin(col.transform, col.GetComponent<SpriteRenderer>().sprite);
                AudioSystem.Instance().PlayVoice("coin", 0.5f);
                break;
            case "IdleTime":
                col.gameObject.SetActive(false);
                _coinParticle.GetComponent<Instantor>().EmitIdle(col.transform);
                AudioSystem.Instance().PlayVoice("ball", 1.0f);
                break;
            // A Side trigger kills the same way as the side hit in OnCollisionEnter2D, with the
            // same camera shake.
            case "Side":
                DoDie();
                StartCoroutine(Shake(0.75f, 0.1f));
                break;
            case "Star":
                _starCollection.OnTriggerStar(col.transform);
                AudioSystem.Instance().PlayVoice("stars_collected", 1.0f);
                break;
            case "Tutorial":
                _tutorialController.ShowTutorial(col.GetComponent<ELVOVEXTutorialState>());
                break;
            // An upward flip is turned back before the win animation, and clearing _isAlive sends
            // FixedUpdate into its not-alive branch.
            case "WinPoint":
                if (_isFlipUpward) 
                {
                    _isFlipUpward = false;
                    StopCoroutine("FlipUp");
                    StartCoroutine("FlipDown");
                }
                GetComponent<Rigidbody2D>().velocity = Vector3.zero;
                _gameManager.ShowWinScreen();
                
                GetComponentInChildren<SkeletonAnimation>().timeScale = 1.5f;
                GetComponentInChildren<SkeletonAnimation>().loop = true;
                GetComponentInChildren<SkeletonAnimation>().AnimationName = _gameManager._animationName[(int)ANIM.WIN];
                
                _isPlaying = false;
                _isAlive = false;
                
                break;
            case "CounterPoint":
                _gameManager.CountDownOnStart();
                _gameManager._uiController.ClearTutorial();
                break;
            case "StartDistancePoint":
                _gameManager.StartDistaceCount();
                break;
		}
        
        // Checkpoints are matched by object name rather than tag, so this check runs after the
        // switch whatever the tag was.
        if (col.name.Contains("Check_Point"))
        {
            // The index is the position of this checkpoint's local position in a copy of its
            // parent's CheckPointPositioner list; the conversion to Vector2 drops z, and IndexOf
            // gives -1 when no entry equals it exactly.
            List<Vector2> cps = new List<Vector2>(col.transform.parent.GetComponent<CheckPointPositioner>().checkPoint);
            int checkPointIndex = cps.IndexOf(col.transform.localPosition);
            
            _gameManager.SetCheckPoint(checkPointIndex, col.transform);
            
            AudioSystem.Instance().PlayVoice("checkpoint", 1.0f);
        }
    }
    
    void JumpOnGround() 
    {
        // Clearing flip permission means a ceiling hold cannot begin until the ground probe sees
        // ground again.
        _isAllowToFlip = false;
        // Suppresses OnCollisionEnter2D for 0.1 s, so the contact at take-off does not restart the
        // run animation or count as a side hit.
        StartCoroutine("delayGrounded", 0.1f);
        AudioSystem.Instance().PauseVoiceByName("run_01");
        GetComponentInChildren<SkeletonAnimation>().Reset();
        GetComponentInChildren<SkeletonAnimation>().loop = false;
        GetComponentInChildren<SkeletonAnimation>().AnimationName = _gameManager._animationName[(int)ANIM.FLYING];
        // Velocity is replaced outright rather than added to, so the jump starts at JumpHeight
        // whatever the current fall speed; x stays 0, as x is frozen while running.
        GetComponent<Rigidbody2D>().velocity = new Vector2(0.0f, _gameManager.JumpHeight());
        AudioSystem.Instance().PlayVoice("jump_01", 1.0f);
    }

    /// <summary>
    /// Jumps only for FORWARD (and its alias RUN), and only while the ground probe reports contact;
    /// WAIT and every other value do nothing.
    /// </summary>
    public void DoJump(MOVESTATUS status) 
    {
        switch (status) {
            case MOVESTATUS.WAIT:
                break;            
            case MOVESTATUS.FORWARD:
                if (_isTouchingGround)
                {
                    JumpOnGround();
                }
                break;
        }
    }
    
	/// <summary>
	/// Guarded by _isAlive, so repeated hits during one fall run it once. Making the box collider a
	/// trigger lets the body fall through the level, after which FixedUpdate's not-alive branch
	/// pushes it below y -1 and calls KillCharacter.
	/// </summary>
	public void DoDie() 
    {
        if (_isAlive) {
            _gameManager.ResetTimeScaleCharacter();
            _uiController.StopProgressCountdown();
            GetComponent<Rigidbody2D>().velocity = Vector2.zero;
            _particle.GetComponent<ParticleSystem>().enableEmission = false;
            _isAlive = false;
            _isIdle = false;
            _gameManager.StopBackgroundAnimation();
            AudioSystem.Instance().PauseVoiceByName("run_01");
            AudioSystem.Instance().PlayVoice("die", 1.0f);
            GetComponentInChildren<SkeletonAnimation>().loop = false;
            GetComponentInChildren<SkeletonAnimation>().AnimationName = _gameManager._animationName[(int)ANIM.DIE];
            GetComponent<BoxCollider2D>().isTrigger = true;
        }
	}
    
	/// <summary>
	/// _isIdle is set even when dead, but audio, background and animation change only for a live
	/// character.
	/// </summary>
	public void DoIdle() 
    {
        _isIdle = true;
        
        if (_isAlive) {
            AudioSystem.Instance().PauseVoiceByName("run_01");
            _gameManager.StopBackgroundAnimation();
            GetComponentInChildren<SkeletonAnimation>().loop = true;
            GetComponentInChildren<SkeletonAnimation>().AnimationName = _gameManager._animationName[(int)ANIM.IDLE];
        }
	}
	
	/// <summary>
	/// Setting _isPlaying here turns on the obstacle work in Update and the trigger handling.
	/// </summary>
	public void DoRun() 
    {        
        _isIdle = false;
                
        if (_isAlive) {
            _isReset = false;
            _gameManager.StartBackgroundAnimation();
            AudioSystem.Instance().PlayLoopVoice("run_01");
            GetComponentInChildren<SkeletonAnimation>().loop = true;
            GetComponentInChildren<SkeletonAnimation>().AnimationName = _gameManager._animationName[(int)ANIM.RUN];
            _isPlaying = true;
        }
	}
    
    /// <summary>
    /// _isPlaying stays false, so triggers and obstacle animation are off; unlike DoRun, this does
    /// not check _isAlive.
    /// </summary>
    public void DoRunWithNotControllable()
    {
        _isIdle = false;
        _isPlaying = false;
        
        _gameManager.StartBackgroundAnimation();
        GetComponentInChildren<SkeletonAnimation>().loop = true;
        GetComponentInChildren<SkeletonAnimation>().AnimationName = _gameManager._animationName[(int)ANIM.RUN];

        _particle.GetComponent<ParticleSystem>().enableEmission = true;
        
        if (GetComponent<Rigidbody2D>().constraints != RigidbodyConstraints2D.FreezePositionX) {
            GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.FreezePositionX | RigidbodyConstraints2D.FreezeRotation;
        }
    }
    
    /// <summary>
    /// Stopping every coroutine can leave a flip half-turned, so rotation and scale are restored
    /// here. The drop list is emptied and the collider made solid again, while the alive and
    /// playing flags are left unchanged.
    /// </summary>
    public void DoReset(Vector3 pos) 
    {
        StopAllCoroutines();
        _isFlipUpward = false;
                
        transform.rotation = Quaternion.identity;
        transform.localScale = Vector3.one;
        
        _dropObstacle = new List<GameObject>();
        _uiController.ResetProgressCountDown();
        
        GetComponent<BoxCollider2D>().isTrigger = false;
        transform.position = pos;
    }
    
    /// <summary>
    /// Only visuals change here; no state flags are touched.
    /// </summary>
    public void DoIdleOnReset() 
    {
        GetComponentInChildren<SkeletonAnimation>().loop = true;
        GetComponentInChildren<SkeletonAnimation>().AnimationName = _gameManager._animationName[(int)ANIM.IDLE];
        _particle.GetComponent<ParticleSystem>().enableEmission = false;
    }
    
    /// <summary>
    /// Mirrors the sprite on x, turns it in five 36-degree steps 0.01 s apart (-180 in total), then
    /// sets exactly 180; it also starts the progress countdown, which FlipDown stops.
    /// </summary>
    IEnumerator FlipUp() 
    {
        transform.localEulerAngles = new Vector3(0, 0, 0);
        _uiController.StartProgressCountdown();
        int counter = 0;
        transform.localScale = new Vector3(-1f, 1f, 1f);
        while (counter < 5) {
            transform.Rotate(0.0f, 0.0f, -36.0f);
            yield return new WaitForSeconds(0.01f);
            counter += 1;
        }
        transform.localEulerAngles = new Vector3(0, 0, 180f);
    }
    
    /// <summary>
    /// Undoes FlipUp, stopping the countdown and zeroing velocity before turning back.
    /// </summary>
    IEnumerator FlipDown() 
    {
        transform.localEulerAngles = new Vector3(0, 0, 180f);
        _uiController.StopProgressCountdown();
        GetComponent<Rigidbody2D>().velocity = Vector3.zero;
        // The counter runs from 5 down to 1, giving five steps: from 180 that reaches 0 before
        // the snap back to 0 and the restored scale.
        int counter = 5;
        while (counter > 0) {
            transform.Rotate(0.0f, 0.0f, -36.0f);
            yield return new WaitForSeconds(0.01f);
            counter -= 1;
        }
        yield return null;
        transform.localEulerAngles = new Vector3(0, 0, 0);
        transform.localScale = new Vector3(1f, 1f, 1f);
    }
    
    IEnumerator delayGrounded(float sec) {
        _isStartJumped = true;
        yield return new WaitForSeconds(sec);
        _isStartJumped = false;
    }
    
    /// <summary>
    /// Each frame moves the camera's local position deltaTime * 50 of the way toward a random point
    /// within magnitude of the start in x and z, leaving y unchanged; at 60 fps that fraction is
    /// about 0.83. After duration seconds the camera returns to its captured world position.
    /// </summary>
    public IEnumerator Shake(float duration, float magnitude) {
        float elapsed = 0f;
        
        Vector3 originalCamPos = Camera.main.transform.position;
        
        while (elapsed < duration) {
            Vector3 rand = Random.insideUnitSphere * magnitude;
            Vector3 random = new Vector3(originalCamPos.x+rand.x, originalCamPos.y, originalCamPos.z+rand.z);
            Camera.main.transform.localPosition = Vector3.Lerp(Camera.main.transform.localPosition, random, Time.deltaTime * 50f);
            
            yield return null;
            elapsed += Time.deltaTime;
        }
        
        Camera.main.transform.position = originalCamPos;
    }
}
