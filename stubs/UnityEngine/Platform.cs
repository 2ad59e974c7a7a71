// Stand-in for the Unity engine's platform services (UnityEngine): Debug, Application, Screen, PlayerPrefs (a JSON file
// in the data folder), Resources (registered prefabs, else JSON data assets), WWW (files and a local web root) and
// AssetBundle. Settings (environment variables): GAME_DATA_DIR (persistentDataPath and dataPath; default
// ~/.runner-game), GAME_WEB_ROOT (the folder WWW serves http(s)://host/path from; default the repository's stubs/web),
// GAME_OFFLINE=1 (no internet), GAME_LANGUAGE (the device language, e.g. French; default English).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace UnityEngine
{
	public static class Debug
	{
		public static void Log(object message) { Console.Error.WriteLine(message); }
		public static void Log(object message, Object context) { Log(message); }
		public static void LogWarning(object message) { Console.Error.WriteLine("Warning: " + message); }
		public static void LogError(object message) { Console.Error.WriteLine("Error: " + message); }
		public static void LogException(Exception exception) { Console.Error.WriteLine("Exception: " + exception); }
	}

	public enum RuntimePlatform { LinuxPlayer = 13, Android = 11, IPhonePlayer = 8 }
	public enum SystemLanguage { English = 10, French = 14 }
	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

	public static class Application
	{
		/// <summary>The URLs the game asked the device to open, in order; Quit sets isQuitting.</summary>
		public static readonly List<string> OpenedUrls = new List<string>();
		public static bool isQuitting { get; private set; }
		/// <summary>No internet, from GAME_OFFLINE=1 or a test's own call.</summary>
		public static bool offline = Environment.GetEnvironmentVariable("GAME_OFFLINE") == "1";

		public static string persistentDataPath
		{
			get
			{
				string dir = Environment.GetEnvironmentVariable("GAME_DATA_DIR");
				if (string.IsNullOrEmpty(dir)) dir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".runner-game");
				Directory.CreateDirectory(dir);
				return dir;
			}
		}

		public static string dataPath { get { return persistentDataPath; } }
		public static string streamingAssetsPath { get { return Path.Combine(dataPath, "AssetBundles"); } }
		public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }

		public static SystemLanguage systemLanguage
		{
			get { return Environment.GetEnvironmentVariable("GAME_LANGUAGE") == "French" ? SystemLanguage.French : SystemLanguage.English; }
		}

		public static NetworkReachability internetReachability
		{
			get { return offline ? NetworkReachability.NotReachable : NetworkReachability.ReachableViaLocalAreaNetwork; }
		}

		public static void OpenURL(string url)
		{
			OpenedUrls.Add(url);
			Debug.Log("OpenURL " + url);
		}

		public static void Quit()
		{
			isQuitting = true;
			Debug.Log("Application.Quit");
		}

		internal static void Reset()
		{
			OpenedUrls.Clear();
			isQuitting = false;
			offline = Environment.GetEnvironmentVariable("GAME_OFFLINE") == "1";
		}

		/// <summary>The folder that holds stubs/, found by walking up from the program's folder.</summary>
		internal static string RepositoryRoot()
		{
			for (DirectoryInfo d = new DirectoryInfo(AppContext.BaseDirectory); d != null; d = d.Parent)
				if (Directory.Exists(Path.Combine(d.FullName, "stubs", "web"))) return d.FullName;
			return Directory.GetCurrentDirectory();
		}
	}

	public static class Screen
	{
		public static int width { get { return 1920; } }
		public static int height { get { return 1080; } }
	}

	/// <summary>Key-value settings kept in PlayerPrefs.json in the data folder, written on every change.</summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, object> values;

		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }

		static Dictionary<string, object> Values
		{
			get
			{
				if (values == null)
				{
					values = new Dictionary<string, object>();
					if (File.Exists(FilePath))
						foreach (KeyValuePair<string, JToken> p in JObject.Parse(File.ReadAllText(FilePath)))
							values[p.Key] = p.Value.Type == JTokenType.Integer ? (object)p.Value.Value<int>()
								: p.Value.Type == JTokenType.Float ? (object)p.Value.Value<float>() : p.Value.Value<string>();
				}
				return values;
			}
		}

		/// <summary>Drops what is in memory, so the next read loads the file again (a new run of the game).</summary>
		internal static void Forget() { values = null; }

		static void Set(string key, object value)
		{
			Values[key] = value;
			Save();
		}

		public static void Save() { File.WriteAllText(FilePath, JsonConvert.SerializeObject(Values)); }
		public static void SetInt(string key, int value) { Set(key, value); }
		public static void SetString(string key, string value) { Set(key, value); }
		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) { return Values.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
		public static string GetString(string key) { return GetString(key, ""); }
		public static string GetString(string key, string defaultValue) { return Values.TryGetValue(key, out object v) && v is string s ? s : defaultValue; }
		public static bool HasKey(string key) { return Values.ContainsKey(key); }
	}

	public class TextAsset : Object
	{
		public string text;
	}

	/// <summary>Prefabs the content registered under a path, else the data asset Resources/&lt;path&gt;.json.</summary>
	public static class Resources
	{
		public static Object Load(string path)
		{
			if (PlayerLoop.Prefabs.TryGetValue(path, out Object prefab)) return prefab;
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".json");
			if (!File.Exists(file)) return null;
			JObject asset = JObject.Parse(File.ReadAllText(file));
			string typeName = (string)asset["type"];
			Type type = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(typeName)).FirstOrDefault(t => t != null);
			Object loaded = (Object)asset["value"].ToObject(type);
			loaded.name = Path.GetFileName(path);
			return loaded;
		}

		public static T Load<T>(string path) where T : Object { return Load(path) as T; }

		public static T[] LoadAll<T>(string path) where T : Object
		{
			return PlayerLoop.Prefabs.Where(p => p.Key.StartsWith(path + "/")).Select(p => p.Value).OfType<T>().ToArray();
		}

		public static void UnloadUnusedAssets() { }
	}

	/// <summary>A bundle of assets the start program registered under a bundle file's name.</summary>
	public class AssetBundle : Object
	{
		readonly Object[] assets;

		public AssetBundle(string name, params Object[] assets)
		{
			this.name = name;
			this.assets = assets;
		}

		public T[] LoadAllAssets<T>() where T : Object { return assets.OfType<T>().ToArray(); }
		public void Unload(bool unloadAllLoadedObjects) { }
	}

	/// <summary>Reads file:// URLs from disk and http(s)://host/path from the web root's host/path; done at once.</summary>
	public class WWW : CustomYieldInstruction, IDisposable
	{
		public string url { get; private set; }
		public byte[] bytes { get; private set; }
		public string error { get; private set; }
		public bool isDone { get { return true; } }
		public override bool keepWaiting { get { return false; } }

		public WWW(string url)
		{
			this.url = url;
			string file = LocalFile(url);
			if (file == null) error = "Cannot resolve destination host";
			else if (!File.Exists(file)) error = "404 Not Found";
			else bytes = File.ReadAllBytes(file);
			if (error != null) Debug.Log("WWW " + url + ": " + error);
		}

		static string LocalFile(string url)
		{
			if (url.StartsWith("file://")) return url.Substring("file://".Length);
			if (!url.StartsWith("http://") && !url.StartsWith("https://")) return url;
			if (Application.offline) return null;
			string root = Environment.GetEnvironmentVariable("GAME_WEB_ROOT");
			if (string.IsNullOrEmpty(root)) root = Path.Combine(Application.RepositoryRoot(), "stubs", "web");
			string rest = url.Substring(url.IndexOf("//") + 2).Split('?')[0];
			return Path.Combine(new[] { root }.Concat(rest.Split('/').Where(s => s.Length > 0)).ToArray());
		}

		public string text { get { return bytes == null ? "" : System.Text.Encoding.UTF8.GetString(bytes); } }

		public AssetBundle assetBundle
		{
			get
			{
				PlayerLoop.Bundles.TryGetValue(Path.GetFileName(url.Split('?')[0]), out AssetBundle b);
				return error == null ? b : null;
			}
		}

		public Texture2D texture
		{
			get
			{
				Texture2D t = new Texture2D(2, 2);
				LoadImageIntoTexture(t);
				return t;
			}
		}

		public void LoadImageIntoTexture(Texture2D tex)
		{
			tex.name = Path.GetFileNameWithoutExtension(url.Split('?')[0]);
			if (bytes != null) tex.LoadImage(bytes);
		}

		public static string EscapeURL(string s) { return Uri.EscapeDataString(s).Replace("%20", "+"); }

		public void Dispose() { }
	}
}

namespace UnityEngine
{
	public enum AndroidActivityIndicatorStyle { DontShow = -1, Large = 0, InversedLarge = 1, Small = 2, InversedSmall = 3, SmallInverse = 3, Inversed = 1 }

	/// <summary>The device's activity indicator: only whether it is spinning.</summary>
	public static class Handheld
	{
		public static bool activityIndicatorShown { get; private set; }
		public static void SetActivityIndicatorStyle(AndroidActivityIndicatorStyle style) { }
		public static void StartActivityIndicator() { activityIndicatorShown = true; }
		public static void StopActivityIndicator() { activityIndicatorShown = false; }
	}
}

namespace UnityEngine
{
	/// <summary>What the device says of itself: this machine's system and a plain model name.</summary>
	public static class SystemInfo
	{
		public static string operatingSystem { get { return Environment.OSVersion.ToString(); } }
		public static string deviceModel { get { return "Stand-in phone"; } }
	}

	/// <summary>Editor-only scene drawing: the stand-in draws nothing.</summary>
	public static class Gizmos
	{
		public static Color color { get; set; }
		public static void DrawLine(Vector3 from, Vector3 to) { }
	}
}
