/*
 * Adds each level's special pieces once the plain characters exist. PlainEnemies tells Level how
 * many enemies to make itself, Shooter makes the kit enemies of the shooting levels, and Add picks
 * a mechanism by level index. Most mechanisms find the level's enemies by name among the level's
 * direct children, such as Enemy 1, and change their states, wiring or parent. The vehicle,
 * hostage, sniper, bomber and prison pieces each have their own helper.
 */
using SingleSceneTemplate;
using SWS;
using UnityEngine;
using static Build;

/// <summary>
/// The pieces that one kind of level holds, each put into the level whose objective names it, with the
/// plainest objects that let it run.
/// </summary>
public static class LevelMechanisms
{
    /// <summary>
    /// Shooters get their own layer, apart from the enemy and civilian layers of GamePlayScene.
    /// </summary>
    public const int ShooterLayer = 15;

    /// <summary>The levels whose health bar GamePlayUIManager shows have enemies that shoot back.</summary>
    public static readonly int[] ShootingLevels = { 6, 7, 11, 14, 18, 19, 20, 22, 24, 25, 27, 29 };

    /// <summary>
    /// The indexes are 0-based, so these are Levels 17 and 29.
    /// </summary>
    public static readonly int[] PrisonLevels = { 16, 28 };

    /// <summary>How many of the level's target enemies the plain level makes; the mechanism makes the rest.</summary>
    public static int PlainEnemies(int index)
    {
        // Prison levels and the car levels 4 and 12 make their enemies in the mechanism, so the
        // plain level makes none.
        if (System.Array.IndexOf(PrisonLevels, index) >= 0 || index == 4 || index == 12)
            return 0;
        // Otherwise the count is the level's kill target: a target of 2 makes Enemy 1 and Enemy 2.
        return EconomyManager._killCountArr[index];
    }

    public static void Add(int index, LevelScript level, GamePlayManager gpm, Transform prefabs)
    {
        switch (index)
        {
            case 2:
                Briefcase(level, gpm);
                break;
            case 4:
                // Index 4 has a hidden passenger, whom the car lets out at its path end.
                Vehicle(level, gpm, CarEnemy(level, gpm, false), false, false);
                break;
            case 5:
                Hostage(level, gpm);
                break;
            case 6:
                // Index 6 moves the two shooters into an inactive gang object, which BurstTire
                // receives. This needs at least two plain enemies named Enemy 1 and Enemy 2.
                GameObject gang = Make("Gang", level.transform, false);
                for (int k = 1; k <= 2; k++)
                    level.transform.Find("Enemy " + k).SetParent(gang.transform);
                // The driver is a new Enemy 1, made after the first was moved out of the level
                // root, so later lookups under the level find the driver.
                BurstTire tire = Vehicle(level, gpm, CarEnemy(level, gpm, true), true, false);
                tire.gang = gang;
                break;
            case 7:
                GameObject helicopter = Clip(Make("Helicopter", level.transform), ("PlayHelicopterAmbiance", 0f));
                helicopter.AddComponent<PlayAmbiance>();
                // The helicopter's clip starts the ambiance at 0 s, and its rotor child gets a
                // maxSpeed of 720.
                Add<ChopperWingsRotator>("Rotor", helicopter.transform).maxSpeed = 720f;
                break;
            case 8:
                Sniper(level, gpm);
                break;
            case 9:
                // Index 9: the target can be killed only by a headshot.
                level.transform.Find("Enemy 1").GetComponent<CharacterBehaviour>().HeadshotKill = true;
                break;
            case 12:
                // Index 12 has a driving enemy, with isCharacterEscaped set on the tire.
                Vehicle(level, gpm, CarEnemy(level, gpm, true), false, true);
                break;
            case 14:
                BreakableWithPerson window = Add<BreakableWithPerson>("Window", level.transform);
                // The box collider gives shots something to hit. Index 14 is a shooting level, so
                // the enemy held here is a shooter's transform.
                window.gameObject.AddComponent<BoxCollider>();
                window.enemy = level.transform.Find("Enemy 1");
                break;
            case 15:
                // Index 15 needs two plain enemies for its two bombers.
                for (int k = 1; k <= 2; k++)
                    Bomber(level.transform.Find("Enemy " + k).GetComponent<CharacterBehaviour>());
                break;
            case 16:
            case 28:
                // Both prison indexes share one setup.
                Prison(level, gpm, prefabs);
                break;
            case 21:
                Clip(Make("Police Lights", level.transform), ("PlaySirenAmbiance", 0f)).AddComponent<PlayAmbiance>();
                break;
        }
    }

