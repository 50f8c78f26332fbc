/*
 * Checks the scripted set pieces of particular levels by letting simulated time run and sampling
 * animations, active objects and component fields at chosen moments. Waits are cumulative, so each
 * check brackets an event between the total seconds elapsed so far. Scene objects for level index
 * n sit under "Level n+1", which the theory over car levels builds at run time.
 */
using SingleSceneTemplate;
using SWS;
using UnityEngine;
using Xunit;

public class MechanismTests : GameTest
{
    /// <summary>
    /// Active Animation clip check on the object at a scene path; Find asserts the object exists
    /// first.
    /// </summary>
    static bool Playing(string path, string clip)
    {
        return Find<Animation>(path).IsPlaying(clip);
    }

    [Fact]
    public void TheCourierHandsTheBuyerTheCaseAfterTheirTalk()
    {
        Level(2);
        // At 16.5 seconds the courier and buyer stand idle in their talk; by 23.5 the briefcase
        // has passed to Enemy 1, and by 26.5 both walk with it.
        Wait(16.5f);
        Assert.True(Playing("Level 3/Courier", "unarmed_idle_01"));
        Assert.True(Playing("Level 3/Enemy 1", "unarmed_idle_01"));
        Wait(7);
        Assert.True(Active("Enemy 1/Briefcase"));
        Assert.False(Active("Courier/Briefcase"));
        Wait(3);
        Assert.True(Playing("Level 3/Courier", "Suitcase_walk"));
        Assert.True(Playing("Level 3/Enemy 1", "Suitcase_walk"));

        Shoot("Enemy 1/Head");
        Wait(2.5f);
        Assert.True(Active("Canvas/Level Complete"));
    }

    [Fact]
    public void AnAlertCancelsTheExchange()
    {
        Level(2);
        Wait(16.5f);
        // A miss at 16.5 seconds, before the handover, leaves the briefcase with the courier and
        // sends Enemy 1 running.
        Shoot();
        Wait(8);
        Assert.True(Active("Courier/Briefcase"));
        Assert.False(Active("Enemy 1/Briefcase"));
        Assert.True(Find<CharacterBehaviour>("Level 3/Enemy 1").isRunning);
    }

    [Fact]
    public void KillingTheHostageTakerFreesTheHostageAndKillingACivilianMakesHimShoot()
    {
        GamePlayManager gpm = Level(5);
        // Killing a civilian makes the hostage taker shoot, and the level stays a hostage level.
        Shoot("Civilian/Head");
        Assert.True(Playing("Level 6/Enemy 1", "Shoot"));
        Assert.True(gpm._currentLevelScript.isHostageLevel);

        // Reloading the level gives fresh characters; killing the taker alerts the hostage within
        // 2 seconds, clears the hostage flag and completes the level after 4.
        gpm = Level(5);
        Shoot("Enemy 1/Head");
        Wait(2);
        Assert.True(Find<CharacterBehaviour>("Level 6/Hostage").isAlerted);
        Assert.False(gpm._currentLevelScript.isHostageLevel);
        Wait(2);
        Assert.True(Active("Canvas/Level Complete"));
    }

    [Fact]
    public void MissingTheFirstShotOnAHostageLevelFailsIt()
    {
        Level(5);
        // On this level a missed first shot fails it with the wasted-bullet hint within 2 seconds.
        Shoot();
        Wait(2);
        Assert.Equal(Constants.LevelFailHintTexts(Constants.LevelFailHintEnum.WASTED_BULLET), TextOf("Level Failed/Hint"));
    }

    [Fact]
    public void ACarTurnsItsWheelsAlongItsPathAndStopsToLetItsPassengerOut()
    {
        Level(4);
        // The wheel's local rotation must change within a second of driving.
        Transform wheel = GameObject.Find("Car/Tire 2").transform;
        Quaternion before = wheel.localRotation;
        Wait(1);
        Assert.NotEqual(before.eulerAngles, wheel.localRotation.eulerAngles);
        Assert.False(Active("Car/Enemy 1"));
        // By 31 seconds the car has stopped and its passenger is active; 4 seconds later he walks,
        // and if left alone he escapes within 45 more.
        Wait(30);
        Assert.True(Active("Car/Enemy 1"));
        Assert.False(Find<SimpleVehicle>("Level 5/Car").isActive);
        Wait(4);
        Assert.True(Find<CharacterBehaviour>("Car/Enemy 1").isWalking);
        Wait(45);
        Assert.Equal(Constants.LevelFailHintTexts(Constants.LevelFailHintEnum.CRIMINAL_ESCAPED), TextOf("Level Failed/Hint"));
    }

    [Theory]
    [InlineData(4)]
    [InlineData(6)]
    [InlineData(12)]
    public void ABurstTireCrashesTheCarThenEachCarGoesItsWay(int level)
    {
        Level(level);
        Wait(1);
        // A burst tire plays the crash clip and turns off the Tire 3 collider; the car then stays
        // put for 5.5 seconds.
        Shoot("Car/Tire 1");
        Vector3 crashed = GameObject.Find("Car").transform.position;
        Assert.True(Playing("Level " + (level + 1) + "/Car", "CarCrash"));
        Assert.False(Find<BoxCollider>("Car/Tire 3").enabled);
        Wait(5.5f);
        Assert.Equal(crashed, GameObject.Find("Car").transform.position);
        // Level 4 completes; on level 6 the passenger is gone and the gang is active; on level 12
        // the door opens and the passenger is alerted.
        if (level == 4)
            Assert.True(Active("Canvas/Level Complete"));
        if (level == 6)
        {
            Assert.False(Active("Car/Enemy 1"));
            Assert.True(Active("Level 7/Gang"));
        }
        if (level == 12)
        {
            Assert.True(Playing("Car/Door", "CriminalCarDoorOpenAnim"));
            Assert.True(Find<CharacterBehaviour>("Car/Enemy 1").isAlerted);
        }
    }

