using UnityEngine;
using System;

/// <summary>
/// ELVOVEXInterstitial.
/// </summary>
public class ELVOVEXInterstitial : MonoBehaviour
{
	/// <summary>
	/// The url.
	/// </summary>
	private string url;
	/// <summary>
	/// The elvovex interstitial.
	/// </summary>
	public GameObject elvovexInterstitial;
	/// <summary>
	/// The action interstitial.
	/// </summary>
	public ActionInterstitial actionInterstitial;

	/// <summary>
	/// The O N AD close handle.
	/// </summary>
	public static Action OnAdsClose = null;
	/// <summary>
	/// The O N interstitial click.
	/// </summary>
	public static Action OnInterstitialClick;

	/// <summary>
	/// The collection.
	/// </summary>
	public ButtonCollection collection;

	/// <summary>
	/// Only one banner exists at a time; ResetBanner destroys the previous one before another is
	/// made.
	/// </summary>
	private GameObject elvovexBanner;
	private ActionBanner actionBanner;
	private Texture2D bannerTexture;
	private Texture2D interstitialTexture;

	/// <summary>
	/// The url field is shared by the banner and the interstitial, so showing one changes the page
	/// the other opens.
	/// </summary>
	public static Action OnBannerClick;

	#region Unity
	/// <summary>
	/// Awake this instance.
	/// </summary>
	public void Awake()
	{
	}
	/// <summary>
	/// Raises the enable event.
	/// </summary>
	private void OnEnable()
	{
		// The actions are static, so every enabled instance receives them. OnEnable and OnDisable
		// pair the subscriptions so that re-enabling adds no duplicate handlers.
		OnAdsClose += OnAdsCloseCallBack;
		OnInterstitialClick += OnInterstitialClickCallBack;
		OnEnableBanner();
	}

	/// <summary>
	/// Raises the disable event.
	/// </summary>
	private void OnDisable()
	{
		OnAdsClose -= OnAdsCloseCallBack;
		OnInterstitialClick -= OnInterstitialClickCallBack;
		OnDisableBanner();
	}

    /// <summary>
    /// OnAUD close call back.
    /// </summary>
    private void OnAdsCloseCallBack()
    {
        DestroyInterstitial();
    }

    /// <summary>
    /// On interstitial click call back.
    /// </summary>
    private void OnInterstitialClickCallBack()
    {
        Application.OpenURL(url);
        // Invoked by method name, so renaming DestroyInterstitial stops the destroy without any
        // compile error.
        Invoke("DestroyInterstitial", 0.2f);
    }
    #endregion

    #region Interstitial Method

    /// <summary>
    /// Request the interstitial.
    /// </summary>
    public bool RequestInterstitial()
	{
		// Reloads when there is no collection, no array, or fewer items than either source list.
		// Returns true only when at least one item exists.
		if (collection == null)
		{
			LoadImages ();
		}
		else if (collection.buttonitem != null)
		{
			if (collection.buttonitem.Length < SaveLoad.collection.Count || collection.buttonitem.Length < ContentPanel.lst_Button.Count)
			{
				LoadImages ();
			}
		}
		else
		{
			LoadImages ();
		}

		if (collection.buttonitem == null)
		{
			return false;
		}

		if (collection.buttonitem.Length > 0)
		{
			return true;
		}

		return false;
	}

	/// <summary>
	/// Loads the images.
	/// </summary>
	public void LoadImages()
	{
		if (collection == null) {
			collection = new ButtonCollection ();
		}

		// Prefers the buttons on screen, each matched to its saved item by its store link; otherwise copies
		// SaveLoad.collection.
		if (ContentPanel.lst_Button.Count > 0) {
			RectTransform[] buttonItems = ContentPanel.lst_Button.ToArray ();
			collection.buttonitem = new ButtonItem[buttonItems.Length];
			for (int i = 0; i < buttonItems.Length; i++) {
				collection.buttonitem [i] = SaveLoad.collection.Find (item => item.button_store_url == buttonItems [i].GetComponent<ButtonEvent> ().storeURL);
				Debug.Log (collection.buttonitem [i].button_name);
			}
		} else {
			collection.buttonitem = SaveLoad.collection.ToArray ();
		}
	}

	/// <summary>
	/// Shows the interstitial.
	/// </summary>
	public void ShowInterstitial()
	{
		if(RequestInterstitial())
		{
			SystemLanguage systemLanguage = Application.systemLanguage;
			// Only French and English assets exist, so every other language uses English.
			if (systemLanguage != SystemLanguage.French)
			{
				systemLanguage = SystemLanguage.English;
			}

			CreateInterstitial (systemLanguage);
			// The state stays NONE until the slide-in ends, when the tween switches it to
			// FENVIVAN_INTERSTITAL.
			Navigator.GetInstance.ChangeGameState(Navigator.GameState.NONE);
		}
	}

