// The start program's playground, under LayerPlayGround: the camera, the scrolling land and backgrounds, the level
// platforms (prefabs that LevelController clones), the GameManager with PlaygroundConfigurationManager and its
// configuration, and the playground's UI (HUD, coin animator, win, continue and tutorial screens).
// Sibling order matters as the engine wakes the layer top-down: the land, camera follower and enemy controller wake
// before the GameManager, whose Awake uses them; the backgrounds start inactive and wake when the GameManager shows them.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static partial class Scene
{
	/// <summary>The playground's images and sprite renderers that get their sprites by object name from the terrain bundle.</summary>
	static readonly string[] playgroundArt =
	{
		"Coin", "Star", "idle_gem", "mountain1", "mountain2", "mountain3", "mountain4", "mountain5",
		"hill1", "hill2", "hill3", "hill4", "hill5", "Pause", "CoinStock", "Bar", "Idle",
		"WinShadow", "WinDialog", "WinStar1", "WinStar2", "WinStar3", "ContinueBoard", "WaitingProgress",
		"Rock", "Block", "Trigger", "hammer", "Piston", "ZoomOut", "EnemySpawn", "ZoomIn", "Saw", "Pillar", "RotatingPlatform"
	};

	static partial void BuildPlayground()
	{
		Transform pg = layerPlayGround.transform;

		// The main camera and the follower that moves it after the runner.
		GameObject cameraObject = Obj("Main Camera", pg);
		cameraObject.tag = "MainCamera";
		Camera mainCamera = Add<Camera>(cameraObject);
		mainCamera.orthographicSize = 5f;
		cameraObject.transform.position = new Vector3(0f, 5f, -10f);

		GameObject backgrounds = Obj("Backgrounds", pg);
		GameObject follower = Obj("CameraFollower", pg);
		ZoomCamera zoom = Add<ZoomCamera>(follower);
		zoom.cameraMain = cameraObject;
		zoom.maxUpPercent = 20f;
		zoom.minUpPercent = 10f;
		Set(zoom, "backgroundParent", backgrounds.transform);

		// Backgrounds: the far layers (planet, back landscape) and the near one start hidden; the GameManager shows them.
		GameObject planet = Obj("Planet_Background", backgrounds.transform, false);
		MovePlanet movePlanet = Add<MovePlanet>(planet);
		Set(movePlanet, "_minStartPosition", new Vector2(-6f, 3f));
		Set(movePlanet, "_maxStartPosition", new Vector2(6f, 6f));
		GameObject back = Obj("Back_Background", backgrounds.transform, false);
		back.transform.localPosition = new Vector3(0f, 3f, 2f);
		Add<MoveBackground>(back).prefebsMountain = Tiles("hill");
		GameObject front = Obj("Front_Background", backgrounds.transform, false);
		front.transform.localPosition = new Vector3(0f, 2f, 1f);
		Add<MoveBackground>(front).prefebsMountain = Tiles("mountain");
		GameObject gradient = Obj("gradient", backgrounds.transform);
		gradient.transform.localPosition = new Vector3(0f, 5f, 5f);
		Add<GradientBackground>(gradient).sRender = Add<SpriteRenderer>(gradient);

		GameObject clouds = Obj("CloudController", pg);
		Set(Add<CloudController>(clouds), "cameraTransform", cameraObject.transform);

		GameObject land = Obj("Land", pg);
		MovePlatform movePlatform = Add<MovePlatform>(land);
		movePlatform.prefabs = new List<GameObject>();

		GameObject enemies = Obj("EnemyController", pg);
		Add<EnemyController>(enemies);
		GameObject missiles = Obj("MissileController", pg);
		Add<MissileController>(missiles);

		// The level controller; it keeps the start-distance marker (and its hidden platform clones) out of the way.
		GameObject levelObject = Obj("Level Controller", pg);
		levelObject.transform.position = new Vector3(0f, -50f, 0f);
		LevelController levels = Add<LevelController>(levelObject);
		levels.platformsContent = new List<GameObject>();
		GameObject startDistance = TallTrigger("StartDistancePoint", levelObject.transform, 0f, 0f);

		GameObject starCollectionObject = Obj("StarCollection", pg);
		ELVOVEXStarCollection starCollection = Add<ELVOVEXStarCollection>(starCollectionObject);
		GameObject starEffect = Obj("StarEffect", null);
		Add<SpriteRenderer>(starEffect);
		Set(starCollection, "star", PlayerLoop.MakeAsset(starEffect).transform);

		GameObject managerObject = Obj("GameManager", pg);
		manager = Add<PlaygroundConfigurationManager>(managerObject);
		CoinsController coins = Add<CoinsController>(managerObject);
		BonusIdleEffectController idleEffect = Add<BonusIdleEffectController>(managerObject);
		Set(idleEffect, "incrementor", 0.1f);
		Set(idleEffect, "frequency", 0.05f);

		// The playground's UI.
		GameObject canvas = new GameObject("PlaygroundCanvas", typeof(RectTransform));
		canvas.transform.SetParent(pg, false);
		RectTransform canvasRect = (RectTransform)canvas.transform;
		canvasRect.sizeDelta = new Vector2(1920f, 1080f);
		GameObject uiCameraObject = Obj("UICamera", canvas.transform);
		Camera uiCamera = Add<Camera>(uiCameraObject);
		uiCamera.orthographicSize = 540f;

		// HUD: pause button, coins of the run, idle bar and refill stock, idle power button, countdown.
		GameObject hudObject = Obj("GameUI", canvas.transform);
		hud = Add<GameController>(hudObject);
		RectTransform top = (RectTransform)Obj("TopPanel", hudObject.transform).transform;
		Set(hud, "_topPenel", top);
		Button pause = Button("Pause", top, () => hud.GamePause());
		Text("PauseLabel", pause.transform, "Pause");
		hud._btnPause = pause.gameObject;
		Image coinStock = Image("CoinStock", top);
		Set(hud, "_coinStock", coinStock.gameObject);
		Set(hud, "_coinText", Text("CoinText", coinStock.transform, "0"));
		Image bar = Image("Bar", top);
		hud._bar = bar.gameObject;
		hud._refillBarText = Text("RefillText", top);
		Image idleButton = Image("Idle", hudObject.transform);
		EventTrigger idleTrigger = Add<EventTrigger>(idleButton.gameObject);
		idleTrigger.triggers.Add(Trigger(EventTriggerType.PointerDown, () => hud.IdleTouchDown()));
		idleTrigger.triggers.Add(Trigger(EventTriggerType.PointerUp, () => hud.IdleTouchUp()));
		hud._idle = idleButton.gameObject;
		GameObject countDown = Obj("CountDownPanel", hudObject.transform, false);
		Set(hud, "_countDownPanel", countDown);
		hud._timer = Text("Timer", countDown.transform);

		// The animator that flies collected coins and idle gems to the HUD.
		GameObject bonusAnimator = Obj("BonusAnimator", canvas.transform);
		Instantor instantor = Add<Instantor>(bonusAnimator);
		Set(instantor, "gameManager", manager);
		Set(instantor, "_idleBar", (RectTransform)bar.transform);
		instantor._idlePrefab = FlyPrefab("IdleFly");
		Set(instantor, "_coinStock", (RectTransform)coinStock.transform);
		Set(instantor, "_coinPrefab", FlyPrefab("CoinFly"));
		Set(instantor, "_active", Obj("Active", bonusAnimator.transform).transform);
		Set(instantor, "_inactive", Obj("IdleInactive", bonusAnimator.transform).transform);
		Set(instantor, "_coinInactive", Obj("CoinInactive", bonusAnimator.transform).transform);
		Set(instantor, "_canvasRect", canvasRect);
		Set(instantor, "_UICamera", uiCamera);
		Set(instantor, "_playCamera", mainCamera);

		// Win screen: shadow and dialog hidden until a win.
		GameObject winObject = Obj("WinScreen", canvas.transform);
		ELVOVEXWinScreenController win = Add<ELVOVEXWinScreenController>(winObject);
		Image shadow = Image("WinShadow", winObject.transform);
		shadow.gameObject.SetActive(false);
		Image dialog = Image("WinDialog", winObject.transform);
		dialog.gameObject.SetActive(false);
		Image[] winStars = { Image("WinStar1", dialog.transform), Image("WinStar2", dialog.transform), Image("WinStar3", dialog.transform) };
		Set(win, "levelController", levels);
		Set(win, "shadow", shadow.rectTransform);
		Set(win, "dialog", dialog.rectTransform);
		Set(win, "stars", new[] { winStars[0].gameObject, winStars[1].gameObject, winStars[2].gameObject });
		Set(win, "spriteLoads", new[] { shadow, dialog, winStars[0], winStars[1], winStars[2] });
		Set(win, "lbWellDone", Text("WellDone", dialog.transform));
		Set(win, "lbCount", new[] { Text("ScoreHundreds", dialog.transform), Text("ScoreTens", dialog.transform), Text("ScoreUnits", dialog.transform) });
		Button map = null, share = null;
		map = Button("Map", dialog.transform, () => win.GoLevel((RectTransform)map.transform));
		share = Button("Share", dialog.transform, () => win.FaceBookSharing((RectTransform)share.transform));
		Set(win, "lbFacebook", Text("ShareLabel", share.transform));

		// Continue screen: its Start hides it until a run is lost.
		GameObject continueObject = Obj("ContinueScreen", canvas.transform);
		ELVOVEXContinueScreenController continueScreen = Add<ELVOVEXContinueScreenController>(continueObject);
		Image board = Image("ContinueBoard", continueObject.transform);
		Image waiting = Image("WaitingProgress", board.transform);
		Button continueButton = null;
		continueButton = Button("Continue", board.transform, () => continueScreen.Continue((RectTransform)continueButton.transform));
		Set(continueScreen, "percentText", Text("Percent", board.transform));
		Set(continueScreen, "description", Text("Description", board.transform));
		Set(continueScreen, "board", board.gameObject);
		Set(continueScreen, "waitingProgress", waiting);
		Set(continueScreen, "buttonContinue", continueButton.GetComponent<Image>());
		Set(continueScreen, "spriteLoads", new[] { board, waiting });
		Set(continueScreen, "Option", Obj("ContinueOption", continueObject.transform));
		Set(continueScreen, "gameManager", manager);

		// Tutorial step panel, hidden between steps.
		GameObject tutorialObject = Obj("TutorialController", canvas.transform);
		ELVOVEXTutorialController tutorial = Add<ELVOVEXTutorialController>(tutorialObject);
		tutorial._tutorialPanel = Obj("TutorialPanel", tutorialObject.transform, false);
		tutorial._tutorialText = Text("TutorialText", tutorial._tutorialPanel.transform);

		// The levels LevelController clones: the counter platform that starts every run, the winning platform (also
		// the endless platform of the attract run), levels 1 to 3 (Scene.Level3.cs), and level 1's tutorial.
		Set(levels, "counterPlatform", CounterPlatform());
		Set(levels, "winningPlatform", WinningPlatform());
		Set(levels, "levelPlatformList", new List<LevelController.LevelPlatform>
		{
			new LevelController.LevelPlatform { level = 1, platforms = new List<GameObject> { Level1A(), Level1B() } },
			new LevelController.LevelPlatform { level = 2, platforms = new List<GameObject> { Level2A() } },
			new LevelController.LevelPlatform { level = 3, platforms = new List<GameObject> { Level3A(), Level3B() } }
		});
		Set(levels, "tutorialPlatformList", new List<LevelController.LevelPlatform>
		{
			new LevelController.LevelPlatform { level = 1, platforms = new List<GameObject> { TutorialPlatform() } }
		});
		Set(levels, "gameManager", manager);
		Set(levels, "tutorialController", tutorial);
		Set(levels, "prefabTextCheckPoint", PlayerLoop.MakeAsset(Obj("TextCheckPoint", null)));
		Set(levels, "startDistancePoint", startDistance.transform);

		// The GameManager's fields and the playground's configuration.
		manager._navigator = navigator;
		manager._dropObstacleDistance = 10f;
		manager._distanceDivider = 10f;
		manager._config = new GameDefaultConfiguration
		{
			characterPosition = new Vector3(3f, 0f, 0f),
			characterSecondaryPosition = new Vector3(-1.5f, 1.3f, 0f),
			landPosition = Vector3.zero,
			landMoveRatio = 7f,
			frontBG_MoveRatio = -0.04f,
			backBG_MoveRatio = -0.02f,
			distanceBetweenLevel = 0f,
			cameraNormalSize = 5f,
			cameraDoubleLayerSize = 6f,
			cameraMaxSize = 7f,
			jumpHeight = 12f,
			jetPackHeight = 8f,
			flappyHeight = 8f,
			gravity = 28f,
			enemies = new[] { EnemyPrefab() },
			missileSprites = new[] { Sprite("missile") },
			missileSpeed = -0.1f,
			cloudMinEmit = 1,
			cloudMaxEmit = 3,
			cloudMaxOnScreen = 4,
			cloudMinSpeed = 0.005f,
			cloudMaxSpeed = 0.015f,
			cloudMinPosition = new Vector2(0f, 1f),
			cloudMaxPosition = new Vector2(6f, 4f)
		};
		manager._enemiesController = enemies;
		manager._missileController = missiles;
		manager._cloudController = clouds;
		manager._land = land;
		manager._back_background = back;
		manager._planet_background = planet;
		manager._front_background = front;
		manager._gradient_background = gradient;
		manager._bonusAnimator = bonusAnimator;
		manager._starCollection = starCollection;
		manager._tutorialController = tutorial;
		manager._levelControl = levels;
		manager._winScreen = win;
		manager._continueScreen = continueScreen;
		manager._uiController = hud;
		manager._animationName = new[] { "run", "win", "flying", "die", "idle" };
		manager._cameraFollower = follower;
		Set(manager, "_bonusIdleController", idleEffect);
		Set(manager, "_coinsController", coins);
	}

	#region level platforms
	// A platform's origin is its left end; its ground's top is at the platform's start height (1, so the camera's
	// lowest view still shows it); the runner stands 0.3 above it.

	static GameObject CounterPlatform()
	{
		// Long enough that the countdown (3, 2, 1, Go: 4 s) ends as the runner reaches the level's first platform.
		GameObject p = Platform("CounterPlatform", 33f, 1f, new Vector2(0f, 1f));
		TallTrigger("CounterPoint", p.transform, 5f, 1f);
		return PlayerLoop.MakeAsset(p);
	}

	static GameObject WinningPlatform()
	{
		GameObject p = Platform("WinningPlatform", 20f, 0f);
		TallTrigger("WinPoint", p.transform, 4f, 0f);
		return PlayerLoop.MakeAsset(p);
	}

	static GameObject TutorialPlatform()
	{
		GameObject p = Platform("TutorialPlatform1", 20f, 1f, new Vector2(0f, 1f));
		ELVOVEXTutorialState step = Add<ELVOVEXTutorialState>(TallTrigger("Tutorial", p.transform, 6f, 1f));
		step.tutorialType = TutorialType.TOUCH;
		step.message = "tutorial_jump_step1";
		return PlayerLoop.MakeAsset(p);
	}

	static GameObject Level1A()
	{
		GameObject p = Platform("Level1_A", 30f, 1f, new Vector2(0f, 1f), new Vector2(15f, 1f));
		Coins(p, 6f, 7f, 8f);
		Star(p, 11f);
		return PlayerLoop.MakeAsset(p);
	}

	static GameObject Level1B()
	{
		GameObject p = Platform("Level1_B", 30f, 1f, new Vector2(0f, 1f), new Vector2(15f, 1f));
		Coins(p, 4f, 5f);
		IdleGem(p, 20f);
		return PlayerLoop.MakeAsset(p);
	}

	static GameObject Level2A()
	{
		GameObject p = Platform("Level2_A", 30f, 1f, new Vector2(0f, 1f), new Vector2(10f, 1f));
		Coins(p, 4f, 5f, 6f);
		Star(p, 8f);
		IdleGem(p, 14f);
		// A spike on the ground: the runner dies on it unless it jumps over (RunnerController.FixedUpdate).
		GameObject obstacle = Box("Obstacle", p.transform, new Vector2(20f, 1f), new Vector2(0.5f, 0.5f), new Vector2(0f, 0.25f), true);
		obstacle.tag = "Obstacle";
		obstacle.layer = LayerMask.NameToLayer("ObstacleMask");
		return PlayerLoop.MakeAsset(p);
	}

	/// <summary>A platform with its Background (width, start and end height) and its ground as first child.</summary>
	static GameObject Platform(string name, float width, float y, params Vector2[] checkPoints)
	{
		GameObject p = Obj(name, null);
		Background bg = Add<Background>(p);
		bg.contentWidth = width;
		bg.startPositionY = y;
		bg.endPositionY = y;
		bg.obstacleAnimation = new List<ObstacleEvent>();
		bg.stars = new GameObject[0];
		if (checkPoints.Length > 0) Add<CheckPointPositioner>(p).checkPoint = checkPoints;
		GameObject ground = Box("Ground", p.transform, new Vector2(width / 2f, y), new Vector2(width, 1f), new Vector2(0f, -0.5f), false);
		ground.tag = "Ground";
		ground.layer = LayerMask.NameToLayer("GroundMask");
		return p;
	}

	static GameObject Box(string name, Transform parent, Vector2 at, Vector2 size, Vector2 offset, bool trigger)
	{
		GameObject go = Obj(name, parent);
		go.transform.localPosition = at;
		BoxCollider2D box = Add<BoxCollider2D>(go);
		box.size = size;
		box.offset = offset;
		box.isTrigger = trigger;
		return go;
	}

	/// <summary>A marker the runner passes through: a trigger 1 wide and 10 tall, tagged with its name.</summary>
	static GameObject TallTrigger(string name, Transform parent, float x, float y)
	{
		GameObject go = Box(name, parent, new Vector2(x, y), new Vector2(1f, 10f), new Vector2(0.5f, 4.5f), true);
		go.tag = name;
		return go;
	}

	/// <summary>Coins at the runner's height, under a "CoinBonus" parent that BonusController registers for spinning.</summary>
	static void Coins(GameObject platform, params float[] xs)
	{
		GameObject parent = Obj("CoinBonus", platform.transform);
		Add<BonusController>(parent);
		foreach (float x in xs)
		{
			GameObject coin = Box("Coin", parent.transform, new Vector2(x, 1.5f), new Vector2(0.5f, 0.5f), Vector2.zero, true);
			coin.tag = "Coin";
			Add<SpriteRenderer>(coin);
		}
		platform.GetComponent<Background>().coinParent = parent;
	}

	static void Star(GameObject platform, float x)
	{
		GameObject star = Box("Star", platform.transform, new Vector2(x, 1.5f), new Vector2(0.5f, 0.5f), Vector2.zero, true);
		star.tag = "Star";
		Add<SpriteRenderer>(star);
		Add<ELVOVEXStarController>(star);
		platform.GetComponent<Background>().stars = new[] { star };
	}

	/// <summary>An idle gem under an "IdleBonus" parent; BonusController reads the gem's sprite from its first child.</summary>
	static void IdleGem(GameObject platform, float x)
	{
		GameObject parent = Obj("IdleBonus", platform.transform);
		Add<BonusController>(parent);
		GameObject gem = Box("IdleTime", parent.transform, new Vector2(x, 1.5f), new Vector2(0.5f, 0.5f), Vector2.zero, true);
		gem.tag = "IdleTime";
		Add<SpriteRenderer>(Obj("idle_gem", gem.transform));
		platform.GetComponent<Background>().idleParent = parent;
	}
	#endregion

	/// <summary>Five landscape tiles, 10 wide each, for a MoveBackground layer.</summary>
	static GameObject[] Tiles(string name)
	{
		GameObject[] tiles = new GameObject[5];
		for (int i = 0; i < tiles.Length; i++)
		{
			GameObject tile = Obj(name + (i + 1), null);
			Add<SpriteRenderer>(tile);
			Add<Background>(tile).contentWidth = 10f;
			tiles[i] = PlayerLoop.MakeAsset(tile);
		}
		return tiles;
	}

	/// <summary>A UI image with a trail that Instantor flies to the HUD.</summary>
	static GameObject FlyPrefab(string name)
	{
		GameObject go = new GameObject(name, typeof(RectTransform));
		Add<Image>(go);
		Add<TrailRenderer>(go);
		return PlayerLoop.MakeAsset(go);
	}

	static EventTrigger.Entry Trigger(EventTriggerType type, System.Action handler)
	{
		EventTrigger.Entry entry = new EventTrigger.Entry { eventID = type };
		entry.callback.AddListener(data => handler());
		return entry;
	}
}
