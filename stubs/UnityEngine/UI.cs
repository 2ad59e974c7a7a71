// Stand-in for Unity's UI components (UnityEngine.UI): Graphic, Image, RawImage, Text, Selectable, Button, ScrollRect, CanvasScaler, GridLayoutGroup.
// Plain: they keep their fields and draw nothing; layout groups and the scaler do no layout. The start program clicks a
// button by invoking its onClick.
using UnityEngine.Events;

namespace UnityEngine.UI
{
	/// <summary>Something drawn on a canvas, with its color.</summary>
	public abstract class Graphic : Behaviour
	{
		public Color color = Color.white;

		/// <summary>The RectTransform this graphic is laid out by (null on an object with a plain Transform).</summary>
		public RectTransform rectTransform { get { return transform as RectTransform; } }
	}

	public class Image : Graphic
	{
		float fill = 1f;

		public Sprite sprite;

		/// <summary>How much of a filled image shows, kept in [0, 1].</summary>
		public float fillAmount
		{
			get { return fill; }
			set { fill = Mathf.Clamp01(value); }
		}
	}

	public class RawImage : Graphic
	{
		public Texture texture;
	}

	public class Text : Graphic
	{
		public string text = "";
	}

	/// <summary>A UI control the user can act on.</summary>
	public class Selectable : Behaviour
	{
	}

	public class Button : Selectable
	{
		public class ButtonClickedEvent : UnityEvent { }

		ButtonClickedEvent clicked = new ButtonClickedEvent();

		public ButtonClickedEvent onClick
		{
			get { return clicked; }
			set { clicked = value ?? new ButtonClickedEvent(); }
		}
	}

	public class ScrollRect : Behaviour
	{
		/// <summary>The content's scrolling speed, in units a second.</summary>
		public Vector2 velocity;

		public void StopMovement() { velocity = Vector2.zero; }
	}

	public class CanvasScaler : Behaviour
	{
		public Vector2 referenceResolution = new Vector2(800f, 600f);
		public float matchWidthOrHeight;
	}

	public abstract class LayoutGroup : Behaviour
	{
		public RectOffset padding = new RectOffset();
	}

	public class GridLayoutGroup : LayoutGroup
	{
		public Vector2 cellSize = new Vector2(100f, 100f);
		public Vector2 spacing = Vector2.zero;
	}
}
