using UnityEngine;

/// <summary>
/// One tutorial step, on the tutorial marker (tag "Tutorial") that the runner meets.
/// </summary>
public class ELVOVEXTutorialState : MonoBehaviour {

	/// <summary>
	/// The input that ends the step.
	/// </summary>
	public TutorialType tutorialType;

	/// <summary>
	/// The name of the step's text in ELVOVEXGameLanguageWord (tutorial_jump_step1,
	/// tutorial_idle_step1, ...); any other text is shown as written.
	/// </summary>
	public string message;
}
