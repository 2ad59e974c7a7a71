/*
 * Two-state checkbox widget that swaps its check and uncheck objects after a short scale bounce,
 * and holds its caption text.
 */
using UnityEngine;
using UnityEngine.UI;

public class ELVOVEXSettingItems : MonoBehaviour {

	[SerializeField]
	private GameObject
		_check;
	[SerializeField]
	private GameObject
		_unCheck;
	[SerializeField]
	private Text
		_text;

	public void SetCheck () {
        BounceButton(_unCheck, _check);
	}
		

	public void SetUncheck () {
        BounceButton(_check, _unCheck);
	}

    public void SetText(string text) {
        _text.text = text;
    }

    /// <summary>
    /// Scales the shown object to 1.3x over 0.2 s; on completion it starts the 0.9 s tween back to
    /// 1x and swaps the active objects at that moment, not when the second tween ends.
    /// </summary>
    private void BounceButton(GameObject _button0, GameObject _button1) {
        LeanTween.scale(_button0, new Vector3(1.3f, 1.3f, 1.3f), .2f).setEase(LeanTweenType.easeOutElastic).setOnComplete(
            () => {
                LeanTween.scale(_button0, new Vector3(1f, 1f, 1f), .9f).setEase(LeanTweenType.easeInOutElastic);
                _button0.SetActive(false);
                _button1.SetActive(true);
            }
        );
    }
}
