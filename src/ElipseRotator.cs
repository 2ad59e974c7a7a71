/*
 * Moves three water layers round the same ellipse about their own origins, each frame advancing
 * that layer's angle by a fixed step in radians and setting z to 0.1, 0.2 or 0.3.
 */
using UnityEngine;

public class ElipseRotator : MonoBehaviour {

    public Vector2 originFront;
    public Vector2 originMid;
    public Vector2 originBack;

    public float semi_minor;
    public float semi_major;

    public GameObject waterFront;
    public GameObject waterMid;
    public GameObject waterBack;

    private float alpha, beta, gamma;
    // Use this for initialization
    void Start () {
        alpha = beta = gamma = 0;
	}
	
	// Update is called once per frame
	void Update () {
        // Steps of 0.03, 0.025 and 0.02 give one lap in about 209, 251 and 314 frames (2π divided
        // by the step), so the layers drift out of phase.
        alpha += 0.03f;
        waterFront.transform.localPosition = new Vector3(originFront.x + semi_major * Mathf.Cos(alpha), originFront.y + semi_minor * Mathf.Sin(alpha), 0.1f);

        beta += 0.025f;
        waterMid.transform.localPosition = new Vector3(originMid.x + semi_major * Mathf.Cos(beta), originMid.y + semi_minor * Mathf.Sin(beta), 0.2f);

        gamma += 0.02f;
        waterBack.transform.localPosition = new Vector3(originBack.x + semi_major * Mathf.Cos(gamma), originBack.y + semi_minor * Mathf.Sin(gamma), 0.3f);
    }
}
