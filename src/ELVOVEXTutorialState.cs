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
	/// The step's text, shown while the step waits.
	/// </summary>
	public string message;
}
