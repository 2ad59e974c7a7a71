using UnityEngine;

/// <summary>
/// Has no members or state; the constructor takes no arguments.
/// </summary>
public class ConstantEnum {
	public ConstantEnum(){}
}

/// <summary>
/// State of the distance count: STARTING counts nothing, COUNTER is armed during the countdown,
/// RUNNING counts.
/// </summary>
public enum RUNNINGSTATE {
	STARTING,
	COUNTER,
	RUNNING
}

/// <summary>
/// How the platforms are laid out: a level from its start, from its last checkpoint, or the
/// endless run behind the home screen.
/// </summary>
public enum PLATFORM_MODE {
	STATIC,
	CHECKPOINT,
	ENDLESS
}

public enum BACKGROUND {
	TREE,
	MOUNTAIN,
	NIGHT
}

/// <summary>
/// IN restores the saved camera size; OUT widens it for double layer platforms.
/// </summary>
public enum ZOOM {
	IN,
	OUT
}

/// <summary>
/// The integer values index the enemy animations {"idle","jump","run"} in EnemyController.
/// </summary>
public enum ENEMYTYPE {
	IDLE = 0,
	JUMP = 1,
	RUN = 2
}

public enum INTERPOLATION {
	LINEAR,
	STATIC
}

public enum MOVETYPE {
	HORIZONTAL,
	VERTICAL,
	CIRCULAR
}

/// <summary>
/// The integer values index PlaygroundConfigurationManager._animationName.
/// </summary>
public enum ANIM {
	RUN = 0,
	WIN = 1,
	FLYING = 2,
	DIE = 3,
	IDLE = 4
}

/// <summary>
/// The input a tutorial step waits for: any touch, a jump, or the idle (action) button.
/// </summary>
public enum TutorialType {
	TOUCH,
	JUMP,
	IDLE
}

public enum LevelState {
	NORMAL,
	TUTORIAL,
	CHALLENGE
}
