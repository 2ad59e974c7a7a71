/*
 * Slides a title-and-message bar down from above, holds it on screen, then slides it back out.
 * When the second slide ends it runs the stored callback and deactivates the panel.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

/// <summary>
/// Navigate bar.
/// </summary>
public class ELVOVEXNavigateBar : MonoBehaviour
{
	[SerializeField]
	private Text textTitle;
	[SerializeField]
	private Text textCenter;
	[SerializeField]
	private RectTransform panel;

	private Action OnComplete;

	public void ShowBar(string title, string bodyText, Action onComplete)
	{
		textTitle.text = title;
		textCenter.text = bodyText;

		panel.gameObject.SetActive(true);

		// The panel's current anchored position is where it rests on screen; it first jumps 500
		// units up and then moves back there over half a second.
		Vector3 startPoint = panel.anchoredPosition;
		Vector3 targetStartPoi = Vector3.up * 500;

		panel.anchoredPosition = targetStartPoi;

		// Only one callback is kept, so calling ShowBar again before the bar finishes replaces the
		// pending one.
		OnComplete = onComplete;

		LeanTween.move(panel, startPoint, 0.5f).setEase(LeanTweenType.easeOutQuad).setOnComplete(()=>
			{
				// Waits five seconds on screen, then slides back up to the offscreen start over
				// half a second.
				LeanTween.move(panel,targetStartPoi, 0.5f).setDelay(5).setEase(LeanTweenType.easeOutQuad).setOnComplete(CompleteShowBar);
			});
	}

	private void CompleteShowBar()
	{
		if (OnComplete != null) {
			OnComplete ();
		}

		panel.gameObject.SetActive (false);
	}
}
