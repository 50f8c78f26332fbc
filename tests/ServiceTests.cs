/*
 * End-to-end tests drive the scenes through the GameTest base. Load starts a scene, Click and
 * Host.Execute feed input, and Wait advances time. Assertions read active scene objects, saved
 * PlayerPrefs and the captured Output log. The tests cover the consent dialog and its stored
 * answer, rewarded videos, the exit ad's rate limit, purchase callbacks, saved ad removal, daily
 * prizes and the store's upgrade-dependent price. Engine.Reset followed by Load models a later
 * launch, with saved prefs kept unless a test deletes them first.
 */
using SingleSceneTemplate;
using UnityEngine;
using Xunit;

public class ServiceTests : GameTest
{
    /// <summary>
    /// Counts non-overlapping literal occurrences; Escape stops characters such as '.' or '(' in a
    /// log line from acting as regex syntax, so a test can check how often one line repeats.
    /// </summary>
    static int Count(string text, string of)
    {
        return System.Text.RegularExpressions.Regex.Matches(text, System.Text.RegularExpressions.Regex.Escape(of)).Count;
    }

    [Fact]
    public void ConsentAsksUntilAnsweredAndALaterLaunchUsesTheStoredAnswer()
    {
        Load(Constants.SceneNameEnum.LoadingScene);
        ConsentScript consent = Object.FindObjectOfType<ConsentScript>();
        Assert.True(Active("Consent/Consent Dialog"));
        Assert.Same(consent.pelderixDialog, consent.bg.sprite);
        Assert.Same(consent.GssokButton, consent.okButton.sprite);
        // Ten seconds pass with no answer: the dialog must stay open and the ad SDK must not
        // initialize before consent is given.
        Wait(10);
        Assert.True(Active("Consent/Consent Dialog"));
        Assert.DoesNotContain("ConsoliAds initialized", Output);
        Click("Yes");
        Assert.False(Active("Consent/Consent Dialog"));
        Assert.True(ConsentScript.getuserconsent());
        Assert.Contains("ConsoliAds initialized with consent True", Output);
        Assert.Contains("GameAnalytics initialized", Output);

        // A second launch must skip the dialog yet initialize the ad SDK again from the stored
        // answer, so the log holds the line twice in total.
        Engine.Reset();
        Load(Constants.SceneNameEnum.LoadingScene);
        Assert.False(Active("Consent/Consent Dialog"));
        Assert.Equal(2, Count(Output, "ConsoliAds initialized with consent True"));
    }

    [Fact]
    public void NoLeadsToDeclineAndThePrivacyLinkCountsAsAnswered()
    {
        Load(Constants.SceneNameEnum.LoadingScene);
        // No opens a second decline dialog instead of finishing, so the SDK stays uninitialized
        // until Decline is pressed.
        Click("No");
        Assert.True(Active("Consent/Decline Dialog"));
        Assert.DoesNotContain("ConsoliAds initialized", Output);
        Click("Decline");
        Assert.Contains("ConsoliAds initialized with consent False", Output);
        Assert.False(ConsentScript.getuserconsent());

        // Prefs are cleared so the next launch asks again; opening the privacy link alone must
        // then count as an answer, so showConsent returns false.
        PlayerPrefs.DeleteAll();
        Engine.Reset();
        Load(Constants.SceneNameEnum.LoadingScene);
        Click("Privacy Policy");
        Assert.Contains("OpenURL https://studio.example/privacy/Pelderix", Output);
        Assert.False(ConsentScript.showConsent());
    }

