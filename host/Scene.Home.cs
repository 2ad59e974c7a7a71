// The scene's home screen: AnimationHome on the home layer with its menu (Play, Settings, MoreGames, RemoveAds,
// NeedHelp and the Facebook panel with FacebookLogin / Leaderboard), each button wired to the home's handler.
using Fenvivan.SendMail;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scene
{
	static partial void BuildHome()
	{
		AnimationHome animation = Add<AnimationHome>(layerHome);
		home = animation;

		// The menu; hidden by the home's Awake and shown by the navigator (ShowHomeReset).
		Transform menu = Obj("HomeReset", layerHome.transform).transform;
		Button("Play", menu, () => animation.ShowLevelSelect());
		Button settings = Button("Settings", menu, null);
		settings.onClick.AddListener(() => animation.ShowSetting((RectTransform)settings.transform));
		Button moreGames = Button("MoreGames", menu, null);
		moreGames.onClick.AddListener(() => animation.ShowMoreGame((RectTransform)moreGames.transform));
		Button removeAds = Button("RemoveAds", menu, null);
		removeAds.onClick.AddListener(() => animation.RemoveAds((RectTransform)removeAds.transform));

		// The help button sends the support mail; its label is the mail component's.
		Button help = Button("NeedHelp", menu, null);
		help.onClick.AddListener(() => animation.SendMail((RectTransform)help.transform));
		SendEmail mail = Add<SendEmail>(help.gameObject);
		Set(mail, "labelText", Text("NeedHelpText", help.transform));

		// The Facebook panel slides up when home shows; it holds either the login or the leaderboard button.
		Transform facebook = Obj("FacebookPanel", menu).transform;
		Button login = Button("FacebookLogin", facebook, null);
		login.onClick.AddListener(() => animation.PerformLogin((RectTransform)login.transform));
		// The login art, swapped for the French one on French devices.
		Image("connect_en", login.transform);
		Button leaderboard = Button("Leaderboard", facebook, null);
		leaderboard.onClick.AddListener(() => animation.ShowLeaderboard((RectTransform)leaderboard.transform));

		// Blocks the screen while a purchase is open.
		GameObject hideEvent = Obj("HideEvent", layerHome.transform, false);
		Image("HideEventBackground", hideEvent.transform);

		Set(animation, "_homeReset", menu.gameObject);
		Set(animation, "noads", removeAds.gameObject);
		Set(animation, "moreGame", (RectTransform)moreGames.transform);
		Set(animation, "setting", (RectTransform)settings.transform);
		Set(animation, "hideEvent", hideEvent);
		Set(animation, "mail", mail);
		Set(animation, "fbButtonPanel", (RectTransform)facebook);
		Set(animation, "fbBtLeaderboard", leaderboard.gameObject);
		Set(animation, "fbLogin", login.gameObject);
	}
}
