// Stand-in for the Unity player loop (UnityEngine): the scene's object list, the script lifecycle (Awake, OnEnable,
// Start, Update, LateUpdate, OnDisable, OnDestroy), coroutines, Invoke, Time, Input, the physics contact messages and
// OnBecameVisible / OnBecameInvisible as renderers enter and leave the main camera's view.
// The start program (host/) and the tests call PlayerLoop.Frame to run one frame and set the input for it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class PlayerLoop
	{
		static List<GameObject> scene = new List<GameObject>();
		static List<Coroutine> coroutines = new List<Coroutine>();
		static List<Invocation> invokes = new List<Invocation>();
		static List<KeyValuePair<Object, float>> pendingDestroy = new List<KeyValuePair<Object, float>>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		/// <summary>Raised once a frame after LateUpdate with the frame's scaled delta time (tweens, rigidbodies).</summary>
		public static event Action<float> Tick;

		/// <summary>Raised once a frame after the scripts' FixedUpdate (the physics step: rigidbodies move here).</summary>
		public static event Action<float> FixedTick;

		/// <summary>Prefabs the content registers for Resources.Load, and asset bundles by file name for WWW.</summary>
		public static readonly Dictionary<string, Object> Prefabs = new Dictionary<string, Object>();
		public static readonly Dictionary<string, AssetBundle> Bundles = new Dictionary<string, AssetBundle>();

		/// <summary>Forgets the whole scene and engine state (tests start each scene afresh).</summary>
		public static void Reset()
		{
			foreach (GameObject g in scene)
			{
				g.destroyed = true;
				foreach (Component c in g.components) c.destroyed = true;
			}
			scene = new List<GameObject>();
			coroutines = new List<Coroutine>();
			invokes = new List<Invocation>();
			pendingDestroy = new List<KeyValuePair<Object, float>>();
			loading = false;
			Prefabs.Clear();
			Bundles.Clear();
			Time.Reset();
			Input.Clear();
			PlayerPrefs.Forget();
			Application.Reset();
		}

		/// <summary>Takes a built object out of the scene: it becomes an asset (prefab) that only its copies bring to life.</summary>
		public static T MakeAsset<T>(T root) where T : Object
		{
			GameObject go = root as GameObject ?? ((Component)(Object)root).gameObject;
			go.isAsset = true;
			foreach (Transform t in go.transform.Subtree()) scene.Remove(t.gameObject);
			return root;
		}

		/// <summary>While a scene loads, objects wake only when it is done (EndLoad), as the engine wakes a loaded scene.</summary>
		internal static bool loading;

		public static void BeginLoad() { loading = true; }

		public static void EndLoad()
		{
			loading = false;
			foreach (GameObject g in scene.ToList())
				if (g.transform.parent == null && !g.destroyed) WakeTree(g);
		}

		internal static void Register(GameObject go) { scene.Add(go); }
		internal static void Unregister(GameObject go) { scene.Remove(go); }

		internal static IEnumerable<GameObject> SceneObjects() { return scene.Where(g => !g.destroyed).ToList(); }

		/// <summary>Runs one frame of dt seconds: Start, FixedUpdate, the physics step, Update, coroutines, Invoke, LateUpdate, Tick,
		/// the visibility messages, end of frame, destroys.</summary>
		public static void Frame(float dt)
		{
			Time.Advance(dt);
			foreach (MonoBehaviour b in LiveBehaviours())
				if (!b.started && b.awoken && b.isActiveAndEnabled && !b.destroyed)
				{
					b.started = true;
					object r = Call(b, "Start", null);
					if (r is IEnumerator e) StartCoroutine(b, e, "Start");
				}
			foreach (MonoBehaviour b in LiveBehaviours())
				if (b.started && b.isActiveAndEnabled && !b.destroyed) Call(b, "FixedUpdate", null);
			FixedTick?.Invoke(Time.deltaTime);
			foreach (MonoBehaviour b in LiveBehaviours())
				if (b.started && b.isActiveAndEnabled && !b.destroyed) Call(b, "Update", null);
			RunCoroutines(false);
			RunInvokes();
			foreach (MonoBehaviour b in LiveBehaviours())
				if (b.started && b.isActiveAndEnabled && !b.destroyed) Call(b, "LateUpdate", null);
			Tick?.Invoke(Time.deltaTime);
			SendVisibility();
			RunCoroutines(true);
			foreach (KeyValuePair<Object, float> d in pendingDestroy.ToList())
				if (d.Value <= Time.time)
				{
					pendingDestroy.Remove(d);
					DestroyNow(d.Key);
				}
			Input.EndFrame();
		}

		static List<MonoBehaviour> LiveBehaviours()
		{
			return scene.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
		}

		/// <summary>OnBecameVisible / OnBecameInvisible to an active object's scripts when its renderer's box starts or stops
		/// overlapping the main camera's view; an inactive or disabled renderer counts as unseen, without a message.</summary>
		static void SendVisibility()
		{
			Camera camera = Camera.main;
			if (camera == null) return;
			Rect view = camera.View();
			// Seen or not is settled for every renderer first; what a message turns on is looked at the next frame.
			List<Renderer> changed = new List<Renderer>();
			foreach (GameObject g in scene.ToList())
				foreach (Renderer r in g.components.OfType<Renderer>())
				{
					Rect box = r.Box();
					bool seen = g.activeInHierarchy && r.enabled && !r.destroyed
						&& box.xMin <= view.xMax && box.xMax >= view.xMin && box.yMin <= view.yMax && box.yMax >= view.yMin;
					if (seen == r.visible) continue;
					r.visible = seen;
					if (g.activeInHierarchy) changed.Add(r);
				}
			foreach (Renderer r in changed)
				foreach (Component c in r.gameObject.components.ToArray())
					if (c is MonoBehaviour m && m.isActiveAndEnabled && !m.destroyed) Call(m, r.visible ? "OnBecameVisible" : "OnBecameInvisible", null);
		}

		/// <summary>The engine's message when the player leaves the app: OnApplicationPause(true) to every active script.</summary>
		public static void PauseApplication()
		{
			foreach (MonoBehaviour b in LiveBehaviours())
				if (b.isActiveAndEnabled && !b.destroyed) Call(b, "OnApplicationPause", true);
		}

		/// <summary>The engine's contact message: OnTriggerEnter2D / OnCollisionEnter2D (or Exit) to both objects.</summary>
		internal static void Contact(GameObject a, GameObject b, bool trigger, bool enter = true)
		{
			string message = (trigger ? "OnTrigger" : "OnCollision") + (enter ? "Enter2D" : "Exit2D");
			foreach ((GameObject self, GameObject other) in new[] { (a, b), (b, a) })
			{
				object arg = trigger ? (object)other.GetComponent<Collider2D>() : new Collision2D(other);
				foreach (Component c in self.components.ToArray())
					if (c is MonoBehaviour m && m.isActiveAndEnabled && !m.destroyed) Call(m, message, arg);
			}
		}

		#region lifecycle
		internal static void Wake(Component c)
		{
			if (c.awoken || !(c is Behaviour) || loading) return;
			c.awoken = true;
			Call(c, "Awake", null);
			if (!c.destroyed && ((Behaviour)c).enabled && c.gameObject.activeInHierarchy) Call(c, "OnEnable", null);
		}

		internal static void WakeTree(GameObject root)
		{
			foreach (Transform t in root.transform.Subtree())
				if (t.gameObject.activeInHierarchy)
					foreach (Component c in t.gameObject.components.ToArray()) Wake(c);
		}

		internal static void ActivationChanged(List<GameObject> subtree, List<bool> before)
		{
			if (loading) return;
			for (int i = 0; i < subtree.Count; i++)
			{
				GameObject g = subtree[i];
				bool now = g.activeInHierarchy;
				if (now == before[i]) continue;
				foreach (Component c in g.components.ToArray())
				{
					if (!(c is Behaviour b)) continue;
					if (now)
					{
						if (!c.awoken) Wake(c);
						else if (b.enabled) Call(c, "OnEnable", null);
					}
					else
					{
						if (c.awoken && b.enabled) Call(c, "OnDisable", null);
						if (c is MonoBehaviour m) StopCoroutines(m, co => true);
					}
				}
			}
		}

		internal static void ScheduleDestroy(Object obj, float delay)
		{
			pendingDestroy.Add(new KeyValuePair<Object, float>(obj, Time.time + delay));
		}

		internal static void DestroyNow(Object obj)
		{
			if (ReferenceEquals(obj, null) || obj.destroyed) return;
			if (obj is GameObject go)
			{
				List<Transform> tree = go.transform.Subtree().ToList();
				foreach (Transform t in tree)
					foreach (Component c in t.gameObject.components.ToArray()) DestroyComponent(c, t.gameObject.activeInHierarchy);
				go.transform.SetParent(null, false);
				foreach (Transform t in tree)
				{
					t.gameObject.destroyed = true;
					scene.Remove(t.gameObject);
				}
			}
			else if (obj is Component c)
			{
				DestroyComponent(c, c.gameObject.activeInHierarchy);
				c.gameObject.components.Remove(c);
			}
			else obj.destroyed = true;
		}

		static void DestroyComponent(Component c, bool active)
		{
			if (c.destroyed) return;
			if (c is Behaviour b && c.awoken)
			{
				if (active && b.enabled) Call(c, "OnDisable", null);
				Call(c, "OnDestroy", null);
			}
			if (c is MonoBehaviour m) StopCoroutines(m, co => true);
			invokes.RemoveAll(i => i.owner == c);
			c.destroyed = true;
		}

		internal static MethodInfo FindMethod(Type type, string name)
		{
			if (methods.TryGetValue((type, name), out MethodInfo m)) return m;
			for (Type t = type; t != null && m == null; t = t.BaseType)
				m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.Where(x => x.Name == name && x.GetParameters().Length <= 1).OrderBy(x => x.GetParameters().Length).FirstOrDefault();
			methods[(type, name)] = m;
			return m;
		}

		/// <summary>Calls a script message by name, as the engine does; a message the script lacks is skipped.</summary>
		internal static object Call(Component c, string name, object arg)
		{
			MethodInfo m = FindMethod(c.GetType(), name);
			if (m == null) return null;
			try
			{
				return m.Invoke(c, m.GetParameters().Length == 0 ? null : new[] { arg });
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException);
				return null;
			}
		}
		#endregion

		#region coroutines and invoke
		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			if (!owner.gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				return null;
			}
			Coroutine co = new Coroutine { owner = owner, routine = routine, methodName = methodName };
			coroutines.Add(co);
			Advance(co);
			return co;
		}

		internal static void StopCoroutines(MonoBehaviour owner, Func<Coroutine, bool> which)
		{
			foreach (Coroutine co in coroutines.Where(c => c.owner == owner && which(c)).ToList()) Finish(co);
		}

		static void Finish(Coroutine co)
		{
			co.done = true;
			coroutines.Remove(co);
		}

		static void Advance(Coroutine co)
		{
			co.resumeFrame = int.MaxValue;
			co.resumeTime = -1f;
			co.endOfFrame = false;
			co.waitFor = null;
			co.condition = null;
			bool more;
			try
			{
				more = co.routine.MoveNext();
			}
			catch (Exception e)
			{
				Debug.LogException(e);
				more = false;
			}
			if (!more)
			{
				Finish(co);
				return;
			}
			object y = co.routine.Current;
			if (y is WaitForSeconds w) co.resumeTime = Time.time + w.seconds;
			else if (y is WaitForEndOfFrame) co.endOfFrame = true;
			else if (y is Coroutine c) co.waitFor = c;
			else if (y is IEnumerator e) co.waitFor = StartCoroutine(co.owner, e, null);
			else if (y is CustomYieldInstruction ci) co.condition = () => !ci.keepWaiting;
			else co.resumeFrame = Time.frameCount + 1;
		}

		static void RunCoroutines(bool endOfFrame)
		{
			foreach (Coroutine co in coroutines.ToList())
			{
				if (co.done || co.endOfFrame != endOfFrame) continue;
				bool ready = endOfFrame
					|| Time.frameCount >= co.resumeFrame
					|| (co.resumeTime >= 0f && Time.time >= co.resumeTime)
					|| (co.waitFor != null && co.waitFor.done)
					|| (co.condition != null && co.condition());
				if (ready) Advance(co);
			}
		}

		class Invocation
		{
			public MonoBehaviour owner;
			public string method;
			public float at;
		}

		internal static void AddInvoke(MonoBehaviour owner, string method, float delay)
		{
			invokes.Add(new Invocation { owner = owner, method = method, at = Time.time + delay });
		}

		internal static void CancelInvoke(MonoBehaviour owner, string method)
		{
			invokes.RemoveAll(i => i.owner == owner && (method == null || i.method == method));
		}

		internal static bool IsInvoking(MonoBehaviour owner, string method)
		{
			return invokes.Any(i => i.owner == owner && i.method == method);
		}

		static void RunInvokes()
		{
			foreach (Invocation i in invokes.ToList())
			{
				if (i.at > Time.time || !invokes.Contains(i)) continue;
				invokes.Remove(i);
				if (i.owner != null && i.owner.gameObject.activeInHierarchy) Call(i.owner, i.method, null);
			}
		}
		#endregion
	}

	public class YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal string methodName;
		internal bool done, endOfFrame;
		internal int resumeFrame;
		internal float resumeTime;
		internal Coroutine waitFor;
		internal Func<bool> condition;
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction { }

	public abstract class CustomYieldInstruction : IEnumerator
	{
		public abstract bool keepWaiting { get; }
		public object Current { get { return null; } }
		public bool MoveNext() { return keepWaiting; }
		public void Reset() { }
	}

	/// <summary>What the engine hands OnCollisionEnter2D: the other object of the contact.</summary>
	public class Collision2D
	{
		public Collision2D(GameObject other) { gameObject = other; }
		public GameObject gameObject { get; private set; }
		public Transform transform { get { return gameObject.transform; } }
		public Collider2D collider { get { return gameObject.GetComponent<Collider2D>(); } }
	}

	public static class Time
	{
		public static float deltaTime { get; private set; }
		public static float time { get; private set; }
		public static float realtimeSinceStartup { get; private set; }
		public static int frameCount { get; private set; }
		public static float timeScale { get; set; } = 1f;

		internal static void Advance(float dt)
		{
			frameCount++;
			deltaTime = dt * timeScale;
			time += deltaTime;
			realtimeSinceStartup += dt;
		}

		internal static void Reset()
		{
			deltaTime = time = realtimeSinceStartup = 0f;
			frameCount = 0;
			timeScale = 1f;
		}
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public int fingerId { get; set; }
		public Vector2 position { get; set; }
		public Vector2 deltaPosition { get; set; }
		public TouchPhase phase { get; set; }
	}

	public enum KeyCode { None = 0, Escape = 27, A = 97, O = 111 }

	/// <summary>Input for the current frame, set by the start program before it runs the frame.</summary>
	public static class Input
	{
		static Touch[] touchList = new Touch[0];
		static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();

		public static int touchCount { get { return touchList.Length; } }
		public static Touch[] touches { get { return (Touch[])touchList.Clone(); } }
		public static Touch GetTouch(int index) { return touchList[index]; }
		public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }

		/// <summary>Sets the touches of the next frame (one finger at a screen position, in a phase).</summary>
		public static void SetTouch(Vector2 position, TouchPhase phase)
		{
			touchList = new[] { new Touch { fingerId = 0, position = position, phase = phase } };
		}

		/// <summary>Presses a key for the next frame (KeyCode.Escape is the device back key).</summary>
		public static void PressKey(KeyCode key) { keysDown.Add(key); }

		internal static void EndFrame()
		{
			touchList = new Touch[0];
			keysDown.Clear();
		}

		internal static void Clear() { EndFrame(); }
	}
}
