/*
 * Walks the menu's level selection: chapter and level locks built from saved progress, the info
 * panel for a level, the recommended-gun prompt and its store detour, and the stamp a chapter gets
 * on first unlock. Button names are one-based while saved levels and session level numbers are
 * zero-based, so the "Level 12" button plays index 11.
 */
using SingleSceneTemplate;
using UnityEngine;
using Xunit;

public class LevelSelectionTests : GameTest
{
    [Fact]
    public void LocksFollowTheSavedProgress()
    {
        // Six levels unlocked plus the flag for chapter index 1 leave Chapter 2 open and Chapter 3
        // locked.
        PlayerPrefs.SetInt(Constants.levelsUnlocked, 6);
        PlayerPrefs.SetInt(Constants.chapterUnlocked + "1", 1);
        Load(Constants.SceneNameEnum.GameScene);
        Click("Levels");
        Assert.False(Active("Chapter 2/Locked"));
        Assert.True(Active("Chapter 3/Locked"));

        Click("Chapter 3");
        Assert.True(Active("Level Selection/Chapter Locked"));
        Click("OK");
        // In Chapter 2, Level 7 is the furthest open level and shows as selected, Level 6 as done
        // and Level 8 as locked; clicking a locked level or chapter shows a notice that OK closes.
        Click("Chapter 2");
        Assert.False(Active("Level 7/Locked"));
        Assert.True(Active("Level 7/Selected"));
        Assert.True(Active("Level 6/Done"));
        Assert.True(Active("Level 8/Locked"));
        Click("Level 8");
        Assert.True(Active("Level Selection/Level Locked"));
        Click("OK");
        Assert.False(Active("Level Selection/Level Locked"));
    }

    [Fact]
    public void ALevelShowsItsRewardsAndRecommendedGunAndPlaysWithAStrongEnoughGun()
    {
        PlayerPrefs.SetInt(Constants.levelsUnlocked, 29);
        Load(Constants.SceneNameEnum.GameScene);
        Click("Levels");
        Click("Chapter 3");
        Click("Level 12");
        Assert.Equal("120", TextOf("Level Info/XP"));
        Assert.Equal("210", TextOf("Level Info/Coins"));
        Assert.True(Active("Recommended Weapon/Gun 2"));
        Assert.False(Active("Recommended Weapon/Gun 1"));

        // The default gun index 1 is weaker than the recommended Gun 2, so Play shows the prompt
        // instead of loading.
        Click("Play");
        Assert.True(Active("Level Selection/Recommended Gun"));
        Click("Open Store");
        Assert.True(Active("Canvas/Store"));

        // With gun index 2 set, Play loads gameplay through the loading scene with level number
        // 11.
        SessionManager.currentSelectedGunIndex = 2;
        Click("Back");
        Click("Play");
        Assert.Equal(Constants.SceneNameEnum.GamePlayScene, SessionManager.loadingSceneIndex);
        Assert.NotNull(GameObject.Find("Loading"));
        Assert.Equal(11, SessionManager.currentLevelNumber);
    }

    [Fact]
    public void PlayAnywayStartsTheLevelWithTheEquippedGun()
    {
        PlayerPrefs.SetInt(Constants.levelsUnlocked, 29);
        Load(Constants.SceneNameEnum.GameScene);
        Click("Levels");
        Click("Chapter 3");
        Click("Level 12");
        Click("Play");
        // Play Anyway skips the prompt and keeps Gun 1.
        Click("Play Anyway");
        Wait(10);
        Click("Start");
        Assert.True(Active("World/Level 12"));
        Assert.True(Active("Weapon Camera/Gun 1"));
    }

    [Fact]
    public void AChaptersFirstUnlockStampsItAndUnlocksItsAchievementOnce()
    {
        PlayerPrefs.SetInt(Constants.levelsUnlocked, 10);
        Load(Constants.SceneNameEnum.GameScene);
        Wait(5);
        Click("Levels");
        // Ten unlocked levels open Chapter 3, whose stamp shows on the first visit along with the
        // ClearChapter2 achievement, then plays its sound and hides within a second.
        Assert.True(Active("Chapter 3/Unlocked Stamp"));
        Assert.Contains("GoogleGameCenter: unlocks achievement " + Constants.GetAchievementID(Constants.AchievementID.ClearChapter2), Output);
        Wait(1);
        Assert.Contains("Audio Stamp plays", Output);
        Assert.False(Active("Chapter 3/Unlocked Stamp"));
        // The first unlock is saved under chapterUnlocked plus "2", the zero-based index of
        // Chapter 3.
        Assert.Equal(1, PlayerPrefs.GetInt(Constants.chapterUnlocked + "2"));
    }
}
