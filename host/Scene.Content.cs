// The start program's built content: the prefabs the code loads by path (Prefabs/Sound, the in-house banner and
// interstitial), the asset bundles it loads by file (player: the character Ninja_Parent; terrain: blank sprites under
// every name the code asks for) and the bundle files on disk that AssetsController reads.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scene
{
	/// <summary>Sprite names the code asks the terrain bundle for by name (getSprite("terrain", ...)).</summary>
	static readonly string[] terrainSpriteNames =
	{
		"settings_cancel", "play", "powerup", "moon_sprite", "sun_sprite", "0.2", "connect_fr", "block-02", "spike_new",
		"spike_black", "cylinder-queue", "completition", "profile", "crown_1", "crown_2", "crown_3"
	};

	/// <summary>Every sound the code plays by name: effects, then the two music tracks.</summary>
	static readonly string[] soundEffects =
	{
		"menu", "coin", "ball", "checkpoint", "stars_collected", "jump_01", "run_01", "die", "win", "slide", "hammer", "piston"
	};
	static readonly string[] musicTracks = { "music_home_map", "music_playground" };

	static partial void BuildContent()
	{
		// Prefabs/Sound: the AudioSystem that AudioSystem.Instance() instantiates, with a blank clip under each name played.
		GameObject sound = Obj("Sound", null);
		AudioSystem audio = Add<AudioSystem>(sound);
		audio.audio_sources = soundEffects.Select(n => AudioClip.Create(n, 44100, 1, 44100, false))
			.Concat(musicTracks.Select(n => AudioClip.Create(n, 44100 * 30, 2, 44100, false))).ToArray();
		PlayerLoop.Prefabs["Prefabs/Sound"] = PlayerLoop.MakeAsset(sound);

		PlayerLoop.Prefabs["Prefabs/ELVOVEXBanner/ELVOVEXBanner"] = PlayerLoop.MakeAsset(BannerPrefab());
		PlayerLoop.Prefabs["Prefabs/ELVOVEXInterstitial/ELVOVEXInterstitial"] = PlayerLoop.MakeAsset(InterstitialPrefab());

		// The player bundle: the character prefab. The code always loads it as player.3x.
		PlayerLoop.Bundles["player.3x"] = new AssetBundle("player.3x", PlayerLoop.MakeAsset(CharacterPrefab()));

		// The terrain bundle: blank sprites. CheckDPI picks terrain.3x on the default phone, terrain.4x on a tablet or
		// at 480 dpi or more, so both files carry the same sprites.
		List<string> names = new List<string>(terrainSpriteNames);
		for (int i = 0; i <= 9; i++) names.Add("coin" + i);
		for (int i = 0; i < 31; i++) names.Add("star_" + i);
		for (int i = 1; i < 8; i++) names.Add("cloud" + i);
		names.AddRange(playgroundArt);
		Sprite[] sprites = names.Distinct().Select(n => Sprite(n)).ToArray();
		PlayerLoop.Bundles["terrain.3x"] = new AssetBundle("terrain.3x", sprites);
		PlayerLoop.Bundles["terrain.4x"] = new AssetBundle("terrain.4x", sprites);

		// The bundle files where AssetsController reads them: file:// + dataPath without "Data" + /AssetBundles/<name>.
		string folder = Application.dataPath.Replace("Data", string.Empty) + "/AssetBundles";
		Directory.CreateDirectory(folder);
		foreach (string file in new[] { "player.3x", "terrain.3x", "terrain.4x" })
			File.WriteAllText(Path.Combine(folder, file), "placeholder asset bundle " + file + "\n");
	}

	/// <summary>Ninja_Parent: the runner, with its body, box, skeleton, ground detector and run particles.</summary>
	static GameObject CharacterPrefab()
	{
		GameObject ninja = Obj("Ninja_Parent", null);
		// The tag that obstacle triggers (TriggerController) answer to.
		ninja.tag = "Player";
		RunnerController runner = Add<RunnerController>(ninja);
		// The code does its own gravity (RunnerController.FixedUpdate: FallSpeed impulses, -10 after death).
		Add<Rigidbody2D>(ninja).gravityScale = 0f;
		// The body's origin stands 0.3 above the ground it runs on (the code places it 0.3-0.35 above a platform point).
		Add<BoxCollider2D>(ninja).size = new Vector2(0.5f, 0.6f);
		Add<SkeletonAnimation>(Obj("Ninja", ninja.transform));
		GameObject detector = Obj("GroundDetector", ninja.transform);
		detector.transform.localPosition = new Vector3(0f, -0.1f, 0f);
		runner._groundDetector = detector;
		GameObject particle = Obj("Particle", ninja.transform);
		particle.transform.localPosition = new Vector3(-0.2f, -0.3f, 0f);
		Add<ParticleSystem>(particle);
		runner._particle = particle;
		return ninja;
	}

	/// <summary>The in-house banner: child 0 is the panel that slides in; the banner itself is the button.</summary>
	static GameObject BannerPrefab()
	{
		GameObject root = new GameObject("ELVOVEXBanner", typeof(RectTransform));
		ActionBanner action = Add<ActionBanner>(root);
		GameObject slide = Obj("BannerSlide", root.transform);
		GameObject panel = Obj("PanelBanner", slide.transform);
		Button banner = Button("Banner", panel.transform, () => action.OnBannerClick());
		RawImage image = Add<RawImage>(Obj("BannerImage", banner.transform));
		image.rectTransform.sizeDelta = new Vector2(100f, 100f);
		Set(action, "rawImage", image);
		Set(action, "textBanner", Text("BannerText", panel.transform));
		Set(action, "textLeft", Text("BannerLeftText", panel.transform));
		Set(action, "panelBanner", panel);
		Text center = Text("BannerCenterText", slide.transform);
		center.gameObject.SetActive(false);
		Set(action, "textCenter", center);
		return root;
	}

	/// <summary>The in-house interstitial: child 0 is the panel that slides in, with the game's button and the close button.</summary>
	static GameObject InterstitialPrefab()
	{
		GameObject root = new GameObject("ELVOVEXInterstitial", typeof(RectTransform));
		ActionInterstitial action = Add<ActionInterstitial>(root);
		GameObject panel = Obj("InterstitialPanel", root.transform);
		Button game = Button("Interstitial", panel.transform, () => action.OnInsterstitialClick());
		((RectTransform)game.transform).sizeDelta = new Vector2(512f, 512f);
		Text("InterstitialText", game.transform);
		Set(action, "buttonInterstitial", game);
		Set(action, "rawImage", Add<RawImage>(Obj("InterstitialImage", panel.transform)));
		Set(action, "buttonClose", Button("CloseInterstitial", panel.transform, () => action.OnClose()));
		return root;
	}
}
