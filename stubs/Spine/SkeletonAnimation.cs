// Stand-in for Spine's SkeletonAnimation component (global namespace) and the Spine namespace: keeps the playing
// animation's name, loop flag and time, advanced each frame by timeScale. Nothing is drawn.
using UnityEngine;

namespace Spine
{
	/// <summary>
	/// The animation playing on a skeleton: its name, whether it loops, and its time in seconds.
	/// </summary>
	public class TrackEntry
	{
		public TrackEntry(string name, bool loop)
		{
			Name = name;
			Loop = loop;
		}

		public string Name { get; private set; }
		public bool Loop { get; private set; }
		public float Time { get; internal set; }
	}
}

public class SkeletonAnimation : MonoBehaviour
{
	/// <summary>Whether the next animation set through AnimationName loops.</summary>
	public bool loop;

	/// <summary>Speed of the animation; 0 holds it still.</summary>
	public float timeScale = 1f;

	/// <summary>The animation playing, or null.</summary>
	public Spine.TrackEntry Current { get; private set; }

	/// <summary>
	/// The playing animation's name. Setting a new name starts it from the beginning with the current loop
	/// flag; setting the name already playing changes nothing; null or empty stops it.
	/// </summary>
	public string AnimationName
	{
		get { return Current == null ? null : Current.Name; }
		set
		{
			if (value == AnimationName)
			{
				return;
			}
			Current = string.IsNullOrEmpty(value) ? null : new Spine.TrackEntry(value, loop);
		}
	}

	/// <summary>
	/// Back to the skeleton's set-up state: no animation playing.
	/// </summary>
	public void Reset()
	{
		Current = null;
	}

	private void Update()
	{
		if (Current != null)
		{
			Current.Time += Time.deltaTime * timeScale;
		}
	}
}
