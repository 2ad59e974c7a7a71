/*
 * Clones every level, tutorial and ending platform once from serialized prefab lists and parks the
 * clones under a hidden container. On request it assembles an ordered platform list for a single
 * level, a chain of challenge levels, or a tutorial followed by its level. InitLevelPlatform must
 * run before anything else, because the clone lists, the counter clone and the container are
 * created there. Each content getter records levelState, moves every clone back to the container
 * and replaces platformsContent. LevelPause later combines that state with a platform index to
 * either show the continue screen with the percentage run or restart a tutorial. Star arrays are
 * cached lazily per level in levelLengths.
 */
using UnityEngine;
using System.Collections.Generic;

public class LevelController : MonoBehaviour {
	
	/// <summary>
	/// This prefab is cloned once. The clone goes in front of a level's platforms, and its first
	/// child and first checkpoint are moved to the start height of the platform that follows it.
	/// </summary>
	[SerializeField]
	GameObject counterPlatform;
	
	[SerializeField]
	GameObject winningPlatform;
	
	/// <summary>
	/// Source prefabs grouped by level. They are only cloned and are never placed in the scene
	/// themselves.
	/// </summary>
	[SerializeField]
	private List<LevelPlatform> levelPlatformList;

	[SerializeField]
	private List<LevelPlatform> tutorialPlatformList;
	
	/// <summary>
	/// Holds the ordered platforms of the current run. The getters call Clear on the existing list
	/// before replacing it, so a list returned earlier is emptied.
	/// </summary>
	[HideInInspector]
	public List<GameObject> platformsContent;
	
	private GameObject counterClone;
	private List<LevelPlatform> platformClones;
	private List<LevelPlatform> tutorialClones;

	private List<GameObject> endPlatform;

	private int level;
	private int[] levelChallenges;
	private Transform content;

	[SerializeField]
	private PlaygroundConfigurationManager gameManager;

    [SerializeField]
    private ELVOVEXTutorialController tutorialController;

	[SerializeField]
	private GameObject prefabTextCheckPoint;

	/// <summary>
	/// LevelPause sets this when level 1 fails on the second tutorial platform. The next
	/// getTutorialContent consumes it once to leave out the first tutorial platform.
	/// </summary>
	private bool isFinishFirstSpike = false;

	/// <summary>
	/// Filled in the same order as levelPlatformList. Each length is the sum of the platform
	/// widths, and the star arrays are filled in only when first needed.
	/// </summary>
	private LevelLength[] levelLengths;

	private LevelState levelState;

	/// <summary>
	/// Reparented under the first playable platform of each run, at that platform's start height.
	/// </summary>
	[SerializeField]
	private Transform startDistancePoint;

	public LevelState getCurrentLevelState {
		get {
			return this.levelState;
		}
	}

	public int tutorialCount{
		get{ return tutorialClones.Count; }
	}

	public int levelCount{
		get{ return platformClones.Count;}
	}

	public void InitLevelPlatform(){
		ClonePlatform();
	}

