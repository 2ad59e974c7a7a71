// Stand-in for the SmartLevelsMap plugin's LevelsMap (Assets.Plugins.SmartLevelsMap.Scripts): the level-map component and
// the stars kept for each completed level and marathon stage. The stars are kept in memory as given (the last call wins).
// Tests / start program: GetStars, GetMarathonStars, IsLevelCompleted, IsMarathonCompleted, ClearStars.
using System;
using System.Collections.Generic;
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

		/// <summary>Raised after a level's stars are kept: (level number, stars).</summary>
		public static event Action<int, byte> LevelCompleted;

		/// <summary>Raised after a marathon stage's stars are kept: (stage number, stars).</summary>
		public static event Action<int, byte> MarathonCompleted;

		private static readonly Dictionary<int, byte> levelStars = new Dictionary<int, byte>();
		private static readonly Dictionary<int, byte> marathonStars = new Dictionary<int, byte>();

		public static void CompleteLevel(int number, byte stars)
		{
			levelStars[number] = stars;
			Debug.Log("LevelsMap: level " + number + " completed with " + stars + " stars");
			if (LevelCompleted != null)
			{
				LevelCompleted(number, stars);
			}
		}

		public static void CompleteMarathon(int number, byte stars)
		{
			marathonStars[number] = stars;
			Debug.Log("LevelsMap: marathon " + number + " completed with " + stars + " stars");
			if (MarathonCompleted != null)
			{
				MarathonCompleted(number, stars);
			}
		}

		/// <summary>The stars kept for a level, 0 when it was not completed.</summary>
		public static byte GetStars(int number)
		{
			byte stars;
			return levelStars.TryGetValue(number, out stars) ? stars : (byte)0;
		}

		/// <summary>The stars kept for a marathon stage, 0 when it was not completed.</summary>
		public static byte GetMarathonStars(int number)
		{
			byte stars;
			return marathonStars.TryGetValue(number, out stars) ? stars : (byte)0;
		}

		public static bool IsLevelCompleted(int number)
		{
			return levelStars.ContainsKey(number);
		}

		public static bool IsMarathonCompleted(int number)
		{
			return marathonStars.ContainsKey(number);
		}

		/// <summary>Forgets every kept level and stage (a fresh start for tests); listeners stay.</summary>
		public static void ClearStars()
		{
			levelStars.Clear();
			marathonStars.Clear();
			_isNeedUpdate = false;
		}
	}
}
