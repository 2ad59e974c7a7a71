/*
 * Holds per-enemy settings for EnemyController. The enemy reports zero speed until it first
 * becomes visible; it then takes its configured speed and starts the SkeletonAnimation named by
 * animName.
 */
using UnityEngine;

public class EnemyBehaviour : MonoBehaviour {

	public float speed;
	public float contentWidth;
	public float contentHeight;
	Vector3 startPos;
	Transform inActiveParent;
	public string animName;
	public bool isLoop;
	float currentSpeed;
	// Use this for initialization
	void Start () {
		startPos = this.transform.localPosition;
		currentSpeed = 0;
		inActiveParent = this.transform.parent;
	}

	public float getSpeed{
		get{ return currentSpeed;}
	}

	public void setSpeed(float speed){
		currentSpeed = speed;
	}

	void OnBecameVisible(){
		currentSpeed = speed;
		GetComponent<SkeletonAnimation>().loop = isLoop;
		GetComponent<SkeletonAnimation>().AnimationName = animName;
	}
}
