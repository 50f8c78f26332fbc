/*
 * Drives the gameplay scene through the GameTest helpers to check rules that cut across systems:
 * pausing, alerts, achievements, bullet time, health and held buttons, level-end screens and ads,
 * and wrapping past the last level. Each test loads a level with Level, acts with Click and Shoot,
 * advances simulated time with Wait, then reads scene objects, static SessionManager fields, saved
 * PlayerPrefs or the console text kept in Output. Level indices are zero-based, so Level(10) holds
 * objects under names of the eleventh level and prints "Level 11" messages. Every test starts from
 * empty PlayerPrefs, so saved totals count only what that test does.
 */
using SingleSceneTemplate;
using SWS;
using UnityEngine;
using Xunit;

public class GamePlayRulesTests : GameTest
{
    [Fact]
    public void PauseStopsTimeAndItsButtonsResumeRestartOrGoHome()
    {
        Level(10);
        // The one kill made before pausing is what the kills pref later holds; after both the
        // restart and the trips home it is still 1.
        Shoot("Enemy 1/Head");
        Click("Pause");
        // A timeScale of 0 is how pause freezes play: Enemy 2's position is read before five
        // seconds of Wait and must not change.
        Assert.Equal(0f, Time.timeScale);
        Assert.Contains("Audio Gameplay Music pauses", Output);
        // The pause screen repeats the objective, indexed by the zero-based level number.
        Assert.Equal(EconomyManager._objectiveTxts[10], TextOf("Pause Screen/Objective Text"));
        Vector3 walker = GameObject.Find("Enemy 2").transform.position;
        Wait(5);
        Assert.Equal(walker, GameObject.Find("Enemy 2").transform.position);
        Click("Resume");
        Assert.Equal(1f, Time.timeScale);
        Assert.False(Active("Canvas/Pause Screen"));
        Assert.Contains("Audio Gameplay Music unpauses", Output);

        Click("Pause");
        Click("Restart");
        Assert.Equal(1, PlayerPrefs.GetInt(Constants.kills));
        // A "Loading" object right after Restart shows the restart passes through the loading
        // scene; ten seconds later gameplay is back at the same level index.
        Assert.NotNull(GameObject.Find("Loading"));
        Wait(10);
        Assert.NotNull(GameObject.Find("GamePlayManager"));
        Assert.Equal(10, SessionManager.currentLevelNumber);

        // Going home twice must print "interstitial 1" exactly once; Regex.Matches counts every
        // occurrence in all of Output, not only new text.
        for (int press = 0; press < 2; press++)
        {
            Level(10);
            Click("Pause");
            Click("Home");
            Wait(10);
            Assert.True(Active("Canvas/Main Menu"));
        }
        Assert.Single(System.Text.RegularExpressions.Regex.Matches(Output, "ConsoliAds shows interstitial 1"));
        Assert.Equal(1, PlayerPrefs.GetInt(Constants.kills));
    }

    [Fact]
    public void CharactersWalkAfterTheirWaitAndAShotAlertsThemTwoSecondsLater()
    {
        Level(1);
        CharacterBehaviour enemy = Find<CharacterBehaviour>("Level 2/Enemy 1");
        // After 3.5 seconds the enemy's start wait is over and it is walking in place on its path.
        Wait(3.5f);
        Assert.True(enemy.isWalking);
        Assert.True(enemy.GetComponent<Animation>().IsPlaying("walking_inPlace"));
        Shoot();
        // Checking at 1.8 and again at 2.1 seconds after the shot brackets the two-second alert
        // delay; the Police is alerted at the same moment.
        Wait(1.8f);
        Assert.False(enemy.isAlerted);
        Wait(0.3f);
        Assert.True(enemy.isAlerted);
        Assert.True(Find<CharacterBehaviour>("Level 2/Police").isAlerted);
        Assert.True(enemy.GetComponent<Animation>().IsPlaying("Alert_02"));
        // After the alert the enemy holds still for at least half a second, and by 1.1 seconds it
        // runs along its spline at speed 4 and has moved.
        Vector3 halted = enemy.transform.position;
        Wait(0.5f);
        Assert.Equal(halted, enemy.transform.position);
        Wait(0.6f);
        Assert.True(enemy.isRunning);
        Assert.Equal(4f, enemy.GetComponent<splineMove>().speed);
        Assert.NotEqual(halted, enemy.transform.position);

        Shoot("Civilian/Head");
        CharacterBehaviour civilian = Find<CharacterBehaviour>("Level 2/Civilian");
        Assert.True(civilian.isDead);
        Assert.True(civilian.GetComponent<Animation>().IsPlaying("standing_death_forward_01"));
        // A dead civilian plays its death clip and stays where it fell.
        Vector3 fallen = civilian.transform.position;
        Wait(1);
        Assert.Equal(fallen, civilian.transform.position);
    }

