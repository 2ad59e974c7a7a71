using UnityEngine;

/// <summary>
/// Carries no data; its empty Start and Update do nothing each frame.
/// </summary>
public class CoinComponent: MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
