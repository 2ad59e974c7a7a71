/*
 * Flies coin and idle icons across the UI canvas from a point in the play world to their counters.
 * EmitCoin and EmitIdle convert the start and end points into canvas coordinates, pick a random
 * Bézier control point, take a pooled icon or instantiate one, and start its CurveAnim. Because
 * this class is the listener of each new icon, EndEvent then returns the icon to its pool, updates
 * the counter through the UI controller and gives the counter a short scale pulse.
 */
using UnityEngine;
using UnityEngine.UI;


public class Instantor :MonoBehaviour,ActionEvent {

	[HideInInspector]
	public Vector3 point0,point1,point2;

	[SerializeField]
	PlaygroundConfigurationManager gameManager;

	[SerializeField]
	private RectTransform _idleBar;
	public GameObject _idlePrefab;

	[SerializeField]
	private RectTransform _coinStock;

	[SerializeField]
	private GameObject _coinPrefab;

	[SerializeField]
	Transform _active,_inactive,_coinInactive;

	[SerializeField]
	RectTransform _canvasRect;

	[SerializeField]
	Camera _UICamera,_playCamera;

	AssetsController aControl;
	// Use this for initialization
	void Start () {
		aControl = AssetsController.getInstance;
	}
	
	public void EmitIdle (Transform _transform)
	{
		point0 = GetAchorsPoint(_transform);
		point0.z = 0;

		point2 = GetAchorsPoint(_idleBar.transform.position);
		point2.z = 0;
		
		// The control point lies 300 to 400 units right of the start, at a height midway between
		// point0.y and 2.
		point1 = new Vector3(Random.Range(point0.x+400,point0.x+300),(point0.y+2)/2,0);
		
		GameObject _instance;

		if(_inactive.transform.childCount < 1)
		{
			_instance = Instantiate(_idlePrefab);
			_instance.GetComponent<RectTransform>().anchoredPosition = point0;
			_instance.GetComponent<Image>().sprite = aControl.getSprite("terrain","0.2");
			// Only new icons get a CurveAnim here; pooled ones keep theirs, and StartAnimate moves
			// either kind to point[0] anyway.
			_instance.AddComponent<CurveAnim>().eventListener = this;
			
		}
		else
		{
			_instance = _inactive.GetChild(0).gameObject;
			_instance.SetActive(true);
			_instance.GetComponent<RectTransform>().anchoredPosition = point0;
		}
		
		_instance.GetComponent<CurveAnim>().state = CurveAnim.CurveAnimState.IDLE;
		_instance.transform.SetParent(_active);
		_instance.transform.localScale = Vector3.one * 0.6f;
		// A step of 0.06 gives about 18 path points, while coins below use 0.035 for about 30;
		// each point takes 0.03 s.
		_instance.GetComponent<CurveAnim>().SetPoint(point0,point1,point2,0.06f) ;
		
		StartCoroutine(_instance.GetComponent<CurveAnim>().StartAnimate());
	}

	public void EmitCoin(Transform _transform, Sprite sprite)
	{
		point0 = GetAchorsPoint(_transform);
		point0.z = 0;

		point2 = GetAchorsPoint(_coinStock.transform.position);
		point2.z = 0;
		
		// Coin arcs bend the other way: 370 to 400 units left of the start and 70 to 110 above it.
		point1 = new Vector3(point0.x - Random.Range(400f,370f), point0.y + Random.Range(70f,110f) ,0);

		GameObject _instance;

		if(_coinInactive.transform.childCount < 1)
		{
			_instance = Instantiate(_coinPrefab);
			_instance.GetComponent<RectTransform>().anchoredPosition = point0;
			_instance.GetComponent<Image>().sprite = sprite;
			_instance.AddComponent<CurveAnim>().eventListener = this;
		}
		else
		{
			_instance = _coinInactive.GetChild(0).gameObject;
			_instance.SetActive(true);
			_instance.GetComponent<RectTransform>().anchoredPosition = point0;
		}
		
		_instance.GetComponent<CurveAnim>().state = CurveAnim.CurveAnimState.COIN;
		_instance.transform.SetParent(_active);
		_instance.transform.localScale = Vector3.one * 0.6f;
		_instance.GetComponent<CurveAnim>().SetPoint(point0,point1,point2,0.035f) ;
		
		StartCoroutine(_instance.GetComponent<CurveAnim>().StartAnimateStyle1());
	}
	
	public void StartEvent(){}
	
	public void InprogressEvent(){}
	
	public void EndEvent(CurveAnim anim)
	{
		anim.transform.GetComponent<TrailRenderer>().time = -1f;
		
		if(anim.state == CurveAnim.CurveAnimState.IDLE)
		{
			anim.transform.SetParent(_inactive);
			gameManager._uiController.IncreaseIdleCountDown(3);
			
			// Skips the pulse while one is already running, so a burst of arrivals does not stack
			// scales; the bar grows to 1.1 in 0.05 s, then returns to 1.
			if(!LeanTween.isTweening(_idleBar.gameObject))
			{
			LeanTween.scale(_idleBar,new Vector3(1.1f,1.1f,1), 0.05f).setEase(LeanTweenType.easeOutElastic).setOnComplete(
				() => {LeanTween.scale(_idleBar,new Vector3(1,1,1), 0.1f).setEase(LeanTweenType.easeInOutElastic);});

			}
			
		}
		else 
		{
			anim.transform.SetParent(_coinInactive);
			gameManager._uiController.UpdateCoin(1);
			
			if(!LeanTween.isTweening(_coinStock.gameObject))
			{
			LeanTween.scale(_coinStock,new Vector3(1.3f,1.3f,1.3f),0.05f).setEase(LeanTweenType.easeOutQuad).
				setOnComplete(() =>{LeanTween.scale(_coinStock,Vector3.one,0.1f).setEase(LeanTweenType.easeOutElastic).setOnComplete(
				() =>{});});
			}
			
		}
		

		anim.gameObject.SetActive(false);
	}

	Vector2 GetAchorsPoint(Transform _transform)
	{
		// Maps a world point seen by the play camera to canvas coordinates centred on the canvas;
		// for a 1920×1080 canvas, viewport (0.75, 0.5) becomes (480, 0).
		Vector2 screenPointCoordinate = _playCamera.WorldToScreenPoint(_transform.position);
		Vector2 viewPort = _UICamera.ScreenToViewportPoint(screenPointCoordinate);

		return new Vector2(
			viewPort.x*_canvasRect.sizeDelta.x - _canvasRect.sizeDelta.x * 0.5f, 
			viewPort.y*_canvasRect.sizeDelta.y - _canvasRect.sizeDelta.y * 0.5f
		);
	}
	Vector2 GetAchorsPoint(Vector2 _transform)
	{
		// The target here is already a UI-space position, so only the UI camera is used.
		Vector2 viewPort = _UICamera.WorldToViewportPoint(_transform);

		return new Vector2(
			viewPort.x*_canvasRect.sizeDelta.x - _canvasRect.sizeDelta.x * 0.5f, 
			viewPort.y*_canvasRect.sizeDelta.y - _canvasRect.sizeDelta.y * 0.5f
		);
	}
}
