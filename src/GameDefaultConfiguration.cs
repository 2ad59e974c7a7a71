using System;
using UnityEngine;

/// <summary>
/// Default values of the playground, set in the scene on PlaygroundConfigurationManager._config.
/// Positions and sizes are in world units.
/// </summary>
[Serializable]
public class GameDefaultConfiguration {
	#region Character
	/// <summary>
	/// World units, as set in the scene.
	/// </summary>
	public Vector3 characterPosition;		//x is the distance from the left screen edge
	public Vector3 characterSecondaryPosition;
	#endregion Character

	#region Land
	public Vector3 landPosition;
	public float landMoveRatio;		//land speed
	public float frontBG_MoveRatio;		//near landscape speed
	public float backBG_MoveRatio;		//far landscape speed
	public float distanceBetweenLevel;		//gap between two platforms
	#endregion Land

	#region Camera
	public float cameraNormalSize;
	public float cameraDoubleLayerSize;
	/// <summary>
	/// The camera size used in jetpack and flappy mode.
	/// </summary>
	public float cameraMaxSize;		//jetpack and flappy
	#endregion Camera

	#region Movement
	public float jumpHeight;
	public float jetPackHeight;
	public float flappyHeight;
	public float gravity;
	#endregion Movement

	#region Enemies
	/// <summary>
	/// Prefabs only. Instances are made under the enemies controller.
	/// </summary>
	public GameObject[] enemies;		//prefabs instanced under the enemies controller
	public Sprite[] missileSprites;
	public float missileSpeed;
	#endregion Enemies

	#region Cloud
	/// <summary>
	/// Inclusive, while cloudMaxEmit is exclusive: a minimum of 1 and a maximum of 4 emits 1 to 3
	/// clouds.
	/// </summary>
	public int cloudMinEmit;
	public int cloudMaxEmit;		//exclusive
	public int cloudMaxOnScreen;
	public float cloudMinSpeed;
	public float cloudMaxSpeed;
	public Vector2 cloudMinPosition;		//x back from the left screen edge, y above the camera
	/// <summary>
	/// Measured like cloudMinPosition: x back from the left edge, y above the camera.
	/// </summary>
	public Vector2 cloudMaxPosition;
	#endregion Cloud
}
