/*
 * Swings an obstacle by rotating it about z through a precomputed list of angles, one entry per
 * unpaused frame, up to the last entry and back to the first, with a sound at each end. Start
 * builds the list; Play picks the first angle above start and begins the swing, which ends on Stop
 * or disable.
 */
using UnityEngine;
using System.Collections.Generic;

public class HammerController : ObstacleEvent {

	[SerializeField] private float min;
	[SerializeField] private float max;
	[SerializeField] private float start;
	[SerializeField] private float frequency = 0.001f;
	[SerializeField] private INTERPOLATION interpolate;

	private int i;
	private bool isUp = true;
	private bool isActive = false;

	private List<float> location = new List<float> ();

	void Start() {
		getList ();
	}

	/// <summary>
	/// Builds angles from 0 toward max, then prepends angles from 0 toward min, so the list runs
	/// from near min to near max. LINEAR moves a fixed fraction of the remaining gap each step, so
	/// steps shrink: max 90 with frequency 0.1 gives 0, 9, 17.1 and so on until within 1 of max.
	/// STATIC raises the fraction by frequency each step.
	/// </summary>
	private void getList() {
		if (frequency <= 0) {
			frequency = 0.001f;
		}
			
		float a = 0, b = max;
		location.Add(a);

		if (interpolate == INTERPOLATION.LINEAR) {
			while ((b - a) > 1) {
				a += (b - a) * (frequency);
				location.Add (a);
			}
		} else if (interpolate == INTERPOLATION.STATIC) {
			float currentFrequency = frequency;
			while ((b - a) > 1) {
				a = Mathf.Lerp (a, b, currentFrequency);
				location.Add (a);
				currentFrequency += frequency;
			}
		}

		a = 0;
		b = min;
		if (interpolate == INTERPOLATION.LINEAR) {
			// Compares magnitudes, so the loop also ends for a negative min.
			while (Mathf.Abs(b) - Mathf.Abs(a) > 1) {
				a += (b - a) * (frequency);
				location.Insert(0, a);
			}
		} else if (interpolate == INTERPOLATION.STATIC) {
			float currentFrequency = frequency;
			while (Mathf.Abs(b) - Mathf.Abs (a) > 1) {
				a = Mathf.Lerp (a, b, currentFrequency);
				location.Insert(0, a);
				currentFrequency += frequency;
			}
		}
	}

	public void EndAnimation() {

	}

	public override GameObject GetGameObject() {
		return gameObject;
	}

	void OnDisable() {
		transform.localRotation = Quaternion.Euler (0, 0, 0);
		Stop();
	}

	public override void Play() {
		for (int i = 0; i < location.Count; i++) {
			// If no angle exceeds start, the index keeps its previous value.
			if (location [i] > start) {
				this.i = i;
				break;
			}
		}
		isActive = true;
	}

	public void Stop() {
		isUp = true;
		isActive = false;
	}

	void Update() {
		if (isActive && !PlaygroundConfigurationManager.GetInstance._isPaused) {
			if (isUp) {
				// The index is clamped; reaching the last angle turns the swing around.
				i = Mathf.Min (i + 1, location.Count - 1);
				if (i == location.Count - 1) {
					isUp = false;
					AudioSystem.Instance ().PlayVoice ("hammer", 1f);
				}
			} else {
				i = Mathf.Max (i - 1, 0);
				if (i == 0) {
					isUp = true;
					AudioSystem.Instance ().PlayVoice ("hammer", 1f);
				}
			}
		
			transform.localRotation = Quaternion.Euler (0, 0, location [i]);
		}
	}
}
