/*
 * Builds the gameplay scene and hands every piece to GamePlayManager: a fresh sound manager and ad
 * helper, and a canvas with the hidden header, the HUD, the objective and pause screens and two
 * level-end screens. Then come the player, the skyboxes and, for each level, a player spot and a
 * level. The player is built before the levels because LevelMechanisms reads gpm.cameras for the
 * sniper level. Level makes the plain enemies, a civilian and a police officer, then calls
 * LevelMechanisms.Add, which also uses Character for the extra characters it places.
 */
using SingleSceneTemplate;
using SWS;
using UnityEngine;
using UnityEngine.UI;
using static Build;

/// <summary>
/// The gameplay scene: the player, the screens of a level, and the thirty levels with their characters,
/// wired as the scene holds them.
/// </summary>
public static class GamePlayScene
{
    /// <summary>Enemies stand on the layer the bullet-time shot looks for; civilians and police on another.</summary>
    public const int EnemyLayer = 13;
    public const int CivilianLayer = 12;

    public static void Build()
    {
        MenuScenes.SoundManager();
        // Kept in a local for the Skip Level button's handler below.
        PELDERIXAdSdkHelper helper = Add<PELDERIXAdSdkHelper>("AdSdkHelper");
        GamePlayManager gpm = Add<GamePlayManager>("GamePlayManager");
        Transform canvas = Make("Canvas").transform;
        // With a null helper, Header returns after its coin and XP texts, with no settings or coin
        // dialog, and the header then starts hidden.
        gpm._headerFooterScript = MenuScenes.Header(canvas, null);
        gpm._headerFooterScript.gameObject.SetActive(false);

        GamePlayUIManager hud = Add<GamePlayUIManager>("HUD", canvas, false);
        gpm._gamePlayUIManager = hud;
        hud.healthText = Text("Health", hud.transform);
        hud.clipText = Text("Clip", hud.transform);
        hud.killCountText = Text("Kills", hud.transform);
        hud.healthBar = Make("Health Bar", hud.transform, false);
        hud.healthBarFiller = Add<Image>("Health Filler", hud.healthBar.transform);
        hud.bloodImage = Make("Blood", hud.transform, false);
        hud.mirrorImage = Make("Broken Glass", hud.transform, false);
        Button("Pause", hud.transform, hud.pauseButtonAction);
        // The cast picks the plain overload. Both listeners run on one click in the order added,
        // ButtonDown then ButtonUp, so a click is a press and a release.
        Button zoom = Button("Zoom", hud.transform, (UnityEngine.Events.UnityAction)null);
        zoom.onClick.AddListener(() => hud.ButtonDown(zoom.gameObject));
        zoom.onClick.AddListener(() => hud.ButtonUp(zoom.gameObject));

        ObjectiveScreen objective = Add<ObjectiveScreen>("Objective", canvas, false);
        gpm._objectiveScript = objective;
        // The clip fires PlayLevelSound at 0 s, and the PlaySound component on the same object is
        // what receives that message.
        Clip(objective.gameObject, ("PlayLevelSound", 0f)).AddComponent<PlaySound>();
        objective.objectiveText = Text("Objective Text", objective.transform);
        objective.coinsText = Text("Coins", objective.transform);
        objective.xpText = Text("XP", objective.transform);
        // Tagged buttons use the overload that passes the button itself to the handler.
        Button("Start", objective.transform, objective.buttonClick, Constants.TAG_BTN_OBJECTIVE_START);

        PauseScrene pause = Add<PauseScrene>("Pause Screen", canvas, false);
        gpm._pauseScript = pause;
        pause.gpText = Text("Objective Text", pause.transform);
        // The three pause buttons share one handler and differ only in name and tag.
        Button("Resume", pause.transform, pause.buttonClick, Constants.TAG_BTN_PAUSE_RESUME);
        Button("Restart", pause.transform, pause.buttonClick, Constants.TAG_BTN_PAUSE_RESTART);
        Button("Home", pause.transform, pause.buttonClick, Constants.TAG_BTN_PAUSE_HOME);

        gpm._levelFailScript = LevelEnd("Level Failed", canvas, false);
        // Added after LevelEnd, so only the fail screen has it. It passes 1 to the video call,
        // where the header's Free Coins button passes 0.
        Button("Skip Level", gpm._levelFailScript.transform, () => helper.WatchVideoButtonClicked(1));
        gpm._levelCompleteScript = LevelEnd("Level Complete", canvas, true);

        Player(gpm);
        // Blank named materials stand in the skybox fields.
        gpm._daySkyBox = new Material { name = "Day Sky" };
        gpm._nightSkyBox = new Material { name = "Night Sky" };

        Transform world = Make("World").transform;
        // An inactive holder: the prison levels park their prisoners under it, where they stay
        // inactive.
        Transform prefabs = Make("Prefabs", null, false).transform;
        // One spot per level, all at (0, 10, 0) under World. The arrays are 0-based while the
        // names count from 1.
        gpm._playerTransforms = Each(SessionManager.totalLevels, i => Spot("Player Spot " + (i + 1), new Vector3(0f, 10f, 0f), world));
        gpm._levelsArr = Each(SessionManager.totalLevels, i => Level(i, world, gpm, prefabs));
    }

