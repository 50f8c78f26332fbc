/*
 * Connects menus to the ad, sign-in and in-app purchase services. While enabled, it listens for
 * rewarded-video and sign-in events and hides store buttons whose purchases PlayerPrefs already
 * records, then tries to sign in after five seconds. Static helpers wrap ad display, store links,
 * achievements, leaderboards and scores, and the sign-in-dependent ones do nothing when signed
 * out. A rewarded video is tied to its button through index, which WatchVideoButtonClicked stores
 * and RewardUser reads. Purchase results arrive through the IGSSInAppPurchases callbacks and are
 * mapped by product ID to unlocks, ad removal or coins.
 */
using System.Collections;
using SingleSceneTemplate;
using UnityEngine;

public class PELDERIXAdSdkHelper : MonoBehaviour, IGSSInAppPurchases {

    /// <summary>
    /// Used by PurchaseSuccessful. removeAdsButton must be set for the remove-ads and
    /// unlock-everything products, which hide it.
    /// </summary>
    public LevelSelection levelSelectionHandler;
    public Store weaponSelectionHandler;
    public GameObject removeAdsButton;
    public GameObject unlockAllLevelsButton;
    public GameObject unlockAllGunsButton;
    public GameObject unlockEverythingButton;
    /// <summary>
    /// Last clicked rewarded-video button: -1 until a click, 0 grants coins, 1 skips the level, and
    /// any other value rewards nothing.
    /// </summary>
    private int index = -1;
    /// <summary>
    /// These subscriptions are removed in OnDisable, so a disabled helper receives no callbacks.
    /// </summary>
    void OnEnable()
    {
        ConsoliAds.onRewardedVideoAdShownEvent += RewardUser;

        GoogleGameCenter.onSignInFailedEvent += GooglePlayCenterWrapper_onSignInFailedEvent;
        GoogleGameCenter.onSignInSucceededEvent += GooglePlayCenterWrapper_onSignInSucceededEvent;

        // A button is hidden only when every purchase it sells is recorded. Levels count as
        // unlocked when levelsUnlocked equals totalLevels - 1, e.g. 19 for 20 levels. Guns count
        // when weapon keys 0, 1 and 2 are all 1.
        if(removeAdsButton != null && PlayerPrefs.GetInt(Constants.removeAds, 0) == 1)
            removeAdsButton.SetActive(false);

        if (unlockAllLevelsButton != null && PlayerPrefs.GetInt(Constants.levelsUnlocked, 0) == (SessionManager.totalLevels - 1))
            unlockAllLevelsButton.SetActive(false);

        if (unlockAllGunsButton != null && PlayerPrefs.GetInt(Constants.KEY_WEAPON_PURCHASED + "0", 0) == 1 &&
            PlayerPrefs.GetInt(Constants.KEY_WEAPON_PURCHASED + "1", 0) == 1 &&
            PlayerPrefs.GetInt(Constants.KEY_WEAPON_PURCHASED + "2", 0) == 1)
            unlockAllGunsButton.SetActive(false);

        // Hidden only if the remove-ads button also exists and all three conditions above hold.
        if (unlockEverythingButton != null && removeAdsButton != null && PlayerPrefs.GetInt(Constants.removeAds, 0) == 1 &&
            PlayerPrefs.GetInt(Constants.levelsUnlocked, 0) == (SessionManager.totalLevels - 1) &&
            PlayerPrefs.GetInt(Constants.KEY_WEAPON_PURCHASED + "0", 0) == 1 &&
            PlayerPrefs.GetInt(Constants.KEY_WEAPON_PURCHASED + "1", 0) == 1 &&
            PlayerPrefs.GetInt(Constants.KEY_WEAPON_PURCHASED + "2", 0) == 1)
            unlockEverythingButton.SetActive(false);

        StartCoroutine(SigInGPCW());
    }

    void OnDisable()
    {
        ConsoliAds.onRewardedVideoAdShownEvent -= RewardUser;
        GoogleGameCenter.onSignInFailedEvent -= GooglePlayCenterWrapper_onSignInFailedEvent;
        GoogleGameCenter.onSignInSucceededEvent -= GooglePlayCenterWrapper_onSignInSucceededEvent;
    }

