/*
 * Base for obstacles a trigger can start through Play; isActivateOnTrigger tells them not to start
 * themselves.
 */
using UnityEngine;

public abstract class ObstacleEvent : MonoBehaviour {

	public bool isActivateOnTrigger = false;
	public abstract void Play();

	public abstract GameObject GetGameObject ();
}
