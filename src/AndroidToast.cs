using UnityEngine;

public class AndroidToast  {

	public const int LENGTH_SHORT = 0;
	public const int LENGTH_LONG = 1;

	public AndroidToast() {

	}
	
	
	public static void ShowToastNotification(string text) {
		ShowToastNotification (text, LENGTH_SHORT);
	}
	
	public static void ShowToastNotification(string text, int duration )  {
	#if UNITY_ANDROID
		AN_NotificationProxy.ShowToastNotification (text, duration);
	#endif
	}

	
}
