// The scene's splash screen: the splash art and the loading bar while the asset bundles load; then it opens home,
// turns the level map on (its own Awake hides it again) and removes itself.
using UnityEngine;
using UnityEngine.UI;

public static partial class Scene
{
	static partial void BuildSplash()
	{
		Transform splash = layerSplash.transform;
		AnimationSplash animation = Add<AnimationSplash>(layerSplash);

		// The canvas's scaler, which the splash sets for tablets.
		GameObject canvas = splash.parent.gameObject;
		CanvasScaler scaler = canvas.GetComponent<CanvasScaler>() ?? Add<CanvasScaler>(canvas);

		RawImage background = Add<RawImage>(Obj("Background", splash));
		// The splash's camera, whose aspect picks the tablet layout (not the main camera).
		Add<Camera>(Obj("SplashCamera", splash));
		// Index 0: 4:3 tablets; 1: wide tablets and phones of 320 dpi or more; 2: phones below 320 dpi.
		Texture2D[] textures = new Texture2D[3];
		for (int i = 0; i < textures.Length; i++) textures[i] = new Texture2D(800, 600) { name = "splash_" + i };
		// The bar is scaled and placed through its frame (the parent).
		GameObject frame = Obj("LoadingBarFrame", splash);
		Image bar = Image("LoadingBar", frame.transform);

		Set(animation, "_background", background);
		Set(animation, "_backgroundTexture", textures);
		Set(animation, "_canvasScaler", scaler);
		Set(animation, "loadingBar", bar);
		Set(animation, "_navigator", navigator);
		Set(animation, "_cloudService", cloudService);
		Set(animation, "_levelSelection", layerLevelSelection);
	}
}
