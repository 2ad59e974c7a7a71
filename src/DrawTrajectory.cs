/*
 * Each frame rebuilds a predicted projectile arc from this object's position, drawn as red gizmo
 * lines while selected. Velocity comes from the "GameManager" object found in Start.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class DrawTrajectory : MonoBehaviour {
	// Trajectory positions.
    IList<Vector2> trajectoryPoints;
    PlaygroundConfigurationManager gameManager;
	int numOfTrajectoryPoints = 30;

	// Use this for initialization
	void Start () {
        gameManager = GameObject.Find("GameManager").GetComponent<PlaygroundConfigurationManager>();
    }
	
	// Update is called once per frame
	void Update () {
        DoDraw();
	}

	public void DoDraw()
	{
		Vector3 force = GetForceFrom();
		setTrajectoryPoints(transform.position, force);
	}
	private Vector2 GetForceFrom()
	{
        // Horizontal speed is minus the land move ratio times half the frame rate, vertical a
        // fixed 5; e.g. ratio 0.1 at 60 fps gives (-3, 5).
        return new Vector2(-gameManager.GetLandMoveRatio() * (gameManager._framesPerSec / 2), 5.0f);
    }

    private void setTrajectoryPoints(Vector3 pStartPosition, Vector3 pVelocity)
    {
        trajectoryPoints = new List<Vector2>();
        float distance = Mathf.Sqrt(pVelocity.x * pVelocity.x + pVelocity.y * pVelocity.y);
        float angle = Mathf.Rad2Deg * (Mathf.Atan2(pVelocity.y, pVelocity.x));
        float fTime = 0;
        fTime += 0.1f;
        for (int i = 0; i < numOfTrajectoryPoints; i++)
        {
            float dx = distance * fTime * Mathf.Cos(angle * Mathf.Deg2Rad);
            // Samples t = 0.1 to 3.0 s; subtracting g·t²/2 bends the path, e.g. at t = 0.1 with g
            // = 9.81, dy = 0.5 - 0.049 ≈ 0.45.
            float dy = distance * fTime * Mathf.Sin(angle * Mathf.Deg2Rad) - (Physics2D.gravity.magnitude * fTime * fTime / 2.0f);
            trajectoryPoints.Add(new Vector2(pStartPosition.x + dx, pStartPosition.y + dy));
            fTime += 0.1f;
        }
    }

    void OnDrawGizmosSelected()
    {
        if (trajectoryPoints != null)
            for (int i = 0; i < trajectoryPoints.Count - 1; ++i)
            {
                Gizmos.color = Color.red;
                Gizmos.DrawLine(trajectoryPoints[i], trajectoryPoints[i + 1]);
            }
    }
}
