/*
 * Holds the analytics event names the game reports and sends any given name to Flurry through
 * LogEvent. The names are plain public static strings, and LogEvent passes whatever it receives
 * straight through, so any string, not only these constants, is logged as an event. Each event is
 * also echoed to the Unity console first.
 */
using Fenvivan;
using Prime31;
using UnityEngine;
using UnityEngine.UI;


public class ELVOVEXFlurryService 
{
	public static string Home_screen = "Home_screen";
	public static string Map_screen = "Map_screen";
	public static string Play_screen = "Play_screen";

	public static string Game_over_fail = "Game_over_fail";
	public static string Game_over_win = "Game_over_win";
	public static string Do_play_marathon = "Do_play_marathon";
	public static string Do_play_level = "Do_play_level";	
	public static string restart_from_beginning = "restart_from_beginning";
	public static string restart_last_check_point = "restart_last_check_point";
	public static string Do_need_help = "Do_need_help";
	public static string Do_facebook_sharing = "Do_facebook_sharing";

	public static string Facebook_login_success = "Facebook_login_success";
	public static string Facebook_login_fail = "Facebook_login_fail";
	public static string Facebook_login_cancel = "Facebook_login_cancel";


	public static string More_game = "More_game";
	public static string Setting_screen = "Setting_screen";
	public static string Purchase_with = "Purchase_with_";

	public static string Purchase_cancel_with = "Purchase_cancel";
	public static string Purchase_fail_with = "Purchase_fail_with_";
	public static string Purchase_success_with = "Purchase_success_with_";

	public static string Do_restore = "Do_restore";
	public static string Restore_fail = "Restore_fail";
	public static string Restore_success = "Restore_success";


	public static string Show_video = "Show_video";


	public static string Do_Show_Leaderboard = "Do_Show_Leaderboard";
	public static string Leaderboard_Screen = "Leaderboard_Screen";

	public static string Google_Leaderboard_Screen = "Google_Leaderboard_Screen";
	public static string Google_Achievement_Screen = "Google_Achievement_Screen";

	/// <summary>
	/// Writes the event to the console, then forwards the same name unchanged to
	/// FlurryAnalytics.logEvent.
	/// </summary>
	public void LogEvent(string eventName)
	{
		Debug.Log("Flurry Service ==== << "+ eventName+ " >>");
		FlurryAnalytics.logEvent(eventName);

	}

}