	private void ClonePlatform(){
		// The container is inactive, so clones parked under it stay hidden until a getter moves
		// them out.
		content = new GameObject("ContentLevelPlatform").transform;
		content.SetParent(transform);
		content.gameObject.SetActive(false);

		counterClone = (GameObject)Instantiate(counterPlatform);
		counterClone.transform.SetParent(content);

		platformClones = new List<LevelPlatform>();

		this.levelLengths = new LevelLength[levelPlatformList.Count];
				
		LevelPlatform tempLevel = null;
		GameObject tempPlatform = null;

		for(int i=0; i<levelPlatformList.Count; i++){
			tempLevel = new LevelPlatform();
			tempLevel.level = levelPlatformList[i].level;
			tempLevel.platforms = new List<GameObject>();

			// Example: level platforms 20 and 35 wide give a stored length of 55. Every level
			// platform needs a Background component. Tutorial widths are not stored here.
			float totalPlatformWidth = 0;

			foreach (var platform in levelPlatformList[i].platforms){
				tempPlatform = (GameObject)Instantiate(platform);
				tempPlatform.transform.SetParent(content);
				tempLevel.platforms.Add(tempPlatform);
				totalPlatformWidth += tempPlatform.GetComponent<Background>().contentWidth;
			}
			platformClones.Add(tempLevel);

			this.levelLengths[i] = new LevelLength();
			this.levelLengths[i].level = tempLevel.level;
			this.levelLengths[i].length = totalPlatformWidth;
		}

		tutorialClones = new List<LevelPlatform>();
		for(int i=0; i<tutorialPlatformList.Count; i++){
			tempLevel = new LevelPlatform();
			tempLevel.level = tutorialPlatformList[i].level;
			tempLevel.platforms = new List<GameObject>();
			foreach (var platform in tutorialPlatformList[i].platforms){
				tempPlatform = (GameObject)Instantiate(platform);
				tempPlatform.transform.SetParent(content);
				tempLevel.platforms.Add(tempPlatform);
			}
			tutorialClones.Add(tempLevel);
		}

		endPlatform = new List<GameObject> ();
		// The loop runs for i = 0 and 1, so it creates two ending platforms.
		for (int i = 0; i <= 1; i++) {
			GameObject platform = (GameObject)Instantiate(winningPlatform);
			platform.transform.SetParent(content);
			endPlatform.Add (platform);
		}
	}

    public void InitializePercentCheckPoint()
    {
        float divider = gameManager._distanceDivider;
        // Each platform receives the total width of the platforms before it in its level. For
        // widths 20, 35 and 10 the offsets are 0, 20 and 55. Unlike the getters, this requires a
        // CheckPointPositioner on every level platform.
        for (int i = 0; i < platformClones.Count; i++)
        {
            float totalContentWidth = 0;
            for (int j = 0; j < platformClones[i].platforms.Count; j++)
            {
                platformClones[i].platforms[j].GetComponent<CheckPointPositioner>().SetPercentCheckPoint(divider, totalContentWidth, prefabTextCheckPoint);
                totalContentWidth += platformClones[i].platforms[j].GetComponent<Background>().contentWidth;
            }
        }
    }

    /// <summary>
    /// The counter sits at index 0 and the level platforms follow from index 1. Width only
    /// accumulates for platforms that have a checkpoint component. The level must have at least one
    /// platform for index 1 to exist. An unknown level returns an empty list with the state still
    /// set to NORMAL.
    /// </summary>
    public List<GameObject> getLevelContent(int level){
		this.levelState = LevelState.NORMAL;
		ResetParent();
		ClearPlatformContent();
		this.level = level;
		for (int i = 0; i < platformClones.Count; i++) {
			if(platformClones[i].level == level){
				float divider = gameManager._distanceDivider;
				float totalContentWidth = 0;
				platformsContent.Insert(0, counterClone);
				for(int j=0; j<platformClones[i].platforms.Count; j++){
					platformsContent.Add(platformClones[i].platforms[j]);
					CheckPointPositioner checkpoint = platformClones[i].platforms[j].GetComponent<CheckPointPositioner>();
					if(checkpoint != null)
					{
						checkpoint.SetPercentCheckPoint(divider, totalContentWidth, prefabTextCheckPoint);
						totalContentWidth += platformClones[i].platforms[j].GetComponent<Background>().contentWidth;
					}
				}

				// The counter's first child and its first checkpoint are aligned to the first
				// level platform's start height, so the run begins level with that platform.
				Vector2 counterPosition = counterClone.transform.GetChild(0).localPosition;
				counterPosition.y = platformsContent[1].GetComponent<Background>().startPositionY;
				counterClone.transform.GetChild(0).localPosition = counterPosition;
				InitStartingDistance(platformsContent[1].transform, counterPosition.y);

				CheckPointPositioner counterCheckpoint = counterClone.GetComponent<CheckPointPositioner>();
				counterCheckpoint.checkPoint[0].y = platformsContent[1].GetComponent<Background>().startPositionY;
				counterCheckpoint.ResetCheckPoint();
				return platformsContent;
			}
		}
		return platformsContent;
	}

