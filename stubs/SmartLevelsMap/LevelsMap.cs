// Stand-in for the SmartLevelsMap plugin's LevelsMap (Assets.Plugins.SmartLevelsMap.Scripts): the level-map component; a
// completed level or marathon stage is logged and raised to the listeners with its stars.
using System;
using UnityEngine;

namespace Assets.Plugins.SmartLevelsMap.Scripts
{
	public class LevelsMap : MonoBehaviour
	{
		/// <summary>
		/// Whether the map takes touches on its levels (the scroll content reads it to handle pinches).
		/// </summary>
		public bool isTouchableLevel = true;

		/// <summary>
		/// Set by the game when progress changed, so the map refreshes the next time it is shown.
		/// </summary>
		public static bool _isNeedUpdate;

		/// <summary>Raised when a level is completed: (level number, stars).</summary>
		public static event Action<int, byte> LevelCompleted;

		/// <summary>Raised when a marathon stage is completed: (stage number, stars).</summary>
		public static event Action<int, byte> MarathonCompleted;

		public static void CompleteLevel(int number, byte stars)
		{
			Debug.Log("LevelsMap: level " + number + " completed with " + stars + " stars");
			if (LevelCompleted != null)
			{
				LevelCompleted(number, stars);
			}
		}

		public static void CompleteMarathon(int number, byte stars)
		{
			Debug.Log("LevelsMap: marathon " + number + " completed with " + stars + " stars");
			if (MarathonCompleted != null)
			{
				MarathonCompleted(number, stars);
			}
		}
	}
}
