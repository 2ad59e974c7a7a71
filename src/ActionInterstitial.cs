/*
 * Fills an instantiated interstitial prefab and relays its close and click buttons to the static
 * actions on ELVOVEXInterstitial. The caller reads ButtonSize to size the texture, then sets the
 * image, the caption and the close sprite.
 */
using UnityEngine;
using UnityEngine.UI;

public class ActionInterstitial : MonoBehaviour
{
	[SerializeField]
	private Button buttonInterstitial;
	[SerializeField]
	private Button buttonClose;
	[SerializeField]
	private RawImage rawImage;

	#region Interstitial Call Back
	public void OnClose()
	{
		ELVOVEXInterstitial.OnAdsClose();
	}

	public Vector2 ButtonSize()
	{
		RectTransform sizeInter = buttonInterstitial.GetComponent<RectTransform>();
		return sizeInter.sizeDelta;
	}

	/// <summary>
	/// Throws if no enabled ELVOVEXInterstitial has subscribed, because this static action starts
	/// out null.
	/// </summary>
	public void OnInsterstitialClick()
	{
		ELVOVEXInterstitial.OnInterstitialClick();
	}

	public void SetInterstitialSprite(Texture2D texture)
	{
		rawImage.texture = texture;
	}

	public void SetInterstitialText(string text)
	{
		// Writes the caption into the first Text component found under the interstitial button.
		buttonInterstitial.GetComponentInChildren<Text>().text = text;
	}

	public void SetCloseSprite(Sprite sprite)
	{
		buttonClose.GetComponent<Image>().sprite = sprite;
	}
	#endregion
}
