// Stand-in for Prime31's Flurry Analytics plugin (Prime31 namespace): starts a session, logs each event with Debug.Log.
using UnityEngine;

namespace Prime31
{
	public static class FlurryAnalytics
	{
		public static void startSession(string apiKey, bool enableCrashReporting)
		{
			Debug.Log("Flurry: session started (crash reporting " + (enableCrashReporting ? "on" : "off") + ")");
		}

		public static void logEvent(string eventName)
		{
			Debug.Log("Flurry: event " + eventName);
		}
	}
}
