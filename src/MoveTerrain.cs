using UnityEngine;

/// <summary>
/// Base for scrolling terrain layers; subclasses set speed and rebuild their own background.
/// </summary>
public abstract class MoveTerrain : MonoBehaviour {

	public PLATFORM_MODE mode;
	protected float speed;

	public abstract void InstanceBackground ();
	public abstract void ResetBackground ();

	public abstract void SetSpeed(float speed);
}

/// <summary>
/// following the main camera position
/// </summary>
public class CameraFollower : MonoBehaviour
{
	// Use this for initialization
	void Start () 
	{
		
	}
	
	// Update is called once per frame
	void Update ()
	{ 
		// Copies only x and y, so this object keeps its own z.
		this.transform.position = new Vector2 (Camera.main.transform.position.x, Camera.main.transform.position.y);
	}
}
