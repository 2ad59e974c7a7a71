/*
 * Holds a set of drop obstacles at preset local positions and rotations. Other code hands objects
 * to AddToDrop, and Update then moves them down by dropSpeed each frame and deactivates them once
 * they reach the bottom of the screen. OnDisable restores every obstacle to its preset pose and
 * reactivates it, so the group is ready for reuse.
 */
using UnityEngine;
using System.Collections.Generic;
public class DropObstaclePositioner : MonoBehaviour {

	public Vector3[] position,rotation;
	public List<GameObject> dropObject;
	List<GameObject> droppingObject;
	float screenBottomEdge;
	float dropSpeed = 0.2f;

	// Use this for initialization
	void Start () {
		droppingObject = new List<GameObject>();
	}
	void Awake(){

		for(int rnd =0; rnd < dropObject.Count;rnd++)
		{
			if(!dropObject[rnd].activeInHierarchy)
			{
				// Inactive entries are treated as prefabs and replaced by instances parented here;
				// position and rotation need an entry for every dropObject index.
				dropObject[rnd] = Instantiate(dropObject[rnd]) as GameObject ;
				dropObject[rnd].transform.parent = transform;
				dropObject[rnd].transform.localPosition = position[rnd];
				dropObject[rnd].transform.eulerAngles = rotation[rnd];
			}
		}
	}
	
	void OnEnable()
	{
	}

	void OnDisable()
	{
		for(int rnd =0; rnd < dropObject.Count;rnd++)
		{
			dropObject[rnd].SetActive(true);
			dropObject[rnd].transform.localPosition = position[rnd];
			dropObject[rnd].transform.eulerAngles = rotation[rnd];
		}
	}
	
	// Update is called once per frame
	void Update () {


		screenBottomEdge = Camera.main.ScreenToWorldPoint(new Vector2(0,0)).y;
		for(int i =0; i<droppingObject.Count;i++)
		{
			droppingObject[i].transform.position = new Vector3(droppingObject[i].transform.position.x, droppingObject[i].transform.position.y - dropSpeed, droppingObject[i].transform.position.z);
			
			if(droppingObject[i].transform.position.y <= screenBottomEdge)
			{
				droppingObject[i].SetActive(false);
				droppingObject.Remove(droppingObject[i]);
			}
		}
	}

	public void AddToDrop(GameObject  go)
	{
		droppingObject.Add(go);
	}
}