    /// <summary>An enemy of the first-person kit, standing until alerted, then shooting within its range.</summary>
    public static void Shooter(string name, LevelScript level, Vector3 at)
    {
        GameObject go = Make(name, level.transform);
        go.transform.position = at;
        // Gets the kit's CharacterDamage, AI and NPC components in place of the walking
        // character's damage, path and CharacterBehaviour.
        go.layer = ShooterLayer;
        go.AddComponent<CapsuleCollider>();
        go.AddComponent<CharacterDamage>();
        AI ai = go.AddComponent<AI>();
        // AI damage is 10 with a fire interval of 1.5, and the NPC ranges are 200 to shoot and 100
        // to attack.
        ai.damage = 10f;
        ai.fireInterval = 1.5f;
        NPCCharacterBehaviour npc = go.AddComponent<NPCCharacterBehaviour>();
        npc.ShootRange = 200;
        npc.AttackRange = 100;
        // Listed with the level's characters like the walking ones.
        level._characters.Add(go);
    }

    /// <summary>
    /// The buyer (Enemy 1, the target) waits with no case; the courier walks up to him, and at his path's
    /// end the buyer's walk starts, held while they talk, and the courier hands him the case.
    /// </summary>
    static void Briefcase(LevelScript level, GamePlayManager gpm)
    {
        // Index 2 is not a shooting level, so Enemy 1 is a walking character at (-10, 0, 60).
        CharacterBehaviour buyer = level.transform.Find("Enemy 1").GetComponent<CharacterBehaviour>();
        buyer.startAnimState = CharacterAnimEnum.Suitcase_idle;
        // The courier starts at (-30, 0, 60), 20 units behind the buyer along x.
        CharacterBehaviour courier = GamePlayScene.Character("Courier", level, CharacterTypeEnum.ENEMY, new Vector3(-30f, 0f, 60f), gpm);
        BreifcaseExchange buyerCase = buyer.gameObject.AddComponent<BreifcaseExchange>();
        buyerCase.targetGuy = true;
        // The buyer's case starts hidden and the courier's starts shown.
        buyerCase.briefCase = Make("Briefcase", buyer.transform, false);
        BreifcaseExchange courierCase = courier.gameObject.AddComponent<BreifcaseExchange>();
        courierCase.briefCase = Make("Briefcase", courier.transform);
        splineMove courierPath = courier.GetComponent<splineMove>();
        // The courier's path now ends 1 unit short of the buyer, at (-11, 0, 60).
        courierPath.waypoints[1].position = buyer.transform.position - new Vector3(1f, 0f, 0f);
        // A new event replaces the one Character filled and drops the enemy escape listener, so
        // reaching the buyer is not an escape.
        courierPath.endOfPath = new UnityEngine.Events.UnityEvent();
        splineMove buyerPath = buyer.GetComponent<splineMove>();
        // The buyer's mover takes his walk speed, 1.5 as Character sets it.
        buyerPath.speed = buyer._walkSpeed;
        // The listeners run in order: the buyer starts moving, then the exchange is called with
        // the buyer's object.
        courierPath.endOfPath.AddListener(buyerPath.StartMove);
        courierPath.endOfPath.AddPersistentListener<GameObject>(courierCase.BriefCaseExchangeWith, buyer.gameObject);
    }

    /// <summary>Enemy 1 sits in the car: its driver, or (hidden) the passenger it lets out at the end.</summary>
    static CharacterBehaviour CarEnemy(LevelScript level, GamePlayManager gpm, bool driving)
    {
        // Enemy 1 starts at the car's own spot, (-40, 0, 80), so after parenting it sits at the
        // car's origin.
        CharacterBehaviour enemy = GamePlayScene.Character("Enemy 1", level, CharacterTypeEnum.ENEMY, new Vector3(-40f, 0f, 80f), gpm);
        enemy.startAnimState = driving ? CharacterAnimEnum.Driving : CharacterAnimEnum.unarmed_idle_01;
        // A passenger keeps the default idle and death states.
        enemy._deathAnimState = driving ? CharacterAnimEnum.DrivingDeath : enemy._deathAnimState;
        return enemy;
    }

