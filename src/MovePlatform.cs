/*
 * Scrolls a level's platform pieces leftward under the camera and recycles them. At most two level
 * pieces sit under the scrolling ActivePlatform holder, while the rest wait disabled under
 * InactivePlatform. InstanceSection loads and reskins the pieces, ResetPlatform lays them out for
 * the chosen mode, and StartMove sets Update going. Each frame Update shifts the root, and once
 * the leftmost piece has fully left the screen NextPlatform enables the piece after next; after
 * the last piece the two ending pieces leapfrog each other without end.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class MovePlatform : MonoBehaviour 
{
	private enum PLATFORM_ORDER
	{
		NONE = -1,
		STARTUP,
		FIRST,
		END,
	}

	/// <summary>
	/// Extra distance past the left screen edge that a piece must travel before it counts as gone,
	/// so its right side is this far off screen when it is recycled.
	/// </summary>
	private const float extraLeftEdge = 2.54f;
	private GameObject levelController;
	public List<GameObject> prefabs;
	private List<GameObject> endingPlatform;
	public float speed;
	private bool isEndOfLevel;
	private GameObject active;
	private GameObject inactive;
	private GameObject endingContent;
	private float screenLeftEdge;
	private bool isStartMove;

	private PlaygroundConfigurationManager gameManager;

	/// <summary>
	/// Which of the two ending pieces (0 or 1) is the leftmost one that Update watches.
	/// </summary>
	private int indexShowing;
	/// <summary>
	/// Index in prefabs of the leftmost enabled piece; the piece after it is normally enabled too.
	/// </summary>
	public int indexPlatformShowing;
	/// <summary>
	/// Index in prefabs of the piece whose CheckPointPositioner supplies the transform read by
	/// GetStartPositionFromCheckpoint.
	/// </summary>
	private int checkPointParentIndex;
	public Action onDisablePlatform;

	/// <summary>
	/// Left screen edge captured at the last reset with the camera at x 0; reset layouts use it
	/// instead of the camera-following screenLeftEdge.
	/// </summary>
	private float initScreenLeftEdge;


	/// <summary>
	/// Signed leftover from rounding each frame's movement to two decimals, paid back 0.01 at a
	/// time.
	/// </summary>
	private float saveDistance;
	private float moveDistance;
	private float speedPerUpdate;

	void Awake ()
	{
		// Requires an object named GameManager carrying PlaygroundConfigurationManager, or this
		// line throws.
		gameManager = GameObject.Find ("GameManager").GetComponent<PlaygroundConfigurationManager> ();


		//instance active & inactive prefab
		active = new GameObject ();
		active.name = "ActivePlatform";
		active.transform.SetParent (this.transform);
		active.transform.localPosition = Vector3.zero;

		inactive = new GameObject ();
		inactive.name = "InactivePlatform";
		// Parented to this object's parent rather than to this object, so parked pieces do not
		// move with the Translate in Update.
		inactive.transform.SetParent (this.transform.parent);
		inactive.transform.localPosition = Vector3.zero;


		// Holds the ending pieces; as a child of this object it scrolls with the level.
		endingContent = new GameObject ("EndingPlatform");
		endingContent.transform.SetParent (this.transform);
		endingContent.transform.localPosition = Vector3.zero;
	}

	public void SetScreenLeftEdge(float posX)
	{
		screenLeftEdge = initScreenLeftEdge = posX;
	}

	void Start () 
	{

	}
		

	//Section's Method

	public void InstanceSection ( Vector3 pos, int[] level, bool isTutorial, BACKGROUND bg)
	{
		isStartMove = false;
		// Negated half view width: with orthographicSize 5 and aspect 16/9 the edge is about
		// -8.89, the left edge of a camera centred at x 0.
		SetScreenLeftEdge (-Camera.main.aspect*Camera.main.orthographicSize);

		// On a second call the previous section's pieces are torn down first, resetting their
		// bonuses and obstacle animations.
		if (prefabs != null)
		{
			ClearPlaformContent ();
		}

		isEndOfLevel = false;
		this.transform.localPosition = pos;


		levelController = GameObject.Find("Level Controller");

		// The ending pieces are fetched once and reused across sections.
		if (endingPlatform == null) 
		{
			endingPlatform = levelController.GetComponent<LevelController> ().getEndingPlatform ();
		}

		// A first level number of 0 selects endless play: only the ending pieces are prepared, and
		// prefabs keeps whatever it held.
		if (level [0] == 0) 
		{
			InstanceEndlessPlatform (bg);

		} 
		else 
		{
			if (!isTutorial) {
				if (level.Length == 1) {
					prefabs = levelController.GetComponent<LevelController> ().getLevelContent (level [0]);
				} else {
					//code for get multiple section content
					prefabs = levelController.GetComponent<LevelController>().getLevelContents(level);
				}
			} else {
				prefabs = levelController.GetComponent<LevelController> ().getTutorialContent (level [0]);
			}
			active.SetActive (true);
			InstancePrefabs (bg);

		}

	}

	/// <summary>
	/// Parks every enabled piece and hides the ending pieces without reloading content;
	/// ResetPlatform must follow to lay the pieces out again.
	/// </summary>
	public void RestartSection()
	{
		isStartMove = false;
		SetScreenLeftEdge (-Camera.main.aspect*Camera.main.orthographicSize);
		UnRenderAll();
		isEndOfLevel = false;
		active.SetActive (true);

	}

	/// <summary>
	/// Removing from prefabs shifts every later index down, so indexPlatformShowing and any other
	/// index into prefabs then refers to the shortened list.
	/// </summary>
	public void RemovePlatformForStart(List<GameObject> platform, Transform content)
	{
		foreach (GameObject go in platform)
		{
			go.transform.SetParent (content);
			DisablePlatform (go);
			prefabs.Remove (go);
		}
	}
	
	void Update() 
	{
		if (isStartMove)
		{
			
			//intentional round off the value to maintain the value of moved x distance
			speedPerUpdate = speed * Time.deltaTime;
			// The step is rounded to two decimals and the rest is banked: at speed 5 and a 0.0167
			// s frame the step is 0.0835, so 0.08 moves and 0.0035 is saved. On the third such
			// frame the bank reaches 0.0105, and that frame moves 0.09. At most one 0.01 is repaid
			// per frame.
			moveDistance = (float)Math.Round (speedPerUpdate, 2);
			saveDistance += (speedPerUpdate - moveDistance);
			if (saveDistance >= 0.01f)
			{
				saveDistance -= 0.01f;
				moveDistance += 0.01f;
			}
			this.transform.Translate(new Vector3(-moveDistance,0,0));
			// In the ending phase the leftmost ending piece is watched instead of the level
			// pieces.
			if (isEndOfLevel)
			{
				if ((endingPlatform[indexShowing].transform.position.x + extraLeftEdge) <= (screenLeftEdge - endingPlatform[indexShowing].GetComponent<Background>().contentWidth))
				{
					SwitchEnding ();
				}
			}
			else
			{
				
				// A piece counts as gone once its x plus the margin is at or past the edge minus
				// its width: with the edge at -8.89 and a width of 20, that happens when x reaches
				// -31.43.
				if ((prefabs[indexPlatformShowing].transform.position.x + extraLeftEdge) <= (screenLeftEdge - prefabs[indexPlatformShowing].GetComponent<Background>().contentWidth))
				{
					NextPlatform ();
				}

			}
		}

	}

	void LateUpdate()
	{
		//chase the screenLeftEdge horizontally according to the Camera
		screenLeftEdge = (-Camera.main.aspect*Camera.main.orthographicSize) + Camera.main.transform.position.x;
	}

	/// <summary>
	/// Each piece is switched on if needed, has its bonuses and obstacle animations torn down, and
	/// is switched off; pieces keep their current parents.
	/// </summary>
	private void ClearPlaformContent()
	{
		foreach (GameObject go in prefabs) {
			if (!go.activeSelf) {
				go.SetActive (true);
			}
			DisableBonusCoin (go);
			DisableBonusIdle (go);
			DisableObstacleAnimation (go);
			go.SetActive (false);
		}
	}

	#region PLATFORM_HANDLER

	private void UnRenderAll()
	{
		Transform active = this.active.transform;
		//UnRender all platform
		for (int i=active.childCount-1; i>=0; i--) 
		{
			// Iterates backwards because each reparent removes the child from active and shifts
			// later indices down.
			GameObject go = active.GetChild (i).gameObject;
			go.transform.SetParent (inactive.transform);
			DisableBonusCoin (go);
			DisableBonusIdle (go);
			DisableObstacleAnimation (go);
			go.SetActive (false);
			
		}

		// The ending pieces are only hidden if the ending phase had begun.
		if (isEndOfLevel)
		{
			ResetEndingPlatform ();
			isEndOfLevel = false;
		}
	}

	public Vector2 CamPositionCheckPoint
	{
		get
		{
			// x is the camera centre whose left edge matches initScreenLeftEdge, which is 0 after
			// the usual reset; y is the current checkpoint's height.
			return new Vector2 (initScreenLeftEdge + (Camera.main.aspect * Camera.main.orthographicSize), GetStartPositionFromCheckpoint.y);
		}
	}

	public float GetHeightEndPosition
	{
		get
		{
			return endingPlatform [0].transform.position.y + 0.45f;
		}
	}

	public Vector2 GetStartPositionFromCheckpoint
	{
		get
		{
			// gameManager.CheckPoint_Index picks among the transforms of the piece at
			// checkPointParentIndex; this throws if either index is out of range.
			return (Vector2)prefabs [checkPointParentIndex].GetComponent<CheckPointPositioner> ().CheckPointTransform [gameManager.CheckPoint_Index].position;
		}
	}

	public Vector2 GetStartPositionFromBegin
	{
		get
		{
			// Returns zero before any section has loaded; otherwise it returns the leftmost
			// piece's x and its first checkpoint's y.
			if (prefabs == null) return Vector2.zero;
			return new Vector2 (prefabs [indexPlatformShowing].transform.position.x, prefabs [indexPlatformShowing].GetComponent<CheckPointPositioner> ().checkPoint[0].y);
		}
	}

	public float GetStartYPosition
	{
		get
		{
			if (prefabs == null) return 0;
			return prefabs [indexPlatformShowing].GetComponent<Background> ().startPositionY;
		}
	}
		
	//instance layout from list
	private void InstancePrefabs(BACKGROUND bg)
	{
		// Each piece is detached, enabled and reskinned from the terrain set by renderer name.
		// Block-02 is tinted black for NIGHT and white otherwise, spikes pick a variant by
		// background, the exact name trigger reuses block-02, and any other renderer is looked up
		// under its own name. The piece is then parked, disabled, under InactivePlatform at the
		// world origin.
		AssetsController ac = AssetsController.getInstance;
		int i = 0;
		foreach (GameObject go in prefabs)
		{
			go.transform.SetParent (null);
			go.SetActive (true);

			//asset replace
			SpriteRenderer[] sprs = go.transform.GetComponentsInChildren<SpriteRenderer> ();
			foreach (SpriteRenderer spr in sprs) 
			{
				if (spr.name.Contains ("block-02")) {


					spr.sprite = ac.getSprite ("terrain", "block-02");

					if (bg == BACKGROUND.NIGHT) {
						spr.color = new Color (0, 0, 0, 1);
					} else {
						spr.color = new Color (1, 1, 1, 1);
					}


				} else if (spr.name.Contains ("spike")) {
					if (bg == BACKGROUND.NIGHT) {
						spr.sprite = ac.getSprite ("terrain", "spike_new");
					} else {
						spr.sprite = ac.getSprite ("terrain", "spike_black");
					}


				} else if (spr.name == "trigger") {


					spr.sprite = ac.getSprite ("terrain", "block-02");



				} else if (spr.name.Contains ("cylinder_queue")) {


					spr.sprite = ac.getSprite ("terrain", "cylinder-queue");

				}else {
					spr.sprite = ac.getSprite ("terrain", spr.name);
				}
			}

			go.transform.position = new Vector2 (0, 0);
			go.transform.SetParent (inactive.transform);
			i++;
			go.SetActive (false);
		
			// The ending pieces are prepared once per level piece, so an empty list leaves them
			// unprepared here.
			InstanceEndlessPlatform (bg);
		}
	}

	//instance ending & endless layout from list

	private void InstanceEndlessPlatform(BACKGROUND bg)
	{
		// Only block-02 renderers are reskinned and tinted on ending pieces; each piece ends
		// disabled under EndingPlatform at the world origin.
		AssetsController ac = AssetsController.getInstance;
		foreach (GameObject go in endingPlatform)
		{
			go.transform.SetParent (null);
			go.SetActive (true);



			//asset replace
			SpriteRenderer[] sprs = go.transform.GetComponentsInChildren<SpriteRenderer> ();
			foreach (SpriteRenderer spr in sprs) 
			{
				if (spr.name.Contains ("block-02")) {
					

					spr.sprite = ac.getSprite ("terrain", "block-02");

					if (bg == BACKGROUND.NIGHT) {
						spr.color = new Color (0, 0, 0, 1);
					} else {
						spr.color = new Color (1, 1, 1, 1);
					}
				}
			}


			go.transform.position = new Vector2 (0, 0);
			go.transform.SetParent (endingContent.transform);
			go.SetActive (false);

		}
	}

	#endregion

	/// <summary>
	/// Places a piece at the current left screen edge and the next piece flush against it with no
	/// gap; index 0 also registers the first checkpoint. An index past the end does nothing. When
	/// index is the last piece, the ending pieces are left as they were and no drop obstacle is
	/// set.
	/// </summary>
	private void StartPlatform(int index)
	{
		if (prefabs.Count <= index)
			return;

		if (index == 0)
		{
			checkPointParentIndex = 0;
			gameManager.SetCheckPoint (0, prefabs [0].GetComponent<CheckPointPositioner> ().checkPoint [0], 0);
		}


		indexPlatformShowing = index;
		EnablePlatform (index);
		// This is read after EnablePlatform zeroed the local position, so y is the holder's world
		// y.
		Vector3 v = new Vector2(screenLeftEdge, prefabs [index].transform.position.y);
		prefabs [index].transform.position = v;


		if (prefabs.Count <= (index + 1)) return;
		EnablePlatform (index + 1);
		// The next piece starts exactly contentWidth further right: a piece at -8.89 with width 20
		// puts the next one at 11.11.
		v.x += prefabs [index].gameObject.GetComponent<Background> ().contentWidth;
		prefabs [index+1].transform.position = v;

		foreach (GameObject go in endingPlatform)
		{
			go.SetActive (false);
		}


		//check update drop obstacle
		DropObstaclePositioner doppos =  prefabs [index + 1].GetComponent<DropObstaclePositioner> ();
		if (doppos != null) 
		{
			gameManager.SetDropObstacle (doppos.dropObject);
		}
			
	}

	/// <summary>
	/// Parents the piece under the scrolling holder at its origin, then re-enables its bonuses and
	/// registers its obstacle animations.
	/// </summary>
	private void EnablePlatform(int index)
	{
		prefabs [index].transform.SetParent (active.transform);
		prefabs [index].transform.localPosition = Vector2.zero;
		prefabs [index].SetActive (true);
		EnableBonusCoin (prefabs [index]);
		EnableBonusIdle (prefabs [index]);
		EnableObstacleAnimation (prefabs [index]);
	}

	/// <summary>
	/// Unlike the GameObject overload, this also returns the piece to InactivePlatform.
	/// </summary>
	private void DisablePlatform(int index)
	{
		prefabs [index].transform.SetParent (inactive.transform);
		DisablePlatform (prefabs [index]);
	}

	private void DisablePlatform(GameObject p)
	{
		DisableBonusCoin (p);
		DisableBonusIdle (p);
		DisableObstacleAnimation (p);
		p.SetActive (false);
	}

	/// <summary>
	/// Traced with three pieces: when piece 0 leaves, piece 2 is enabled beyond piece 1 plus
	/// distanceBetweenLevel. When piece 1 leaves there is no piece after next, so the ending
	/// starts. Piece 2 is then never tested, because Update watches the ending pieces once
	/// isEndOfLevel is set. The listener fires before the leaving piece is disabled and the index
	/// advances.
	/// </summary>
	private void NextPlatform()
	{
		int now = indexPlatformShowing;
		if( now < prefabs.Count-1)
		{
			int next = now + 1;
			if (now < prefabs.Count - 2)
			{
				int next2 = next + 1;
				EnablePlatform (next2);
				prefabs [next2].transform.position = new Vector2( prefabs[next].transform.position.x + gameManager._config.distanceBetweenLevel + prefabs [next].GetComponent<Background> ().contentWidth, prefabs [next2].transform.position.y);

				//check update drop obstacle
				DropObstaclePositioner doppos = prefabs [next2].GetComponent<DropObstaclePositioner> ();
				if (doppos != null) 
				{
					gameManager.SetDropObstacle (doppos.dropObject);
				}
			}
			else
			{
				isEndOfLevel = true;
				StartEndingPlatform ();
			}

			if (onDisablePlatform != null)
			{
				onDisablePlatform.Invoke ();
			}
			DisablePlatform (now);

			indexPlatformShowing = next;
		}
		else
		{
			// Reached only when the leftmost piece is the last one; the flag keeps the ending from
			// restarting.
			if (!isEndOfLevel) {
				isEndOfLevel = true;
				StartEndingPlatform ();
			}
		}


	}

	/// <summary>
	/// Needs two ending pieces and a non-empty prefabs. The first goes after the last level piece
	/// plus the configured gap, at that piece's endPositionY, and the second follows flush.
	/// </summary>
	private void StartEndingPlatform()
	{
		endingPlatform[0].SetActive (true);
		endingPlatform[1].SetActive (true);
		indexShowing = 0;

		endingPlatform[0].transform.position =  new Vector2( prefabs[prefabs.Count-1].transform.position.x + gameManager._config.distanceBetweenLevel + prefabs [prefabs.Count - 1].GetComponent<Background> ().contentWidth , prefabs [prefabs.Count - 1].GetComponent<Background> ().endPositionY);
		Vector2 v = endingPlatform [0].transform.position;
		v.x += endingPlatform[0].gameObject.GetComponent<Background>().contentWidth;
		endingPlatform[1].transform.position = v;
	}

	/// <summary>
	/// Moves the ending piece that scrolled off to sit ahead of the other plus the gap, keeping its
	/// height, then watches the other; two pieces thus cover an endless run. The last level piece,
	/// still enabled after the level, is hidden here.
	/// </summary>
	private void SwitchEnding()
	{
		int currentIndexPlatform = indexShowing;
		int nextIndex = ((currentIndexPlatform == 0)?1:0);
		endingPlatform[currentIndexPlatform].transform.position = new Vector2 (endingPlatform [nextIndex].transform.position.x + gameManager._config.distanceBetweenLevel + endingPlatform [nextIndex].GetComponent<Background> ().contentWidth , endingPlatform [currentIndexPlatform].transform.position.y);
		if (prefabs != null) 
		{
			if (prefabs.Count > 0)
			{
				if (prefabs [prefabs.Count - 1].activeSelf)
				{
					prefabs [prefabs.Count - 1].SetActive (false);
				}
			}
		}
		indexShowing = nextIndex;
	}

	private void ResetEndingPlatform()
	{
		endingPlatform [0].SetActive (false);
		endingPlatform [1].SetActive (false);
	}

	//checkpoint
	public void ResetWithCertainSection(string s)
	{
		// Loops on child 0 because each reparent removes it from active; these pieces are disabled
		// without the bonus and animation teardown done by DisablePlatform.
		while( this.active.transform.childCount > 0)
		{
			this.active.transform.GetChild (0).gameObject.SetActive (false);
			this.active.transform.GetChild (0).transform.parent = this.inactive.transform;
		}

		// Every parked piece whose name contains s is moved to the left edge and enabled; i steps
		// back because reparenting removes the child and shifts later ones down.
		for (int i = 0; i < inactive.transform.childCount; i++)
		{
			if (inactive.transform.GetChild (i).name.Contains (s))
			{
				inactive.transform.GetChild (i).transform.position = new Vector2 ( screenLeftEdge, inactive.transform.GetChild (i).transform.position.y);
				inactive.transform.GetChild (i).gameObject.SetActive (true);
				inactive.transform.GetChild (i).SetParent (active.transform);
				i--;

			}
		}

	}


	public void ResetPlatform( PLATFORM_MODE mode )
	{
		// The root snaps back to the origin before layout, and movement stays stopped until
		// StartMove is called.
		this.transform.position = Vector2.zero;
		switch (mode) 
		{
		case PLATFORM_MODE.STATIC: ResetWithOrderSection();
			break;
		case PLATFORM_MODE.CHECKPOINT: ResetFromLastCheckPoint();
			break;
		case PLATFORM_MODE.ENDLESS: EndlessMode();
			break;
		}
		isStartMove = false;
	}

	public void StartMove(float speed)
	{
		this.speed = speed;
		isStartMove = true;
	}

	/// <summary>
	/// Places both ending pieces side by side from initScreenLeftEdge at height 1, and sets
	/// isEndOfLevel so Update only leapfrogs them; the level holder is hidden.
	/// </summary>
	private void EndlessMode()
	{
		endingPlatform [0].SetActive (true);
		endingPlatform [1].SetActive (true);
		indexShowing = 0;
		Vector2 v = endingPlatform [0].transform.position;
		v.x = initScreenLeftEdge;
		v.y = 1f;
		endingPlatform [0].transform.position = v;
		v.x += endingPlatform [0].gameObject.GetComponent<Background> ().contentWidth;
		endingPlatform [1].transform.position = v;
		isEndOfLevel = true;
		active.SetActive (false);
	}

	/// <summary>
	/// Rebuilds the layout at gameManager's checkpoint piece, then shifts the root so the
	/// checkpoint sits characterPosition.x right of the left edge. With initScreenLeftEdge -8.89,
	/// the checkpoint at x 4 and characterPosition.x 3, the root moves to -9.89 and the checkpoint
	/// lands at -5.89.
	/// </summary>
	private void ResetFromLastCheckPoint()
	{
		UnRenderAll();
		indexPlatformShowing = gameManager.CheckPointPlatformNumber;
		checkPointParentIndex = indexPlatformShowing;
		Transform t = prefabs [indexPlatformShowing].transform;
		// UnRenderAll has just disabled every piece, so this normally enables it and reparents it
		// under active.
		if (!t.gameObject.activeSelf)
		{
			EnablePlatform (indexPlatformShowing);
		}

		Vector3 pos = t.position;
		pos.x = initScreenLeftEdge;
		t.position = pos;
		if (indexPlatformShowing < (prefabs.Count - 1)) {
			
			t = prefabs [indexPlatformShowing+1].transform;
			// The next piece is flush, with no gap, and keeps its own y.
			pos.x += prefabs [indexPlatformShowing].GetComponent<Background> ().contentWidth;
			pos.y = t.position.y;
			if (!t.gameObject.activeSelf)
			{
				EnablePlatform (indexPlatformShowing + 1);
			}
			t.position = pos;
		}
		else
		{
			isEndOfLevel = true;
			StartEndingPlatform ();
		}


		pos = Vector3.zero;
		// Read while the root is still at the origin, which ResetPlatform set, so this is the
		// checkpoint's unshifted world x.
		pos.x = (initScreenLeftEdge - GetStartPositionFromCheckpoint.x) + gameManager._config.characterPosition.x;
		this.transform.position = pos;
	}

	/// <summary>
	/// These helpers need a Background on every piece; coinParent and idleParent may be null, but
	/// obstacleAnimation must be a list.
	/// </summary>
	private void DisableBonusCoin(GameObject coin)
	{
		if (coin.GetComponent<Background> ().coinParent != null) 
		{
			coin.GetComponent<Background> ().coinParent.GetComponent<BonusController> ().DisableBonus ();
		}
	}

	private void EnableBonusCoin(GameObject coin)
	{
		if (coin.GetComponent<Background> ().coinParent != null) 
		{
			coin.GetComponent<Background> ().coinParent.GetComponent<BonusController> ().EnableBonus ();
		}
	}

	private void DisableBonusIdle(GameObject idle)
	{
		if (idle.GetComponent<Background> ().idleParent != null) 
		{
			idle.GetComponent<Background> ().idleParent.GetComponent<BonusController> ().DisableBonus ();
		}
	}

	private void EnableBonusIdle(GameObject idle)
	{
		if (idle.GetComponent<Background> ().idleParent != null) 
		{
			idle.GetComponent<Background> ().idleParent.GetComponent<BonusController> ().EnableBonus ();
		}
	}

	private void DisableObstacleAnimation(GameObject obs)
	{
		if (obs.GetComponent<Background>().obstacleAnimation.Count != 0)
		{
			gameManager.RemoveAnimateObstacles (obs.GetComponent<Background> ().obstacleAnimation);
		}
	}

	private void EnableObstacleAnimation(GameObject obs)
	{
		if (obs.GetComponent<Background>().obstacleAnimation.Count != 0)
		{
			gameManager.AddAnimateObstacles (obs.GetComponent<Background> ().obstacleAnimation);
		}
	}
	//END checkpoint

	public void ResetWithOrderSection()
	{
		StartPlatform (0);
	}

	public void SetIsDroppingObstacle( GameObject go )
	{
		// Only enabled pieces are searched; go is handed to every drop positioner whose dropObject
		// list contains it.
		DropObstaclePositioner[] doppos =  active.GetComponentsInChildren<DropObstaclePositioner> ();

		foreach (DropObstaclePositioner d in doppos) 
		{
			if (d.dropObject.Contains(go))
			{
				d.AddToDrop (go);	
			}
		}
	}
}
