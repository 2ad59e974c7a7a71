/*
 * Drives a language picker on a menu: at Start it gets the shared language controller from
 * ELVOVEXServiceController and marks the active language. It also lets the player open a selection
 * panel and choose English or French. Every button handler runs through ButtonAnimation, which
 * plays a scale bounce and only then runs that handler's action, and each action clears is_busy.
 * Choosing a language swaps the flag icon, turns the chosen entry green, tells the controller to
 * change language and rewrites three labels from its LanguageWord.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Fenvivan.Language{
	public class ELVOVEXSwitchingLanguage : MonoBehaviour {

		[SerializeField] Image lang_icon;
		[SerializeField] Text select_eng_text;
		[SerializeField] Text select_fr_text;
		[SerializeField] GameObject select_panel;

		[SerializeField] Sprite spr_eng_icon;
		[SerializeField] Sprite spr_fr_icon;

		ELVOVEXGameLanguageControl lang_control;

		/// <summary>
		/// Set by ButtonAnimation and cleared only by the completion actions, so taps that arrive
		/// during the 0.7 s animation are ignored.
		/// </summary>
		bool is_busy = false;

		// Text
		[SerializeField] Text need_help_text;
		[SerializeField] Text store_text;
		[SerializeField] Text facebook_text;



		void Start(){
			lang_control = ELVOVEXServiceController.getInstance.LanguageControl;
			lang_control.InitLanguageWord ();
			CheckSwitch ();
		}

		public void OnSwitchButton(RectTransform button) {
			ButtonAnimation (button, delegate {
				select_panel.SetActive(true);
				is_busy = false;
			});
		}

		public void OnEnglishSelect(RectTransform button) {
			ButtonAnimation (button, delegate {
				SwichToEnglish();
				select_panel.SetActive(false);
				is_busy = false;
			});
		}

		public void OnFrancaisSelect(RectTransform button) {
			ButtonAnimation (button, delegate {
				SwichToFrancais();
				select_panel.SetActive(false);
				is_busy = false;
			});
		}

		public void OnBackFromSelect(RectTransform button) {
			ButtonAnimation (button, delegate {
				select_panel.SetActive(false);
				is_busy = false;
			});
		}



		private void CheckSwitch(){
			if (lang_control.current_language == LanguageType.ENGLISH) {
				SwichToEnglish ();
			} else if (lang_control.current_language == LanguageType.FRENCH) {
				SwichToFrancais ();
			}
		}


		private void SwichToEnglish(){
			lang_icon.sprite = spr_eng_icon;
			select_eng_text.color = Color.green;
			select_fr_text.color = Color.white;
			lang_control.ChangeLanguage (LanguageType.ENGLISH);
			SetLabelText ();
		}

		private void SwichToFrancais(){
			lang_icon.sprite = spr_fr_icon;
			select_eng_text.color = Color.white;
			select_fr_text.color = Color.green;
			lang_control.ChangeLanguage (LanguageType.FRENCH);
			SetLabelText ();
		}


		/// <summary>
		/// Returns early if any label is unassigned or the controller has no word set. In a scene
		/// without these labels the language still switches and only the label update is skipped.
		/// </summary>
		private void SetLabelText(){
			if (need_help_text == null || facebook_text == null || store_text == null)
				return;

			ELVOVEXGameLanguageWord word = lang_control.LanguageWord;

			if (word == null)
				return;

			need_help_text.text = word.home_need_help;
			facebook_text.text = word.home_facebook_login;
			store_text.text = word.home_facebook_leaderboard;
		}


		/// <summary>
		/// Scales the button up to 1.3 over 0.1 s, then back to 1 over 0.6 s with an elastic ease,
		/// and calls onComplete only after both tweens finish.
		/// </summary>
		private void ButtonAnimation(RectTransform button, System.Action onComplete) {
			if (is_busy)
				return;
			is_busy = true;

			LeanTween.scale (button, new Vector3 (1.3f, 1.3f, 1.3f), 0.1f).setEase (LeanTweenType.easeOutQuad).setOnComplete (delegate() {
				LeanTween.scale (button, Vector3.one, 0.6f ).setEase (LeanTweenType.easeOutElastic).setOnComplete(delegate() {
					if(onComplete != null)
						onComplete();
				});
			});
		}

	}
}