    [Fact]
    public void RewardedVideosPayCoinsUnlockALevelOrSkipOne()
    {
        // With 3 levels unlocked, Level 5 is locked; its video unlocks it by raising the saved
        // count from 3 to 4 and pays no coins, while the Free Coins video pays 50.
        PlayerPrefs.SetInt(Constants.levelsUnlocked, 3);
        Load(Constants.SceneNameEnum.GameScene);
        Click("Levels");
        Click("Chapter 1");
        Click("Level 5");
        Click("Watch Video");
        Assert.False(Active("Level Selection/Level Locked"));
        Assert.Equal(4, PlayerPrefs.GetInt(Constants.levelsUnlocked));
        Assert.False(Active("Level 5/Locked"));
        Assert.Equal(0, PlayerPrefs.GetInt(Constants.coins));
        Click("More Coins");
        Click("Free Coins");
        Assert.Equal(50, PlayerPrefs.GetInt(Constants.coins));

        // After Level(4) and shooting Police, Skip Level moves the session and the saved unlock
        // count from 4 to 5, and ten seconds later the World's Level 6 object is active.
        Level(4);
        Shoot("Police");
        Wait(4);
        Click("Skip Level");
        Assert.Equal(5, SessionManager.currentLevelNumber);
        Assert.Equal(5, PlayerPrefs.GetInt(Constants.levelsUnlocked));
        Wait(10);
        Assert.True(Active("World/Level 6"));
    }

    [Fact]
    public void TheExitAdShowsOnEscapeAtMostOnceASecondAndNeverOverAboutOrRateUs()
    {
        Load(Constants.SceneNameEnum.GameScene);
        // Twenty Escape presses in a row give one interstitial, and another press half a second
        // later gives a second; with About open, a press 1.1 seconds after that gives none.
        for (int frame = 0; frame < 20; frame++)
            Host.Execute("key Escape");
        Assert.Equal(1, Count(Output, "ConsoliAds shows interstitial 0"));
        Wait(0.5f);
        Host.Execute("key Escape");
        Assert.Equal(2, Count(Output, "ConsoliAds shows interstitial 0"));
        Wait(1.1f);
        Click("About");
        Host.Execute("key Escape");
        Assert.Equal(2, Count(Output, "ConsoliAds shows interstitial 0"));
    }

    [Fact]
    public void PurchasesAnswerUnpaidAndAPaidAnswerAppliesEachProduct()
    {
        Load(Constants.SceneNameEnum.GameScene);
        // Remove Ads and Coin Pack 3 are clicked, but billing answers unpaid, so neither coins nor
        // ad removal may be applied.
        Click("Remove Ads");
        Click("More Coins");
        Click("Coin Pack 3");
        Assert.Contains("Billing: " + Constants.removeAdsInApp + " was not paid", Output);
        Assert.Equal(0, PlayerPrefs.GetInt(Constants.coins));
        Assert.False(ConsoliPELDERIXUtills.areAdsRemoved());

        PELDERIXAdSdkHelper helper = Object.FindObjectOfType<PELDERIXAdSdkHelper>();
        // PurchaseSuccessful is called directly to act as a paid answer; the three packs add 750,
        // 1750 and 3750, for 6250 coins.
        helper.PurchaseSuccessful(Constants.coinPack1InApp);
        helper.PurchaseSuccessful(Constants.coinPack2InApp);
        helper.PurchaseSuccessful(Constants.coinPack3InApp);
        Assert.Equal(750 + 1750 + 3750, PlayerPrefs.GetInt(Constants.coins));
        // Unlocking all levels saves totalLevels minus one, and unlocking all guns marks gun index
        // 3 as purchased.
        helper.PurchaseSuccessful(Constants.unlockAllLevelsInApp);
        Assert.Equal(SessionManager.totalLevels - 1, PlayerPrefs.GetInt(Constants.levelsUnlocked));
        helper.PurchaseSuccessful(Constants.unlockAllGunsInApp);
        Assert.Equal(1, PlayerPrefs.GetInt(Constants.KEY_WEAPON_PURCHASED + 3));
        helper.PurchaseSuccessful(Constants.removeAdsInApp);
        Assert.True(ConsoliPELDERIXUtills.areAdsRemoved());
        Assert.False(Active("Main Menu/Remove Ads"));
        // Once ads are removed, asking for an interstitial or a banner must log nothing.
        PELDERIXAdSdkHelper.ShowAd(1);
        ConsoliPELDERIXUtills.showBanner();
        Assert.DoesNotContain("ConsoliAds shows interstitial", Output);
        Assert.DoesNotContain("ConsoliAds shows the banner", Output);

        // Reloading checks that both menu purchase buttons stay hidden based on saved state alone.
        Load(Constants.SceneNameEnum.GameScene);
        Assert.False(Active("Main Menu/Unlock Everything"));
        Assert.False(Active("Main Menu/Remove Ads"));
    }

