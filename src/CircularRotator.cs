using UnityEngine;

public class CircularRotator : MonoBehaviour {
    public Vector2 origin;
    public float radius;
    public GameObject platform;

    private float degree;
	// Use this for initialization
	void Start () {
        degree = 0;
    }
	
	// Update is called once per frame
	void Update () {
        // degree is used as radians. At +0.01 per frame, one full circle takes about 628 frames,
        // so the speed follows frame rate.
        platform.transform.localPosition = new Vector2(radius * Mathf.Cos(degree) + origin.x, radius * Mathf.Sin(degree) + origin.y);
        degree += 0.01f;
    }
}
