// Stand-in for the Google Play Games sign-in, achievements and leaderboards plug-in: sign-in always
// succeeds, and each call prints what it does.
using UnityEngine;

public class GoogleGameCenter
{
    public delegate void SignInEvent();

    public static event SignInEvent onSignInSucceededEvent;
    public static event SignInEvent onSignInFailedEvent;

    static bool signedIn;

    public static bool isSignedIn()
    {
        return signedIn;
    }

    /// <summary>
    /// Never raises onSignInFailedEvent, though a real sign-in can fail.
    /// </summary>
    public static void beginSignIn()
    {
        signedIn = true;
        Debug.Log("GoogleGameCenter: signed in");
        if (onSignInSucceededEvent != null)
            onSignInSucceededEvent();
    }

    public static void showAcievements()
    {
        Debug.Log("GoogleGameCenter: shows the achievements");
    }

    public static void showLeaderboard(string id)
    {
        Debug.Log("GoogleGameCenter: shows leaderboard " + id);
    }

    public static void unlockAchievement(string id)
    {
        Debug.Log("GoogleGameCenter: unlocks achievement " + id);
    }

    public static void SubmitScore(string id, int score)
    {
        Debug.Log("GoogleGameCenter: submits " + score + " to leaderboard " + id);
    }
}
