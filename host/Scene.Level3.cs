// The start program's level 3: what a level holds besides coins, stars and checkpoints. Its first platform has a
// trigger that moves a block, a hammer and a piston, a zoom-out marker and an enemy spawn; its second the zoom-in
// marker, a moving saw, a moving pillar, a platform turned in a circle and a drop obstacle. The obstacles hang above the
// runner's path, so a run passes them unless the runner jumps into one or meets one (hit). Also the enemy prefab of
// the configuration. MovePlatform gives the platforms' sprite renderers their sprites by object name (playgroundArt).
using System.Collections.Generic;
using UnityEngine;

public static partial class Scene
{
	static GameObject Level3A()
	{
		GameObject p = Platform("Level3_A", 30f, 1f, new Vector2(0f, 1f), new Vector2(15f, 1f));
		Star(p, 4f);
		Background bg = p.GetComponent<Background>();

		// The runner passing the trigger moves the block up.
		GameObject block = Obj("Block", p.transform);
		block.transform.localPosition = new Vector3(8f, 3f, 0f);
		Add<SpriteRenderer>(block);
		MoveOnTrigger move = Add<MoveOnTrigger>(block);
		move.isActivateOnTrigger = true;
		Set(move, "targetPosition", new Vector3(8f, 5f, 0f));
		GameObject trigger = TallTrigger("Trigger", p.transform, 6f, 1f);
		Add<SpriteRenderer>(trigger);
		Set(Add<TriggerController>(trigger), "objectActiveOnTrigger", new[] { block });

		// The hammer swings about its top; its head ("hammer") is the obstacle.
		GameObject hammer = Obj("Hammer", p.transform);
		hammer.transform.localPosition = new Vector3(14f, 6f, 0f);
		HammerController swing = Add<HammerController>(hammer);
		Set(swing, "min", -60f);
		Set(swing, "max", 60f);
		Set(swing, "frequency", 0.1f);
		Set(swing, "interpolate", INTERPOLATION.LINEAR);
		Obstacle("hammer", hammer.transform, new Vector2(0f, -2f));

		GameObject piston = Obstacle("Piston", p.transform, new Vector2(20f, 4f));
		PistonController press = Add<PistonController>(piston);
		Set(press, "min", 4f);
		Set(press, "max", 7f);
		Set(press, "start", 4f);
		Set(press, "frequency", 0.1f);
		Set(press, "interpolate", INTERPOLATION.LINEAR);
		bg.obstacleAnimation.AddRange(new ObstacleEvent[] { swing, press });

		Marker<ZoomOut>("ZoomOut", p.transform, 24f);

		// The enemy spawn: when it comes into view the enemy controller places a running enemy ahead of it.
		GameObject spawn = Obj("EnemySpawn", p.transform);
		spawn.transform.localPosition = new Vector3(26f, 1.5f, 0f);
		Add<SpriteRenderer>(spawn);
		EnemyLocationController enemies = Add<EnemyLocationController>(spawn);
		enemies.enemyPosition = new[] { new Vector3(25f, 1.5f, 0f) };
		enemies.type = new[] { ENEMYTYPE.RUN };
		enemies.speed = new[] { 0.15f };
		return PlayerLoop.MakeAsset(p);
	}

	static GameObject Level3B()
	{
		GameObject p = Platform("Level3_B", 30f, 1f, new Vector2(0f, 1f), new Vector2(15f, 1f));
		Background bg = p.GetComponent<Background>();
		Marker<ZoomIn>("ZoomIn", p.transform, 2f);

		// A saw that rolls between two points, its gear turning the other way.
		Transform[] ends = { Obj("SawStart", p.transform).transform, Obj("SawEnd", p.transform).transform };
		ends[0].localPosition = new Vector3(6f, 5f, 0f);
		ends[1].localPosition = new Vector3(10f, 5f, 0f);
		GameObject saw = Obstacle("Saw", p.transform, new Vector2(6f, 5f));
		MovingObstacle roll = Add<MovingObstacle>(saw);
		roll.point = ends;
		roll.moveSpeed = 0.05f;
		roll.rotationSpeed = 5f;
		Set(roll, "gear", Obj("Gear", saw.transform));

		GameObject pillar = Obstacle("Pillar", p.transform, new Vector2(14f, 4f));
		MovingPillarEditMode rise = Add<MovingPillarEditMode>(pillar);
		rise.move = MOVETYPE.VERTICAL;
		rise.point = new[] { new Vector2(14f, 4f), new Vector2(14f, 6f) };
		rise.startPoint = rise.point[0];
		rise.speed = 0.05f;
		bg.obstacleAnimation.AddRange(new ObstacleEvent[] { roll, rise });

		GameObject turned = Obj("RotatingPlatform", p.transform);
		Add<SpriteRenderer>(turned);
		CircularRotator rotator = Add<CircularRotator>(Obj("Rotator", p.transform));
		rotator.origin = new Vector2(20f, 5f);
		rotator.radius = 1f;
		rotator.platform = turned;

		// A rock that falls as the runner comes within the drop distance (MovePlatform, RunnerController).
		DropObstaclePositioner drop = Add<DropObstaclePositioner>(p);
		drop.dropObject = new List<GameObject> { PlayerLoop.MakeAsset(Obstacle("Rock", null, Vector2.zero)) };
		drop.position = new[] { new Vector3(24f, 6f, 0f) };
		drop.rotation = new[] { Vector3.zero };
		return PlayerLoop.MakeAsset(p);
	}

	/// <summary>An obstacle: its box kills the runner that overlaps it (tag Obstacle on the obstacle layer).</summary>
	static GameObject Obstacle(string name, Transform parent, Vector2 at)
	{
		GameObject go = Box(name, parent, at, new Vector2(0.8f, 0.8f), Vector2.zero, true);
		go.tag = "Obstacle";
		go.layer = LayerMask.NameToLayer("ObstacleMask");
		Add<SpriteRenderer>(go);
		return go;
	}

	/// <summary>A camera zone marker: its renderer entering or leaving the view zooms the camera.</summary>
	static void Marker<T>(string name, Transform parent, float x) where T : Component
	{
		GameObject go = Obj(name, parent);
		go.transform.localPosition = new Vector3(x, 3f, 0f);
		Add<SpriteRenderer>(go);
		Add<T>(go);
	}

	/// <summary>The configuration's enemy: pooled inactive, it starts running once placed in view.</summary>
	static GameObject EnemyPrefab()
	{
		GameObject enemy = Obj("Enemy", null, false);
		EnemyBehaviour behaviour = Add<EnemyBehaviour>(enemy);
		behaviour.contentWidth = 0.64f;
		behaviour.contentHeight = 0.64f;
		Add<SpriteRenderer>(enemy).sprite = Sprite("enemy");
		Add<SkeletonAnimation>(enemy);
		Add<PolygonCollider2D>(enemy);
		return PlayerLoop.MakeAsset(enemy);
	}
}
