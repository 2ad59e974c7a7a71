// Stand-in for the Android native plugin's local notifications (AndroidNotificationManager, global namespace): keeps the
// scheduled notifications in memory; nothing is posted. Ids increase from 1 for the life of the process.
// Tests / start program: AndroidNotificationManager.instance.Scheduled (what is scheduled now).
// Plain class: the game's own SA_Singleton base is in src/, which the stand-ins cannot see.
using System.Collections.Generic;
using UnityEngine;

public class AndroidNotificationManager
{
	/// <summary>
	/// A scheduled local notification: its id, title, message and delay in seconds from when it was scheduled.
	/// </summary>
	public sealed class LocalNotification
	{
		internal LocalNotification(int id, string title, string message, int delaySeconds)
		{
			Id = id;
			Title = title;
			Message = message;
			DelaySeconds = delaySeconds;
		}

		public int Id { get; private set; }
		public string Title { get; private set; }
		public string Message { get; private set; }
		public int DelaySeconds { get; private set; }
	}

	private static AndroidNotificationManager manager;

	public static AndroidNotificationManager instance
	{
		get
		{
			if (manager == null)
			{
				manager = new AndroidNotificationManager();
			}
			return manager;
		}
	}

	private readonly List<LocalNotification> scheduled = new List<LocalNotification>();
	private int lastId;

	/// <summary>
	/// The notifications scheduled and not cancelled, in the order they were scheduled.
	/// </summary>
	public IReadOnlyList<LocalNotification> Scheduled
	{
		get { return scheduled.AsReadOnly(); }
	}

	/// <summary>
	/// Schedules a notification seconds from now and returns its id.
	/// </summary>
	public int ScheduleLocalNotification(string title, string message, int seconds)
	{
		lastId++;
		scheduled.Add(new LocalNotification(lastId, title, message, seconds));
		Debug.Log("Local notification " + lastId + " scheduled in " + seconds + " s: " + title + " - " + message);
		return lastId;
	}

	public void CancelAllLocalNotifications()
	{
		scheduled.Clear();
		Debug.Log("Local notifications cancelled");
	}
}