	/// <summary>
	/// Levels are appended in array order. totalContentWidth runs across the whole chain, so
	/// checkpoint offsets are measured from the start of the chain: level widths 20 and 35 followed
	/// by 10 give offsets 0, 20 and 55. A repeated level number adds the same clone objects twice.
	/// </summary>
	public List<GameObject> getLevelContents(int[] level){
		this.levelState = LevelState.CHALLENGE;
		ResetParent();
		ClearPlatformContent();
		this.levelChallenges = level;
		float divider = gameManager._distanceDivider;
		float totalContentWidth = 0;
		platformsContent.Insert(0, counterClone);
		foreach(var lv in level){
			for (int i = 0; i < platformClones.Count; i++) {
				if(platformClones[i].level == lv){
					for(int j=0; j<platformClones[i].platforms.Count; j++){
						platformsContent.Add(platformClones[i].platforms[j]);
						CheckPointPositioner checkpoint = platformClones[i].platforms[j].GetComponent<CheckPointPositioner>();
						if(checkpoint != null)
						{
							checkpoint.SetPercentCheckPoint(divider, totalContentWidth, prefabTextCheckPoint);
							totalContentWidth += platformClones[i].platforms[j].GetComponent<Background>().contentWidth;
						}
					}
				}
			}			
		}

		Vector2 counterPosition = counterClone.transform.GetChild(0).localPosition;
		counterPosition.y = platformsContent[1].GetComponent<Background>().startPositionY;
		counterClone.transform.GetChild(0).localPosition = counterPosition;
		InitStartingDistance(platformsContent[1].transform, counterPosition.y);
		CheckPointPositioner counterCheckpoint = counterClone.GetComponent<CheckPointPositioner>();
		counterCheckpoint.checkPoint[0].y = platformsContent[1].GetComponent<Background>().startPositionY;
		counterCheckpoint.ResetCheckPoint();
		return platformsContent;
	}

	public void ClearPlatformContent(){
		platformsContent.Clear();
		platformsContent = null;
		platformsContent = new List<GameObject>();
	}

	/// <summary>
	/// The order is tutorial platforms, then the counter, then the level's platforms. countPlatform
	/// ends as the index of the first level platform. With 3 tutorial platforms it reaches 3, then
	/// 4 after the level is added, and index 3 holds the counter. When isFinishFirstSpike is set,
	/// index 0 is skipped at the first step, so countPlatform ends as 3 and the counter sits at
	/// index 2.
	/// </summary>
	public List<GameObject> getTutorialContent(int level){
		this.levelState = LevelState.TUTORIAL;
		ResetParent();
		platformsContent.Clear();
		platformsContent = null;
		platformsContent = new List<GameObject>();
		this.level = level;
		for (int i = 0; i < tutorialClones.Count; i++) {
			if(tutorialClones[i].level == level){
				int countPlatform = tutorialClones[i].platforms.Count;
				for(int j=0; j<tutorialClones[i].platforms.Count; j++){
					if(isFinishFirstSpike){
						j++;
						countPlatform--;
						isFinishFirstSpike = false;
					}
					platformsContent.Add(tutorialClones[i].platforms[j]);
				}
				platformsContent.Add(counterClone);
				for(int k=0; k<platformClones.Count; k++){
					if(platformClones[k].level == level){
						float divider = gameManager._distanceDivider;
						float totalContentWidth = 0;
						for(int j=0; j<platformClones[k].platforms.Count; j++){
							platformsContent.Add(platformClones[k].platforms[j]);
							CheckPointPositioner checkpoint = platformClones[k].platforms[j].GetComponent<CheckPointPositioner>();
							if(checkpoint != null)
							{
								checkpoint.SetPercentCheckPoint(divider, totalContentWidth, prefabTextCheckPoint);
								totalContentWidth += platformClones[k].platforms[j].GetComponent<Background>().contentWidth;
							}
						}
						// The increment accounts for the counter. If no level platforms match,
						// countPlatform is never incremented and therefore indexes the counter
						// instead.
						countPlatform++;
						break;
					}
				}
				GameObject platform = platformsContent [countPlatform];
				float startY =platform.GetComponent<Background>().startPositionY;
				InitStartingDistance(platform.transform, startY);

				// Every platform before the level, including the counter, has its children aligned
				// to the level's start height, with children named "Bonus" placed 0.45 higher.
				// Each of these platforms needs a CheckPointPositioner.
				for(int j=0; j<countPlatform; j++){
					foreach (Transform child in platformsContent[j].transform){
						Vector2 position = child.localPosition;
						if(!child.name.Contains("Bonus")){
							position.y = startY;
						}
						else{
							position.y = startY + 0.45f;
						}
						child.localPosition = position;
					}
					CheckPointPositioner checkpoint = platformsContent[j].GetComponent<CheckPointPositioner>();
					checkpoint.checkPoint[0].y = startY;
					checkpoint.ResetCheckPoint();
				}
				return platformsContent;
			}
		}
		return platformsContent;
	}


