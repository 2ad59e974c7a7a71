/*
 * Jumps the object to a set local position when played and returns it to its starting position
 * whenever it is disabled.
 */
using UnityEngine;

public class MoveOnTrigger : ObstacleEvent {

	[SerializeField] private Vector3 targetPosition;
	private Vector3 startPosition;

	void Awake(){
		startPosition = transform.localPosition;
	}

	public override GameObject GetGameObject() {
		return gameObject;
	}

	public override void Play() {
		transform.localPosition = targetPosition;
	}

	void OnDisable() {
		transform.localPosition = startPosition;
	}
}
