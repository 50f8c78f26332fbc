/*
 * Runs one gameplay level. Awake places the player rig at the spawn transform for
 * SessionManager.currentLevelNumber, fills the objective screen and selects the gun, and Start
 * activates the matching level object and caches its LevelScript. OnEnable subscribes handlers to
 * static events from the UI, weapons, characters and vehicles. Kill, escape and death handlers
 * feed the isLevelEnd flag and LevelEndCR, which waits and then shows the complete or fail screen
 * at most once. Button handlers on the objective, pause and end screens set SessionManager fields
 * such as loadingSceneIndex and then load LoadingScene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using SingleSceneTemplate;
using UnityEngine.SceneManagement;

public class GamePlayManager : MonoBehaviour
{

	public delegate void GamePlayBtnEvent (Button btn);
	public static event GamePlayBtnEvent OnGamePlayBtnEvent;

	public delegate void RestartEvent ();
	public static event RestartEvent OnRestartEvent;

	public delegate void HomeBtnEvent ();
	public static event HomeBtnEvent OnHomeBtnEvent;

	/// <summary>
	/// Raised in S3DCharacterDamage_onDie for each killed enemy; a true result fails the level.
	/// With several subscribers, only the last one's return value counts, as with any multicast
	/// delegate that returns a value.
	/// </summary>
	public delegate bool WrongEnemyKilled (GameObject killedGuy);
	public static event WrongEnemyKilled onWrongEnemyKilled;

	/// <summary>
	/// Raised when the objective screen's start button is pressed, before the screens switch to the
	/// HUD.
	/// </summary>
	public delegate void StartGamePlay ();
	public static event StartGamePlay OnStartGamePlay;

	public int currentLevelForDebug = 4;
	public bool ISDEBUGMODE;

    public GamePlayUIManager _gamePlayUIManager;

    public LevelCompleteFail _levelFailScript;

	public LevelCompleteFail _levelCompleteScript;

    public HeaderFooter _headerFooterScript;

    public ObjectiveScreen _objectiveScript;
    
    public PauseScrene _pauseScript;

	public PlayerWeapons playerWeapons;

	public InputControl inputControlHandler;

    public FPSPlayer fpsPlayerScript;
    
    public GameObject sniper3DFPSMain;
    
    /// <summary>
    /// Indexed by SessionManager.currentLevelNumber, as is _playerTransforms, so both need one
    /// entry per level; each level object must carry a LevelScript.
    /// </summary>
    public GameObject[] _levelsArr;
    
    public Transform[] _playerTransforms;
    
    /// <summary>
    /// Index 1 is turned off on player death and every entry is turned off during bullet time, so
    /// the array needs at least two cameras.
    /// </summary>
    public Camera[] cameras;

	public Material _daySkyBox;

	public Material _nightSkyBox;
    
    [HideInInspector]
    public LevelScript _currentLevelScript;

    /// <summary>
    /// Set by the first end trigger so later triggers are ignored. The success path in
    /// S3DCharacterDamage_onDie starts LevelEndCR without setting it, which is why LevelEndCR also
    /// checks SessionManager.LEVEL_END.
    /// </summary>
    private bool isLevelEnd = false;

	private string log;

	private Coroutine bloodCo = null;

	/// <summary>
	/// Awake runs before Start, so the rig is placed and the objective data filled before
	/// startGamePlay activates the level. The weapon camera stays hidden until the objective start
	/// button is pressed. The log shows the index plus one, so index 0 logs "Level 1 Started".
	/// </summary>
	void Awake()
	{
		sniper3DFPSMain.transform.position = _playerTransforms[SessionManager.currentLevelNumber].position;
		sniper3DFPSMain.transform.rotation = _playerTransforms[SessionManager.currentLevelNumber].rotation;
        fpsPlayerScript.weaponCameraObj.SetActive(false);
		populateObjectiveScreenData();
        _objectiveScript.gameObject.SetActive(true);
        _headerFooterScript.gameObject.SetActive(true);
		SetGunAndItsSpecs();

		log = "Level " + (SessionManager.currentLevelNumber + 1) + " Started";
		PELDERIXAdSdkHelper.LogScreen(log);

		SoundManager.SetMusic(SoundManager.Music.Loading, SoundManager.MusicState.Stop);
	}

	/// <summary>
	/// Every subscription here has a matching removal in OnDisable; the static events would
	/// otherwise keep calling this instance after it is gone.
	/// </summary>
	void OnEnable()
	{
		FPSPlayer.OnHit += FPSPlayer_OnUpdateHealth;
		GamePlayUIManager.OnButtonDown += GamePlayUIManager_OnButtonDown;
		GamePlayUIManager.OnButtonUp += GamePlayUIManager_OnButtonUp;
		GamePlayUIManager.OnPauseBtnEvent += GamePlayUIManager_OnPauseBtnEvent;
		LevelCompleteFail.OnLevelEndBtnEvent += LevelCompleteFail_OnLevelEndBtnEvent;
        ObjectiveScreen.onOBJbuttonclick += ObjectiveScreen_onOBJbuttonclick;
        PauseScrene.onPausebuttonclick += PauseScrene_onPausebuttonclick;

		WeaponBehavior.onBulletsUpdate += WeaponBehavior_onBulletsUpdate;
		WeaponBehavior.onFireOneShot += WeaponBehavior_onFireOneShot;
		WeaponBehavior.OnFirstShotMissed += WeaponBehavior_OnFirstShotMissed;
		
		WeaponBehavior.BulletTimeEffect += WeaponBehavior_BulletTimeEffect;

		CharacterBehaviour.OnCharacterEscaped += CharacterBehaviour_OnCharacterEscaped;
		CharacterDamage.OnCharacterDied += CharacterDamage_OnCharacterDied;
		SimpleVehicle.OnEnemyCarEscaped += SimpleVehicle_OnEnemyCarEscaped;
		BurstTire.OnEnemyCarAccident += BurstTire_OnEnemyCarAccident;

		LaserScopeCSharp.OnCharacterDied += OnPlayerDeath_Sniper;
	}

	void OnDisable()
	{
		FPSPlayer.OnHit -= FPSPlayer_OnUpdateHealth;
		GamePlayUIManager.OnButtonDown -= GamePlayUIManager_OnButtonDown;
		GamePlayUIManager.OnButtonUp -= GamePlayUIManager_OnButtonUp;
		GamePlayUIManager.OnPauseBtnEvent -= GamePlayUIManager_OnPauseBtnEvent;
		LevelCompleteFail.OnLevelEndBtnEvent -= LevelCompleteFail_OnLevelEndBtnEvent;
        ObjectiveScreen.onOBJbuttonclick -= ObjectiveScreen_onOBJbuttonclick;
        PauseScrene.onPausebuttonclick -= PauseScrene_onPausebuttonclick;

		WeaponBehavior.onBulletsUpdate -= WeaponBehavior_onBulletsUpdate;
		WeaponBehavior.onFireOneShot -= WeaponBehavior_onFireOneShot;
		WeaponBehavior.OnFirstShotMissed -= WeaponBehavior_OnFirstShotMissed;
		
		WeaponBehavior.BulletTimeEffect -= WeaponBehavior_BulletTimeEffect;

		CharacterBehaviour.OnCharacterEscaped -= CharacterBehaviour_OnCharacterEscaped;
		CharacterDamage.OnCharacterDied -= CharacterDamage_OnCharacterDied;
		SimpleVehicle.OnEnemyCarEscaped -= SimpleVehicle_OnEnemyCarEscaped;
		BurstTire.OnEnemyCarAccident -= BurstTire_OnEnemyCarAccident;

		LaserScopeCSharp.OnCharacterDied -= OnPlayerDeath_Sniper;
	}

	void Start()
	{
		startGamePlay ();
	}

	void GamePlayUIManager_OnButtonDown (GameObject obj)
	{
		inputControlHandler.ButtonDown(obj);
	}

	void GamePlayUIManager_OnButtonUp (GameObject obj)
	{
		inputControlHandler.ButtonUp(obj);
	}

	/// <summary>
	/// Setting timeScale to 0 also freezes every WaitForSeconds coroutine, so a pending LevelEndCR
	/// or alert resumes only after Resume restores timeScale.
	/// </summary>
	void GamePlayUIManager_OnPauseBtnEvent ()
	{
		SoundManager.PlayFX(SoundManager.FX.ButtonClick);
		Time.timeScale = 0;
		SoundManager.SetMusic(SoundManager.Music.GamePlay, SoundManager.MusicState.Pause);
        _pauseScript.gpText.text = EconomyManager._objectiveTxts[SessionManager.currentLevelNumber];
		_pauseScript.gameObject.SetActive(true);

		PELDERIXAdSdkHelper.ShowAd(3);
	}

	/// <summary>
	/// Retry reloads gameplay on the same level, Home returns to screen 0 of GameScene with an ad,
	/// and Next advances the level and wraps to 0 past the last entry of _killCountArr (with 30
	/// entries, 29 becomes 30 and then 0). A button with none of these tags still submits the score
	/// and loads LoadingScene with loadingSceneIndex unchanged.
	/// </summary>
	void LevelCompleteFail_OnLevelEndBtnEvent (Button btn)
	{
		SoundManager.PlayFX(SoundManager.FX.ButtonClick);

		if(btn.CompareTag(Constants.TAG_BTN_LVLEND_RETRY))
		{
			SessionManager.loadingSceneIndex = Constants.SceneNameEnum.GamePlayScene;
			SessionManager.LEVEL_END = false;
			
		}
		else if(btn.CompareTag(Constants.TAG_BTN_LVLEND_HOME))
		{
			SessionManager.LEVEL_END = false;
			SessionManager.screenNo = 0;
			SessionManager.shouldEnableLevelSelection = false;
			SessionManager.loadingSceneIndex = Constants.SceneNameEnum.GameScene;
			PELDERIXAdSdkHelper.ShowAd(1);
		}
		else if(btn.CompareTag(Constants.TAG_BTN_LVLEND_NEXT))
		{
			SessionManager.LEVEL_END = false;
			SessionManager.screenNo = 1;
			SessionManager.currentLevelNumber += 1;
			if(SessionManager.currentLevelNumber > EconomyManager._killCountArr.Length - 1)
			{
				SessionManager.currentLevelNumber = 0;
			}
			SessionManager.shouldEnableLevelSelection = true;
			SessionManager.loadingSceneIndex = Constants.SceneNameEnum.GameScene;
		}

		PELDERIXAdSdkHelper.SubmitScore(Constants.GetLeaderBoardID(), HeaderFooter.Instance.TotalKills);

		SceneManager.LoadSceneAsync(Constants.SceneNameEnum.LoadingScene.ToString());
	}

	/// <summary>
	/// The unlocked-level pref moves forward only when the current level is the highest unlocked
	/// one, and is capped at totalLevels - 1; with 30 levels, skipping level 29 keeps it at 29. The
	/// level index then wraps to 0 past the end of _killCountArr, and GamePlayScene is reloaded for
	/// it.
	/// </summary>
	public void WatchVideoToSkipLevel()
	 {
		 if (SessionManager.currentLevelNumber == PlayerPrefs.GetInt(Constants.levelsUnlocked, 0))
		 {
			 PlayerPrefs.SetInt(Constants.levelsUnlocked, Mathf.Min(SessionManager.currentLevelNumber + 1, SessionManager.totalLevels - 1));
		 }

		 // Reset in case this runs while paused, since the pause handler sets timeScale to 0.
		 Time.timeScale = 1;
		 SessionManager.LEVEL_END = false;
		 SessionManager.currentLevelNumber += 1;

		 PELDERIXAdSdkHelper.SubmitScore(Constants.GetLeaderBoardID(), HeaderFooter.Instance.TotalKills);

		 if (SessionManager.currentLevelNumber > EconomyManager._killCountArr.Length - 1)
		 {
			 SessionManager.currentLevelNumber = 0;
		 }
		 SessionManager.loadingSceneIndex = Constants.SceneNameEnum.GamePlayScene;
		 SceneManager.LoadSceneAsync(Constants.SceneNameEnum.LoadingScene.ToString());
	 }

	/// <summary>
	/// The value goes straight into the health bar fill; at 0 or below the blood overlay is shown
	/// as well.
	/// </summary>
	void FPSPlayer_OnUpdateHealth (float val)
	{
		_gamePlayUIManager.UpdateHealthFiller(val);
		if(val <= 0)
		{
			_gamePlayUIManager.bloodImage.SetActive(true);
		}
	}

	void WeaponBehavior_OnUpdateAmmo (string str)
	{
		_gamePlayUIManager.UpdateText("Ammo", str);
	}

	/// <summary>
	/// Shows kills against the level target, for example "3/5" when killCount is 3 and
	/// _killCountArr holds 5 for this level.
	/// </summary>
	void OnUpdateKillCount ()
	{

		_gamePlayUIManager.UpdateText("Kills", _currentLevelScript.killCount.ToString() + "/" + EconomyManager._killCountArr[SessionManager.currentLevelNumber].ToString());
	}

	/// <summary>
	/// Each shot schedules its own alert two seconds later in scaled time, so rapid shots queue
	/// several alertAllcharacters calls.
	/// </summary>
	void WeaponBehavior_onFireOneShot ()
	{
		StartCoroutine(AlertEnvironment());
	}

	IEnumerator AlertEnvironment()
	{
		yield return new WaitForSeconds(2f);

		if(_currentLevelScript != null)
		{
			_currentLevelScript.alertAllcharacters();
		}
	}

	/// <summary>
	/// Only the start tag is handled; any other button just plays the click sound.
	/// _currentLevelScript is set in Start, so this press must come after Start has run.
	/// </summary>
	void ObjectiveScreen_onOBJbuttonclick (Button btn)
	{
		SoundManager.PlayFX(SoundManager.FX.ButtonClick);

		if(btn.CompareTag(Constants.TAG_BTN_OBJECTIVE_START))
		{
			if(OnStartGamePlay != null)
			{
				OnStartGamePlay();
			}

			_objectiveScript.gameObject.SetActive(false);
			_headerFooterScript.gameObject.SetActive(false);
			_gamePlayUIManager.gameObject.SetActive(true);

         fpsPlayerScript.weaponCameraObj.SetActive(true);

			_currentLevelScript.startGame();

			SoundManager.SetMusic(SoundManager.Music.GamePlay, SoundManager.MusicState.Play);
		}

		
	}

	void WeaponBehavior_onBulletsUpdate (int totalBullets, int bulletsLeft)
	{	
		_gamePlayUIManager.updateRemainingBullets(totalBullets, bulletsLeft);

	}	

	/// <summary>
	/// Removes the dead character from the level's list, then decides by type: police and civilian
	/// kills fail the level, as do enemies flagged by onWrongEnemyKilled and enemies that required
	/// a headshot but took none. Only the remaining enemy kills raise killCount. characterObj needs
	/// both CharacterBehaviour and S3DCharacterDamage components.
	/// </summary>
	public void S3DCharacterDamage_onDie (GameObject characterObj)
	{
		_currentLevelScript._characters.Remove(characterObj);		

		CharacterBehaviour characterBehaviorComponent = characterObj.GetComponent<CharacterBehaviour>();
		S3DCharacterDamage s3dCharacterDamageComponent = characterObj.GetComponent<S3DCharacterDamage>();

		if(characterBehaviorComponent.type == CharacterTypeEnum.POLICE)
		{	
			if(isLevelEnd == false)
			{
				isLevelEnd = true;
						_levelFailScript.txt_failHint.text = Constants.LevelFailHintTexts( Constants.LevelFailHintEnum.POLICE_KILL );	
				StartCoroutine(LevelEndCR(3f, false));
			}
			return;
		}
		else 
		if(characterBehaviorComponent.type == CharacterTypeEnum.CIVILIANFEMALE || characterBehaviorComponent.type == CharacterTypeEnum.CIVILIANMALE)
		{	
			if(isLevelEnd == false)
			{
				isLevelEnd = true;
						_levelFailScript.txt_failHint.text = Constants.LevelFailHintTexts( Constants.LevelFailHintEnum.INNOCENTKILL );	
				StartCoroutine(LevelEndCR(3f, false));
			}

			// In hostage levels a civilian death also alerts the enemy, even though the level has
			// already been failed.
			if(_currentLevelScript.isHostageLevel)
			{
				_currentLevelScript.gameObject.GetComponent<HostageMechanism>().AlertEnemy();
			}
			return;
		}
		else 
		if(characterBehaviorComponent.type == CharacterTypeEnum.ENEMY)
		{	
			// With no subscriber the kill counts as a correct enemy.
			if(onWrongEnemyKilled != null && onWrongEnemyKilled(characterObj))
			{
				if(isLevelEnd == false)
				{
					isLevelEnd = true;
							_levelFailScript.txt_failHint.text = Constants.LevelFailHintTexts( Constants.LevelFailHintEnum.WRONG_GUY );	
					StartCoroutine(LevelEndCR(3f, false));
				}

				return;
			}
			else
			{
				if(characterBehaviorComponent.HeadshotKill && !s3dCharacterDamageComponent.hitHeadShot)
				{
					if(isLevelEnd == false)
					{
						isLevelEnd = true;
						_levelFailScript.txt_failHint.text = Constants.LevelFailHintTexts( Constants.LevelFailHintEnum.HEADSHOT );	
						StartCoroutine(LevelEndCR(3f, false));
					}

					return;
				}

				// The first-kill and first-headshot prefs are only read here, so the unlock call
				// repeats on every qualifying kill while they stay 0.
				if(PlayerPrefs.GetInt(Constants.firstKill, 0) == 0)
				{
					PELDERIXAdSdkHelper.UnlockAchievement(Constants.GetAchievementID(Constants.AchievementID.FirstKill));
				}
				if(s3dCharacterDamageComponent.hitHeadShot && PlayerPrefs.GetInt(Constants.firstHeadshot, 0) == 0)
				{
					PELDERIXAdSdkHelper.UnlockAchievement(Constants.GetAchievementID(Constants.AchievementID.FirstHeadShot));
				}

				if(_currentLevelScript.isHostageLevel)
				{
					_currentLevelScript.gameObject.GetComponent<HostageMechanism>().AlertHostage();
				}

				// Completes the level two seconds after the target count is reached; isLevelEnd is
				// not set here, so repeated kills may start LevelEndCR again, and
				// SessionManager.LEVEL_END lets only the first one show a screen.
				if(EnemyKillCOuntHelper()){
					StartCoroutine(LevelEndCR(2f, true));
				}
			}
		}
	}

	/// <summary>
	/// Resume undoes the pause. Home and Restart request LoadingScene first and finish the rest of
	/// this call, adding this level's kills to TotalKills only when the level has not already
	/// ended.
	/// </summary>
	void PauseScrene_onPausebuttonclick (Button btn)
	{
		SoundManager.PlayFX(SoundManager.FX.ButtonClick);

		if(btn.CompareTag(Constants.TAG_BTN_PAUSE_RESUME))
		{
			Time.timeScale = 1;
            _pauseScript.gameObject.SetActive(false);
			SoundManager.SetMusic(SoundManager.Music.GamePlay, SoundManager.MusicState.UnPause);
		}
		else if(btn.CompareTag(Constants.TAG_BTN_PAUSE_HOME))
		{
			SessionManager.LEVEL_END = false;
			SessionManager.screenNo = 0;
			SessionManager.shouldEnableLevelSelection = false;
			SessionManager.loadingSceneIndex = Constants.SceneNameEnum.GameScene;
			SceneManager.LoadScene(Constants.SceneNameEnum.LoadingScene.ToString());

			if(!isLevelEnd)
			{
				HeaderFooter.Instance.TotalKills += _currentLevelScript.killCount;
			}

			PELDERIXAdSdkHelper.SubmitScore(Constants.GetLeaderBoardID(), HeaderFooter.Instance.TotalKills);

			SoundManager.SetMusic(SoundManager.Music.GamePlay, SoundManager.MusicState.Stop);

			// Counts Home presses in a pref and shows an ad on even counts: presses 1, 3, 5 see an
			// ad and presses 2, 4 do not.
			int countHome = PlayerPrefs.GetInt(Constants.showAdLevelPause, 0);
			if(countHome % 2 == 0)
			{
				PELDERIXAdSdkHelper.ShowAd(1);
			}

			countHome += 1;
			PlayerPrefs.SetInt(Constants.showAdLevelPause, countHome);
		}
		else if(btn.CompareTag(Constants.TAG_BTN_PAUSE_RESTART))
		{
			SessionManager.LEVEL_END = false;
			SessionManager.loadingSceneIndex = Constants.SceneNameEnum.GamePlayScene;
			SceneManager.LoadScene(Constants.SceneNameEnum.LoadingScene.ToString());

			if(!isLevelEnd)
			{
				HeaderFooter.Instance.TotalKills += _currentLevelScript.killCount;
			}

			PELDERIXAdSdkHelper.SubmitScore(Constants.GetLeaderBoardID(), HeaderFooter.Instance.TotalKills);

			SoundManager.SetMusic(SoundManager.Music.GamePlay, SoundManager.MusicState.Stop);
		}
	}

	/// <summary>
	/// Any character escape fails the level, whatever its type.
	/// </summary>
	void CharacterBehaviour_OnCharacterEscaped(GameObject character)
	{
		if(isLevelEnd == false)
		{
			isLevelEnd = true;
					_levelFailScript.txt_failHint.text = Constants.LevelFailHintTexts( Constants.LevelFailHintEnum.CRIMINAL_ESCAPED );
			StartCoroutine(LevelEndCR(3f, false));
		}
	}

	/// <summary>
	/// Counts a kill from CharacterDamage and completes the level three seconds after the target is
	/// reached.
	/// </summary>
	void CharacterDamage_OnCharacterDied()
	{
		if(EnemyKillCOuntHelper())
		{
			if(isLevelEnd == false)
			{
				isLevelEnd = true;
				StartCoroutine(LevelEndCR(3f, true));
			}
		}
	}

	/// <summary>
	/// An enemy car accident completes the level at once, whatever the kill count.
	/// </summary>
	void BurstTire_OnEnemyCarAccident()
	{
		if(isLevelEnd == false)
		{
			isLevelEnd = true;
			StartCoroutine(LevelEndCR(3f, true));
		}
	}
	void SimpleVehicle_OnEnemyCarEscaped ()
	{
		if(isLevelEnd == false)
		{
			isLevelEnd = true;
					_levelFailScript.txt_failHint.text = Constants.LevelFailHintTexts( Constants.LevelFailHintEnum.CRIMINAL_CAR_ESCAPED );
			StartCoroutine(LevelEndCR(3f, false));
		}
	}

	/// <summary>
	/// Increments killCount, refreshes the HUD and returns true once the count reaches the target;
	/// with a target of 5, the fifth kill and every later one return true.
	/// </summary>
	bool EnemyKillCOuntHelper()
	{
		_currentLevelScript.killCount += 1;
		OnUpdateKillCount();
		if(_currentLevelScript.killCount >= EconomyManager._killCountArr[SessionManager.currentLevelNumber])
		{
			return true;
		}

		return false;
	}

	/// <summary>
	/// The sniper and AK deaths run the same steps and differ only in the fail hint: glass sound,
	/// mirror overlay, camera 1 off, and the fail screen two seconds later.
	/// </summary>
	void OnPlayerDeath_Sniper()
	{
		if(isLevelEnd == false)
		{
			isLevelEnd = true;
			_levelFailScript.txt_failHint.text = Constants.LevelFailHintTexts( Constants.LevelFailHintEnum.SNIPER_DEATH );	
			SoundManager.PlayFX(SoundManager.FX.GlassBreak);
			_gamePlayUIManager.mirrorImage.SetActive(true);
			cameras[1].enabled = false;
			StartCoroutine(LevelEndCR(2f, false));
		}
	}

    public void OnPlayerDeath_AK()
    {
        if (isLevelEnd == false)
        {
            isLevelEnd = true;
            _levelFailScript.txt_failHint.text = Constants.LevelFailHintTexts(Constants.LevelFailHintEnum.PLAYER_DEATH);
            SoundManager.PlayFX(SoundManager.FX.GlassBreak);
            _gamePlayUIManager.mirrorImage.SetActive(true);
            cameras[1].enabled = false;
            StartCoroutine(LevelEndCR(2f, false));
        }
    }

	/// <summary>
	/// Pauses the music for the alert clip's length and lets UnPauseGP resume it. In a hostage
	/// level a first missed shot fails the level after 1.5 seconds.
	/// </summary>
	void WeaponBehavior_OnFirstShotMissed()
	{
		SoundManager.PlayFX(SoundManager.FX.Alert);
		SoundManager.SetMusic(SoundManager.Music.GamePlay, SoundManager.MusicState.Pause);
		StartCoroutine(UnPauseGP(SoundManager.Instance.alert.clip.length));

		//for hostage level
		if(_currentLevelScript.isHostageLevel && isLevelEnd == false)
		{
			isLevelEnd = true;
					_levelFailScript.txt_failHint.text = Constants.LevelFailHintTexts( Constants.LevelFailHintEnum.WASTED_BULLET );	
			StartCoroutine(LevelEndCR(1.5f, false));
		}

	}

	/// <summary>
	/// Takes over the shot only when it is the last kill needed (killCount equals target minus 1,
	/// such as 4 of 5), the hit collider is on layer 15 or 13, and the level index is not 2;
	/// otherwise it returns false and leaves the shot to the caller. When it does take over, it
	/// disables the weapon, slows the level, makes the player invulnerable and hides the HUD and
	/// all cameras.
	/// </summary>
	bool WeaponBehavior_BulletTimeEffect(WeaponEffects weaponEffectsComponent, WeaponBehavior weaponBehaviour, RaycastHit hit, GameObject BulletPrefab, float damageAmt, Vector3 directionArg, Vector3 playerPos, Transform myTransform, bool isPlayer, bool isExplosion)
	{
		if(_currentLevelScript.killCount != EconomyManager._killCountArr[SessionManager.currentLevelNumber] - 1)
		{
			return false;
		}

		if(hit.collider.gameObject.layer != 15 && hit.collider.gameObject.layer != 13)
		{
			return false;
		}

		if(SessionManager.currentLevelNumber == 2)
		{
			return false;
		}

		SoundManager.PlayFX(SoundManager.FX.Fire);
		weaponBehaviour.weaponMesh.GetComponent<Animation>().Stop();
		weaponBehaviour.enabled = false;

		StartCoroutine(BulletTimeEffectCompleted(weaponBehaviour));

		_currentLevelScript.SlowDownEnvironment();
		SoundManager.SetMusic(SoundManager.Music.GamePlay, SoundManager.MusicState.Pause);
		SoundManager.StopFX(SoundManager.FX.Alert);
		StartCoroutine(PlaySlowMo());

		fpsPlayerScript.invulnerable = true;

		HideRequiredObjects();

		// The holder copies the bullet's own pose, so reparenting leaves the bullet where it was,
		// and it then flies with the original hit data.
		GameObject tempHolder = new GameObject();
		tempHolder.name = "BulletHolder";
		tempHolder.transform.rotation = BulletPrefab.transform.rotation;
		tempHolder.transform.position = BulletPrefab.transform.position;
		BulletPrefab.transform.parent = tempHolder.transform;

		BulletPrefab.SetActive(true);

		Bullet bulletComponent = BulletPrefab.GetComponent<Bullet>();
		bulletComponent.SetAttributes (weaponEffectsComponent, hit, damageAmt, directionArg, playerPos, myTransform, isPlayer, isExplosion);

		return true;
	}

	/// <summary>
	/// Hides the muzzle flash 0.4 seconds after the weapon was disabled for bullet time.
	/// </summary>
	IEnumerator BulletTimeEffectCompleted(WeaponBehavior weaponBehaviour)
	{
		yield return new WaitForSeconds(0.4f);
		weaponBehaviour.muzzleFlash.gameObject.SetActive(false);
	}

	/// <summary>
	/// Delays the slow-motion sound by three seconds of scaled time.
	/// </summary>
	IEnumerator PlaySlowMo()
	{
		yield return new WaitForSeconds(3f);
		SoundManager.PlayFX(SoundManager.FX.SlowMo);	
	}

	void HideRequiredObjects()
	{
		_gamePlayUIManager.gameObject.SetActive(false);
		for(int i = 0; i < cameras.Length; i++)
		{
			cameras[i].enabled = false;
		}
	}

	/// <summary>
	/// Leaves the music stopped if the level ended during the alert, since LevelEndCR has stopped
	/// it.
	/// </summary>
	IEnumerator UnPauseGP(float delay)
	{
		yield return new WaitForSeconds(delay);

		if(isLevelEnd == false)
		{
			SoundManager.SetMusic(SoundManager.Music.GamePlay, SoundManager.MusicState.UnPause);
		}
	}

	/// <summary>
	/// Fills the bullet text and the "0/target" kill text 0.1 seconds after startGamePlay begins.
	/// </summary>
	IEnumerator updateGameplayUICR()
	{
		yield return new WaitForSeconds(0.1f);
        _gamePlayUIManager.updateRemainingBullets(fpsPlayerScript.PlayerWeaponsComponent.CurrentWeaponBehaviorComponent.bulletsPerClip, fpsPlayerScript.PlayerWeaponsComponent.CurrentWeaponBehaviorComponent.bulletsLeft);

		OnUpdateKillCount();
	}

	/// <summary>
	/// The delay is in scaled time, so a pause stretches it. The SessionManager.LEVEL_END check
	/// lets only the first call show a screen.
	/// </summary>
	IEnumerator LevelEndCR(float delay, bool isLevelComplete)
	{	
		yield return new WaitForSeconds(delay);

		if(SessionManager.LEVEL_END)
		{
			yield break;
		}

		SessionManager.LEVEL_END = true;

		SoundManager.SetMusic(SoundManager.Music.GamePlay, SoundManager.MusicState.Stop);
		SoundManager.StopFX(SoundManager.FX.Alert);

		if(!isLevelComplete)
		{
			_levelFailScript.gameObject.SetActive(true);
			_levelFailScript.showLevelFail();

			log = "Level " + (SessionManager.currentLevelNumber + 1) + " Failed";
		}
		else
		{
            _levelCompleteScript.gameObject.SetActive(true);
			_levelCompleteScript.showLevelComplete();

			log = "Level " + (SessionManager.currentLevelNumber + 1) + " Completed";
		}

		// Alternates interstitials using a pref counter: odd values show an ad one second later,
		// so the first end shows none and the second shows one.
		int showAd = PlayerPrefs.GetInt(Constants.showAdLevelFailComplete, 0);
		if(showAd % 2 != 0)
		{
			StartCoroutine(ShowAdWithDelay());
		}

		showAd += 1;
		PlayerPrefs.SetInt(Constants.showAdLevelFailComplete, showAd);

		PELDERIXAdSdkHelper.LogScreen(log);
	}

	IEnumerator ShowAdWithDelay()
	{
		yield return new WaitForSeconds(1);

		PELDERIXAdSdkHelper.ShowAd(2);
	}
    
    /// <summary>
    /// Copies the gun chosen in the session into the weapon slot PlayerWeapons starts with.
    /// </summary>
    public void SetGunAndItsSpecs()
    {
        playerWeapons.firstWeapon = SessionManager.currentSelectedGunIndex;
    }

	/// <summary>
	/// Activates the level object for the current index, caches its LevelScript, applies its
	/// lighting and starts the HUD refresh by coroutine name.
	/// </summary>
	void startGamePlay()
	{
        _levelsArr[SessionManager.currentLevelNumber].SetActive(true);
		_currentLevelScript = _levelsArr[SessionManager.currentLevelNumber].GetComponent<LevelScript>();
		LoadDayNightSettings();
		StartCoroutine("updateGameplayUICR");
	}

	/// <summary>
	/// Reads the objective text, coin reward and XP for the current level from EconomyManager's
	/// arrays by level index.
	/// </summary>
	void populateObjectiveScreenData()
	{
		ObjectiveScreenModel objectiveScrenDataModel = new ObjectiveScreenModel ();

		objectiveScrenDataModel.objectiveTxt = EconomyManager._objectiveTxts [SessionManager.currentLevelNumber];
		objectiveScrenDataModel.coins = EconomyManager._coinsArr[SessionManager.currentLevelNumber];
		objectiveScrenDataModel.rewardXP = EconomyManager._xpArr [SessionManager.currentLevelNumber];

		_objectiveScript._dataModel = objectiveScrenDataModel;
	}
	
	/// <summary>
	/// Day levels use the day skybox with a warm ambient of (255, 244, 214)/255; night levels use
	/// the night skybox with a flat dark gray of about 0.13.
	/// </summary>
	void LoadDayNightSettings()
	{	
		if(_currentLevelScript.isDay)
		{
			RenderSettings.skybox = _daySkyBox;
			RenderSettings.ambientLight = new Color(255f / 255f, 244 / 255f, 214 / 255f, 1f);
		}
		else
		{
			RenderSettings.skybox = _nightSkyBox;
			RenderSettings.ambientLight = new Color(0.1323529f, 0.1323529f, 0.1323529f, 1f);
		}
	}
}
