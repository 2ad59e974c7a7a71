// Stand-in for Prime31's Play Game Services plugin (Prime31 namespace): sign-in, snapshots, achievements and leaderboard scores of one player, answered through GPGManager's events,
// and its leaderboards and achievements screens, shown until the back key closes them.
// Settings: PLAYGAMES_SIGNIN=fail makes every sign-in fail; PLAYGAMES_DIR names the folder of the cloud copy (playgames.json),
// default Path.Combine(Application.persistentDataPath, "playgames").
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using UnityEngine;

namespace Prime31
{
	/// <summary>
	/// The cloud copy lives in its own JSON file, apart from PlayerPrefs, so a test can seed it or wipe the local data alone.
	/// The file is read again whenever it changed on disk; every change the service makes is written back at once.
	/// Answers come through GPGManager on the next frame.
	/// </summary>
	public static class PlayGameServices
	{
		public class PostedScore
		{
			public string leaderboardId;
			public long score;
			public string scoreTag;
		}

		class StoredSnapshot
		{
			public string description;
			public byte[] data;
		}

		class CloudCopy
		{
			public Dictionary<string, StoredSnapshot> snapshots = new Dictionary<string, StoredSnapshot>();
			public List<string> achievements = new List<string>();
			public List<PostedScore> scores = new List<PostedScore>();
		}

		static bool signedIn;
		static CloudCopy copy;
		static string copyPath;
		static DateTime copyStamp;

		/// <summary>Achievement ids unlocked by the signed-in player, in unlock order.</summary>
		public static IReadOnlyList<string> UnlockedAchievements
		{
			get { return Cloud.achievements.AsReadOnly(); }
		}

		/// <summary>Scores submitted by the signed-in player, in submit order.</summary>
		public static IReadOnlyList<PostedScore> PostedScores
		{
			get { return Cloud.scores.AsReadOnly(); }
		}

		/// <summary>
		/// Test-only: signs out, drops waiting answers and GPGManager's handlers, and reads the cloud copy afresh; call it before
		/// building a scene. The file itself is kept.
		/// </summary>
		public static void ResetForTest()
		{
			signedIn = false;
			copy = null;
			ShownScreen = null;
			GPGManager.Reset();
		}

		static string FilePath
		{
			get
			{
				string dir = Environment.GetEnvironmentVariable("PLAYGAMES_DIR");
				if (string.IsNullOrEmpty(dir))
				{
					dir = Path.Combine(Application.persistentDataPath, "playgames");
				}
				return Path.Combine(dir, "playgames.json");
			}
		}

		static CloudCopy Cloud
		{
			get
			{
				string path = FilePath;
				DateTime stamp = File.Exists(path) ? File.GetLastWriteTimeUtc(path) : DateTime.MinValue;
				if (copy == null || path != copyPath || stamp != copyStamp)
				{
					copy = null;
					if (stamp != DateTime.MinValue)
					{
						copy = JsonConvert.DeserializeObject<CloudCopy>(File.ReadAllText(path));
					}
					if (copy == null)
					{
						copy = new CloudCopy();
					}
					copyPath = path;
					copyStamp = stamp;
				}
				return copy;
			}
		}

		static void Keep(CloudCopy changed)
		{
			string path = FilePath;
			Directory.CreateDirectory(Path.GetDirectoryName(path));
			File.WriteAllText(path, JsonConvert.SerializeObject(changed, Formatting.Indented));
			copy = changed;
			copyPath = path;
			copyStamp = File.GetLastWriteTimeUtc(path);
		}

		public static void authenticate()
		{
			bool fail = string.Equals(Environment.GetEnvironmentVariable("PLAYGAMES_SIGNIN"), "fail", StringComparison.OrdinalIgnoreCase);
			Debug.Log("PlayGameServices: authenticate");
			GPGManager.Post(() =>
			{
				signedIn = !fail;
				if (fail)
				{
					GPGManager.RaiseAuthenticationFailed("sign-in failed");
				}
				else
				{
					GPGManager.RaiseAuthenticationSucceeded(string.Empty);
				}
			});
		}

		public static void saveSnapshot(string snapshotName, bool createIfMissing, byte[] data, string description, GPGSnapshotConflictPolicy conflictPolicy)
		{
			if (!signedIn)
			{
				GPGManager.Post(() => GPGManager.RaiseSaveSnapshotFailed("not signed in"));
				return;
			}
			CloudCopy cloud = Cloud;
			if (!cloud.snapshots.ContainsKey(snapshotName) && !createIfMissing)
			{
				GPGManager.Post(() => GPGManager.RaiseSaveSnapshotFailed("no snapshot named " + snapshotName));
				return;
			}
			cloud.snapshots[snapshotName] = new StoredSnapshot { description = description, data = (byte[])data.Clone() };
			Keep(cloud);
			Debug.Log("PlayGameServices: saved snapshot " + snapshotName + " (" + data.Length + " bytes, " + conflictPolicy + ")");
			GPGManager.Post(GPGManager.RaiseSaveSnapshotSucceeded);
		}

		/// <summary>
		/// A snapshot never saved loads as an empty one of that name.
		/// </summary>
		public static void loadSnapshot(string snapshotName)
		{
			if (!signedIn)
			{
				GPGManager.Post(() => GPGManager.RaiseLoadSnapshotFailed("not signed in"));
				return;
			}
			StoredSnapshot stored;
			Cloud.snapshots.TryGetValue(snapshotName, out stored);
			GPGSnapshot snapshot = new GPGSnapshot();
			snapshot.metadata = new GPGSnapshotMetadata { name = snapshotName, description = stored != null ? stored.description : string.Empty };
			snapshot.snapshotData = stored != null && stored.data != null ? (byte[])stored.data.Clone() : new byte[0];
			GPGManager.Post(() => GPGManager.RaiseLoadSnapshotSucceeded(snapshot));
		}

		public static void unlockAchievement(string achievementId, bool showsCompletionNotification)
		{
			if (!signedIn)
			{
				Debug.Log("PlayGameServices: not signed in, achievement " + achievementId + " not unlocked");
				return;
			}
			CloudCopy cloud = Cloud;
			if (!cloud.achievements.Contains(achievementId))
			{
				cloud.achievements.Add(achievementId);
				Keep(cloud);
				Debug.Log("PlayGameServices: achievement unlocked " + achievementId);
			}
		}

		public static void submitScore(string leaderboardId, long score, string scoreTag)
		{
			if (!signedIn)
			{
				Debug.Log("PlayGameServices: not signed in, score " + score + " not posted");
				return;
			}
			CloudCopy cloud = Cloud;
			cloud.scores.Add(new PostedScore { leaderboardId = leaderboardId, score = score, scoreTag = scoreTag });
			Keep(cloud);
			Debug.Log("PlayGameServices: score " + score + " posted to " + leaderboardId);
		}

		/// <summary>The service's own screen over the game ("leaderboards" or "achievements"), or null; the back key closes it.</summary>
		public static string ShownScreen { get; private set; }

		public static void showLeaderboards()
		{
			ShownScreen = "leaderboards";
			Debug.Log("PlayGameServices: leaderboards UI shown");
		}

		public static void showAchievements()
		{
			ShownScreen = "achievements";
			Debug.Log("PlayGameServices: achievements UI shown");
		}

		public static void CloseScreen()
		{
			ShownScreen = null;
		}
	}
}
