using UnityEngine;

/// <summary>
/// Sign-in and Play Games calls. Achievements and scores are reported only while signed in.
/// </summary>
public class GooglePlayGamesHandler : MonoBehaviour
{
    public static GooglePlayGamesHandler Instance;

    public enum SignInType
    {
        NONE,
        ACHEIVMENTS,
        LEADERBOARD
    }

    public bool isSignIn;

    void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// Signs in first when needed; the type is the screen to show once signed in.
    /// </summary>
    public void SignIn(SignInType mType)
    {
        if (isSignIn)
        {
            ShowScreen(mType);
            return;
        }

        Social.localUser.Authenticate((bool success) =>
        {
            isSignIn = success;
            MyAdsManager.myScript.AuthenticationResponse(success);
            if (success)
            {
                ShowScreen(mType);
            }
        });
    }

    void ShowScreen(SignInType mType)
    {
        if (mType == SignInType.ACHEIVMENTS)
        {
            Social.ShowAchievementsUI();
        }
        else if (mType == SignInType.LEADERBOARD)
        {
            Social.ShowLeaderboardUI();
        }
    }

    public void ReportProgress(string id, float progress)
    {
        if (isSignIn)
        {
            Social.ReportProgress(id, progress, (bool success) => { });
        }
    }

    /// <summary>
    /// An empty id means the game's one leaderboard.
    /// </summary>
    public void ReportScore(string id, long score)
    {
        if (isSignIn)
        {
            Social.ReportScore(score, string.IsNullOrEmpty(id) ? GPGSIds.leaderboard_best_score : id, (bool success) => { });
        }
    }
}