    static LevelCompleteFail LevelEnd(string name, Transform canvas, bool complete)
    {
        LevelCompleteFail screen = Add<LevelCompleteFail>(name, canvas, false);
        // Only the complete screen gets the scratch clip (play at 0 s, stop at 1 s), the XP and
        // coin texts and Next. The fail screen gets a hint text instead.
        if (complete)
        {
            Clip(screen.gameObject, ("PlayScratchSound", 0f), ("StopScratchSound", 1f)).AddComponent<ScratchHandler>();
            screen.txt_xp = Text("XP", screen.transform);
            screen.txt_coins = Text("Coins", screen.transform);
            Button("Next", screen.transform, screen.LevelCompleteFail_ButtonAction, Constants.TAG_BTN_LVLEND_NEXT);
        }
        else
        {
            screen.txt_failHint = Text("Hint", screen.transform);
        }
        // Retry and Home go on both screens with the same shared handler.
        Button("Retry", screen.transform, screen.LevelCompleteFail_ButtonAction, Constants.TAG_BTN_LVLEND_RETRY);
        Button("Home", screen.transform, screen.LevelCompleteFail_ButtonAction, Constants.TAG_BTN_LVLEND_HOME);
        return screen;
    }

    /// <summary>The player with its cameras and one weapon per store gun after the unarmed slot.</summary>
    static void Player(GamePlayManager gpm)
    {
        GameObject player = Make("Player");
        gpm.sniper3DFPSMain = player;
        gpm.fpsPlayerScript = player.AddComponent<FPSPlayer>();
        gpm.playerWeapons = player.AddComponent<PlayerWeapons>();
        gpm.inputControlHandler = player.AddComponent<InputControl>();
        // FPSPlayer gets its PlayerWeapons directly, and Host.Shoot reaches the current weapon
        // through this link.
        gpm.fpsPlayerScript.PlayerWeaponsComponent = gpm.playerWeapons;
        Camera main = Add<Camera>("Main Camera", player.transform);
        // The MainCamera tag is what Camera.main looks up.
        main.tag = "MainCamera";
        Camera weaponCamera = Add<Camera>("Weapon Camera", player.transform);
        gpm.fpsPlayerScript.weaponCameraObj = weaponCamera.gameObject;
        // Index 0 is the main camera, which Sniper in LevelMechanisms takes as gpm.cameras[0].
        gpm.cameras = new[] { main, weaponCamera };
        // Clip size per gun: Gun 1 holds 5 and Gun 4 holds 10.
        int[] clips = { 5, 6, 8, 10 };
        gpm.playerWeapons.weaponOrder = Each(5, i =>
        {
            // Slot 0 is the unarmed object and slots 1 to 4 are guns, all inactive children of the
            // weapon camera.
            if (i == 0)
                return Make("Unarmed", weaponCamera.transform, false);
            WeaponBehavior gun = Add<WeaponBehavior>("Gun " + i, weaponCamera.transform, false);
            // The index is i - 1 because slot 0 has no gun. The chained assignment starts each gun
            // with a full clip.
            gun.bulletsPerClip = gun.bulletsLeft = clips[i - 1];
            gun.weaponEffects = gun.gameObject.AddComponent<WeaponEffects>();
            gun.weaponMesh = Animated("Mesh", gun.transform).gameObject;
            gun.muzzleFlash = Make("Muzzle Flash", gun.transform, false).transform;
            gun.bullet = Add<Bullet>("Bullet", gun.transform, false).gameObject;
            return gun.gameObject;
        });
    }

