// Stand-in for the Android native plugin's AN_NotificationProxy (global namespace): the toast call src/AndroidToast.cs makes
// when UNITY_ANDROID is defined. The toast is logged.
using UnityEngine;

public static class AN_NotificationProxy
{
	public static void ShowToastNotification(string text, int duration)
	{
		Debug.Log("Toast (" + (duration == 0 ? "short" : "long") + "): " + text);
	}
}
