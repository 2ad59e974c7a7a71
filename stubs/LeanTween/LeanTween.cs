// Stand-in for the LeanTween tween library (global namespace): LeanTween, LTDescr, LeanTweenType, a small working tween engine.
// Only what src/ calls: move (GameObject world position / RectTransform anchoredPosition3D), moveLocalY, scale,
// setDelay, setEase, setOnComplete, cancel(GameObject), cancelAll(bool), isTweening(GameObject).
// Driven by UnityEngine.PlayerLoop.Tick (scaled frame time). No settings.
using System;
using System.Collections.Generic;
using UnityEngine;

// The easings src names or that a scene may pick for a serialized field. Each one here is computed (see LTDescr.Ease);
// a value outside this list would run linear.
public enum LeanTweenType
{
	linear,
	easeInQuad,
	easeOutQuad,
	easeInOutQuad,
	easeInSine,
	easeOutSine,
	easeInOutSine,
	easeInBack,
	easeOutBack,
	easeInOutBack,
	easeInElastic,
	easeOutElastic,
	easeInOutElastic
}

public class LTDescr
{
	internal GameObject gameObject;		// the tweened object, for cancel / isTweening and the destroyed check
	internal float time;
	internal float delay;
	internal float passed;
	internal bool started;
	internal bool removed;
	internal LeanTweenType easeType = LeanTweenType.linear;
	internal Action onComplete;
	internal Action begin;				// reads the start value, when the delay is over
	internal Action<float> apply;		// sets the value for an eased ratio (0 = start, 1 = end)

	public LTDescr setDelay(float delay)
	{
		this.delay = delay;
		return this;
	}

	public LTDescr setEase(LeanTweenType easeType)
	{
		this.easeType = easeType;
		return this;
	}

	public LTDescr setOnComplete(Action onComplete)
	{
		this.onComplete = onComplete;
		return this;
	}

	// Advances by dt; true when the tween has reached its end value.
	internal bool Advance(float dt)
	{
		if (delay > 0f)
		{
			delay -= dt;
			if (delay > 0f)
				return false;
			dt = -delay;
			delay = 0f;
		}
		if (!started)
		{
			started = true;
			begin();
		}
		passed += dt;
		float ratio = time <= 0f ? 1f : Math.Min(passed / time, 1f);
		apply(Ease(easeType, ratio));
		return ratio >= 1f;
	}

	internal static float Ease(LeanTweenType type, float t)
	{
		const float back = 1.70158f;
		const float halfPi = MathF.PI / 2f;
		switch (type)
		{
			case LeanTweenType.easeInQuad:
				return t * t;
			case LeanTweenType.easeOutQuad:
				return t * (2f - t);
			case LeanTweenType.easeInOutQuad:
				return t < 0.5f ? 2f * t * t : -1f + (4f - 2f * t) * t;
			case LeanTweenType.easeInSine:
				return 1f - MathF.Cos(t * halfPi);
			case LeanTweenType.easeOutSine:
				return MathF.Sin(t * halfPi);
			case LeanTweenType.easeInOutSine:
				return -0.5f * (MathF.Cos(MathF.PI * t) - 1f);
			case LeanTweenType.easeInBack:
				return t * t * ((back + 1f) * t - back);
			case LeanTweenType.easeOutBack:
			{
				float u = t - 1f;
				return u * u * ((back + 1f) * u + back) + 1f;
			}
			case LeanTweenType.easeInOutBack:
			{
				float s = back * 1.525f;
				float u = t * 2f;
				if (u < 1f)
					return 0.5f * (u * u * ((s + 1f) * u - s));
				u -= 2f;
				return 0.5f * (u * u * ((s + 1f) * u + s) + 2f);
			}
			case LeanTweenType.easeInElastic:
			{
				if (t <= 0f || t >= 1f)
					return t;
				const float p = 0.3f;
				float u = t - 1f;
				return -(MathF.Pow(2f, 10f * u) * MathF.Sin((u - p / 4f) * (2f * MathF.PI) / p));
			}
			case LeanTweenType.easeOutElastic:
			{
				if (t <= 0f || t >= 1f)
					return t;
				const float p = 0.3f;
				return MathF.Pow(2f, -10f * t) * MathF.Sin((t - p / 4f) * (2f * MathF.PI) / p) + 1f;
			}
			case LeanTweenType.easeInOutElastic:
			{
				if (t <= 0f || t >= 1f)
					return t;
				const float p = 0.45f;
				float u = t * 2f - 1f;
				float wave = MathF.Sin((u - p / 4f) * (2f * MathF.PI) / p);
				if (u < 0f)
					return -0.5f * MathF.Pow(2f, 10f * u) * wave;
				return 0.5f * MathF.Pow(2f, -10f * u) * wave + 1f;
			}
			default:
				return t;
		}
	}
}

