/*
 * Once played, moves an obstacle back and forth between two point transforms by a fixed step per
 * unpaused frame while spinning it and, twice as fast the other way, its gear. ExecuteInEditMode
 * lets these callbacks run in the editor too.
 */
using UnityEngine;

[ExecuteInEditMode]
public class MovingObstacle : ObstacleEvent {

	public Transform[] point;
	public float moveSpeed;
	public float rotationSpeed;
	[SerializeField] private GameObject gear;

	private float rotation;
	private Transform towardPoint;
	private bool isActive;
	
	/// <summary>
	/// Starts at once unless a trigger is meant to start it.
	/// </summary>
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

	void Start() {
		towardPoint = point [0];
	}

	void Update() {
		if (isActive && !PlaygroundConfigurationManager.GetInstance._isPaused) {
			rotation = -rotationSpeed;

			// Within 0.1 of one end, the target switches to the other end.
			if (Vector2.Distance (point [0].localPosition, transform.localPosition) < 0.1f) {
				towardPoint = point [1];
			} else if (Vector2.Distance (point [1].localPosition, transform.localPosition) < 0.1f) {
				towardPoint = point [0];
			}

			transform.localPosition = Vector2.MoveTowards (transform.localPosition, towardPoint.transform.localPosition, moveSpeed);
			transform.Rotate (new Vector3 (0, 0, rotation));
			gear.transform.Rotate (new Vector3 (0, 0, -rotation * 2));
		} 
	}

	void OnDisable() {
		transform.localPosition = point [0].localPosition;
		isActive = false;
	}

	void OnEnable() {
		// Keeps the current z while snapping to the first point.
		transform.localPosition = new Vector3 (point[0].localPosition.x, point[0].localPosition.y, transform.localPosition.z);
		towardPoint = point [1];
	}
}
