using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Fenvivan.Language;

/// <summary>
/// Shows one tutorial step at a time: the run pauses, the step's text shows, and GameController
/// waits for the step's input; then the run goes on and the step hides.
/// </summary>
public class ELVOVEXTutorialController : MonoBehaviour {

	public GameObject _tutorialPanel;		//panel of the step, hidden between steps
	public Text _tutorialText;		//text of the step

	#region Tutorial
	public void ShowTutorial(ELVOVEXTutorialState state)
	{
		PlaygroundConfigurationManager gameManager = PlaygroundConfigurationManager.GetInstance;
		// A marker without a state has no step to show.
		if (state == null || gameManager == null) {
			return;
		}

		_tutorialText.text = GetMessage(state.message);
		_tutorialPanel.SetActive(true);

		gameManager.PauseGame();
		gameManager._uiController.SetTutorial(CompleteTutorial, state.tutorialType);
	}

	/// <summary>
	/// Hides the step and drops the input GameController waits for; the run is left as it is.
	/// </summary>
	public void HideTutorial()
	{
		_tutorialPanel.SetActive(false);
		PlaygroundConfigurationManager gameManager = PlaygroundConfigurationManager.GetInstance;
		if (gameManager != null && gameManager._uiController != null) {
			gameManager._uiController.ClearTutorial();
		}
	}

	/// <summary>
	/// Called by GameController when the player gave the step's input.
	/// </summary>
	void CompleteTutorial()
	{
		_tutorialPanel.SetActive(false);
		PlaygroundConfigurationManager gameManager = PlaygroundConfigurationManager.GetInstance;
		// Resumes as the pause button does: only a living character runs on.
		if (gameManager._isPaused && gameManager.GetCharacter().GetComponent<RunnerController>()._isAlive) {
			gameManager.ResumeGame();
			// PauseGame froze the character's animation; ResumeGame does not undo that.
			gameManager.ResetTimeScaleCharacter();
		}
	}
	#endregion Tutorial

	string GetMessage(string message)
	{
		if (string.IsNullOrEmpty(message)) {
			return string.Empty;
		}
		ELVOVEXGameLanguageWord word = ELVOVEXServiceController.getInstance != null ? ELVOVEXServiceController.getInstance.LanguageWord : null;
		FieldInfo field = typeof(ELVOVEXGameLanguageWord).GetField(message);
		if (word != null && field != null && field.FieldType == typeof(string)) {
			return (string)field.GetValue(word);
		}
		return message;
	}
}
