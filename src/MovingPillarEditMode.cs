/*
 * Once played, moves a pillar either back and forth between two local points or around a circle,
 * by a fixed amount each unpaused frame. Enabling snaps it to startPoint and targets the second
 * point; disabling stops it.
 */
using UnityEngine;

public class MovingPillarEditMode : ObstacleEvent {
	public Vector2[] point;
	public Vector2 towardPoint;
	public Vector2 startPoint;
	public MOVETYPE move;
	public Vector2 origin;
	public float radius;
	public float speed;
	private float degree;


	private bool isActive;

	void OnEnable() {
		transform.localPosition = new Vector3 (startPoint.x, startPoint.y, transform.localPosition.z);
		towardPoint = point[1];
	}

	void OnDisable() {
		isActive = false;
		Stop();
	}

	public void StartAnimation() {
		if (!isActivateOnTrigger) {
			Play ();
		}
	}

	public void EndAnimation() {
		
	}

	public override GameObject GetGameObject() {
		return gameObject;
	}

	public override void Play() {
		isActive = true;
	}

	public void Stop() {
		isActive = false;
	}

	void Update() {
		if (isActive && !PlaygroundConfigurationManager.GetInstance._isPaused) {
			switch (move) {
			case MOVETYPE.HORIZONTAL:
			case MOVETYPE.VERTICAL:
				// The target switches within 0.1 of an end; MoveTowards moves at most speed per
				// frame.
				if (Vector2.Distance (point [0], transform.localPosition) < 0.1f) {
					towardPoint = point [1];
				} else if (Vector2.Distance (point [1], transform.localPosition) < 0.1f) {
					towardPoint = point [0];
				}
				transform.localPosition = Vector2.MoveTowards (transform.localPosition, towardPoint, speed);
				break;

			case MOVETYPE.CIRCULAR:
				// degree is in radians, as Mathf.Cos and Mathf.Sin expect; e.g. speed 0.05
				// completes a circle in about 126 frames.
				transform.localPosition = new Vector2 (radius * Mathf.Cos (degree) + origin.x, radius * Mathf.Sin (degree) + origin.y);
				degree += speed;
				break;
			}
		}
	}
}
