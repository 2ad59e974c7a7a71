/*
 * Pools enemy objects under Active and Inactive child holders. RerenderBlock places pooled enemies
 * at given positions with an animation and a speed, Update slides each active enemy left by its
 * current speed and returns it to the pool once it passes the left or bottom edge, and
 * DeactivateAllEnemies clears all of them at once. No enemies are created here, so RerenderBlock
 * places nothing until other code puts enemies under Inactive.
 */
using UnityEngine;

public class EnemyController : MonoBehaviour {

	private float screenRightEdge;
	private float screenLeftEdge;
	private float screenTopEdge;
	private float screenBottomEdge;


	GameObject activeBlock,inactiveBlock;
	string[] animationType = new string[]{"idle","jump","run"};

	void Awake()
	{
		activeBlock = new GameObject("Active");
		activeBlock.transform.SetParent(this.transform);

		inactiveBlock = new GameObject("Inactive");
		inactiveBlock.transform.SetParent(this.transform);
	}

	void Start()
	{
        screenRightEdge = Camera.main.aspect * Camera.main.orthographicSize;
        screenLeftEdge = -screenRightEdge;
		// Top and bottom edges include the camera's height at Start; none of the edges follow the
		// camera afterwards.
		screenTopEdge = Camera.main.orthographicSize + Camera.main.transform.localPosition.y;
		screenBottomEdge = -Camera.main.orthographicSize + Camera.main.transform.localPosition.y;
	}

	void Update()
	{
		for(int i=0; i < activeBlock.transform.childCount ; i++)
		{
			// getSpeed stays 0 until the enemy has become visible, so an enemy placed off screen
			// stays where it is until it is seen.
			activeBlock.transform.GetChild(i).transform.Translate(new Vector3( -activeBlock.transform.GetChild(i).GetComponent<EnemyBehaviour>().getSpeed, 0, 0));
			// An enemy is removed once its centre is half its width beyond the left edge, e.g.
			// width 2 and left edge −7.5 give x ≤ −8.5.
			if (activeBlock.transform.GetChild(i).transform.position.x <= - activeBlock.transform.GetChild(i).GetComponent<EnemyBehaviour>().contentWidth/2 + screenLeftEdge || 
				activeBlock.transform.GetChild(i).transform.position.y <= - activeBlock.transform.GetChild(i).GetComponent<EnemyBehaviour>().contentHeight/2 + screenBottomEdge)
			{
				// Deactivates and zeroes speed before reparenting; once it leaves Active, child i
				// points at the next enemy, so i steps back to visit it.
				activeBlock.transform.GetChild(i).gameObject.SetActive(false);
				activeBlock.transform.GetChild(i).GetComponent<EnemyBehaviour>().setSpeed(0);
				activeBlock.transform.GetChild(i).GetComponent<PolygonCollider2D>().isTrigger = false;
				activeBlock.transform.GetChild(i).transform.parent = inactiveBlock.transform;
				i--;
			}
			
		}
	}
	public void DeactivateAllEnemies()
	{
		// Takes child 0 each time, since every reparenting shrinks Active by one.
		while(activeBlock.transform.childCount > 0)
		{
			activeBlock.transform.GetChild(0).gameObject.SetActive(false);
			activeBlock.transform.GetChild(0).GetComponent<EnemyBehaviour>().setSpeed(0);
			activeBlock.transform.GetChild(0).GetComponent<PolygonCollider2D>().isTrigger = false;
			activeBlock.transform.GetChild(0).transform.parent = inactiveBlock.transform;
		}
	}
	
	public void RerenderBlock(Vector3[] pos, ENEMYTYPE[] type,float[] speed)
	{
		for(int count=0;count<pos.Length ;count++)
		{		
			// The three arrays are read in parallel; positions beyond the pool size are skipped,
			// and each type must map to index 0–2 of animationType.
			if(inactiveBlock.transform.childCount > 0)
			{
					inactiveBlock.transform.GetChild(0).transform.position = new Vector3(pos[count].x,pos[count].y,pos[count].z);
					inactiveBlock.transform.GetChild(0).gameObject.SetActive(true);
					inactiveBlock.transform.GetChild(0).GetComponent<PolygonCollider2D>().enabled = true;
					inactiveBlock.transform.GetChild(0).GetComponent<EnemyBehaviour>().animName = animationType[((int)type[count])];
					inactiveBlock.transform.GetChild(0).GetComponent<EnemyBehaviour>().isLoop = true;
					inactiveBlock.transform.GetChild(0).GetComponent<EnemyBehaviour>().speed = speed[count];
					inactiveBlock.transform.GetChild(0).SetParent(activeBlock.transform);
			}
		}
	}
}