	/// <summary>
	/// Returns every clone of the tutorial, ignoring any skipped first platform, so a restart
	/// receives the full set.
	/// </summary>
	List<GameObject> getTutorialPlatform(int level){
		List<GameObject> platform = new List<GameObject>();
		for (int i = 0; i < tutorialClones.Count; i++) {
			if(tutorialClones[i].level == level){
				for(int j=0; j<tutorialClones[i].platforms.Count; j++){
					platform.Add(tutorialClones[i].platforms[j]);
				}
				break;
			}
		}
		return platform;
	}

	/// <summary>
	/// Returns the shared list of the two ending clones rather than a copy. ResetParent does not
	/// move these clones back to the container.
	/// </summary>
	public List<GameObject> getEndingPlatform(){
		return endPlatform;
	}

	/// <summary>
	/// Returns 0 for a level that has no entry. ShowContinue treats a length of 0 as 1.
	/// </summary>
	public float getLengthUnitLevel(int level){
		foreach(var lv in levelLengths){
			if(lv.level == level){
				return lv.length;
			}
		}
		return 0;
	}

	/// <summary>
	/// The lengths are summed, so a repeated level is counted twice.
	/// </summary>
	public float getLengthUnitLevel(int[] levels){
		float length = 0;
		foreach(var i in levels){
			length += getLengthUnitLevel(i);
		}
		return length;
	}

	/// <summary>
	/// Counts only the tutorial platforms currently in platformsContent, so a skipped first
	/// platform adds nothing.
	/// </summary>
	public float getLengthUnitTutorial(int level){
		float length = 0;
		foreach(var lv in tutorialClones){
			if(lv.level == level){
				foreach(var platform in lv.platforms){
					if(platformsContent.Contains(platform)){
						length += platform.GetComponent<Background>().contentWidth;
					}
				}
			}
		}
		return length;
	}

	/// <summary>
	/// For each level in allLevel, the stars are loaded if needed. If the level is also in
	/// levelStar, Random.Range with an exclusive upper bound picks exactly one of its stars to
	/// enable; every other star is disabled. A level with no stars contributes nothing. The total
	/// enabled is expected to be 3, and a mismatch only logs an error before the stars are applied
	/// anyway.
	/// </summary>
	public void SetRandomStar(int[] levelStar, int[] allLevel){
		
		List<ELVOVEXStarController> enableStar = new List<ELVOVEXStarController> ();
		List<ELVOVEXStarController> disableStar = new List<ELVOVEXStarController> ();
		
		foreach(var lv in allLevel){
			for(int i=0; i<levelLengths.Length; i++){
				if(levelLengths[i].level == lv){
					if(levelLengths[i].stars == null){
						levelLengths[i].stars = GetStarFromLevel(lv);
					}
					bool isIn =false;
					foreach(var l in levelStar){
						if(l == lv){
							isIn = true;
							break;
						}
					}
					if(isIn){
						int select = UnityEngine.Random.Range(0, levelLengths[i].stars.Length);
						for(int j=0; j<levelLengths[i].stars.Length; j++){
							if(select == j){
								enableStar.Add(levelLengths[i].stars[select]);
                                Debug.Log("Select Lv : " + lv + " s : " + select);
							}
							else{
								disableStar.Add(levelLengths[i].stars[j]);
							}
						}
					}
					else{
						for(int j=0; j<levelLengths[i].stars.Length; j++){
							disableStar.Add(levelLengths[i].stars[j]);
						}
					}
				}
			}
		}
		Debug.Log("Count " + enableStar.Count);
		if(enableStar.Count != 3){
			Debug.LogError("Random Start not correct");
		}
		foreach(var star in enableStar){
			star.SetEnable(true);
		}
		foreach(var star in disableStar){
			star.SetEnable(false);
		}
	}