    void GooglePlayCenterWrapper_onSignInFailedEvent()
    {
        Debug.Log("GooglePlayCenterWrapper_onSignInFailedEvent ()");
    }

    void GooglePlayCenterWrapper_onSignInSucceededEvent()
    {
        Debug.Log("GooglePlayCenterWrapper_onSignInSucceededEvent ()");
    }

    /// <summary>
    /// Waits five seconds, then begins sign-in only if the player is not already signed in.
    /// </summary>
    IEnumerator SigInGPCW()
    {
        yield return new WaitForSeconds(5);

        Debug.Log("SignIn GPCW");

        if (!GoogleGameCenter.isSignedIn()) //Check if signed in
        {
            GoogleGameCenter.beginSignIn();
        }
    }

    /// <summary>
    /// Logs a label only for placements 1, 2, 3 and 5, but passes any index, such as 4, on to
    /// showAd.
    /// </summary>
    public static void ShowAd(int index)
    {
        switch (index)
        {
            case 1:
                LogScreen("MainMenuAds Called: ");
                break;
            case 2:
                LogScreen("GamePlayeOverAds Called: ");
                break;
            case 3:
                LogScreen("GamePauseAds Called: ");
                break;
            case 5:
                LogScreen("SelectionScreenAds Called: ");
                break;
        }

        ConsoliPELDERIXUtills.showAd(index);
    }

    public static void LogScreen(string log)
    {
        ConsoliPELDERIXUtills.logScreen(log);
    }

    /// <summary>
    /// The URL comes from ConsoliAds.Instance.
    /// </summary>
    public static void RateApp()
    {
        Application.OpenURL(ConsoliAds.Instance.RateUsURL());
    }

    public static void MoreApps()
    {
        Application.OpenURL(ConsoliAds.Instance.MoreFunURL());
    }

    public static void ShowAchievements()
    {
        Debug.Log("ShowAchievements ()");
        if (GoogleGameCenter.isSignedIn())
        {
            GoogleGameCenter.showAcievements();
        }
    }

    public static void ShowLeaderboards()
    {
        Debug.Log("ShowLeaderboards ()");
        if (GoogleGameCenter.isSignedIn())
        {
            GoogleGameCenter.showLeaderboard(Constants.GetLeaderBoardID());
        }
    }

    /// <summary>
    /// Also sets the first-headshot or first-kill flag in PlayerPrefs for those two IDs. A
    /// signed-out call records nothing.
    /// </summary>
    public static void UnlockAchievement(string Id)
    {
        Debug.Log("UnlockAchievement () " + Id);
        if (GoogleGameCenter.isSignedIn())
        {
            GoogleGameCenter.unlockAchievement(Id);
            if (Id.Equals(Constants.GetAchievementID(Constants.AchievementID.FirstHeadShot)))
            {
                PlayerPrefs.SetInt(Constants.firstHeadshot, 1);
            }
            if (Id.Equals(Constants.GetAchievementID(Constants.AchievementID.FirstKill)))
            {
                PlayerPrefs.SetInt(Constants.firstKill, 1);
            }
        }
    }

    public static void SubmitScore(string Id,int score)
    {
        Debug.Log("SubmitScore () " + Id+" "+score);
        if (GoogleGameCenter.isSignedIn())
        {
            GoogleGameCenter.SubmitScore(Id,score);
        }
    }

    /// <summary>
    /// The index is stored before the video is shown, because RewardUser is only told that a video
    /// was shown and reads index to pick the reward.
    /// </summary>
    public void WatchVideoButtonClicked(int i)
    {
        SoundManager.PlayFX(SoundManager.FX.ButtonClick);
        index = i;
        ConsoliPELDERIXUtills.showRewardedVideo();
    }
    /// <summary>
    /// Coins grow by 50 per shown event. The skip reward is latched by once, so repeated events
    /// within 10 seconds skip just one level.
    /// </summary>
    private void RewardUser()
    {
        if(index == 0)
        {
            HeaderFooter.Instance.TotalCoins += 50;
            ConsoliPELDERIXUtills.logScreen("Watch Video To Get Coins Clicked");
        }
        else if (index == 1 && !once)
        {
            once = true;
            UnityEngine.Object.FindObjectOfType<GamePlayManager>().WatchVideoToSkipLevel();
            StartCoroutine(EnableOnce());
            ConsoliPELDERIXUtills.logScreen("Watch Video On Skip Clicked On Level number "+SessionManager.currentLevelNumber);
        }
    }

