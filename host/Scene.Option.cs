// The scene's option layer and the screens shown over home: AnimationOption on the option layer with the settings panel
// (its switches, Speed, GameData, Restore, Language, Contact, Leaderboards, Achievements and Back), the language panel
// (English, French) and the shop panel (Shop / CloseShop); on the home layer the more-games screen (MoreGame with its
// content panel and one button a game from a prefab; MoreGameService starts the list's download at launch) and the
// Facebook leaderboard (a row a player from a prefab, and Back).
using Fenvivan.Facebook;
using Fenvivan.Language;
using Fenvivan.SendMail;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scene
{
	static partial void BuildOption()
	{
		// The layer is active in the scene file: AnimationOption's Awake parks the settings panel and hides the layer,
		// and the navigator shows it again (ShowSetting, ShowShop).
		layerOption.SetActive(true);
		Transform option = layerOption.transform;
		AnimationOption animation = Add<AnimationOption>(layerOption);

		// The blur behind the settings panel, shown while it is open.
		GameObject blur = Obj("BlurBackground", option, false);
		Add<Image>(blur);
		animation._blurBackground = blur;

		BuildSetting(animation);

		// The shop panel: ShowShop slides it in, its close button hides it.
		GameObject shop = Obj("Shop", option, false);
		Add<Image>(shop);
		Button("CloseShop", shop.transform, () => animation.HideShop());
		animation.Shop = shop;
		// The home menu's way into the shop.
		Button("Shop", home.HomeReset.transform, () => navigator.ShowShop());

		BuildMoreGame();
		BuildLeaderboard();
	}

	/// <summary>The settings panel: its controller, the four switches with their on/off marks, the speed and data
	/// switches with their labels, the language panel and the buttons, each wired to the controller's handler.</summary>
	static void BuildSetting(AnimationOption animation)
	{
		GameObject panel = Obj("Setting", layerOption.transform);
		ELVOVEXSettingController setting = Add<ELVOVEXSettingController>(panel);
		animation.Setting = (RectTransform)panel.transform;
		Transform p = panel.transform;

		ELVOVEXSettingItems music = Switch("Music", p, () => setting.SetMusic());
		ELVOVEXSettingItems fx = Switch("Sound", p, () => setting.SetFx());
		ELVOVEXSettingItems notification = Switch("Notification", p, () => setting.SetNotification());
		ELVOVEXSettingItems tutorial = Switch("Tutorial", p, () => setting.SetTutorial());

		// The speed and data switches write the mode the next press switches to on their label.
		Button speed = Button("Speed", p, null);
		Text speedText = Text("SpeedText", speed.transform, manager._config.landMoveRatio == 7f ? "Speed 8" : "Speed 7");
		speed.onClick.AddListener(() => setting.SwitchSpeed(speedText));
		Button gameData = Button("GameData", p, null);
		Text gameDataText = Text("GameDataText", gameData.transform, "Unlock All Level");
		gameData.onClick.AddListener(() => setting.SwitchGameData(gameDataText));

		Button restore = Button("Restore", p, null);
		restore.onClick.AddListener(() => setting.Restoration((RectTransform)restore.transform));
		Text restoreText = Text("RestoreText", restore.transform);

		// The support mail; its label is the mail component's and follows the language.
		Button contact = Button("Contact", p, null);
		SendEmail mail = Add<SendEmail>(contact.gameObject);
		Text contactText = Text("ContactText", contact.transform);
		Set(mail, "labelText", contactText);
		contact.onClick.AddListener(() => mail.SendEmailTO());

		Button leaderboards = Button("Leaderboards", p, null);
		leaderboards.onClick.AddListener(() => setting.ShowLeaderboard((RectTransform)leaderboards.transform));
		Button achievements = Button("Achievements", p, null);
		achievements.onClick.AddListener(() => setting.ShowAchiv((RectTransform)achievements.transform));

		BuildLanguage(p);

		Button("Back", p, () => animation.HideSetting());

		// Blocks the panel while a restore runs.
		GameObject hideEvent = Obj("HideEventSetting", p, false);
		Add<Image>(hideEvent);

		Set(setting, "_music", music);
		Set(setting, "_fx", fx);
		Set(setting, "_tutorial", tutorial);
		Set(setting, "_notification", notification);
		Set(setting, "animationHome", home);
		Set(setting, "_hideEventSetting", hideEvent);
		// In the order music, fx, tutorial, notification, restore.
		Set(setting, "lableSetting", new[] { Label(music), Label(fx), Label(tutorial), Label(notification), restoreText });
	}

	/// <summary>A settings switch: the button, its label and its two marks, each mark with the state it shows.</summary>
	static ELVOVEXSettingItems Switch(string name, Transform parent, UnityEngine.Events.UnityAction onClick)
	{
		Button button = Button(name, parent, onClick);
		ELVOVEXSettingItems item = Add<ELVOVEXSettingItems>(button.gameObject);
		Text label = Text(name + "Text", button.transform);
		GameObject check = Obj("check", button.transform);
		Add<Image>(check);
		Text(name + "State", check.transform, "ON");
		GameObject uncheck = Obj("uncheck", button.transform, false);
		Add<Image>(uncheck);
		Text(name + "State", uncheck.transform, "OFF");
		Set(item, "_check", check);
		Set(item, "_unCheck", uncheck);
		Set(item, "_text", label);
		return item;
	}

	static Text Label(ELVOVEXSettingItems item) { return item.transform.Find(item.name + "Text").GetComponent<Text>(); }

	/// <summary>The language button with its flag, and the panel it opens with English and French. A switch relabels
	/// the home's help, Facebook login and leaderboard labels.</summary>
	static void BuildLanguage(Transform parent)
	{
		GameObject language = Obj("LanguageSwitch", parent);
		ELVOVEXSwitchingLanguage switching = Add<ELVOVEXSwitchingLanguage>(language);
		Button open = Button("Language", language.transform, null);
		open.onClick.AddListener(() => switching.OnSwitchButton((RectTransform)open.transform));
		Image icon = Image("LanguageIcon", open.transform);

		GameObject select = Obj("SelectPanel", language.transform, false);
		Add<Image>(select);
		Button english = Button("English", select.transform, null);
		english.onClick.AddListener(() => switching.OnEnglishSelect((RectTransform)english.transform));
		Text englishText = Text("EnglishText", english.transform, "English");
		Button french = Button("French", select.transform, null);
		french.onClick.AddListener(() => switching.OnFrancaisSelect((RectTransform)french.transform));
		Text frenchText = Text("FrenchText", french.transform, "Français");

		// The home's help and Facebook buttons carry the labels the switch writes.
		Text needHelpText = home.HomeReset.transform.Find("NeedHelp/NeedHelpText").GetComponent<Text>();
		Transform facebook = home.HomeReset.transform.Find("FacebookPanel");
		Text loginText = ButtonLabel(facebook.Find("FacebookLogin"), "FacebookLoginText");
		Text leaderboardText = ButtonLabel(facebook.Find("Leaderboard"), "LeaderboardText");

		Set(switching, "lang_icon", icon);
		Set(switching, "select_eng_text", englishText);
		Set(switching, "select_fr_text", frenchText);
		Set(switching, "select_panel", select);
		Set(switching, "spr_eng_icon", Sprite("eng_icon"));
		Set(switching, "spr_fr_icon", Sprite("fr_icon"));
		Set(switching, "need_help_text", needHelpText);
		Set(switching, "facebook_text", loginText);
		Set(switching, "store_text", leaderboardText);
	}

	/// <summary>The button's label: the Text it holds, else a new one.</summary>
	static Text ButtonLabel(Transform button, string name)
	{
		return button.GetComponentInChildren<Text>(true) ?? Text(name, button);
	}

	/// <summary>The more-games screen on the home layer: MoreGame shows its first child (the screen) with the content
	/// panel, which builds a button a game from the prefab; MoreGameService starts the download at launch.</summary>
	static void BuildMoreGame()
	{
		GameObject root = Obj("MoreGame", layerHome.transform);
		MoreGame moreGame = Add<MoreGame>(root);
		GameObject screen = Obj("MoreGameScreen", root.transform, false);
		Add<Image>(screen);
		GameObject content = Obj("Content", screen.transform);
		Add<GridLayoutGroup>(content);
		ContentPanel panel = Add<ContentPanel>(content);
		Text connection = Text("ConnectionText", screen.transform);
		connection.gameObject.SetActive(false);
		Button back = Button("Back", screen.transform, null);
		back.onClick.AddListener(() => moreGame.Hide((RectTransform)back.transform));

		Set(panel, "moregame", moreGame);
		Set(moreGame, "buttonBack", back.GetComponent<Image>());
		moreGame.moregameAnamation = new MoreGame.MoreGameAnimation { time_Delay = 0.1f, time_Move = 0.5f, leanTweenType = LeanTweenType.easeOutBack };
		moreGame.moregameData = Resources.Load("MoreGameData/MoreGameData") as MoreGameData;
		moreGame.prefab_button = GameButtonPrefab();
		moreGame.contentPanel = content;
		moreGame.connection_text = connection;
		Set(navigator, "moreGame", moreGame);

		Add<MoreGameService>(Obj("MoreGameService", null));
	}

	/// <summary>A game's button: its border and picture (shown once loaded), its text and the loading text; a click
	/// opens the game's store link.</summary>
	static Transform GameButtonPrefab()
	{
		GameObject game = new GameObject("Game", typeof(RectTransform));
		Add<Image>(game);
		Button button = Add<Button>(game);
		ButtonEvent buttonEvent = Add<ButtonEvent>(game);
		button.onClick.AddListener(buttonEvent.LinkToStore);
		GameObject border = Obj("Border", game.transform, false);
		Add<Image>(border);
		buttonEvent.border_image = border.transform;
		buttonEvent.button_sprite = Add<SpriteRenderer>(Obj("GameImage", game.transform));
		buttonEvent.button_text = Text("GameText", game.transform);
		buttonEvent.loading_text = Text("LoadingText", game.transform);
		return PlayerLoop.MakeAsset(game).transform;
	}

	/// <summary>The Facebook leaderboard on the home layer, shown by the home's leaderboard button: its list and Back.</summary>
	static void BuildLeaderboard()
	{
		GameObject root = Obj("FacebookLeaderboard", layerHome.transform, false);
		ELVOVEXFacebookLeaderboard leaderboard = Add<ELVOVEXFacebookLeaderboard>(root);
		GridLayoutGroup list = Add<GridLayoutGroup>(Obj("List", root.transform));
		Button back = Button("Back", root.transform, () => leaderboard.Back());

		Set(leaderboard, "item_prefab", LeaderboardItemPrefab());
		Set(leaderboard, "layout_group", list);
		Set(leaderboard, "home", home);
		Set(leaderboard, "back", (RectTransform)back.transform);
		Set(home, "fbLeaderboard", root);
		Set(navigator, "leaderboard", leaderboard);
	}

	/// <summary>A leaderboard row: picture, rank, name, score and crown.</summary>
	static ELVOVEXFacebookLeaderboardItem LeaderboardItemPrefab()
	{
		GameObject row = new GameObject("Item", typeof(RectTransform));
		ELVOVEXFacebookLeaderboardItem item = Add<ELVOVEXFacebookLeaderboardItem>(row);
		item.sp_img = Image("profile", row.transform);
		item.rank_num_text = Text("Rank", row.transform);
		item.name_text = Text("Name", row.transform);
		item.score_text = Text("Score", row.transform);
		item.crown = Image("crown", row.transform);
		return PlayerLoop.MakeAsset(item);
	}
}
