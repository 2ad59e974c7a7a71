// Stand-in for Unity's built-in components (UnityEngine): Camera, Renderer, SpriteRenderer, TrailRenderer, ParticleSystem, Animator, AudioSource,
// Collider2D, BoxCollider2D, PolygonCollider2D, Rigidbody2D, Physics2D, RaycastHit2D, LayerMask, RectOffset.
// Plain: they keep state and draw or sound nothing. The camera maps points with real orthographic math around its position
// (rotation is not applied); audio sources keep time by the player loop; a Rigidbody2D moves its object by its velocity
// each physics step under gravity and lands on solid boxes below it; physics queries test box colliders only.
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>An orthographic camera looking along +z from its transform's position.</summary>
	public class Camera : Behaviour
	{
		public float orthographicSize = 5f;

		/// <summary>The enabled camera on an active object tagged "MainCamera", or null.</summary>
		public static Camera main
		{
			get
			{
				foreach (Camera c in Object.FindObjectsOfType<Camera>())
					if (c.enabled && c.CompareTag("MainCamera")) return c;
				return null;
			}
		}

		public int pixelWidth { get { return Screen.width; } }
		public int pixelHeight { get { return Screen.height; } }

		/// <summary>Width over height of the screen (16:9 when the screen has no size).</summary>
		public float aspect { get { return pixelHeight > 0 ? (float)pixelWidth / pixelHeight : 16f / 9f; } }

		/// <summary>Viewport (0..1 across the view, z = distance in front of the camera) to world.</summary>
		public Vector3 ViewportToWorldPoint(Vector3 position)
		{
			Vector3 eye = transform.position;
			float halfHeight = orthographicSize, halfWidth = orthographicSize * aspect;
			return new Vector3(eye.x + (position.x * 2f - 1f) * halfWidth, eye.y + (position.y * 2f - 1f) * halfHeight, eye.z + position.z);
		}

		public Vector3 WorldToViewportPoint(Vector3 position)
		{
			Vector3 eye = transform.position;
			float halfHeight = orthographicSize, halfWidth = orthographicSize * aspect;
			return new Vector3(((position.x - eye.x) / halfWidth + 1f) / 2f, ((position.y - eye.y) / halfHeight + 1f) / 2f, position.z - eye.z);
		}

		/// <summary>Screen pixels to viewport; z is kept.</summary>
		public Vector3 ScreenToViewportPoint(Vector3 position)
		{
			return new Vector3(position.x / pixelWidth, position.y / pixelHeight, position.z);
		}

		public Vector3 ViewportToScreenPoint(Vector3 position)
		{
			return new Vector3(position.x * pixelWidth, position.y * pixelHeight, position.z);
		}

		public Vector3 ScreenToWorldPoint(Vector3 position) { return ViewportToWorldPoint(ScreenToViewportPoint(position)); }

		public Vector3 WorldToScreenPoint(Vector3 position) { return ViewportToScreenPoint(WorldToViewportPoint(position)); }

		/// <summary>The world rectangle the camera sees.</summary>
		internal Rect View()
		{
			Vector3 eye = transform.position;
			return new Rect(eye.x - orthographicSize * aspect, eye.y - orthographicSize, orthographicSize * aspect * 2f, orthographicSize * 2f);
		}
	}

	public class Renderer : Component
	{
		Material instance;

		public bool enabled = true;
		public int sortingOrder;
		/// <summary>Whether the main camera saw it in the last frame (the player loop keeps it).</summary>
		internal bool visible;

		/// <summary>The world box it draws in: a point at its position.</summary>
		internal virtual Rect Box() { return new Rect(transform.position.x, transform.position.y, 0f, 0f); }

		/// <summary>This renderer's material, made on first use when it has none.</summary>
		public Material material
		{
			get { return instance ?? (instance = new Material { name = name }); }
			set { instance = value; }
		}
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;

		/// <summary>The sprite's rectangle at 100 pixels a unit, scaled and placed by its pivot.</summary>
		internal override Rect Box()
		{
			if (sprite == null) return base.Box();
			Vector3 p = transform.position, s = transform.localScale;
			return new Rect(p.x - sprite.pivot.x / 100f * s.x, p.y - sprite.pivot.y / 100f * s.y, sprite.rect.width / 100f * s.x, sprite.rect.height / 100f * s.y);
		}
	}

	public class TrailRenderer : Renderer
	{
		/// <summary>How long, in seconds, a point of the trail lasts.</summary>
		public float time = 5f;
	}

	public class ParticleSystem : Component
	{
		public bool enableEmission = true;
	}

	public class Animator : Behaviour
	{
		string state;

		/// <summary>The state last asked for with Play.</summary>
		public void Play(string stateName) { state = stateName; }
	}

	/// <summary>Plays a clip as plain state: the play position advances with the player loop; a looping clip wraps
	/// around, any other stops at its end.</summary>
	public class AudioSource : Behaviour
	{
		float volumeValue = 1f;
		bool paused;

		public AudioClip clip;
		public bool loop;

		/// <summary>Play position in seconds.</summary>
		public float time;

		public AudioSource()
		{
			PlayerLoop.Tick -= Advance;
			PlayerLoop.Tick += Advance;
		}

		public float volume
		{
			get { return volumeValue; }
			set { volumeValue = Mathf.Clamp01(value); }
		}

		public bool isPlaying { get; private set; }

		/// <summary>Starts the clip from the beginning, or resumes it where Pause left it.</summary>
		public void Play()
		{
			if (clip == null) return;
			if (!paused) time = 0f;
			paused = false;
			isPlaying = true;
		}

		public void Pause()
		{
			if (!isPlaying) return;
			isPlaying = false;
			paused = true;
		}

		public void Stop()
		{
			isPlaying = false;
			paused = false;
			time = 0f;
		}

		static void Advance(float deltaTime)
		{
			foreach (AudioSource s in Object.FindObjectsOfType<AudioSource>())
			{
				if (!s.enabled || !s.isPlaying) continue;
				if (s.clip == null)
				{
					s.Stop();
					continue;
				}
				float length = s.clip.length;
				s.time += deltaTime;
				if (s.time < length) continue;
				if (s.loop) s.time = length > 0f ? s.time % length : 0f;
				else s.Stop();
			}
		}
	}

	public class Collider2D : Behaviour
	{
		public bool isTrigger;
		public Vector2 offset;

		/// <summary>The world box the collider covers, or null for a shape the stand-in does not model.</summary>
		internal virtual Rect? WorldBox() { return null; }
	}

	public class BoxCollider2D : Collider2D
	{
		Vector2 sizeValue;
		bool sized;

		/// <summary>Until set, the size of the object's sprite in world units (100 pixels a unit), else one unit square.</summary>
		public Vector2 size
		{
			get
			{
				if (!sized)
				{
					SpriteRenderer r = gameObject != null ? gameObject.GetComponent<SpriteRenderer>() : null;
					sizeValue = r != null && r.sprite != null ? r.sprite.rect.size / 100f : Vector2.one;
					sized = true;
				}
				return sizeValue;
			}
			set
			{
				sizeValue = value;
				sized = true;
			}
		}

		internal override Rect? WorldBox()
		{
			Vector2 c = (Vector2)transform.position + offset;
			return new Rect(c.x - size.x / 2f, c.y - size.y / 2f, size.x, size.y);
		}
	}

	public class PolygonCollider2D : Collider2D
	{
	}

	[System.Flags]
	public enum RigidbodyConstraints2D
	{
		None = 0,
		FreezePositionX = 1,
		FreezeRotation = 4
	}

	public enum ForceMode2D { Force, Impulse }

	/// <summary>Moves its object by its velocity each physics step; gravity and forces change the velocity unless it is
	/// kinematic. A falling body with a solid box collider lands on the top of a solid box below it; the engine sends
	/// the Enter/Exit messages when its box starts or stops touching another box (trigger messages when either is a
	/// trigger). Nothing else of a physics simulation is modelled.</summary>
	public class Rigidbody2D : Component
	{
		Vector2 force;
		readonly HashSet<Collider2D> touching = new HashSet<Collider2D>();

		public Vector2 velocity;
		public float mass = 1f;
		public float gravityScale = 1f;
		public RigidbodyConstraints2D constraints;

		public Rigidbody2D()
		{
			PlayerLoop.FixedTick -= Step;
			PlayerLoop.FixedTick += Step;
		}

		public void AddForce(Vector2 f) { AddForce(f, ForceMode2D.Force); }

		/// <summary>An impulse changes the velocity at once; a force acts over the next frame.</summary>
		public void AddForce(Vector2 f, ForceMode2D mode)
		{
			if (mode == ForceMode2D.Impulse) velocity += f / Mass;
			else force += f;
		}

		float Mass { get { return mass > 0.0001f ? mass : 0.0001f; } }

		static void Step(float deltaTime)
		{
			foreach (Rigidbody2D body in Object.FindObjectsOfType<Rigidbody2D>()) body.Move(deltaTime);
		}

		void Move(float deltaTime)
		{
			velocity += (Physics2D.gravity * gravityScale + force / Mass) * deltaTime;
			force = Vector2.zero;
			if ((constraints & RigidbodyConstraints2D.FreezePositionX) != 0) velocity.x = 0f;
			Collider2D own = GetComponent<Collider2D>();
			Rect? before = own != null ? own.WorldBox() : null;
			transform.position += (Vector3)(velocity * deltaTime);
			if (before == null) return;
			foreach (Collider2D other in Object.FindObjectsOfType<Collider2D>())
			{
				Rect? box = !other.enabled || other.transform.IsChildOf(transform) ? null : other.WorldBox();
				Rect now = own.WorldBox().Value;
				bool overlaps = box != null && now.xMin < box.Value.xMax && now.xMax > box.Value.xMin && now.yMin <= box.Value.yMax && now.yMax > box.Value.yMin;
				bool trigger = own.isTrigger || other.isTrigger;
				if (overlaps && !trigger && velocity.y <= 0f && before.Value.yMin >= box.Value.yMax - 0.05f)
				{
					transform.position += new Vector3(0f, box.Value.yMax - now.yMin, 0f);
					velocity.y = 0f;
				}
				if (overlaps && touching.Add(other)) PlayerLoop.Contact(gameObject, other.gameObject, trigger);
				else if (!overlaps && touching.Remove(other)) PlayerLoop.Contact(gameObject, other.gameObject, trigger, false);
			}
		}
	}

	/// <summary>What a 2D physics query hit.</summary>
	public struct RaycastHit2D
	{
		public Collider2D collider { get; set; }
		public Transform transform { get { return collider != null ? collider.transform : null; } }
	}

	public static class Physics2D
	{
		public static Vector2 gravity = new Vector2(0f, -9.81f);

		static IEnumerable<KeyValuePair<Collider2D, Rect>> Boxes(int layerMask)
		{
			foreach (Collider2D c in Object.FindObjectsOfType<Collider2D>())
			{
				Rect? box = c.enabled && (layerMask & (1 << c.gameObject.layer)) != 0 ? c.WorldBox() : null;
				if (box != null) yield return new KeyValuePair<Collider2D, Rect>(c, box.Value);
			}
		}

		/// <summary>Fills results with the box colliders on the mask's layers that the circle overlaps.</summary>
		public static int OverlapCircleNonAlloc(Vector2 point, float radius, Collider2D[] results, int layerMask)
		{
			int n = 0;
			foreach (KeyValuePair<Collider2D, Rect> b in Boxes(layerMask))
			{
				Vector2 nearest = new Vector2(Mathf.Clamp(point.x, b.Value.xMin, b.Value.xMax), Mathf.Clamp(point.y, b.Value.yMin, b.Value.yMax));
				if (n < results.Length && (nearest - point).sqrMagnitude <= radius * radius) results[n++] = b.Key;
			}
			return n;
		}

		/// <summary>Fills results with the box colliders on the mask's layers that the segment crosses.</summary>
		public static int LinecastNonAlloc(Vector2 start, Vector2 end, RaycastHit2D[] results, int layerMask)
		{
			int n = 0;
			foreach (KeyValuePair<Collider2D, Rect> b in Boxes(layerMask))
			{
				float t0 = 0f, t1 = 1f;
				Vector2 d = end - start;
				bool hit = Clip(-d.x, start.x - b.Value.xMin, ref t0, ref t1) && Clip(d.x, b.Value.xMax - start.x, ref t0, ref t1)
					&& Clip(-d.y, start.y - b.Value.yMin, ref t0, ref t1) && Clip(d.y, b.Value.yMax - start.y, ref t0, ref t1);
				if (hit && n < results.Length) results[n++] = new RaycastHit2D { collider = b.Key };
			}
			return n;
		}

		static bool Clip(float p, float q, ref float t0, ref float t1)
		{
			if (p == 0f) return q >= 0f;
			float r = q / p;
			if (p < 0f) { if (r > t1) return false; if (r > t0) t0 = r; }
			else { if (r < t0) return false; if (r < t1) t1 = r; }
			return true;
		}
	}

	/// <summary>A set of layers as bits. Layer numbers: the built-in Default is 0; the project's named layers get
	/// numbers from 8 up in the order they are first asked for.</summary>
	public struct LayerMask
	{
		static readonly Dictionary<string, int> layers = new Dictionary<string, int> { { "Default", 0 } };
		static int nextLayer = 8;

		public int value { get; set; }

		public static implicit operator int(LayerMask mask) { return mask.value; }

		public static implicit operator LayerMask(int bits) { return new LayerMask { value = bits }; }

		public static int NameToLayer(string layerName)
		{
			if (string.IsNullOrEmpty(layerName)) return -1;
			lock (layers)
			{
				if (!layers.TryGetValue(layerName, out int layer))
				{
					if (nextLayer > 31) return -1;
					layer = nextLayer++;
					layers[layerName] = layer;
				}
				return layer;
			}
		}

		public static int GetMask(params string[] layerNames)
		{
			int bits = 0;
			foreach (string n in layerNames)
			{
				int layer = NameToLayer(n);
				if (layer >= 0) bits |= 1 << layer;
			}
			return bits;
		}
	}

	/// <summary>Padding in pixels on each side of a layout.</summary>
	public class RectOffset
	{
		public int left, right, top, bottom;

		public RectOffset() { }

		public RectOffset(int left, int right, int top, int bottom)
		{
			this.left = left;
			this.right = right;
			this.top = top;
			this.bottom = bottom;
		}
	}
}