    /// <summary>
    /// Set by the skip reward and cleared by EnableOnce 10 seconds later.
    /// </summary>
    private bool once = false;

    private IEnumerator EnableOnce()
    {
        yield return new WaitForSeconds(10);
        once = false;
    }
    #region "InApp Purchase"

    /// <summary>
    /// Passes this object as the IGSSInAppPurchases receiver for the result.
    /// </summary>
    public void InAppPurchase(string id)
    {
        SoundManager.PlayFX(SoundManager.FX.ButtonClick);
        Debug.Log("Going to Purchase "+id);
        PELDERIXInAppPurchases.PurchaseItem(id, this);
    }

    /// <summary>
    /// Tests the ID against each known product in turn, and an unknown ID changes nothing. Coin
    /// packs add 750, 1750 and 3750. Unlock everything combines the gun, level and ad-removal
    /// steps.
    /// </summary>
    public void PurchaseSuccessful(string id)
    {
        if(id.Equals(Constants.removeAdsInApp))
        {
            ConsoliPELDERIXUtills.removeAds();
            removeAdsButton.SetActive(false);
            ConsoliPELDERIXUtills.logScreen(ConsoliAds.Instance.productName + " => Store => Remove Ads Purchased");
            Debug.Log("Remove Ads Purchased");
        }else if(id.Equals(Constants.unlockAllLevelsInApp))
        {
            levelSelectionHandler.OnUnlockAllLevelsPurchased();
            ConsoliPELDERIXUtills.logScreen(ConsoliAds.Instance.productName + " => Store => Unlock All Levels Purchased");
            Debug.Log("Unlock All Levels Purchased");
        }
        else if (id.Equals(Constants.unlockAllGunsInApp))
        {
            weaponSelectionHandler.OnUnlockAllGunsPurchased();
            ConsoliPELDERIXUtills.logScreen(ConsoliAds.Instance.productName + " => Store => Unlock All Guns Purchased");
            Debug.Log("Unlock All Guns Purchased");
        }
        else if (id.Equals(Constants.coinPack1InApp))
        {
            HeaderFooter.Instance.TotalCoins += 750;
            ConsoliPELDERIXUtills.logScreen(ConsoliAds.Instance.productName + " => Store => Coin Pack1 Purchased");
            Debug.Log("Coin Pack 1 Purchased");
        }
        else if (id.Equals(Constants.coinPack2InApp))
        {
            HeaderFooter.Instance.TotalCoins += 1750;
            ConsoliPELDERIXUtills.logScreen(ConsoliAds.Instance.productName + " => Store => Coin Pack2 Purchased");
            Debug.Log("Coin Pack 2 Purchased");
        }
        else if (id.Equals(Constants.coinPack3InApp))
        {
            HeaderFooter.Instance.TotalCoins += 3750;
       
            ConsoliPELDERIXUtills.logScreen(ConsoliAds.Instance.productName + " => Store => Coin Pack3 Purchased");
            Debug.Log("Coin Pack 3 Purchased");
        }
        else if (id.Equals(Constants.unlockEverything))
        {
            weaponSelectionHandler.OnUnlockAllGunsPurchased();
            levelSelectionHandler.OnUnlockAllLevelsPurchased();
            ConsoliPELDERIXUtills.removeAds();
            removeAdsButton.SetActive(false);
            ConsoliPELDERIXUtills.logScreen(ConsoliAds.Instance.productName + " => Store => Unlock Everything Purchased");
        }
    }

    public void PurchaseFailed(string id)
    {

    }

    #endregion
}
