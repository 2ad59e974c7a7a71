/*
 * Fills an instantiated banner prefab for ELVOVEXInterstitial and forwards its button clicks to
 * that class's static actions. The caller sizes a texture from ButtonSize, then sets the image and
 * text, or calls ShowDefault when it has no items to show.
 */
using UnityEngine;
using UnityEngine.UI;
using Fenvivan.Language;

public class ActionBanner : MonoBehaviour
{
	[SerializeField]
	private RawImage rawImage;
	[SerializeField]
	private Text textBanner;
	[SerializeField]
	private Text textCenter;
	[SerializeField]
	private GameObject panelBanner;
	[SerializeField]
	private Text textLeft;

	#region Interstitial Call Back
	/// <summary>
	/// Forwards to static actions on ELVOVEXInterstitial. These are null until an enabled
	/// ELVOVEXInterstitial subscribes, and invoking null throws.
	/// </summary>
	public void OnClose()
	{
		ELVOVEXInterstitial.OnAdsClose();
	}

	public Vector2 ButtonSize()
	{
		// Returns the raw image's sizeDelta, which the caller uses as the width and height of the
		// texture it creates before loading image bytes into it.
		RectTransform sizeInter = rawImage.GetComponent<RectTransform>();
		return sizeInter.sizeDelta;
	}

	public void OnBannerClick()
	{
		ELVOVEXInterstitial.OnBannerClick();
	}

	public void SetBannerSprite(Texture2D texture)
	{
		rawImage.texture = texture;
	}

	public void SetBannerText(string text)
	{
		var word = ELVOVEXServiceController.getInstance.LanguageWord;
		textLeft.text = word.elvovex_banner_left_text;

		textBanner.text = text;
	}

	public void ShowDefault()
	{
		var word = ELVOVEXServiceController.getInstance.LanguageWord;
		// Shows the centered no-internet text and hides the item panel, so only that message is
		// visible.
		textCenter.text = word.elvovex_banner_no_internet;
		textCenter.gameObject.SetActive(true);

		panelBanner.SetActive(false);
	}
	#endregion
}
