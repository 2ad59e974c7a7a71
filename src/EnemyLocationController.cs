/*
 * When its object becomes visible, converts the configured enemy positions to world space and
 * hands them, with their types and speeds, to the scene's EnemyController; disabling the object
 * lets this happen again.
 */
using UnityEngine;

public class EnemyLocationController: MonoBehaviour {

	public Vector3[] enemyPosition;
	public ENEMYTYPE[] type;
	public float[] speed;
	private Vector3[] enemyPos;
	private bool isInstanced;

	void OnDisable() {
		isInstanced = false;
	}

	void OnBecameVisible() {
		if (!isInstanced) {
			GameObject enemyController = GameObject.Find ("EnemyController");
			// A temporary object under the same parent converts each local position to world space
			// and is destroyed afterwards.
			GameObject go = new GameObject ();
			go.transform.parent = transform.parent;
			go.transform.localPosition = Vector3.zero;
			enemyPos = new Vector3[enemyPosition.Length];
			for (var i = 0; i < enemyPosition.Length; i++) {
				// Subtracts the parent's own local y from each y before conversion.
				enemyPos [i] = new Vector3( enemyPosition[i].x, enemyPosition[i].y - transform.parent.transform.localPosition.y, enemyPosition[i].z);
				go.transform.localPosition = enemyPos[i];
				enemyPos [i] = go.transform.position;
			}

			enemyController.GetComponent<EnemyController> ().RerenderBlock(enemyPos, type, speed);
			Destroy (go.gameObject);

			isInstanced = true;
		}
	}
}
