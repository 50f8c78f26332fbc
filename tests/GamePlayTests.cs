/*
 * Checks the normal course of a level: what Level shows before Start, what Start switches on, how
 * a completed level pays out and moves on, and which hint each way of failing shows. Theory rows
 * pair a zero-based level index with either a target or a wait and the hint expected on the Level
 * Failed screen.
 */
using SingleSceneTemplate;
using SWS;
using UnityEngine;
using Xunit;

public class GamePlayTests : GameTest
{
    [Fact]
    public void LevelStartPlacesThePlayerAndStartsTheLevelOnStart()
    {
        // The gun index is set before loading; Start then shows Gun 3 under the weapon camera with
        // its full clip of 8.
        SessionManager.currentSelectedGunIndex = 3;
        // With start false the objective screen is still up, the player stands at the level's own
        // transform and the level's world object is active.
        GamePlayManager gpm = Level(1, start: false);
        Assert.Equal(gpm._playerTransforms[1].position, GameObject.Find("Player").transform.position);
        Assert.Equal(EconomyManager._objectiveTxts[1], TextOf("Objective/Objective Text"));
        Assert.Equal("110", TextOf("Objective/Coins"));
        Assert.Equal("20", TextOf("Objective/XP"));
        Assert.True(Active("World/Level 2"));
        Assert.Equal("Night Sky", RenderSettings.skybox.name);
        Assert.False(Active("Player/Weapon Camera"));

        Click("Start");
        Wait(0.1f);
        Assert.False(Active("Canvas/Objective"));
        Assert.False(Active("Canvas/Header"));
        Assert.True(Active("Canvas/HUD"));
        Assert.True(Active("Weapon Camera/Gun 3"));
        Assert.False(Active("Weapon Camera/Gun 1"));
        Assert.Equal("8/8", TextOf("HUD/Clip"));
        // Index 1 needs one kill, so the HUD starts at "0/1".
        Assert.Equal("0/1", TextOf("HUD/Kills"));
        Assert.True(Find<splineMove>("Level 2/Enemy 1").enabled);
        Assert.Contains("Audio Gameplay Music plays", Output);
    }

    [Fact]
    public void KillingTheTargetCompletesTheLevelAndNextGoesOnToTheMenu()
    {
        PlayerPrefs.SetInt(Constants.levelsUnlocked, 10);
        Level(10);
        Shoot("Enemy 1/Head");
        // On index 10 each headshot adds one kill of two and spends one shot, the clip dropping
        // from 5 to 4.
        Assert.Equal("1/2", TextOf("HUD/Kills"));
        Assert.Equal("4/5", TextOf("HUD/Clip"));
        Shoot("Enemy 2/Head");
        Wait(4);
        Assert.True(Active("Canvas/Level Complete"));
        Assert.Equal("200", TextOf("Level Complete/Coins"));
        // From empty prefs, completion saves 200 coins and 110 XP, and since the furthest unlocked
        // level was 10, the unlocked count rises to 11.
        Assert.Equal(200, PlayerPrefs.GetInt(Constants.coins));
        Assert.Equal(110, PlayerPrefs.GetInt(Constants.xp));
        Assert.Equal(11, PlayerPrefs.GetInt(Constants.levelsUnlocked));

        // Next sets the level number to 11 but opens the menu's level selection on chapter 3
        // rather than the next level.
        Click("Next");
        Assert.Contains("SubmitScore () " + Constants.GetLeaderBoardID() + " 2", Output);
        Assert.Equal(11, SessionManager.currentLevelNumber);
        Wait(10);
        Assert.True(Active("Canvas/Level Selection"));
        Assert.True(Active("Levels/Chapter 3 Levels"));
    }

    [Theory]
    [InlineData(0, "Police", Constants.LevelFailHintEnum.POLICE_KILL)]
    [InlineData(0, "Civilian/Head", Constants.LevelFailHintEnum.INNOCENTKILL)]
    [InlineData(9, "Enemy 1", Constants.LevelFailHintEnum.HEADSHOT)]
    [InlineData(2, "Courier/Head", Constants.LevelFailHintEnum.WRONG_GUY)]
    public void KillingTheWrongPersonFailsTheLevelWithItsHint(int level, string target, Constants.LevelFailHintEnum hint)
    {
        Level(level);
        Shoot(target);
        Wait(5);
        Assert.True(Active("Canvas/Level Failed"));
        Assert.Equal(Constants.LevelFailHintTexts(hint), TextOf("Level Failed/Hint"));
        Assert.Contains("Audio Level Fail plays", Output);
    }

    [Theory]
    [InlineData(1, 70f, Constants.LevelFailHintEnum.CRIMINAL_ESCAPED)]
    [InlineData(12, 40f, Constants.LevelFailHintEnum.CRIMINAL_CAR_ESCAPED)]
    [InlineData(8, 40f, Constants.LevelFailHintEnum.SNIPER_DEATH)]
    [InlineData(11, 25f, Constants.LevelFailHintEnum.PLAYER_DEATH)]
    public void WaitingTooLongFailsTheLevelWithItsHint(int level, float seconds, Constants.LevelFailHintEnum hint)
    {
        Level(level);
        // Only level 11 gets a shot first; the enemies there shoot only after an alert, and their
        // fire must kill the player within 25 seconds.
        if (level == 11)
            Shoot();
        Wait(seconds);
        Assert.True(Active("Canvas/Level Failed"));
        Assert.Equal(Constants.LevelFailHintTexts(hint), TextOf("Level Failed/Hint"));
    }
}