    /// <summary>
    /// A car on its path with four wheels; a shot on the first tire bursts it. At the path's end the car
    /// escapes, or, when its enemy is a passenger, stops and lets him out.
    /// </summary>
    static BurstTire Vehicle(LevelScript level, GamePlayManager gpm, CharacterBehaviour enemy, bool isGang, bool isCharacterEscaped)
    {
        GameObject car = Make("Car", level.transform);
        car.transform.position = new Vector3(-40f, 0f, 80f);
        Animation crash = car.AddComponent<Animation>();
        splineMove path = car.AddComponent<splineMove>();
        // The path runs 150 units along x, from (-40, 0, 80) to (110, 0, 80).
        path.speed = 5f;
        path.waypoints = new[] { Spot("Car Path Start", car.transform.position, level.transform), Spot("Car Path End", car.transform.position + new Vector3(150f, 0f, 0f), level.transform) };
        // Registered on the level's list of movers.
        level._sMs.Add(path);
        SimpleVehicle vehicle = car.AddComponent<SimpleVehicle>();
        vehicle.splineMoveObj = path;
        vehicle.wheelsArray = Each(4, i =>
        {
            Transform wheel = Make("Tire " + (i + 1), car.transform).transform;
            wheel.gameObject.AddComponent<BoxCollider>();
            return wheel;
        });
        // Only the first of the four tires bursts; the other three just carry colliders.
        BurstTire tire = vehicle.wheelsArray[0].gameObject.AddComponent<BurstTire>();
        tire.simpleVehicleController = vehicle;
        tire.sMToBeStop = path;
        tire.animation_ = crash;
        tire.nameOfAnim = "CarCrash";
        tire.isGang = isGang;
        tire.isCharacterEscaped = isCharacterEscaped;
        tire.carDoorAnim = Animated("Door", car.transform);
        tire.enemyChar = enemy;
        // SetParent keeps the enemy's world position by default.
        enemy.transform.SetParent(car.transform);
        // The driving state set in CarEnemy picks the case. A driver rides the car's mover and
        // fails the level at the path end, while a passenger is hidden and handed to StopCar
        // there.
        if (enemy.startAnimState == CharacterAnimEnum.Driving)
        {
            enemy.isOnVehicle = true;
            enemy.vehicleAnim = crash;
            enemy.vehicleSM = path;
            enemy.vehicleTiresScript = vehicle;
            path.endOfPath.AddListener(vehicle.ReachedEndPoint_LevelFailed);
        }
        else
        {
            enemy.gameObject.SetActive(false);
            path.endOfPath.AddPersistentListener<GameObject>(vehicle.StopCar, enemy.gameObject);
        }
        return tire;
    }

    /// <summary>Enemy 1 holds the hostage; both stay put until the shot.</summary>
    static void Hostage(LevelScript level, GamePlayManager gpm)
    {
        level.isHostageLevel = true;
        HostageMechanism hostage = level.gameObject.AddComponent<HostageMechanism>();
        // Index 5 is not a shooting level, so Enemy 1 is a walking character at (-10, 0, 60) with
        // a CharacterBehaviour.
        hostage.enemyCharacterBehaviour = level.transform.Find("Enemy 1").GetComponent<CharacterBehaviour>();
        hostage.enemyCharacterBehaviour.startAnimState = CharacterAnimEnum.Alert_02;
        // The hostage stands 1 unit beside him, at (-9, 0, 60).
        hostage.hostageCharacterBehaviour = GamePlayScene.Character("Hostage", level, CharacterTypeEnum.CIVILIANFEMALE, new Vector3(-9f, 0f, 60f), gpm);
        hostage.hostageCharacterBehaviour.startAnimState = CharacterAnimEnum.hostage_idle;
        hostage.hostageCharacterBehaviour._alertAnimState = CharacterAnimEnum.hostage_action;
        hostage.hostageCharacterBehaviour._runAnimState = CharacterAnimEnum.fast_run_inPlace_Girl;
    }

