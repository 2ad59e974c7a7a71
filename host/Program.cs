// The start program: does the Unity player's part for this game. It loads the scene (Scene.Load), runs the player
// loop and answers typed commands, one a line: wait S, tap, hold S [NAME], press NAME, back, hit NAME, show, quit.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Program
{
	const float FrameTime = 1f / 60f;

	public static void Main()
	{
		Scene.Load();
		Run(0.1f);
		string line;
		while (!Application.isQuitting && (line = Console.ReadLine()) != null)
		{
			string[] words = line.Trim().Split(new[] { ' ' }, 2);
			if (words[0].Length == 0) continue;
			string arg = words.Length > 1 ? words[1].Trim() : "";
			string answer = Command(words[0], arg);
			if (answer == null) break;
			Console.WriteLine(answer);
		}
	}

	/// <summary>Runs one typed command and returns what it answers (null for quit).</summary>
	public static string Command(string verb, string arg)
	{
		switch (verb)
		{
		case "wait":
			Run(float.Parse(arg, CultureInfo.InvariantCulture));
			return "ok";
		case "tap":
			Touch(0.1f);
			return "ok";
		case "hold":
			string[] held = arg.Split(new[] { ' ' }, 2);
			if (held.Length == 1)
			{
				Touch(float.Parse(arg, CultureInfo.InvariantCulture));
				return "ok";
			}
			return Hold(float.Parse(held[0], CultureInfo.InvariantCulture), held[1].Trim());
		case "press":
			return Press(arg);
		case "back":
			// The Play Games screen takes the back key itself and closes.
			if (Prime31.PlayGameServices.ShownScreen != null)
			{
				Prime31.PlayGameServices.CloseScreen();
				return "ok";
			}
			Input.PressKey(KeyCode.Escape);
			Run(FrameTime);
			return "ok";
		case "hit":
			return Hit(arg);
		case "show":
			return Show();
		case "quit":
			// The player leaves the app: the engine pauses it before it ends.
			PlayerLoop.PauseApplication();
			return null;
		}
		return "unknown command: " + verb;
	}

	/// <summary>Runs the player loop for the given game time at 60 frames a second.</summary>
	public static void Run(float seconds)
	{
		for (int i = 0; i < Math.Max(1, (int)Math.Round(seconds / FrameTime)); i++) PlayerLoop.Frame(FrameTime);
	}

	static void Touch(float seconds)
	{
		Vector2 at = new Vector2(Screen.width / 2f, Screen.height / 2f);
		Input.SetTouch(at, TouchPhase.Began);
		PlayerLoop.Frame(FrameTime);
		for (float t = FrameTime; t < seconds; t += FrameTime)
		{
			Input.SetTouch(at, TouchPhase.Stationary);
			PlayerLoop.Frame(FrameTime);
		}
		Input.SetTouch(at, TouchPhase.Ended);
		PlayerLoop.Frame(FrameTime);
	}

	/// <summary>Holds the active object of that name: pointer down, the seconds of frames, pointer up (an EventTrigger's entries).</summary>
	static string Hold(float seconds, string name)
	{
		GameObject target = UnityEngine.Object.FindObjectsOfType<Transform>().Select(t => t.gameObject)
			.FirstOrDefault(g => g.name == name && g.GetComponent<IPointerDownHandler>() != null);
		if (target == null) return "no active object to hold: " + name;
		PointerEventData pointer = new PointerEventData(EventSystem.current);
		foreach (IPointerDownHandler h in target.GetComponents<IPointerDownHandler>()) h.OnPointerDown(pointer);
		Run(seconds);
		foreach (IPointerUpHandler h in target.GetComponents<IPointerUpHandler>()) h.OnPointerUp(pointer);
		Run(FrameTime);
		return "ok";
	}

	/// <summary>Answers the open dialog with the label, else clicks the active button of that name.</summary>
	static string Press(string name)
	{
		if (DialogManager.Instance.Current != null)
		{
			if (!DialogManager.Instance.Answer(name)) return "no such choice: " + name;
			Run(FrameTime);
			return "ok";
		}
		Button button = UnityEngine.Object.FindObjectsOfType<Button>().FirstOrDefault(b => b.name == name && b.isActiveAndEnabled);
		if (button == null) return "no active button: " + name;
		button.onClick.Invoke();
		Run(FrameTime);
		return "ok";
	}

	/// <summary>The character meets the active object of that name nearest to it: for one frame the object's colliders lie
	/// over the character, so the engine's physics makes the contact (its messages and what overlap queries find).</summary>
	static string Hit(string name)
	{
		GameObject character = Scene.manager.GetCharacter();
		Transform target = UnityEngine.Object.FindObjectsOfType<Transform>().Where(t => t.name == name)
			.OrderBy(t => Math.Abs(t.position.x - character.transform.position.x)).FirstOrDefault();
		if (target == null) return "no active object: " + name;
		Collider2D[] colliders = target.GetComponentsInChildren<Collider2D>();
		if (colliders.Length == 0) return "no collider: " + name;
		Vector2[] offsets = colliders.Select(c => c.offset).ToArray();
		foreach (Collider2D c in colliders) c.offset = (Vector2)(character.transform.position - c.transform.position);
		Run(FrameTime);
		for (int i = 0; i < colliders.Length; i++) colliders[i].offset = offsets[i];
		return "ok";
	}

	/// <summary>The active screens with the texts and buttons shown on them, and the open dialog.</summary>
	public static string Show()
	{
		System.Text.StringBuilder s = new System.Text.StringBuilder();
		foreach (GameObject layer in new[] { Scene.layerSplash, Scene.layerHome, Scene.layerLevelSelection, Scene.layerPlayGround, Scene.layerOption })
		{
			if (layer == null || !layer.activeInHierarchy) continue;
			s.AppendLine("[" + layer.name + "]");
			foreach (Text t in layer.GetComponentsInChildren<Text>().Where(t => !string.IsNullOrEmpty(t.text)))
				s.AppendLine("  " + t.name + ": " + t.text);
			foreach (Button b in layer.GetComponentsInChildren<Button>().Where(b => b.isActiveAndEnabled))
				s.AppendLine("  (button) " + b.name);
		}
		// A level's run (the attract run behind home is the endless one).
		if (Scene.layerPlayGround.activeInHierarchy && Scene.manager.platformMode != PLATFORM_MODE.ENDLESS) ShowLevel(s);
		foreach (MonoBehaviour ad in UnityEngine.Object.FindObjectsOfType<MonoBehaviour>().Where(m => m is ActionInterstitial || m is ActionBanner))
		{
			s.AppendLine("[" + (ad is ActionBanner ? "banner" : "interstitial") + "]");
			foreach (Text t in ad.GetComponentsInChildren<Text>().Where(t => !string.IsNullOrEmpty(t.text))) s.AppendLine("  " + t.name + ": " + t.text);
			foreach (Button b in ad.GetComponentsInChildren<Button>().Where(b => b.isActiveAndEnabled)) s.AppendLine("  (button) " + b.name);
		}
		if (MoPub.AnyBannerShown) s.AppendLine("[banner] MoPub");
		if (Prime31.PlayGameServices.ShownScreen != null)
		{
			s.AppendLine("[playgames] " + Prime31.PlayGameServices.ShownScreen);
			if (Prime31.PlayGameServices.ShownScreen == "leaderboards")
				foreach (Prime31.PlayGameServices.PostedScore p in Prime31.PlayGameServices.PostedScores) s.AppendLine("  " + p.leaderboardId + ": " + p.score);
			else
				foreach (string a in Prime31.PlayGameServices.UnlockedAchievements) s.AppendLine("  " + a);
		}
		if (DialogManager.Instance.Current != null) s.AppendLine("[dialog] " + DialogManager.Instance.Current);
		return s.ToString().TrimEnd();
	}

	/// <summary>The run: its distance, the camera's size and the idle bar's fill; then each active obstacle, enemy, missile
	/// and turned platform in the camera's view, with its position and, where it is turned, its angle.</summary>
	static void ShowLevel(System.Text.StringBuilder s)
	{
		Camera camera = Camera.main;
		s.AppendLine(string.Format(CultureInfo.InvariantCulture, "[level] distance {0:0.0}, camera size {1:0.00}, idle bar {2:0.00}",
			Scene.manager._t_totalDistance, camera.orthographicSize, Scene.hud._bar.GetComponent<Image>().fillAmount));
		Transform missiles = Scene.manager._missileController.transform.Find("Active");
		var shown = UnityEngine.Object.FindObjectsOfType<ObstacleEvent>().Select(o => o.transform)
			.Concat(UnityEngine.Object.FindObjectsOfType<DropObstaclePositioner>().SelectMany(d => d.dropObject).Where(o => o.activeInHierarchy).Select(o => o.transform))
			.Concat(UnityEngine.Object.FindObjectsOfType<EnemyBehaviour>().Select(e => e.transform))
			.Concat(missiles.Cast<Transform>().Where(m => m.gameObject.activeInHierarchy))
			.Concat(UnityEngine.Object.FindObjectsOfType<CircularRotator>().Select(r => r.platform.transform));
		foreach (Transform t in shown)
		{
			Vector3 v = camera.WorldToViewportPoint(t.position);
			if (v.x < 0f || v.x > 1f || v.y < 0f || v.y > 1f) continue;
			float angle = t.eulerAngles.z > 180f ? t.eulerAngles.z - 360f : t.eulerAngles.z;
			s.AppendLine(string.Format(CultureInfo.InvariantCulture, "  {0} at ({1:0.0}, {2:0.0})", t.name, t.position.x, t.position.y)
				+ (Math.Abs(angle) > 0.05f ? string.Format(CultureInfo.InvariantCulture, " angle {0:0}", angle) : ""));
		}
	}
}
