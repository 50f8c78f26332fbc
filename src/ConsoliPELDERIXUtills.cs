/*
 * Static helpers that route ad and analytics calls through ConsoliAds, GameAnalytics and Unity
 * Analytics. A persistent "RemoveAds" flag in PlayerPrefs gates interstitials and banners: after
 * removeAds sets it, showExitAd, showAd and showBanner do nothing. Rewarded video and hiding the
 * banner ignore the flag. Other helpers open the rate page or a feedback email, and log screen
 * events.
 */
using UnityEngine;
using UnityEngine.Analytics;
using UnityEngine.SceneManagement;

public class ConsoliPELDERIXUtills
{
    private static string fullClassName = "com.pelderix.consoligssutils.Utills";
    private static string mainActivityClassName = "com.unity3d.player.UnityPlayerNativeActivity";

    public static void showExitAd()
    {
        if (!areAdsRemoved())
            ConsoliAds.Instance.ShowInterstitial(0);
    }
    public static void removeAds()
    {

        // Kept across sessions in PlayerPrefs. areAdsRemoved reads it before any interstitial or
        // banner is shown.
        PlayerPrefs.SetInt("RemoveAds", 1);
        ConsoliAds.Instance.hideAllAds();
        ConsoliAds.Instance.HideBanner();

    }
    public static bool areAdsRemoved()
    {

        // A missing key reads as 0, so ads show until removeAds has run once.
        return PlayerPrefs.GetInt("RemoveAds", 0) == 1;
    }
    public static void showAd(int index)
    {
        if (!areAdsRemoved())
            ConsoliAds.Instance.ShowInterstitial(index);
    }
    public static void showBanner()
    {
        if (!areAdsRemoved())
            ConsoliAds.Instance.ShowBanner();
    }
    public static void hideBanner()
    {

        Debug.Log("Hiding Banner in Utils.");

        ConsoliAds.Instance.HideBanner();


    }
    public static void showRewardedVideo()
    {
        // Not gated by areAdsRemoved, so rewarded videos still play after ads are removed.
        ConsoliAds.Instance.ShowRewardedVideo();
    }
    public static void openRateApp()
    {
        Application.OpenURL(ConsoliAds.Instance.RateUsURL());
    }

    public static void sendFeedbackEmail()
    {
        string blank = "Please Type Your Feedback Below";
        string subject = MyEscapeURL("Issues With: " + Application.productName + " Platform: " + Application.platform);
        blank = MyEscapeURL(blank);
        Application.OpenURL("mailto:" + ConsoliAds.Instance.SupportEmail() + "?subject=" + subject + "&body=" + blank);

    }
    public static string MyEscapeURL(string url)
    {
        // EscapeURL encodes spaces as '+', which mailto does not decode. For example, "Issues
        // With" becomes "Issues+With" and then "Issues%20With".
        return WWW.EscapeURL(url).Replace("+", "%20");
    }

    public static void logScreen(string screenName)
    {
        try
        {
            // Each analytics call has its own try, so if GameAnalytics throws, Unity Analytics
            // still gets the event.
            try
            {
                GameAnalyticsSDK.GameAnalytics.NewDesignEvent(screenName, 1);
            }
            catch (System.Exception e)
            {
                
                log(e.ToString() + ":IN LOG SCREEN:");
            }
            Debug.Log("GAMEANALYTICS Loged");
            
            try
            {
                Analytics.CustomEvent(screenName, null);
            }
            catch (System.Exception e)
            {
                
                log(e.ToString() + ":IN LOG SCREEN:");
            }
            Debug.Log("UNITYANALYTICS Loged");
        }
        catch (System.Exception ex)
        {
            Debug.Log("Error While Loging Screen::" + ex.ToString());
        }
    }
    public static void log(string msg)
    {
        Debug.Log(msg);
    }

}
