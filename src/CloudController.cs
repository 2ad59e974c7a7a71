/*
 * Keeps a pool of drifting cloud sprites around the camera. Start loads seven cloud sprites and
 * spawns a random first batch, Update slides each active cloud right and starts a fade once it
 * passes the right edge, and FadeCloud returns it to the Inactive holder and sometimes spawns a
 * new batch. Clouds move between the Active and Inactive child objects instead of being destroyed,
 * and LateUpdate keeps the whole rig at the camera's x, so cloud positions are relative to the
 * view.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CloudController : MonoBehaviour
{
	private float screenRightEdge, screenLeftEdge;

	[SerializeField]
	Transform cameraTransform;

	GameObject activeBlock,inactiveBlock;

	PlaygroundConfigurationManager gameManager;

	List<Sprite> _cloudSprites;

	Transform _cameraTranform;

	List<GameObject> _fadingClouds = new List<GameObject>();

	void Awake()
	{
		activeBlock = new GameObject("Active");
		activeBlock.transform.SetParent(this.transform);

		inactiveBlock = new GameObject("Inactive");
		inactiveBlock.transform.SetParent(this.transform);
	}

    void Start()
    {
		gameManager = PlaygroundConfigurationManager.GetInstance;

		_cameraTranform = Camera.main.transform;

        // Half the visible width in world units for an orthographic camera, e.g. aspect 1.5 and
        // size 5 put the edges at ±7.5.
        screenRightEdge = _cameraTranform.GetComponent<Camera>().aspect * _cameraTranform.GetComponent<Camera>().orthographicSize;
        screenLeftEdge = -screenRightEdge;

		
		AssetsController aControl = AssetsController.getInstance;
		_cloudSprites = new List<Sprite>();
		for(int i=1;i<8;i++)
			_cloudSprites.Add(aControl.getSprite("terrain","cloud"+i));

		// Integer Random.Range excludes the max, so min 2 and max 5 spawn 2 to 4 clouds, each
		// still capped in RerenderBlock.
		for(int i = Random.Range(gameManager._config.cloudMinEmit,gameManager._config.cloudMaxEmit); i > 0 ; i--)
			RerenderBlock();
    }

	

    void Update()
    {
		if(!gameManager._isPaused)
		{
			for(int i=0; i < activeBlock.transform.childCount ; i++)
			{
				// Speed is applied per frame, not scaled by time.
				activeBlock.transform.GetChild(i).transform.Translate(new Vector3(activeBlock.transform.GetChild(i).GetComponent<Background>().speed, 0, 0));
				// A cloud is retired once fully past the right edge, and only once. UnrenderBlock does
				// not reparent it at once, so it keeps moving while it fades.
				if (activeBlock.transform.GetChild(i).transform.localPosition.x >= activeBlock.transform.GetChild(i).GetComponent<Background>().contentWidth + screenRightEdge && !_fadingClouds.Contains(activeBlock.transform.GetChild(i).gameObject))
					UnrenderBlock(activeBlock.transform.GetChild(i).gameObject);		
				
			}
		}
    }

	void OnEnable()
	{
		// Fades stop while the controller is disabled; clouds left past the edge fade again.
		_fadingClouds.Clear();
	}

	void LateUpdate()
	{
		transform.position = new Vector3(_cameraTranform.position.x,0,0);
	}

	public void UnrenderBlock(GameObject cloud)
    {

		_fadingClouds.Add(cloud);
		StartCoroutine("FadeCloud",cloud);
    }

	IEnumerator FadeCloud(GameObject cloud)
	{
		
		float i = cloud.GetComponent<SpriteRenderer>().color.a;
		// From alpha 1 the loop steps through 1, 0.9 and so on down to about 0, one step every 0.1
		// s, so a fade lasts about a second.
		for(float ctr = i ; ctr > -0.1f; ctr-=0.1f)
		{
			cloud.GetComponent<SpriteRenderer>().color = new Color(1,1,1,ctr);
			yield return new WaitForSeconds(0.1f);
		}

		cloud.SetActive(false);
		cloud.GetComponent<SpriteRenderer>().color = new Color(1,1,1,1);
		cloud.transform.parent = inactiveBlock.transform;
		_fadingClouds.Remove(cloud);

		// Half of the finished fades spawn a new batch, which keeps the sky refilling without
		// exceeding cloudMaxOnScreen.
		if(Random.Range(0,2) == 0)
		{
			for(int count = Random.Range(gameManager._config.cloudMinEmit,gameManager._config.cloudMaxEmit); count > 0 ; count--)
				RerenderBlock();
		}
	}

	private void RerenderBlock()
	{
		// Places one cloud per call; when the pool is empty, a bare object with SpriteRenderer and
		// Background is made first so that child 0 exists below.
		if(activeBlock.transform.childCount < gameManager._config.cloudMaxOnScreen)
		{
			if (inactiveBlock.transform.childCount < 1)
			{
				GameObject _instance = new GameObject();
				_instance.name = " cloud";
				_instance.transform.parent = inactiveBlock.transform;
				_instance.AddComponent<SpriteRenderer>();
				_instance.AddComponent<Background>();

			}
			
			int rnd = Random.Range(0,_cloudSprites.Count);

			if(Random.Range(0,2) == 0)
				inactiveBlock.transform.GetChild(0).GetComponent<SpriteRenderer>().sortingOrder = -3;
			
			else
				inactiveBlock.transform.GetChild(0).GetComponent<SpriteRenderer>().sortingOrder = -5;

			inactiveBlock.transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = _cloudSprites[rnd];
			inactiveBlock.transform.GetChild(0).transform.localPosition = new Vector3
			(
				Random.Range(screenLeftEdge - gameManager._config.cloudMinPosition.x, screenLeftEdge - gameManager._config.cloudMaxPosition.x),
				Random.Range(gameManager._config.cloudMinPosition.y + _cameraTranform.position.y, gameManager._config.cloudMaxPosition.y + _cameraTranform.position.y),
				0
			);
			inactiveBlock.transform.GetChild(0).gameObject.SetActive(true);

			inactiveBlock.transform.GetChild(0).GetComponent<Background>().speed = Random.Range(gameManager._config.cloudMinSpeed,gameManager._config.cloudMaxSpeed);
			inactiveBlock.transform.GetChild(0).SetParent(activeBlock.transform);

		}
	}
}
