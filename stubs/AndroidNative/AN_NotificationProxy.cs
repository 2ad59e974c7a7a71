// Stand-in for the Android native plugin's AN_NotificationProxy (global namespace): the toast call src/AndroidToast.cs makes
// when UNITY_ANDROID is defined. The toast is logged and kept as the last one shown.
using UnityEngine;

public static class AN_NotificationProxy
{
	/// <summary>The text of the last toast shown, or null.</summary>
	public static string LastToast { get; private set; }

	public static void ShowToastNotification(string text, int duration)
	{
		LastToast = text;
		Debug.Log("Toast (" + (duration == 0 ? "short" : "long") + "): " + text);
	}
}
