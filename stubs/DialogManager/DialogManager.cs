// Stand-in for the native dialog plugin (DialogManager, global namespace): keeps the open dialog and answers it when told.
// Labels, as the callers use them: SetLabel(decide, cancel, close). A select dialog shows [decide, cancel] and answers
// true / false; a submit dialog shows [close] only and answers true. An empty label shows as "OK", "Cancel", "OK".
// One dialog is open at a time; a dialog opened while another is open waits in a queue and opens when the one before
// it is answered. Start program / tests: DialogManager.Instance.Current (the open dialog or null), Answer(label), Clear().
using System;
using System.Collections.Generic;
using UnityEngine;

public class DialogManager
{
	/// <summary>
	/// A dialog as shown: title (may be empty), message and its buttons, left to right.
	/// </summary>
	public sealed class Dialog
	{
		internal Dialog(bool isSelect, string title, string message, string[] buttons, Action<bool> callback)
		{
			IsSelect = isSelect;
			Title = title ?? string.Empty;
			Message = message ?? string.Empty;
			Buttons = Array.AsReadOnly(buttons);
			Callback = callback;
		}

		/// <summary>True for a select (two buttons) dialog, false for a submit (one button) dialog.</summary>
		public bool IsSelect { get; private set; }
		public string Title { get; private set; }
		public string Message { get; private set; }
		public IReadOnlyList<string> Buttons { get; private set; }
		internal Action<bool> Callback { get; private set; }

		public override string ToString()
		{
			string text = Title.Length > 0 ? Title + ": " + Message : Message;
			foreach (string button in Buttons)
			{
				text += " [" + button + "]";
			}
			return text;
		}
	}

	private static DialogManager instance;

	public static DialogManager Instance
	{
		get
		{
			if (instance == null)
			{
				instance = new DialogManager();
			}
			return instance;
		}
	}

	private string decideLabel = string.Empty;
	private string cancelLabel = string.Empty;
	private string closeLabel = string.Empty;
	private readonly Queue<Dialog> waiting = new Queue<Dialog>();

	/// <summary>
	/// The open dialog, or null when none is open.
	/// </summary>
	public Dialog Current { get; private set; }

	public void SetLabel(string decide, string cancel)
	{
		decideLabel = decide ?? string.Empty;
		cancelLabel = cancel ?? string.Empty;
	}

	public void SetLabel(string decide, string cancel, string close)
	{
		SetLabel(decide, cancel);
		closeLabel = close ?? string.Empty;
	}

	public void ShowSubmitDialog(string message, Action<bool> callback)
	{
		Open(new Dialog(false, string.Empty, message, new[] { Label(closeLabel, "OK") }, callback));
	}

	public void ShowSelectDialog(string message, Action<bool> callback)
	{
		ShowSelectDialog(string.Empty, message, callback);
	}

	public void ShowSelectDialog(string title, string message, Action<bool> callback)
	{
		Open(new Dialog(true, title, message, new[] { Label(decideLabel, "OK"), Label(cancelLabel, "Cancel") }, callback));
	}

	/// <summary>
	/// Presses the open dialog's button of that label (case ignored): the first answers true, a select
	/// dialog's second false. The dialog closes, the next waiting one opens, then the callback runs.
	/// False when no dialog is open or it has no such button.
	/// </summary>
	public bool Answer(string label)
	{
		Dialog dialog = Current;
		if (dialog == null)
		{
			return false;
		}
		int index = -1;
		for (int i = 0; i < dialog.Buttons.Count; i++)
		{
			if (string.Equals(dialog.Buttons[i], label, StringComparison.OrdinalIgnoreCase))
			{
				index = i;
				break;
			}
		}
		if (index < 0)
		{
			return false;
		}
		bool result = index == 0;
		Debug.Log("Dialog answered [" + dialog.Buttons[index] + "] (" + result + ")");
		Current = null;
		if (waiting.Count > 0)
		{
			Show(waiting.Dequeue());
		}
		if (dialog.Callback != null)
		{
			dialog.Callback(result);
		}
		return true;
	}

	/// <summary>
	/// Closes the open dialog and drops the waiting ones without answering them (a fresh start for tests).
	/// </summary>
	public void Clear()
	{
		Current = null;
		waiting.Clear();
	}

	private void Open(Dialog dialog)
	{
		if (Current != null)
		{
			waiting.Enqueue(dialog);
			Debug.Log("Dialog waiting: " + dialog);
			return;
		}
		Show(dialog);
	}

	private void Show(Dialog dialog)
	{
		Current = dialog;
		Debug.Log("Dialog shown: " + dialog);
	}

	private static string Label(string label, string fallback)
	{
		return string.IsNullOrEmpty(label) ? fallback : label;
	}
}
