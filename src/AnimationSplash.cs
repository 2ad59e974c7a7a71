/*
 * Shows the splash screen while the "player" and "terrain" asset bundles load one after the other.
 * Awake picks a background texture and canvas layout from the physical screen size and density.
 * The loading coroutine raises a target fill at each stage, and Update eases the loading bar
 * toward it. Once the bar is nearly full, Update navigates home, activates level selection, starts
 * the Batch service and destroys the splash object.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class AnimationSplash : MonoBehaviour {
	AssetsController aControl;
    [SerializeField] RawImage _background;
    [SerializeField] Texture2D[] _backgroundTexture;

    [SerializeField] CanvasScaler _canvasScaler;

	[SerializeField]
	Image loadingBar;
	[SerializeField]
	Navigator _navigator;
	[SerializeField]
	CloudService _cloudService;

	float xSize;
	float velocity;
	[SerializeField]
	GameObject _levelSelection;

	#region MonoBehavioral Function
    void Awake() {
        // Index 0 is kept only for tablets with an aspect below 1.5. Phones use 1 at 320 dpi or
        // more and 2 below that; wide tablets use 1.
        int index = 0;
        if (!IsTablet)
        {
            if(DisplayMetricsAndroid.DensityDPI >= 320)
            {
                index = 1;
            }else
            {
                index = 2;
            }
        }else
        {
            float _ratio = this.transform.GetComponentInChildren<Camera>().aspect;
            Debug.Log("Ratio : " + _ratio);
            // A 16:9 screen (aspect about 1.78) takes the wide layout with a 1525x1242 reference
            // that matches width. A 4:3 screen (about 1.33) takes the 800x600 layout.
            if (_ratio >= 1.5f)
            {
                _canvasScaler.matchWidthOrHeight = 0.0f;
                _canvasScaler.referenceResolution = new Vector2(1525f,1242f);
                index = 1;
                _background.rectTransform.sizeDelta = new Vector2(2048f,1024f);
                loadingBar.transform.parent.localScale = Vector3.one * 2.5f;
                loadingBar.transform.parent.GetComponent<RectTransform>().anchoredPosition = new Vector2(0f,77f);
            }else
            {
                _canvasScaler.referenceResolution = new Vector2(800f,600f);
                _background.rectTransform.sizeDelta = new Vector2(800f,600f);
                loadingBar.transform.parent.localScale = Vector3.one * 1.7f;
            }

        }
        Debug.Log("Index : " + index);
        _background.texture = _backgroundTexture[index];



	}
	void Start () {
		loadingBar.fillAmount = 0.0f;
		xSize = 0.0f;
		// aControl must be assigned before LoadAssetsFromBundle, because the coroutine calls into
		// it.
		aControl = AssetsController.getInstance;
		LoadAssetsFromBundle ();
	}

	// Update is called once per frame
	void Update () {
		// velocity carries SmoothDamp state from frame to frame. SmoothDamp does not overshoot its
		// target, so the fill stays near 0.6 until both bundles are loaded and xSize becomes 1.0.
		// It then creeps toward 1.0, and the 0.988 threshold ends the splash.
		loadingBar.fillAmount = Mathf.SmoothDamp (loadingBar.fillAmount, xSize, ref velocity, 2.0f);
		if (loadingBar.fillAmount > 0.988f) {
			DestoryAfterLoadFullLoading ();
		}
	}
	#endregion
	#region AfterLoadin Function
	void DestoryAfterLoadFullLoading(){
		_navigator.NavigateFromSplashToHome ();
		_levelSelection.SetActive (true);
		ELVOVEXServiceController.getInstance.InitBatch ();
		_cloudService.CompleteSplashScreen ();
		Destroy (gameObject);
	}
	#endregion
	#region Load Assets Function
	void LoadAssetsFromBundle(){
		StartCoroutine ("LoadingAnimation");
	}
	IEnumerator LoadingAnimation(){

		// Each target is set before its bundle starts loading, so the bar moves toward 0.3 during
		// the player load and toward 0.6 during the terrain load.
		xSize = 0.3f;
		yield return StartCoroutine (aControl.LoadingAssetBundle ("player"));

		xSize = 0.6f;
		yield return StartCoroutine (aControl.LoadingAssetBundle ("terrain"));

		xSize = 1.0f;

	}
	bool IsTablet{
		get{ 
			// Estimates the diagonal in inches from pixels divided by dpi. For example, 1080x1920
			// at 420 dpi gives about 2.57 by 4.57, a diagonal of about 5.2, so it counts as a
			// phone.
			float _dpiY = DisplayMetricsAndroid.HeightPixels/DisplayMetricsAndroid.YDPI;
			float _dpiX = DisplayMetricsAndroid.WidthPixels/DisplayMetricsAndroid.XDPI;
			double _size = Mathf.Sqrt (_dpiX * _dpiX + _dpiY * _dpiY);
			if (_size >= 6.5) {
				return true;
			}
			return false;
		}
	}
	#endregion
}
