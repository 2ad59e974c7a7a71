/*
 * Button feedback. If useBouncingAnimation is set, _button pulses to 1.3 scale and elastically
 * back, repeating every reset_anim_time seconds through Invoke until StopButtonPlayAnim cancels
 * both the tween and the pending call. Pointer enter and exit tint the Image grey or white and set
 * isOver, which LateUpdate uses to ease sizeDelta toward a size 20 units larger or back to the
 * starting size.
 */
using UnityEngine;
using UnityEngine.UI;

public class BounceAnimation : MonoBehaviour {

#region Member Fields

	private Vector2 normalSize;
	private Vector2 largerSize;
	private bool isOver;

	public GameObject _button;

	[SerializeField]
	private bool useBouncingAnimation;

	[SerializeField]
	private int reset_anim_time = 6;

#endregion

#region Public Methods

	public void Start() {			
		isOver = false;
		normalSize = GetComponent<RectTransform>().sizeDelta;
		largerSize = new Vector2(GetComponent<RectTransform>().rect.width + 20, GetComponent<RectTransform>().rect.height + 20);
		if (useBouncingAnimation) {
			StartAnimate();
		}
	}

	public void StopButtonPlayAnim()
	{
		LeanTween.cancel(_button);
		CancelInvoke("StartAnimate");
	}

	private void StartAnimate()
	{

		LeanTween.scale(_button, new Vector3(1.3f, 1.3f, 1.3f), 0.2f).setEase(LeanTweenType.easeOutQuad).setOnComplete(() => {
			LeanTween.scale(_button, new Vector3(1f, 1f, 1f), 0.9f).setEase(LeanTweenType.easeOutElastic);
		});
		Invoke("StartAnimate", (float)reset_anim_time);
	}


	public void PointerEnter() {
		isOver = true;
		GetComponent<Image>().color = new Color(0.8f, 0.8f, 0.8f, 1f);
	}
	
	public void PointerExit() {
		isOver = false;
		GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);
	}

	void OnDisable() {
		PointerExit();
	}

	void LateUpdate() {			
		if (isOver) {
			// A lerp of 0.5 each frame closes half the remaining gap, so a width moving from 100
			// toward 120 goes 110, 115, 117.5.
			GetComponent<RectTransform>().sizeDelta = Vector2.Lerp(GetComponent<RectTransform>().sizeDelta, largerSize, 0.5f);
		} else {
			GetComponent<RectTransform>().sizeDelta = Vector2.Lerp(GetComponent<RectTransform>().sizeDelta, normalSize, 0.5f);
		}
	}

#endregion
}
