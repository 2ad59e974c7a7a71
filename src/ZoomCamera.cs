/*
 * Drives the main camera after the runner. x eases toward the runner plus a mode-dependent offset,
 * while the target y changes only when the runner nears the top of the view or drops below the
 * ground it last stood on. FixedUpdate records that ground height, Update picks the target y, and
 * LateUpdate eases position and orthographic size and drags this object and the background parent
 * along. ResetPosition must run first so that the limits and floor are set.
 */
using UnityEngine;

public class ZoomCamera : MonoBehaviour 
{
	public GameObject cameraMain;

	private GameObject runner;

	public float maxUpPercent;
	public float minUpPercent;

	[SerializeField]
	private float maxDistanceUp;
	[SerializeField]
	private float minDistanceUp;
	[SerializeField]
	private float platformStartConstantHeight;


	private float heightDownLimit;
	private float cameraYPos;
	private bool followed;
	private bool isGoingDown;
	private bool isGoingUp;

	private PlaygroundConfigurationManager gameManager;

	[SerializeField]
	private Transform backgroundParent;
	private Collider2D col2D;
	private Collider2D[] _col2DGrounded = new Collider2D[1];
	private float topScreenY;
	private float prevY;
	private float distanceFromCharacter;
	private bool _isCharacterTouchingGround;
	private float _lastColliderTouchedPositionY;


	private void Awake()
	{
		
		gameManager = GameObject.Find ("GameManager").GetComponent<PlaygroundConfigurationManager> ();
		// Overrides the serialized value; ResetPosition places the start point this far above the
		// bottom of the view.
		platformStartConstantHeight = 1.5f;
	}

	// Use this for initialization
	void Start () 
	{
		runner = gameManager.GetCharacter ();
	}

	void OnEnable () 
	{
		
	}

	public PLATFORM_MODE ResetDistanceFromCharacter
	{
		set
		{
			Camera c = cameraMain.GetComponent<Camera> ();
			if (value == PLATFORM_MODE.ENDLESS) 
			{
				distanceFromCharacter = 0;
			}
			else
			{
				// Half the view width minus characterPosition.x puts the runner
				// characterPosition.x right of the left edge; endless mode centres it instead.
				distanceFromCharacter = (c.aspect * c.orthographicSize) - gameManager._config.characterPosition.x;
			}
		}
	}

	bool isWinning;
	public Vector2 targetWinningPosition;

	public void SetToWinningState(float y)
	{
		isWinning = true;

		targetWinningPosition = new Vector2 (cameraMain.transform.position.x, y + maxDistanceUp);

	}

	bool isReset;

	public void ResetPosition(Vector2 pos) 
	{
		isWinning = false;

		topScreenY = cameraMain.GetComponent<Camera> ().ViewportToWorldPoint (Vector2.one).y;
		// The limits are percentages of the view height: orthographicSize 5 and maxUpPercent 30
		// give 3 units.
		maxDistanceUp = maxUpPercent * (cameraMain.GetComponent<Camera> ().orthographicSize*2) / 100;
		minDistanceUp = minUpPercent * (cameraMain.GetComponent<Camera> ().orthographicSize*2) / 100;
		cameraMain.transform.position = new Vector3(pos.x, cameraMain.GetComponent<Camera> ().orthographicSize - platformStartConstantHeight + pos.y, cameraMain.transform.position.z);
		cameraYPos = cameraMain.transform.position.y;




		_lastColliderTouchedPositionY = 0;

		isReset = true;
		// The target y never drops below the orthographicSize taken at reset, which keeps the
		// view's bottom at or above y 0 at that size.
		heightDownLimit = cameraMain.GetComponent<Camera>().orthographicSize;
	}

	void FixedUpdate()
	{
		// Records the height of a GroundMask collider within 0.35 of the runner's ground detector;
		// the buffer holds a single hit.
		if (Physics2D.OverlapCircleNonAlloc (runner.GetComponent<RunnerController>()._groundDetector.transform.position, 0.35f, _col2DGrounded, LayerMask.GetMask ("GroundMask"))>0) 
		{
			_lastColliderTouchedPositionY = _col2DGrounded [0].transform.position.y;
		} 
	}

	//smooth camera zoom
	void Update ()
	{	
		if (isWinning)
			return;
		
		topScreenY = cameraMain.GetComponent<Camera> ().ViewportToWorldPoint (Vector2.one).y;
		if (topScreenY - runner.transform.position.y < maxDistanceUp) 
		{
			cameraYPos = runner.transform.position.y - minDistanceUp;
		}
		else if(_lastColliderTouchedPositionY > runner.transform.position.y)
		{
			// The first falling check after a reset is skipped once.
			if (!isReset) 
			{
				cameraYPos = runner.transform.position.y - minDistanceUp;
			} 
			else 
			{
				isReset = false;
			}
		}


		cameraYPos = Mathf.Max (cameraYPos, heightDownLimit);
	}

	void LateUpdate()
	{
		if (!isWinning) 
		{
			if (runner != null && runner.GetComponent<RunnerController> ()._isAlive) {
				//camera position x must same with the runner, y not to be fixed (floating when falling)
				cameraMain.transform.position = new Vector3 (Mathf.Lerp (cameraMain.transform.position.x, runner.transform.position.x + distanceFromCharacter, 0.1f), Mathf.Lerp (cameraMain.transform.position.y, cameraYPos, 0.1f), cameraMain.transform.position.z);
			}
		} 
		else
		{
			// While winning, x stays where SetToWinningState captured it and only y eases upward.
			cameraMain.transform.position = new Vector3 (targetWinningPosition.x, Mathf.Lerp (cameraMain.transform.position.y, targetWinningPosition.y, 0.1f), cameraMain.transform.position.z);
		}


		cameraMain.GetComponent<Camera> ().orthographicSize = Mathf.Lerp (cameraMain.GetComponent<Camera> ().orthographicSize, gameManager.GetCameraSize(), 0.05f);


		this.transform.position = new Vector2 (cameraMain.transform.position.x, cameraMain.transform.position.y);
		backgroundParent.position = new Vector2 (this.transform.position.x, backgroundParent.position.y);
	}
}