	/// <summary>
	/// Enables every star of the level. An unknown level changes nothing.
	/// </summary>
	public void SetEnableStarOnLevel(int level){
		for(int i=0; i<levelLengths.Length; i++){
			if(levelLengths[i].level == level){
				if(levelLengths[i].stars == null){
					levelLengths[i].stars = GetStarFromLevel(level);
				}
				for(int j=0; j<levelLengths[i].stars.Length; j++){
					levelLengths[i].stars[j].SetEnable(true);
				}
				break;
			}
		}
	}

	/// <summary>
	/// Collects each platform's Background stars in platform order. Because levelLengths is built
	/// from the same list as platformClones, the callers here always find the level, so the null
	/// return is never reached from them.
	/// </summary>
	private ELVOVEXStarController[] GetStarFromLevel(int level){
		for (int i = 0; i < platformClones.Count; i++) {
			if(platformClones[i].level == level){
				List<ELVOVEXStarController> temp = new List<ELVOVEXStarController>();
				foreach (var platform in platformClones[i].platforms) {
					GameObject[] stars = platform.GetComponent<Background>().stars;
			
					for(int j=0; j<stars.Length; j++){
						temp.Add(stars[j].GetComponent<ELVOVEXStarController>());
					}
				}
				return temp.ToArray();
			}
		}
		return null;
	}
		
	/// <summary>
	/// The start marker is detached first, so it is not left under a platform being parked. Moving
	/// every counter, level and tutorial clone into the inactive container hides the previous run.
	/// </summary>
	private void ResetParent(){
		InitStartingDistance(transform, 0);
		counterClone.transform.SetParent(content);
		for(int i=0; i<platformClones.Count; i++){
			foreach(var platform in platformClones[i].platforms){
				platform.transform.SetParent(content);
			}
		}
		for(int i=0; i<tutorialClones.Count; i++){
			foreach(var platform in tutorialClones[i].platforms){
				platform.transform.SetParent(content);
			}
		}
	}


	/// <summary>
	/// Maps an index in platformsContent to the level that owns that platform. Returns -1 when the
	/// index is past the end or the platform is the counter, a tutorial platform or an ending
	/// platform.
	/// </summary>
	public int CurrentLevel(int indexPlatform){
		if(indexPlatform >= platformsContent.Count){
			return -1;
		}
		for(int i=0; i<platformClones.Count; i++){
			if(platformClones[i].platforms.Contains(platformsContent[indexPlatform])){
				return platformClones[i].level;
			}
		}
		return -1;
	}

	int CurrentTutorial(int indexPlatform){
		if(indexPlatform >= platformsContent.Count){
			return -1;
		}
		for(int i=0; i<tutorialClones.Count; i++){
			if(tutorialClones[i].platforms.Contains(platformsContent[indexPlatform])){
				return tutorialClones[i].level;
			}
		}
		return -1;
	}

	public void RestartCurrentLevel(){
        ELVOVEXServiceController.getInstance.flurryService.LogEvent(ELVOVEXFlurryService.restart_from_beginning);
        // A tutorial restart hands the full tutorial set and the container to the game manager,
        // then switches the state to NORMAL so a later restart takes the normal path.
        if (levelState == LevelState.TUTORIAL){
			gameManager.RestartAndRemoveTutorialLevel (getTutorialPlatform (level), content);
			levelState = LevelState.NORMAL;
		}
		else{
			gameManager.RestartCurrentLevel();
		}
		gameManager.HomeRestart();
    }

