// Stand-in for Unity's event types (UnityEngine.Events): UnityAction delegates and UnityEvent, the listener lists that UI callbacks (Button.onClick, EventTrigger entries) invoke.
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public delegate void UnityAction();

	public delegate void UnityAction<T0>(T0 arg0);

	/// <summary>A list of listeners called in the order they were added.</summary>
	public class UnityEvent
	{
		readonly List<UnityAction> listeners = new List<UnityAction>();

		public void AddListener(UnityAction call) { listeners.Add(call); }

		public void Invoke()
		{
			foreach (UnityAction call in listeners.ToArray()) call();
		}

		/// <summary>The copy an Instantiate makes: a listener on an object of the copied hierarchy calls its copy.</summary>
		internal UnityEvent Copy(System.Func<object, object> remap)
		{
			UnityEvent copy = (UnityEvent)System.Activator.CreateInstance(GetType());
			foreach (UnityAction call in listeners)
			{
				object target = remap(call.Target);
				copy.listeners.Add(target == call.Target ? call : (UnityAction)System.Delegate.CreateDelegate(typeof(UnityAction), target, call.Method));
			}
			return copy;
		}
	}

	/// <summary>A list of listeners taking one argument, called in the order they were added.</summary>
	public class UnityEvent<T0>
	{
		readonly List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();

		public void AddListener(UnityAction<T0> call) { listeners.Add(call); }

		public void Invoke(T0 arg0)
		{
			foreach (UnityAction<T0> call in listeners.ToArray()) call(arg0);
		}
	}
}
