/*
 * Spawns a missile every 5 seconds at the right screen edge, level with the character, and moves
 * each active one left by its speed every unpaused frame. Missiles live under two child
 * containers, Active and Inactive; one that passes the left edge by its own width is hidden, loses
 * its collider and returns to Inactive for reuse.
 */
using UnityEngine;
using System.Collections;

public class MissileController : MonoBehaviour {

	private float screenRightEdge;
	private float screenLeftEdge;

	private GameObject activeBlock;
	private GameObject inactiveBlock;
	private PlaygroundConfigurationManager gameManager;

	void Awake() {
		activeBlock = new GameObject ("Active");
		activeBlock.transform.SetParent (transform);

		inactiveBlock = new GameObject ("Inactive");
		inactiveBlock.transform.SetParent (transform);
	}

	void Start () {
		gameManager = GameObject.Find ("GameManager").GetComponent<PlaygroundConfigurationManager>();

		
		// Half the visible width of an orthographic camera is aspect times orthographicSize; e.g.
		// 16:9 with size 5 gives about 8.89.
		screenRightEdge = Camera.main.aspect * Camera.main.orthographicSize;
		screenLeftEdge = -screenRightEdge;

		StartCoroutine ("EmitTime");
	} 

	void Update() {
		if (!gameManager._isPaused) {
			for (int i = 0; i < activeBlock.transform.childCount; i++) {
				// Speed is applied per frame, not scaled by time.
				activeBlock.transform.GetChild(i).transform.Translate (new Vector3(activeBlock.transform.GetChild(i).GetComponent<Background>().speed, 0, 0));

				if (activeBlock.transform.GetChild(i).transform.localPosition.x <= -activeBlock.transform.GetChild(i).GetComponent<Background>().contentWidth + screenLeftEdge) {
					activeBlock.transform.GetChild(i).gameObject.SetActive (false);
					Destroy (activeBlock.transform.GetChild(i).GetComponent<BoxCollider2D> ());
					activeBlock.transform.GetChild(i).transform.parent = inactiveBlock.transform;
					// Reparenting removes the child from Active, so the index steps back to avoid
					// skipping the next one.
					i--;
				}
			} 
		}
	}

	void RenderBlock() {
		// A missile is made only when the pool is empty, as the cloud controller makes its clouds.
		if (inactiveBlock.transform.childCount < 1) {
			GameObject missile = new GameObject ("missile");
			missile.transform.parent = inactiveBlock.transform;
			missile.AddComponent<SpriteRenderer> ();
			missile.AddComponent<Background> ();
		}
		if (inactiveBlock.transform.childCount > 0) {
			int id = Random.Range (0, gameManager._config.missileSprites.Length);

			inactiveBlock.transform.GetChild (0).GetComponent<SpriteRenderer> ().sprite = gameManager._config.missileSprites[id];
			// A new BoxCollider2D is added on each reuse, sized to the current sprite, and its
			// width is stored for the off-screen test; the previous one was destroyed on
			// retirement.
			inactiveBlock.transform.GetChild (0).GetComponent<Background> ().contentWidth = inactiveBlock.transform.GetChild (0).gameObject.AddComponent<BoxCollider2D> ().size.x;
			inactiveBlock.transform.GetChild (0).GetComponent<BoxCollider2D> ().isTrigger = true;
			inactiveBlock.transform.GetChild (0).transform.localPosition = new Vector3 (screenRightEdge, gameManager.GetCharacter ().transform.position.y, -0.2f);
			inactiveBlock.transform.GetChild (0).gameObject.SetActive (true);
			inactiveBlock.transform.GetChild (0).GetComponent<Background> ().speed = gameManager._config.missileSpeed;

			// Moving it under Active starts its movement in Update.
			inactiveBlock.transform.GetChild (0).SetParent (activeBlock.transform);
		}
	}

	private IEnumerator EmitTime() {
		while (true) {
			yield return new WaitForSeconds (5);
			RenderBlock ();
		}
	}
}
