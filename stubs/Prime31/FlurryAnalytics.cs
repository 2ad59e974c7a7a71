// Stand-in for Prime31's Flurry Analytics plugin (Prime31 namespace): starts a session, logs each event with Debug.Log and keeps it in a list a test can read.
using System.Collections.Generic;
using UnityEngine;

namespace Prime31
{
	public static class FlurryAnalytics
	{
		static readonly List<string> loggedEvents = new List<string>();

		/// <summary>Events logged so far in this process, oldest first.</summary>
		public static IReadOnlyList<string> LoggedEvents
		{
			get { return loggedEvents.AsReadOnly(); }
		}

		public static void startSession(string apiKey, bool enableCrashReporting)
		{
			Debug.Log("Flurry: session started (crash reporting " + (enableCrashReporting ? "on" : "off") + ")");
		}

		public static void logEvent(string eventName)
		{
			loggedEvents.Add(eventName);
			Debug.Log("Flurry: event " + eventName);
		}
	}
}