	/// <summary>
	/// Shows the inter stitial.
	/// </summary>
	/// <param name="language">Language.</param>
	public void ShowInterstitial(SystemLanguage language)
	{
		// Unlike the parameterless overload, this one does not set the state to NONE first; the
		// tween still sets FENVIVAN_INTERSTITAL when it ends.
		if (RequestInterstitial())
		{
			CreateInterstitial(language);
		}
	}

	/// <summary>
	/// Hides the inter stitial.
	/// </summary>
	public void HideInterstitial()
	{
		DestroyInterstitial();
	}

	/// <summary>
	/// Creates the inter stitial.
	/// </summary>
	/// <param name="language">Language.</param>
	private void CreateInterstitial(SystemLanguage language)
	{
		// Destroys any previous interstitial so that only one exists.
		ResetInterstitial();

		// Random.Range with ints excludes the maximum, so the index stays within 0 to Length-1.
		ButtonItem buttonItem =	collection.buttonitem[UnityEngine.Random.Range (0, collection.buttonitem.Length)];
		this.url = buttonItem.button_store_url;

		CreateELVOVEXInterstitail (buttonItem,language);
	}

	/// <summary>
	/// Creates the S MP interstitail.
	/// </summary>
	/// <param name="buttonItem">Button item.</param>
	/// <param name="language">Language.</param>
	private void CreateELVOVEXInterstitail(ButtonItem buttonItem, SystemLanguage language)
	{
		// Loaded from a Resources folder; the prefab's first child is the panel that animates.
		var prefab  = Resources.Load("Prefabs/ELVOVEXInterstitial/ELVOVEXInterstitial")  as GameObject;
		elvovexInterstitial = Instantiate(prefab, Vector2.zero, Quaternion.identity) as GameObject;
		elvovexInterstitial.transform.SetParent(transform);

		Debug.Log("elvovexInterstitial   " + elvovexInterstitial.name);

		GameObject panel = elvovexInterstitial.transform.GetChild(0).gameObject;
		// Starts 1300 units above and slides to local y 0 over 0.3 s.
		panel.transform.localPosition = Vector3.up * 1300;

		actionInterstitial = elvovexInterstitial.GetComponent<ActionInterstitial>();

		var iconBtn = language == SystemLanguage.French ? buttonItem.button_texture_fr : buttonItem.button_texture;
		Debug.Log("texture byte "+ iconBtn);

		// LoadImage replaces this size and format with the decoded image's, so they remain only if
		// decoding fails.
		var texture = new Texture2D ((int)actionInterstitial.ButtonSize().x, (int)actionInterstitial.ButtonSize().y, TextureFormat.ETC2_RGBA8, false);
		texture.LoadImage (iconBtn);
		interstitialTexture = texture;
		if (language == SystemLanguage.French)
		{
			actionInterstitial.SetInterstitialText ( buttonItem.button_name_fr);
		}
		else
		{
			actionInterstitial.SetInterstitialText (buttonItem.button_name);
		}
		actionInterstitial.SetInterstitialSprite(texture);
		actionInterstitial.SetCloseSprite (AssetsController.getInstance.getSprite("terrain", "settings_cancel"));
		PlayAnimationInterstitial (panel);
	}

	/// <summary>
	/// Plays the animation inter stitial.
	/// </summary>
	/// <param name="panel">Panel.</param>
	private void PlayAnimationInterstitial(GameObject panel)
	{
		LeanTween.moveLocalY(panel, 0f, 0.3f).setOnComplete(()=>
			{
				Navigator.GetInstance.ChangeGameState(Navigator.GameState.FENVIVAN_INTERSTITAL);
			});
	}

	/// <summary>
	/// Destroies the inter stitial.
	/// </summary>
	private void DestroyInterstitial()
	{
		// Destroy takes effect at the end of the frame, after which Unity's null check on the
		// field reports null.
		ResetInterstitial();
	}

	/// <summary>
	/// Resets the inter stitial.
	/// </summary>
	private void ResetInterstitial()
	{
		if (elvovexInterstitial != null)
		{
			Destroy (interstitialTexture);
			Destroy (elvovexInterstitial.gameObject);
		}
	}
	#endregion

	/// <summary>
	/// Raises the enable banner event.
	/// </summary>
	private void OnEnableBanner()
	{
		OnBannerClick += OnBannerClickCallBack;
	}

