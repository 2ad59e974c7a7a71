/*
 * Two triggers request a camera zoom from the game manager: ZoomIn when its renderer leaves every
 * camera's view, ZoomOut when it enters one.
 */
using UnityEngine;

public class ZoomIn : MonoBehaviour
{
	private PlaygroundConfigurationManager gameManager;

	void Start()
	{
		gameManager = GameObject.Find ("GameManager").GetComponent<PlaygroundConfigurationManager> ();
	}

	void OnBecameInvisible()
	{
		gameManager.SetCameraSize (ZOOM.IN);
	}
}

public class ZoomOut : MonoBehaviour
{
	private PlaygroundConfigurationManager gameManager;

	void Start()
	{
		gameManager = GameObject.Find ("GameManager").GetComponent<PlaygroundConfigurationManager> ();
	}

	void OnBecameVisible()
	{
		gameManager.SetCameraSize (ZOOM.OUT);
	}
}