	public void LevelPause(int indexPlatform){
		// An index of -1 marks the end of the level: only a log line is printed and no continue
		// screen is shown.
		if(indexPlatform == -1){
			print("End Level : " + level);
			return;
		}

		int currentLv = levelState == LevelState.TUTORIAL ? CurrentTutorial(indexPlatform) : CurrentLevel(indexPlatform);
		
		switch(levelState){
		case LevelState.NORMAL:
			ShowContinue(getLengthUnitLevel(level));
			break;
		case LevelState.TUTORIAL:
			// A tutorial index that lies outside the tutorial platforms yields -1, which differs
			// from level. That means the player is in the level part, so the continue screen is
			// based on that level's length.
			if(currentLv != level){
				currentLv = CurrentLevel(indexPlatform);
				ShowContinue(getLengthUnitLevel(currentLv));
			}
			else{
                // A failure on the second platform of the first tutorial in level 1 sets the flag,
                // so the rebuilt tutorial starts after its first platform. Tutorial failures
                // restart the tutorial in place instead of showing the continue screen.
                if (level == 1 && tutorialClones[0].platforms[1] == platformsContent[indexPlatform])
                {
                    isFinishFirstSpike = true;
                }
				tutorialController.HideTutorial();
				gameManager.SetLevel(currentLv);
				gameManager.InstanceTutorialLevel();
                gameManager.HomeRestart();
            }
			break;
		case LevelState.CHALLENGE:
			ShowContinue(getLengthUnitLevel(this.levelChallenges));
			break;
		}
	}

	private float RunDistance{
		get { return gameManager._t_totalDistance; }
	}

	private void ShowContinue(float totalLength){
		gameManager.DisableRunnerController();
		ShowContinue(totalLength, RunDistance);
	}

	/// <summary>
	/// The percentage is distance times 100 divided by the total length, so 30 run out of 120 gives
	/// 25. A length of 0 becomes 1, which avoids a division by zero but reports distance times 100.
	/// </summary>
	private void ShowContinue(float totalLength, float distance){
		if(totalLength == 0) {
			Debug.Log("Is infinity");
			totalLength = 1;
		}

		gameManager.ShowContinueScreen(distance * 100 / totalLength);
	}

    public void ShowLevelSelect(){
        ELVOVEXServiceController.getInstance.flurryService.LogEvent(ELVOVEXFlurryService.Map_screen);
        gameManager.PauseGame ();
		gameManager._navigator.ShowLevelSelection ();
		// Cloud saving happens only when currentLevel holds more than one entry. The local save
		// always runs.
		if(gameManager.currentLevel.Length > 1){
			Storage.SavePlayerDataToCloud ();
		}
		Storage.SaveAllToLocal ();

        ELVOVEXServiceController.getInstance.HideBanner();
        AudioSystem.Instance().PlayLoopMusic("music_home_map");

        Navigator.GetInstance.ChangeGameState(Navigator.GameState.MAP_SCREEN);
    }

	/// <summary>
	/// The position is local, so the marker follows the parent platform, and x is always set to 0.
	/// </summary>
	private void InitStartingDistance(Transform parent, float startY){
		this.startDistancePoint.SetParent (parent);
		this.startDistancePoint.localPosition = new Vector2 (0, startY);
	}
	
	/// <summary>
	/// Serializable so the inspector lists can hold it. The level number is matched across the
	/// level and tutorial lists.
	/// </summary>
	[System.Serializable]
	public class LevelPlatform{
		public int level;
		public List<GameObject> platforms;
	}

	/// <summary>
	/// Runtime-only record built in ClonePlatform. stars stays null until a star method first needs
	/// it.
	/// </summary>
	public class LevelLength{
		public int level;
		public float length;
		public ELVOVEXStarController[] stars;
	}

}
