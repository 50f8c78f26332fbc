/*
 * Calls showLevelComplete directly on a level loaded without starting it, to check which rewards
 * it saves and when it raises the unlocked-level count. A second call replays an earlier level to
 * show that rewards add up again but the count does not move.
 */
using SingleSceneTemplate;
using UnityEngine;
using Xunit;

public class LevelRewardTests : GameTest
{
    [Fact]
    public void CompletingALevelAddsItsRewardsAndUnlocksTheNextOnlyFromTheFurthest()
    {
        // Worked example: 3 levels unlocked and 500 coins; completing index 3 adds its coins, XP
        // and kills and raises the count to 4.
        PlayerPrefs.SetInt(Constants.levelsUnlocked, 3);
        PlayerPrefs.SetInt(Constants.coins, 500);
        GamePlayManager gpm = Level(3, start: false);

        gpm._levelCompleteScript.showLevelComplete();

        Assert.Equal(500 + EconomyManager._coinsArr[3], PlayerPrefs.GetInt(Constants.coins));
        Assert.Equal(EconomyManager._xpArr[3], PlayerPrefs.GetInt(Constants.xp));
        Assert.Equal(EconomyManager._killCountArr[3], PlayerPrefs.GetInt(Constants.kills));
        Assert.Equal(4, PlayerPrefs.GetInt(Constants.levelsUnlocked));

        // Index 1 is behind the furthest level, so its rewards are added but the count stays at 4.
        SessionManager.currentLevelNumber = 1;
        gpm._levelCompleteScript.showLevelComplete();

        Assert.Equal(500 + EconomyManager._coinsArr[3] + EconomyManager._coinsArr[1], PlayerPrefs.GetInt(Constants.coins));
        Assert.Equal(EconomyManager._xpArr[3] + EconomyManager._xpArr[1], HeaderFooter.Instance.TotalXps);
        Assert.Equal(4, PlayerPrefs.GetInt(Constants.levelsUnlocked));
    }

    [Fact]
    public void CompletingTheLastLevelKeepsItTheFurthestAndTheLevelSelectionStillOpens()
    {
        PlayerPrefs.SetInt(Constants.levelsUnlocked, 29);
        // Finishing the last index leaves the count at 29 rather than passing it, and the level
        // selection still opens and marks Level 30 as selected.
        Level(29, start: false)._levelCompleteScript.showLevelComplete();
        Assert.Equal(29, PlayerPrefs.GetInt(Constants.levelsUnlocked));

        Load(Constants.SceneNameEnum.GameScene);
        Click("Levels");
        Click("Chapter 6");
        Assert.True(Active("Level 30/Selected"));
    }
}
