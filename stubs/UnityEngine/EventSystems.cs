// Stand-in for Unity's UI event system (UnityEngine.EventSystems): EventSystem, pointer event data, the pointer handler interfaces and EventTrigger.
// Plain: the stand-in lays out no UI, so a UI raycast finds nothing; the start program delivers a pointer event by calling
// the handler methods of the components that are active and enabled.
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.EventSystems
{
	/// <summary>The scene's UI input module.</summary>
	public class EventSystem : Behaviour
	{
		/// <summary>The enabled EventSystem on an active object, or null when the scene has none.</summary>
		public static EventSystem current
		{
			get
			{
				foreach (EventSystem e in Object.FindObjectsOfType<EventSystem>())
					if (e.enabled) return e;
				return null;
			}
		}

		/// <summary>Adds the UI objects under the pointer to results. Nothing is laid out on a screen here, so none is.</summary>
		public void RaycastAll(PointerEventData eventData, List<RaycastResult> raycastResults) { }
	}

	public class BaseEventData
	{
		public BaseEventData(EventSystem eventSystem) { currentInputModule = eventSystem; }

		/// <summary>The event system the event came from.</summary>
		public EventSystem currentInputModule { get; private set; }
	}

	public class PointerEventData : BaseEventData
	{
		public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }

		/// <summary>Screen position of the pointer, in pixels.</summary>
		public Vector2 position { get; set; }
	}

	/// <summary>One object hit by a UI raycast.</summary>
	public struct RaycastResult
	{
		public GameObject gameObject { get; set; }
	}

	public interface IEventSystemHandler { }

	public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }

	public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }

	public enum EventTriggerType { PointerEnter, PointerExit, PointerDown, PointerUp, PointerClick }

	/// <summary>Calls the callbacks of its entries whose eventID matches the pointer event it receives.</summary>
	public class EventTrigger : Behaviour, IPointerDownHandler, IPointerUpHandler
	{
		public class TriggerEvent : UnityEvent<BaseEventData> { }

		public class Entry
		{
			public EventTriggerType eventID = EventTriggerType.PointerClick;
			public TriggerEvent callback = new TriggerEvent();
		}

		List<Entry> entries = new List<Entry>();

		public List<Entry> triggers
		{
			get { return entries; }
			set { entries = value ?? new List<Entry>(); }
		}

		void Raise(EventTriggerType id, BaseEventData eventData)
		{
			foreach (Entry e in entries.ToArray())
				if (e != null && e.eventID == id && e.callback != null) e.callback.Invoke(eventData);
		}

		public void OnPointerDown(PointerEventData eventData) { Raise(EventTriggerType.PointerDown, eventData); }

		public void OnPointerUp(PointerEventData eventData) { Raise(EventTriggerType.PointerUp, eventData); }
	}
}