    [Fact]
    public void TheFirstMissedShotPlaysTheAlertAndPausesTheMusicForItsLength()
    {
        Level(1);
        Shoot();
        Assert.Contains("Audio Alert plays", Output);
        Assert.Contains("Audio Gameplay Music pauses", Output);
        // The music stays paused for 2.5 seconds and is unpaused by 3.1, the span the alert takes.
        Wait(2.5f);
        Assert.DoesNotContain("Audio Gameplay Music unpauses", Output);
        Wait(0.6f);
        Assert.Contains("Audio Gameplay Music unpauses", Output);
        Shoot();
        // A second miss must not play the alert again, and on this level a miss does not fail it.
        Assert.Single(System.Text.RegularExpressions.Regex.Matches(Output, "Audio Alert plays"));
        Assert.False(Active("Canvas/Level Failed"));
    }

    [Fact]
    public void TheFirstHeadshotKillUnlocksTheFirstKillAndHeadshotAchievementsOnce()
    {
        Level(10);
        Wait(5);
        Shoot("Enemy 1/Head");
        Shoot("Enemy 2/Head");
        // Splitting Output into lines lets Assert.Single prove each achievement unlock is printed
        // once, though two headshot kills are made.
        string[] lines = Output.Split('\n');
        Assert.Single(lines, l => l.Contains("unlocks achievement " + Constants.GetAchievementID(Constants.AchievementID.FirstKill)));
        Assert.Single(lines, l => l.Contains("unlocks achievement " + Constants.GetAchievementID(Constants.AchievementID.FirstHeadShot)));
    }

    [Fact]
    public void TheLastKillIsTakenOverByBulletTime()
    {
        // Level 0 needs one kill, so this single headshot is the last kill and bullet time takes
        // it over.
        GamePlayManager gpm = Level(0);
        Shoot("Enemy 1/Head");
        // While the bullet is in flight the HUD and both gameplay cameras are off, the Police idle
        // clip runs at 0.01 speed and the enemy is not yet dead.
        Assert.False(Active("Canvas/HUD"));
        Assert.False(gpm.cameras[0].enabled);
        Assert.False(gpm.cameras[1].enabled);
        Assert.True(gpm._currentLevelScript.isSlowMotion);
        Assert.Equal(0.01f, Find<Animation>("Level 1/Police")["unarmed_idle_01"].speed);
        Assert.NotNull(GameObject.Find("BulletHolder/Bullet(Clone)"));
        Assert.False(Find<CharacterBehaviour>("Level 1/Enemy 1").isDead);
        // Damage is ignored during slow motion: 100 damage leaves hitPoints at 100.
        gpm.fpsPlayerScript.ApplyDamage(100);
        Assert.Equal(100f, gpm.fpsPlayerScript.hitPoints);

        // Two seconds later the bullet has landed and the enemy is dead; two more bring the Level
        // Complete screen.
        Wait(2);
        Assert.True(Find<CharacterBehaviour>("Level 1/Enemy 1").isDead);
        Assert.Null(GameObject.Find("BulletHolder/Bullet(Clone)"));
        Wait(2);
        Assert.True(Active("Canvas/Level Complete"));
        Assert.Contains("Audio Slow Motion plays", Output);
    }

