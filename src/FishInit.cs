/*
 * Every five seconds, spawns a fish from fishPref under this object and sends it along a CurveAnim
 * arc; the prefab needs the RectTransform and Image that CurveAnim reads.
 */
using UnityEngine;
using System.Collections;


public class FishInit : MonoBehaviour {

	public GameObject fishPref;
	
	GameObject fish;
	// Use this for initialization
	void Start () {
		StartCoroutine("FishInitialization");
	}

	IEnumerator FishInitialization()
	{
		for(;;){

		yield return new WaitForSeconds(5f);
		fish = Instantiate(fishPref) as GameObject ;
		fish.transform.parent = this.transform;
		fish.transform.localPosition = new Vector2(0,-3);
		// Start x is an integer from −5 to 4; the arc ends 3 units further left and peaks at a
		// height of 3 to 4.
		Vector3 point0 = new Vector3(Random.Range(-5,5)-transform.position.x,-3,0.2f);
		Vector3 point2=  new Vector3(point0.x-3 ,-3,0.2f);
		Vector3 point1 = new Vector3(point0.x-1.5f,Random.Range(3f,4f),0.2f);
		
		fish.AddComponent<CurveAnim>().SetPoint(point0,point1,point2,0.01f) ;
		StartCoroutine(fish.GetComponent<CurveAnim>().StartAnimate());
		}
	}
}