    /// <summary>Level i: its target's enemies, one civilian, one police officer and its own mechanism.</summary>
    static GameObject Level(int index, Transform world, GamePlayManager gpm, Transform prefabs)
    {
        LevelScript level = Add<LevelScript>("Level " + (index + 1), world, false);
        // Even indexes are day: index 0 (Level 1) is day and index 1 (Level 2) is night.
        level.isDay = index % 2 == 0;
        // Both lists exist before any character is made, since Character adds to _characters and
        // Vehicle adds to _sMs.
        level._characters = new System.Collections.Generic.List<GameObject>();
        level._sMs = new System.Collections.Generic.List<splineMove>();
        // Shooting levels get kit enemies that shoot back in place of walking characters.
        bool shooting = System.Array.IndexOf(LevelMechanisms.ShootingLevels, index) >= 0;
        for (int k = 0; k < LevelMechanisms.PlainEnemies(index); k++)
        {
            // Enemies stand 5 apart along x, starting from -10 at z 60: k 0 is at -10 and k 2 is
            // at 0.
            Vector3 at = new Vector3(-10f + 5f * k, 0f, 60f);
            if (shooting)
                LevelMechanisms.Shooter("Enemy " + (k + 1), level, at);
            else
                Character("Enemy " + (k + 1), level, CharacterTypeEnum.ENEMY, at, gpm);
        }
        Character("Civilian", level, CharacterTypeEnum.CIVILIANMALE, new Vector3(10f, 0f, 55f), gpm);
        Character("Police", level, CharacterTypeEnum.POLICE, new Vector3(15f, 0f, 65f), gpm);
        // Runs last, since the mechanisms look up the enemies made above by name, such as Enemy 1.
        LevelMechanisms.Add(index, level, gpm, prefabs);
        return level.gameObject;
    }

    /// <summary>
    /// A character walking a straight path after its idle wait; its death reaches its own behaviour and
    /// the manager, and an enemy's path end is his escape.
    /// </summary>
    public static CharacterBehaviour Character(string name, LevelScript level, CharacterTypeEnum type, Vector3 at, GamePlayManager gpm)
    {
        // The character is a child of the level, so it shares the level's active state.
        GameObject go = Make(name, level.transform);
        go.transform.position = at;
        // The layer decides whether the bullet-time shot picks the character up, and the head
        // copies it below.
        go.layer = type == CharacterTypeEnum.ENEMY ? EnemyLayer : CivilianLayer;
        go.AddComponent<Animation>();
        go.AddComponent<CapsuleCollider>();
        splineMove path = go.AddComponent<splineMove>();
        // The mover is left disabled here. The two waypoints below give a straight 60-unit path
        // along x from the starting point.
        path.enabled = false;
        path.waypoints = new[] { Spot(name + " Path Start", at, level.transform), Spot(name + " Path End", at + new Vector3(60f, 0f, 0f), level.transform) };
        S3DCharacterDamage damage = go.AddComponent<S3DCharacterDamage>();
        CharacterBehaviour character = go.AddComponent<CharacterBehaviour>();
        character.type = type;
        character._walkSpeed = 1.5f;
        character._runSpeed = 4f;
        character.timeBeforeWalk = 3;
        character.timeBeforeRun = 1;
        character.startAnimState = CharacterAnimEnum.unarmed_idle_01;
        character._alertAnimState = CharacterAnimEnum.Alert_02;
        character._deathAnimState = CharacterAnimEnum.standing_death_forward_01;
        character._runAnimState = CharacterAnimEnum.standard_run_inPlace;
        // A second collider sits 1.7 above the character's origin, tagged Head and on the
        // character's layer.
        GameObject head = Make("Head", go.transform);
        head.transform.localPosition = new Vector3(0f, 1.7f, 0f);
        head.tag = "Head";
        head.layer = go.layer;
        head.AddComponent<CapsuleCollider>();
        // A fresh event gets two listeners, invoked in the order added: first the character's own
        // handler, then the manager's.
        damage.OnDie = new S3DCharacterDamage.OnDieEvent();
        damage.OnDie.AddListener(character.S3DCharacterDamage_onDie);
        damage.OnDie.AddListener(gpm.S3DCharacterDamage_onDie);
        // Only enemies get the escape listener at the path end, and the mover hands it the
        // character's own object.
        if (type == CharacterTypeEnum.ENEMY)
            path.endOfPath.AddPersistentListener<GameObject>(character.characterEscaped, go);
        level._characters.Add(go);
        return character;
    }
}
