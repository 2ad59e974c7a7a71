/*
 * Moves a piston up and down along y through a precomputed list of heights, one entry per unpaused
 * frame; landing at the bottom plays a sound and shakes the main camera. Awake builds the list
 * from min to max, Play finds the starting entry and starts movement, and Stop or disable halts it
 * and returns it to the lowest height.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PistonController: ObstacleEvent {

	[SerializeField] private float max;
	[SerializeField] private float min;
	[SerializeField] private float start;
	[SerializeField] private float frequency;
	[SerializeField] private INTERPOLATION interpolate;

	private bool isUp = true;
	private int i;
	private bool isActive;
	private bool isShaking;
	private List<float> location;

	void Awake() {
		getList ();
	}

	/// <summary>
	/// LINEAR moves a fixed fraction of the remaining gap each step: min 0, max 10, frequency 0.5
	/// gives 0, 5, 7.5, 8.75, 9.375, as the loop stops once within 1 of max. STATIC raises the
	/// fraction by frequency each step, so it closes in faster.
	/// </summary>
	private void getList() {
		if (frequency <= 0f) {
			frequency = 0.001f;
		}
		location = new List<float> ();
		float a = min, b = max;
		location.Add (a);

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

	}

	public void StartAnimation() {
		if (isActive)
			return;

		if(!isActivateOnTrigger){
			Play ();
		}
	}


	public void EndAnimation() {
	}

	public override GameObject GetGameObject() {
		return gameObject;
	}

	void OnDisable() {
		isShaking = false;
		Stop ();
	}

	public override void Play() {
		// Takes the first height at or above start; if none, the index stays 0.
		i = 0;
		for (int i   = 0; i < location.Count; i++) {
			if (location [i] >= start) {
				this.i = i;
				break;
			}
		}
		isActive = true;
	}

	public void Stop() {
		isActive = false;
		isUp = true;
		// location[0] is min, so stopping leaves the piston at the bottom.
		transform.localPosition = new Vector3(transform.localPosition.x, location[0], transform.localPosition.z);
	}

	void Update() {
		if (isActive && !PlaygroundConfigurationManager.GetInstance._isPaused) {
			if (isUp) {
				i = Mathf.Min (i + 1, location.Count - 1);
				if (i == location.Count - 1) {
					isUp = false;
				}
			} else {
				i = Mathf.Max (i - 1, 0);
				// Shake and sound happen only when it lands at the bottom; a landing during a shake
				// starts no second one.
				if (i == 0) {
					if (!isShaking)
						StartCoroutine (Shake (0.3f, 0.05f));
					isUp = true;
					AudioSystem.Instance().PlayVoice("piston", 0.6f);
				}
			}

			transform.localPosition = new Vector3(transform.localPosition.x, location[i], transform.localPosition.z);
		}
	}

	public IEnumerator Shake(float duration, float magnitude) {
		float elapsed = 0.0f;
		isShaking = true;
		Vector3 originalCamPos = Camera.main.transform.position;

		while (elapsed < duration) {
			Vector3 rand = Random.insideUnitSphere * magnitude;
			Vector3 random = new Vector3 (originalCamPos.x + rand.x, 
				originalCamPos.y,
				originalCamPos.z + rand.z);

			// Eases the camera toward a random offset in x and z only; y stays fixed.
			Camera.main.transform.localPosition = Vector3.Lerp (Camera.main.transform.localPosition, random, Time.deltaTime*50);

			yield return null;
			elapsed += Time.deltaTime;
		}
		// Restores the position captured when the shake began.
		Camera.main.transform.position = originalCamPos;    
		isShaking = false;
	}

}
