/*
 * Thin static wrapper around Play Games calls for achievements, leaderboards and sign-in.
 * Auathenticacte stores a callback in a static field and starts sign-in. An enabled instance's
 * handlers then set IsLogin and run the callback on success, and clear it on either result.
 */
using UnityEngine;

public class GameCenterService : MonoBehaviour
{

    /// <summary>
    /// Holds one pending callback; a second Auathenticacte call before the result replaces the
    /// first.
    /// </summary>
    private static System.Action OnAuthenSucced;

    string leaderboard = "LEADERBOARD_ID";
    string achievement = "ACHIEVEMENT_ID";

    // Use this for initialization
    void OnEnable()
    {
        // Removed again in OnDisable, so each enable adds them once.
        Prime31.GPGManager.authenticationSucceededEvent += authenticationSucceededEvent;
        Prime31.GPGManager.authenticationFailedEvent += authenticationFailedEvent;

    }
    void OnDisable()
    {
        Prime31.GPGManager.authenticationSucceededEvent -= authenticationSucceededEvent;
        Prime31.GPGManager.authenticationFailedEvent -= authenticationFailedEvent;
    }

    void Start()
    {
    }


    public static void UnlockAchievement(string achievementID)
    {
        Prime31.PlayGameServices.unlockAchievement(achievementID, true);

    }

    public static void ShowLeaderboards()
    {
        Prime31.PlayGameServices.showLeaderboards();
    }

    public static void ShowAchievements()
    {
        Prime31.PlayGameServices.showAchievements();
    }

    public static void PostScoreToLeaderboard(int score, string leaderboardID)
    {
        // Scores are submitted with an empty tag string.
        Prime31.PlayGameServices.submitScore(leaderboardID, score, string.Empty);
    }

    public static bool IsLogin
    {
        get;
        private set;
    }

    public static void Auathenticacte(System.Action onComplete)
    {
        OnAuthenSucced = onComplete;
        Prime31.PlayGameServices.authenticate();
    }

    void ClearAction()
    {
        OnAuthenSucced = null;
    }
    #region login listener

    /// <summary>
    /// The callback runs at most once, since ClearAction nulls it after every success or failure.
    /// Because the handlers are instance methods, the static callback only fires while an instance
    /// is enabled.
    /// </summary>
    void authenticationSucceededEvent(string param)
    {
        Debug.Log("authenticationSucceededEvent: " + param);

        IsLogin = true;

        if (OnAuthenSucced != null)
        {
            OnAuthenSucced();
        }
        ClearAction();
    }

    void authenticationFailedEvent(string error)
    {
        Debug.Log("authenticationFailedEvent: " + error);
        IsLogin = false;
        ClearAction();

    }
    #endregion


}