public static class LeanTween
{
	private static readonly List<LTDescr> tweens = new List<LTDescr>();

	static LeanTween()
	{
		PlayerLoop.Tick += Update;
	}

	private static void Update(float dt)
	{
		// A completion may start or cancel tweens: work on a copy, skip those removed meanwhile.
		LTDescr[] current = tweens.ToArray();
		foreach (LTDescr tween in current)
		{
			if (tween.removed)
				continue;
			if (tween.gameObject == null)	// destroyed (Unity null): dropped silently
			{
				Remove(tween);
				continue;
			}
			if (!tween.Advance(dt))
				continue;
			Remove(tween);
			Complete(tween);
		}
	}

	private static void Remove(LTDescr tween)
	{
		tween.removed = true;
		tweens.Remove(tween);
	}

	private static void Complete(LTDescr tween)
	{
		if (tween.onComplete == null)
			return;
		try
		{
			tween.onComplete();
		}
		catch (Exception e)
		{
			// As in the engine, a script's exception is logged and the frame goes on.
			Debug.LogException(e);
		}
	}

	private static LTDescr Add(GameObject gameObject, float time, Action begin, Action<float> apply)
	{
		LTDescr tween = new LTDescr();
		tween.gameObject = gameObject;
		tween.time = time;
		tween.begin = begin;
		tween.apply = apply;
		tweens.Add(tween);
		return tween;
	}

	private static Vector3 Lerp(Vector3 from, Vector3 to, float e)
	{
		return new Vector3(from.x + (to.x - from.x) * e, from.y + (to.y - from.y) * e, from.z + (to.z - from.z) * e);
	}

	// World position; z stays where it is.
	public static LTDescr move(GameObject gameObject, Vector2 to, float time)
	{
		Transform trans = gameObject.transform;
		Vector3 end = new Vector3(to.x, to.y, trans.position.z);
		Vector3 from = end;
		return Add(gameObject, time, () => from = trans.position, e => trans.position = Lerp(from, end, e));
	}

	// Anchored position of a UI element (anchoredPosition3D; a Vector2 target has z 0).
	public static LTDescr move(RectTransform rectTransform, Vector3 to, float time)
	{
		Vector3 from = to;
		return Add(rectTransform.gameObject, time, () => from = rectTransform.anchoredPosition3D,
			e => rectTransform.anchoredPosition3D = Lerp(from, to, e));
	}

	public static LTDescr moveLocalY(GameObject gameObject, float to, float time)
	{
		Transform trans = gameObject.transform;
		float from = to;
		return Add(gameObject, time, () => from = trans.localPosition.y, e =>
		{
			Vector3 p = trans.localPosition;
			trans.localPosition = new Vector3(p.x, from + (to - from) * e, p.z);
		});
	}

	public static LTDescr scale(GameObject gameObject, Vector3 to, float time)
	{
		return ScaleOf(gameObject, gameObject.transform, to, time);
	}

	public static LTDescr scale(RectTransform rectTransform, Vector3 to, float time)
	{
		return ScaleOf(rectTransform.gameObject, rectTransform, to, time);
	}

	private static LTDescr ScaleOf(GameObject gameObject, Transform trans, Vector3 to, float time)
	{
		Vector3 from = to;
		return Add(gameObject, time, () => from = trans.localScale, e => trans.localScale = Lerp(from, to, e));
	}

	public static bool isTweening(GameObject gameObject)
	{
		foreach (LTDescr tween in tweens)
		{
			if (ReferenceEquals(tween.gameObject, gameObject))
				return true;
		}
		return false;
	}

	// Stops the object's tweens where they are; their completions do not run.
	public static void cancel(GameObject gameObject)
	{
		foreach (LTDescr tween in tweens.ToArray())
		{
			if (ReferenceEquals(tween.gameObject, gameObject))
				Remove(tween);
		}
	}

	// Stops every tween where it is; with callComplete their completions run (after all are stopped).
	public static void cancelAll(bool callComplete)
	{
		LTDescr[] all = tweens.ToArray();
		foreach (LTDescr tween in all)
			Remove(tween);
		if (!callComplete)
			return;
		foreach (LTDescr tween in all)
			Complete(tween);
	}
}