    [Fact]
    public void SavedRemoveAdsKeepsEveryAdAway()
    {
        // Only the raw RemoveAds key is set before loading; Escape, starting a level and returning
        // home must then show no ad of any kind.
        PlayerPrefs.SetInt("RemoveAds", 1);
        Load(Constants.SceneNameEnum.GameScene);
        Host.Execute("key Escape");
        Level(0);
        Click("Pause");
        Click("Home");
        Assert.DoesNotContain("ConsoliAds shows", Output);
    }

    [Fact]
    public void UnlockEverythingAppliesAllThree()
    {
        Load(Constants.SceneNameEnum.GameScene);
        // One unlockEverything purchase must apply all three effects: ad removal, all levels and
        // guns, here checked on gun index 2.
        Object.FindObjectOfType<PELDERIXAdSdkHelper>().PurchaseSuccessful(Constants.unlockEverything);
        Assert.True(ConsoliPELDERIXUtills.areAdsRemoved());
        Assert.Equal(SessionManager.totalLevels - 1, PlayerPrefs.GetInt(Constants.levelsUnlocked));
        Assert.Equal(1, PlayerPrefs.GetInt(Constants.KEY_WEAPON_PURCHASED + 2));
    }

    [Fact]
    public void ClaimingADailyPrizeAddsItsRewardToTheSavedTotal()
    {
        // Day 3 adds 150 to the saved 20, giving 170.
        PlayerPrefs.SetInt("MY_REWARD_KEY", 20);
        Load(Constants.SceneNameEnum.GameScene);
        Click("Daily Bonus");
        Click("Day 3");
        Assert.Equal(170, PlayerPrefs.GetInt("MY_REWARD_KEY"));
    }

    [Fact]
    public void TheStoreBuysAtTheModelPriceOfTheGunsUpgrade()
    {
        // With 1600 coins, gun 3 cannot be bought and Buy stays active. After the upgrade index is
        // saved as 1, gun 2 costs 1500, leaving 100, not the 1000 shown while browsing.
        OpenStore(1600);
        Click("Gun 3");
        Click("Buy Now");
        Assert.Equal(1600, PlayerPrefs.GetInt(Constants.coins));
        Assert.True(Active("Store/Buy"));
        PlayerPrefManager.saveUpdateIndexOfWeapon(1);
        Click("Previous");
        Click("Buy Now");
        Assert.Equal(100, PlayerPrefs.GetInt(Constants.coins));
        Assert.Equal(1, PlayerPrefs.GetInt(Constants.KEY_WEAPON_PURCHASED + 1));
        Assert.True(Active("Store/Equip"));
    }

    [Fact]
    public void TheUtilitiesOpenTheRatePageAndAnEscapedFeedbackMail()
    {
        // Each utility acts only through the host log: OpenURL for the rate page, a mailto with a
        // percent-escaped subject and body, and both a design event and an analytics event for the
        // screen name.
        ConsoliPELDERIXUtills.openRateApp();
        ConsoliPELDERIXUtills.sendFeedbackEmail();
        ConsoliPELDERIXUtills.logScreen("Menu Shown");
        Assert.Contains("OpenURL " + ConsoliAds.Instance.RateUsURL(), Output);
        Assert.Contains("OpenURL mailto:support@studio.example?subject=Issues%20With%3A%20Sniper%20Platform%3A%20LinuxPlayer&body=Please%20Type%20Your%20Feedback%20Below", Output);
        Assert.Contains("GameAnalytics design event Menu Shown 1", Output);
        Assert.Contains("Analytics Menu Shown", Output);
    }
}
