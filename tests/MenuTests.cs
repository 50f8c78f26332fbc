/*
 * Exercises the main menu scene: screen buttons with their headers and footers, the rate-us prompt
 * and its counter, the daily bonus, about links, header totals, settings sliders and the loading
 * scene. Outcomes are read from active objects, saved PlayerPrefs and the console text in Output.
 */
using SingleSceneTemplate;
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
    [Fact]
    public void MainMenuButtonsShowTheirScreensAndServices()
    {
        Load(Constants.SceneNameEnum.GameScene);
        Click("Levels");
        Assert.True(Active("Canvas/Level Selection"));
        Assert.False(Active("Canvas/Main Menu"));
        Assert.True(Active("Screen Header/Levels Header"));
        Click("Back");
        Click("About");
        Assert.True(Active("Canvas/About Us"));
        Assert.True(Active("Screen Footer/About Footer"));
        Click("Back");
        Assert.False(Active("Canvas/About Us"));

        // The first Achievements press prints nothing; after five seconds the same press prints.
        // The GameTest constructor sets the static signedIn field to false, so each test starts
        // from the same point.
        Click("Achievements");
        Assert.DoesNotContain("shows the achievements", Output);
        Wait(5);
        Click("Achievements");
        Click("Leaderboards");
        Assert.Contains("GoogleGameCenter: shows the achievements", Output);
        Assert.Contains("GoogleGameCenter: shows leaderboard " + Constants.GetLeaderBoardID(), Output);
    }

    [Fact]
    public void RateUsShowsOnEveryThirdOpenUntilAnswered()
    {
        // The first Load counts as open 1 and each return from Levels as one more, so the prompt
        // appears at the third open.
        Load(Constants.SceneNameEnum.GameScene);
        for (int open = 2; open <= 3; open++)
        {
            Assert.False(Active("Canvas/Rate Us"));
            Click("Levels");
            Click("Back");
        }
        Assert.True(Active("Canvas/Rate Us"));
        // Never saves rateUs as 1, and three more opens bring no prompt.
        Click("Never");
        Assert.False(Active("Canvas/Rate Us"));
        Assert.Equal(1, PlayerPrefs.GetInt(Constants.rateUs));
        for (int open = 4; open <= 6; open++)
        {
            Click("Levels");
            Click("Back");
        }
        Assert.False(Active("Canvas/Rate Us"));
    }

    [Theory]
    [InlineData("Rate Now", 1, true)]
    [InlineData("Not Now", 0, false)]
    [InlineData("Never", 1, false)]
    public void RateUsChoices(string choice, int answered, bool opensStore)
    {
        // A rateCount of 3 makes the prompt show on the first Load; Rate Now and Never save an
        // answer, Not Now does not, and only Rate Now opens the store link.
        PlayerPrefs.SetInt(Constants.rateCount, 3);
        Load(Constants.SceneNameEnum.GameScene);
        Click(choice);
        Assert.False(Active("Canvas/Rate Us"));
        Assert.Equal(answered, PlayerPrefs.GetInt(Constants.rateUs));
        Assert.Equal(opensStore, Output.Contains("OpenURL " + ConsoliAds.Instance.RateUsURL()));
    }

    [Fact]
    public void DailyBonusAnimatesOnTheFirstOpenOnly()
    {
        Load(Constants.SceneNameEnum.GameScene);
        Assert.True(Find<Animation>("Main Menu/Daily Bonus").isPlaying);
        // The second Load happens in the same test, and the constructor set isFirstLaunch true
        // only once, so the bonus animation is not replayed.
        Load(Constants.SceneNameEnum.GameScene);
        Assert.False(Find<Animation>("Main Menu/Daily Bonus").isPlaying);
    }

    [Fact]
    public void AboutOpensItsLinks()
    {
        Load(Constants.SceneNameEnum.GameScene);
        Click("About");
        // Each link button prints an OpenURL line.
        Click("Facebook");
        Click("Privacy");
        Click("More Games");
        Assert.Contains("OpenURL https://www.facebook.com/examplestudio", Output);
        Assert.Contains("OpenURL http://studio.example/privacy-policy/", Output);
        Assert.Contains("OpenURL " + ConsoliAds.Instance.MoreFunURL(), Output);
    }

    [Fact]
    public void HeaderShowsTheSavedTotals()
    {
        PlayerPrefs.SetInt(Constants.coins, 1234);
        PlayerPrefs.SetInt(Constants.xp, 56);
        Load(Constants.SceneNameEnum.GameScene);
        Assert.Equal("1234", TextOf("Header/Coins"));
        Assert.Equal("56", TextOf("Header/XP"));
        // The TotalCoins setter updates the header text and saves the pref: 1234 plus 6 gives
        // 1240.
        HeaderFooter.Instance.TotalCoins += 6;
        Assert.Equal("1240", TextOf("Header/Coins"));
        Assert.Equal(1240, PlayerPrefs.GetInt(Constants.coins));
    }

    [Fact]
    public void SettingsSlidersAreSavedAndApplied()
    {
        PlayerPrefs.SetFloat(Constants.quality, 0.4f);
        Load(Constants.SceneNameEnum.GameScene);
        Click("Settings");
        Assert.Equal(0.4f, Find<UnityEngine.UI.Slider>("Settings Panel/Music").value);
        // A saved quality of 0.4 is applied at load as quality level 2; 0.9 gives level 5 once the
        // panel is closed.
        Assert.Equal(2, QualitySettings.GetQualityLevel());
        Assert.True(Host.Slide("Music", 0.1f));
        Assert.True(Host.Slide("Sound", 0.3f));
        Assert.True(Host.Slide("Quality", 0.9f));
        Click("Close Settings");
        Assert.False(Active("Canvas/Settings Panel"));
        Assert.Equal(0.1f, PlayerPrefs.GetFloat(Constants.music));
        // The saved music value is also applied to the menu music source's volume.
        Assert.Equal(0.1f, Find<AudioSource>("SoundManager/Main Menu Music").volume);
        Assert.Equal(0.3f, PlayerPrefs.GetFloat(Constants.sound));
        Assert.Equal(0.9f, PlayerPrefs.GetFloat(Constants.quality));
        Assert.Equal(5, QualitySettings.GetQualityLevel());
    }

    [Fact]
    public void LoadingSceneLoadsItsTargetAfterItsWaitAndPlaysTheSplashOnce()
    {
        SessionManager.loadingSceneIndex = Constants.SceneNameEnum.GameScene;
        Load(Constants.SceneNameEnum.LoadingScene);
        Assert.Contains("Movie PelderixSplash.mp4", Output);
        // The target scene has not loaded at 8.5 seconds but has by 9.5.
        Wait(8.5f);
        Assert.Null(GameObject.Find("GameManager"));
        Wait(1);
        Assert.NotNull(GameObject.Find("GameManager"));

        SessionManager.loadingSceneIndex = Constants.SceneNameEnum.GamePlayScene;
        Load(Constants.SceneNameEnum.LoadingScene);
        Wait(10);
        Assert.NotNull(GameObject.Find("GamePlayManager"));
        // Loading again must not print a second "Movie " line, so the splash plays only once
        // across both loads.
        Assert.Single(System.Text.RegularExpressions.Regex.Matches(Output, "Movie "));
    }
}
