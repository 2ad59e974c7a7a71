/*
 * On contact with an object tagged Player, calls Play on the ObstacleEvent of each linked object,
 * then hides itself and disables its collider so it fires once; re-enabling shows it and turns the
 * collider back on.
 */
using UnityEngine;

public class TriggerController : MonoBehaviour {
	[SerializeField]
	private GameObject[] objectActiveOnTrigger;
	
	private SpriteRenderer spriteRenderer;
	private BoxCollider2D col;

	void Start() {
		spriteRenderer = GetComponent<SpriteRenderer> ();
		col = GetComponent<BoxCollider2D> ();
	}

	void OnTriggerEnter2D(Collider2D col2D) {
		if(col2D.tag.Equals("Player")) {
			for (int i = 0; i < objectActiveOnTrigger.Length; i++) {
				objectActiveOnTrigger [i].GetComponent<ObstacleEvent> ().Play ();
			}
			spriteRenderer.enabled = false;
			col.enabled = false;
		}
	}

	void OnEnable() {
		// Skips the reset before Start has fetched the components.
		if (spriteRenderer == null)
			return;
		
		spriteRenderer.enabled = true;
		col.enabled = true;
	}
}