    /// <summary>Enemy 1 aims a laser at the camera as soon as he starts shooting.</summary>
    static void Sniper(LevelScript level, GamePlayManager gpm)
    {
        // Index 8 is not a shooting level, so Enemy 1 has a CharacterBehaviour.
        CharacterBehaviour sniper = level.transform.Find("Enemy 1").GetComponent<CharacterBehaviour>();
        sniper.startAnimState = CharacterAnimEnum.Shoot;
        sniper.isLaserEnemy = true;
        // gpm.cameras is filled by GamePlayScene.Player, which runs before the levels are built.
        Transform camera = gpm.cameras[0].transform;
        StartFiring firing = sniper.gameObject.AddComponent<StartFiring>();
        firing.parent = Make("Rifle", sniper.transform).transform;
        firing.mainCamTransform = camera;
        sniper.startFiringLaser = firing;

        // The laser object carries the LineRenderer that SniperLineDrawing below draws with.
        LaserScopeCSharp laser = Make("Laser", firing.parent).AddComponent<LineRenderer>().gameObject.AddComponent<LaserScopeCSharp>();
        firing.laserHandler = laser;
        laser.mainCamTransform = camera;
        laser.positionOfLaserHitting = Spot("Laser Aim", Vector3.zero, camera);
        // Spot put the aim point at world zero, and this moves it 1 unit ahead of the camera in
        // the camera's local space.
        laser.positionOfLaserHitting.localPosition = new Vector3(0f, 0f, 1f);
        laser.PlayerHitSpawnPoints = Make("Player Hit Points", level.transform).transform;
        // Hit Point 1 ends at local x -0.5 and Hit Point 2 at 0.5, overriding the world position
        // that Spot set.
        for (int i = 1; i <= 2; i++)
            Spot("Hit Point " + i, new Vector3(i == 1 ? -0.5f : 0.5f, 0f, 0f), laser.PlayerHitSpawnPoints).localPosition = new Vector3(i == 1 ? -0.5f : 0.5f, 0f, 0f);
        SniperLineDrawing line = laser.gameObject.AddComponent<SniperLineDrawing>();
        line.line = laser.GetComponent<LineRenderer>();
        line.gameObject1 = laser.gameObject;
        // The line runs from the laser to the first hit point.
        line.gameObject2 = laser.PlayerHitSpawnPoints.GetChild(0).gameObject;
    }

    /// <summary>A bomber needs a headshot; any other kill sets off his explosive.</summary>
    static void Bomber(CharacterBehaviour bomber)
    {
        bomber.HeadshotKill = true;
        bomber._bombDeathAnimState = CharacterAnimEnum.flying_back_death;
        // The explosive starts as an inactive child of the bomber.
        bomber.explosiveObject = Add<ExplosiveObject>("Explosive", bomber.transform, false);
    }

    /// <summary>Prisoners are copied from the prefabs, which wait under an inactive holder outside the level.</summary>
    static void Prison(LevelScript level, GamePlayManager gpm, Transform prefabs)
    {
        PrisonEscapeLevel prison = level.gameObject.AddComponent<PrisonEscapeLevel>();
        prison._gpManager = gpm;
        prison._prisonersArr = new System.Collections.Generic.List<GameObject>();
        for (int i = 1; i <= 3; i++)
        {
            // Prisoners stand at x -10, 0 and 10, at z 70.
            CharacterBehaviour prisoner = GamePlayScene.Character("Prisoner " + i, level, CharacterTypeEnum.ENEMY, new Vector3(-20f + 10f * i, 0f, 70f), gpm);
            // Character listed the prisoner with the level, so he is taken off that list. He is
            // then parked under the inactive prefab holder, keeping his world position, while his
            // path spots stay under the level.
            level._characters.Remove(prisoner.gameObject);
            prisoner.transform.SetParent(prefabs);
            prison._prisonersArr.Add(prisoner.gameObject);
        }
    }
}