    [Fact]
    public void HitsMoveTheHealthBarAndControlsReachInputControl()
    {
        GamePlayManager gpm = Level(11);
        Assert.True(Active("HUD/Health Bar"));
        // Worked example: 30 damage from 100 hit points leaves 70, a fill of 0.7 (compared to
        // three decimals) without the blood overlay.
        gpm.fpsPlayerScript.ApplyDamage(30);
        Assert.Equal(0.7f, Find<UnityEngine.UI.Image>("Health Bar/Health Filler").fillAmount, 3);
        Assert.False(Active("HUD/Blood"));
        // 80 more would go below zero; the fill shows 0 and the blood overlay appears.
        gpm.fpsPlayerScript.ApplyDamage(80);
        Assert.Equal(0f, Find<UnityEngine.UI.Image>("Health Bar/Health Filler").fillAmount);
        Assert.True(Active("HUD/Blood"));

        GameObject zoom = GameObject.Find("HUD/Zoom");
        // ButtonDown and ButtonUp on the UI manager add the button's object to
        // inputControlHandler.heldButtons and take it out again.
        gpm._gamePlayUIManager.ButtonDown(zoom);
        Assert.Contains(zoom, gpm.inputControlHandler.heldButtons);
        gpm._gamePlayUIManager.ButtonUp(zoom);
        Assert.Empty(gpm.inputControlHandler.heldButtons);

        // Level 1 has no health bar.
        Level(1);
        Assert.False(Active("HUD/Health Bar"));
    }

    [Fact]
    public void EverySecondLevelEndShowsTheAdASecondAfterItsScreen()
    {
        Level(0);
        // Each pass fails the level by shooting the Police, retries after the screen and starts
        // again; the ad must not have printed 3.1 seconds into either end.
        for (int end = 1; end <= 2; end++)
        {
            Shoot("Police");
            Wait(3.1f);
            Assert.True(Active("Canvas/Level Failed"));
            Assert.DoesNotContain("ConsoliAds shows interstitial 2", Output);
            Wait(1.1f);
            Click("Retry");
            Wait(10);
            Click("Start");
        }
        Assert.Contains("GamePlayeOverAds Called: ", Output);
        // Only one "interstitial 2" over two ends, the second shown only after the 3.1-second
        // check.
        Assert.Single(System.Text.RegularExpressions.Regex.Matches(Output, "ConsoliAds shows interstitial 2"));
    }

    [Fact]
    public void OnlyTheFirstEndOfALevelShowsAScreen()
    {
        Level(10);
        Shoot("Enemy 1/Head");
        Shoot("Enemy 2/Head");
        Wait(4);
        Assert.True(Active("Canvas/Level Complete"));
        // After Level Complete, shooting the Police must bring neither the Level Failed screen nor
        // a "Level 11 Failed" message.
        Shoot("Police");
        Wait(6);
        Assert.False(Active("Canvas/Level Failed"));
        Assert.DoesNotContain("Level 11 Failed", Output);
    }

    [Fact]
    public void KillsPastTheTargetStillComplete()
    {
        GamePlayManager gpm = Level(0);
        // Starting the count at 1 on a one-kill level makes the HUD read "2/1", so completion
        // still follows when the count passes the target.
        gpm._currentLevelScript.killCount = 1;
        Shoot("Enemy 1/Head");
        Assert.Equal("2/1", TextOf("HUD/Kills"));
        Wait(2.5f);
        Assert.True(Active("Canvas/Level Complete"));
    }

    [Fact]
    public void NextAfterTheLastLevelWrapsToTheFirst()
    {
        GamePlayManager gpm = Level(29);
        // Index 29 is the last level; turning on the Level Complete screen directly reaches its
        // Next button without playing.
        gpm._levelCompleteScript.gameObject.SetActive(true);
        Click("Next");
        Assert.Equal(0, SessionManager.currentLevelNumber);
    }
}