	/// <summary>
	/// Raises the disable banner event.
	/// </summary>
	private void OnDisableBanner()
	{
		OnBannerClick -= OnBannerClickCallBack;
	}

	/// <summary>
	/// Requests the banner.
	/// </summary>
	/// <returns>The banner.</returns>
	public bool RequestBanner()
	{
		return RequestInterstitial();
	}

	/// <summary>
	/// Shows the banner.
	/// </summary>
	public void ShowBanner()
	{
		ResetBanner ();

		if (RequestBanner ()) {
			SystemLanguage systemLanguage = Application.systemLanguage;
			if (systemLanguage != SystemLanguage.French) {
				systemLanguage = SystemLanguage.English;
			}

			var buttonItem =	collection.buttonitem[UnityEngine.Random.Range (0, collection.buttonitem.Length)];
			this.url = buttonItem.button_store_url;
				
			CreateBanner (buttonItem, systemLanguage);
		} else {
			// With no items, the banner shows the no-internet text instead.
			CreateDefaultBanner ();
		}
	}

	/// <summary>
	/// Creates the banner.
	/// </summary>
	/// <param name="buttonItem">Button item.</param>
	/// <param name="language">Language.</param>
	public void CreateBanner(ButtonItem buttonItem, SystemLanguage language)
	{
		var prefab  = Resources.Load("Prefabs/ELVOVEXBanner/ELVOVEXBanner")  as GameObject;
		elvovexBanner = Instantiate(prefab, Vector2.zero, Quaternion.identity) as GameObject;
		elvovexBanner.transform.SetParent(transform);
		actionBanner = elvovexBanner.GetComponent<ActionBanner>();

		Vector2 size = actionBanner.ButtonSize ();

		var arrayImg = language == SystemLanguage.French ? buttonItem.button_texture_fr : buttonItem.button_texture;
		Debug.Log("texture byte "+ arrayImg);

		Texture2D texture = new Texture2D ((int)size.x, (int)size.y, TextureFormat.ETC2_RGBA8, false);
		texture.LoadImage (language == SystemLanguage.French?buttonItem.button_texture_fr:buttonItem.button_texture);
		bannerTexture = texture;
		actionBanner.SetBannerSprite (texture);

		string str = buttonItem.button_name;
		if (language == SystemLanguage.French)
		{
			str = buttonItem.button_name_fr;
			// Replace removes every occurrence, not only a leading one: "Play Chess" becomes
			// "Chess".
			str = str.Replace ("Suivez ", string.Empty);
			actionBanner.SetBannerText (str);
		}
		else
		{
			str = str.Replace ("Play ", string.Empty);
			actionBanner.SetBannerText (str);
		}

		PlayAnimBanner (elvovexBanner.transform.GetChild (0).gameObject);
	}

	/// <summary>
	/// Creates the default banner.
	/// </summary>
	public void CreateDefaultBanner()
	{
		var prefab  = Resources.Load("Prefabs/ELVOVEXBanner/ELVOVEXBanner")  as GameObject;
		elvovexBanner = Instantiate(prefab, Vector2.zero, Quaternion.identity) as GameObject;
		elvovexBanner.transform.SetParent(transform);
		actionBanner = elvovexBanner.GetComponent<ActionBanner>();

		actionBanner.ShowDefault ();

		PlayAnimBanner (elvovexBanner.transform.GetChild (0).gameObject);
	}

	/// <summary>
	/// Resets the banner.
	/// </summary>
	private void ResetBanner()
	{
		if (elvovexBanner != null)
		{
			Destroy (bannerTexture);
			Destroy (elvovexBanner);
		}
	}

	/// <summary>
	/// Hides the banner.
	/// </summary>
	public void HideBanner()
	{
		ResetBanner ();
	}

	/// <summary>
	/// Raises the banner click call back event.
	/// </summary>
	private void OnBannerClickCallBack()
	{
		Application.OpenURL (url);
	}

	/// <summary>
	/// Plays the animation banner.
	/// </summary>
	/// <param name="panel">Panel.</param>
	private void PlayAnimBanner(GameObject panel)
	{
		RectTransform rect = panel.GetComponent<RectTransform>();
		// Only y is kept: with origin (20, -80) the banner starts at (0, 500) and ends at (0, -80)
		// after 0.5 s.
		Vector3 origin = rect.anchoredPosition;
		float globle_japan = origin.y;
		Vector3 target = Vector3.up * 500;
		rect.anchoredPosition = target;
		target.y = globle_japan;

		LeanTween.move(rect, target, 0.5f).setEase (LeanTweenType.easeOutQuad);
	}
}