    [Fact]
    public void TheRotorSpinsUpToItsMaximumSpeed()
    {
        Level(7);
        ChopperWingsRotator rotor = Find<ChopperWingsRotator>("Helicopter/Rotor");
        Wait(1);
        // After one second the rotor is partway up; after 31 it is exactly at maxSpeed, so the
        // speed stops there rather than passing it.
        Assert.InRange(rotor.speed, 20f, 40f);
        Wait(30);
        Assert.Equal(rotor.maxSpeed, rotor.speed);
        Assert.NotEqual(Quaternion.identity.eulerAngles, rotor.transform.localRotation.eulerAngles);
    }

    [Fact]
    public void TheSnipersLaserKillsOnlyWhenItsPointsMeet()
    {
        Level(8);
        LineRenderer line = Find<LineRenderer>("Laser");
        Assert.True(line.enabled);
        Assert.True(Playing("Level 9/Enemy 1", "Shoot"));
        // At 18 seconds the laser runs from its own position to within 0.01 of Hit Point 1 and the
        // player is still alive; five seconds on, the level is failed.
        Wait(18);
        Assert.False(Active("Canvas/Level Failed"));
        Assert.Equal(line.transform.position, line.GetPosition(0));
        Assert.InRange(Vector3.Distance(GameObject.Find("Hit Point 1").transform.position, line.GetPosition(1)), 0f, 0.01f);
        Wait(5);
        Assert.True(Active("Canvas/Level Failed"));

        Level(8);
        // Killing the sniper removes the laser from Find and the level completes with no failure
        // over the next 30 seconds.
        Shoot("Enemy 1/Head");
        Wait(2);
        Assert.Null(GameObject.Find("Laser"));
        Wait(30);
        Assert.False(Active("Canvas/Level Failed"));
        Assert.True(Active("Canvas/Level Complete"));
    }

    [Fact]
    public void ABomberKilledByABodyShotExplodesAndFailsTheLevel()
    {
        Level(15);
        Shoot("Enemy 1/Head");
        Assert.Equal("1/2", TextOf("HUD/Kills"));
        // A body shot on the bomber sets off his explosive: it goes inactive with 0 hit points, he
        // plays a flying death and the level fails with the headshot hint.
        Shoot("Enemy 2");
        Wait(2);
        ExplosiveObject bomb = Find<CharacterBehaviour>("Level 16/Enemy 2").explosiveObject;
        Assert.False(bomb.gameObject.activeSelf);
        Assert.Equal(0f, bomb.hitPoints);
        Assert.True(Playing("Level 16/Enemy 2", "flying_back_death"));
        Wait(3);
        Assert.Equal(Constants.LevelFailHintTexts(Constants.LevelFailHintEnum.HEADSHOT), TextOf("Level Failed/Hint"));
    }

    [Fact]
    public void PrisonersSpawnInTurnUntilTheLevelEnds()
    {
        GamePlayManager gpm = Level(16);
        int characters = gpm._currentLevelScript._characters.Count;
        // Prisoners appear about every five seconds, each added to the level's character list; the
        // second walks 3.5 seconds after it spawns.
        Wait(5.1f);
        Assert.NotNull(GameObject.Find("Prisoner 1(Clone)"));
        Assert.Equal(characters + 1, gpm._currentLevelScript._characters.Count);
        Wait(5);
        Assert.NotNull(GameObject.Find("Prisoner 2(Clone)"));
        Wait(3.5f);
        Assert.True(Find<CharacterBehaviour>("Prisoner 2(Clone)").isWalking);

        // A shot prisoner counts as one of five kills.
        Shoot("Prisoner 1(Clone)/Head");
        Assert.Equal("1/5", TextOf("HUD/Kills"));
        Shoot("Police");
        Wait(10);
        Assert.True(Active("Canvas/Level Failed"));
        // After the level fails, 20 more seconds add no character, so spawning stops with the
        // level end.
        int spawned = gpm._currentLevelScript._characters.Count;
        Wait(20);
        Assert.Equal(spawned, gpm._currentLevelScript._characters.Count);
    }

    [Fact]
    public void ShootingEnemiesWaitForTheAlertThenShootAndEachDeathCounts()
    {
        GamePlayManager gpm = Level(11);
        Wait(5);
        // For five seconds without an alert the enemies do not fire at the player.
        Assert.Equal(100f, gpm.fpsPlayerScript.hitPoints);
        // Here a body shot kills outright and counts one of three kills; four seconds later Enemy
        // 2 has a shoot range of 200 and the player has lost health.
        Shoot("Enemy 1");
        Assert.Equal("1/3", TextOf("HUD/Kills"));
        Wait(4);
        Assert.Equal(200f, Find<AI>("Level 12/Enemy 2").shootRange);
        Assert.True(gpm.fpsPlayerScript.hitPoints < 100f);
    }

    [Fact]
    public void AShotThroughAWindowKillsTheEnemyBehindItAndBreaksIt()
    {
        Level(14);
        // One shot at the window both kills Enemy 1 behind it, leaving 0 hit points, and removes
        // the window.
        Shoot("Window");
        Assert.Equal("1/4", TextOf("HUD/Kills"));
        Assert.Equal(0f, Find<CharacterDamage>("Level 15/Enemy 1").hitPoints);
        Assert.Null(GameObject.Find("Level 15/Window"));
    }
}
