/*
 * Drives one scripted character through a start animation, a delayed walk along its spline path,
 * an alert that turns into running after a delay, and death. startCharacterBehaviour begins the
 * sequence, and onAlert and S3DCharacterDamage_onDie are the entry points from outside. The flags
 * isWalking, isRunning, isAlerted and isDead are state shared by all these methods. playAnimation
 * and the handlers set them, and they decide whether an alert pauses, resumes or starts the spline
 * mover. Alerts and escapes are announced through static events that any listener can subscribe
 * to.
 */
using UnityEngine;
using System.Collections;
using SWS;
using System.Collections.Generic;
public class CharacterBehaviour:CommonCharacterBehaviour {

    /// <summary>
    /// Signatures for the static events below; each passes the character's own GameObject.
    /// </summary>
    public delegate void CharacterAlerted(GameObject character);
    public delegate void CharacterEscaped(GameObject character);

    /// <summary>
    /// Static, so one subscription hears every CharacterBehaviour instance, and the argument tells
    /// which one fired.
    /// </summary>
    public static event CharacterEscaped OnCharacterEscaped;
    public static event CharacterAlerted OnCharacterAlert;

    /// <summary>
    /// Passed to the spline mover's ChangeSpeed: walk speed in moveAfterIdle, run speed in run()
    /// and in the run cases of playAnimation.
    /// </summary>
    public float _walkSpeed;
    public float _runSpeed;

    [Tooltip("Wait time in idle state before starting walk animation")]
    public int timeBeforeWalk;
    [Tooltip("Wait time in alert state before starting running animation")]
    public int timeBeforeRun;
    /// <summary>
    /// playAnimation sets the walk and run flags, onAlert sets isAlerted and the die handler sets
    /// isDead. Nothing in this class clears them, so a second alert or death is ignored.
    /// </summary>
    public bool isDead;
    public bool isAlerted;
    public bool isWalking;
    public bool isRunning;

    private AI characterAIScript;
    private S3DCharacterDamage characterDmgScript;
    /// <summary>
    /// Each playAnimation call plays a clip looked up by the enum member's name, so this Animation
    /// must hold clips named exactly like those members.
    /// </summary>
    Animation _animationComp;
    /// <summary>
    /// Filled in Awake from the same GameObject and may be null, which run() and moveAfterIdle
    /// check for.
    /// </summary>
    [HideInInspector]
    public splineMove _spMove;

    /// <summary>
    /// startAnimState is played by startCharacterBehaviour. The other three are set per character
    /// and played by onAlert, the die handler and run().
    /// </summary>
    public CharacterAnimEnum startAnimState;
    public CharacterAnimEnum _alertAnimState;
    public CharacterAnimEnum _deathAnimState;
    public CharacterAnimEnum _runAnimState;

    /// <summary>
    /// Last state passed to playAnimation; SlowDown uses its name to find the clip whose speed it
    /// cuts.
    /// </summary>
    CharacterAnimEnum _currentAnimstate;
    public CharacterTypeEnum type;

    public List<CharacterAnimEnum> _animationsSeq;

    /// <summary>
    /// When set and the fatal hit was not a headshot, death activates explosiveObject and replaces
    /// the death clip with _bombDeathAnimState.
    /// </summary>
    public bool HeadshotKill;
    public ExplosiveObject explosiveObject;
    public CharacterAnimEnum _bombDeathAnimState;


    /// <summary>
    /// For a rider: on death the vehicle's spline mover stops, its Animation plays its default
    /// clip, and its tire script is switched off.
    /// </summary>
    public bool isOnVehicle;
    public Animation vehicleAnim;
    public splineMove vehicleSM;
    public SimpleVehicle vehicleTiresScript;

    /// <summary>
    /// For a shooting enemy: the Shoot state starts the laser and death turns it off.
    /// </summary>
    public bool isLaserEnemy;
    public StartFiring startFiringLaser;

    /// <summary>
    /// Awake runs before Start, so the cached components are ready whenever startCharacterBehaviour
    /// or an event handler is called.
    /// </summary>
    void Awake() {
        _animationComp = GetComponent<Animation>();
        _spMove = this.GetComponent<splineMove>();
        characterDmgScript = this.GetComponent<S3DCharacterDamage>();
    }
    /// <summary>
    /// Only the unarmed_idle_01 start state schedules the delayed walk. Other start states stay in
    /// their clip until an alert or another caller changes them.
    /// </summary>
    public void startCharacterBehaviour() {

        // Started by name so that onAlert can cancel it with StopCoroutine("moveAfterIdle").
        if (startAnimState == CharacterAnimEnum.unarmed_idle_01)
            StartCoroutine("moveAfterIdle");

        if (_spMove != null)
            _spMove.enabled = true;
        

        playAnimation(startAnimState);
        
    }

    /// <summary>
    /// Walk and run states also set the flags that onAlert and run() read. fast_run_inPlace_Girl,
    /// standard_run_inPlace and Suitcase_Run also set the spline speed, while
    /// Girl_normal_run_inPlace does not. A value with no case plays nothing but still becomes the
    /// current state.
    /// </summary>
    public void playAnimation(CharacterAnimEnum animationState) {
        switch(animationState) {
            case CharacterAnimEnum.unarmed_idle_01:
                _animationComp.Play(CharacterAnimEnum.unarmed_idle_01.ToString());
                break;
            case CharacterAnimEnum.texting_while_standing:
                _animationComp.Play(CharacterAnimEnum.texting_while_standing.ToString());
                break;
            case CharacterAnimEnum.Girl_walk_inPlace:
                isWalking = true;
                _animationComp.Play(CharacterAnimEnum.Girl_walk_inPlace.ToString());
                break;
            case CharacterAnimEnum.standing_death_forward_01:
                _animationComp.Play(CharacterAnimEnum.standing_death_forward_01.ToString());
                break;
            case CharacterAnimEnum.death_from_back_headshot:
                _animationComp.Play(CharacterAnimEnum.death_from_back_headshot.ToString());
                break;
            case CharacterAnimEnum.fast_run_inPlace_Girl:
                isRunning = true;
                // _spMove is used here without a null check, so these run states need a splineMove
                // on the character.
                _spMove.ChangeSpeed(_runSpeed);
                _animationComp.Play(CharacterAnimEnum.fast_run_inPlace_Girl.ToString());
                break;
            case CharacterAnimEnum.Girl_normal_run_inPlace:
                isRunning = true;
                _animationComp.Play(CharacterAnimEnum.Girl_normal_run_inPlace.ToString());
                break;
            case CharacterAnimEnum.Alert_02:
                _animationComp.Play(CharacterAnimEnum.Alert_02.ToString());
                break;
            case CharacterAnimEnum.walking_inPlace:
                isWalking = true;
                
                _animationComp.Play(CharacterAnimEnum.walking_inPlace.ToString());
                break;
            case CharacterAnimEnum.standard_run_inPlace:
                isRunning = true;
                _spMove.ChangeSpeed(_runSpeed);
                _animationComp.Play(CharacterAnimEnum.standard_run_inPlace.ToString());
                break;
            case CharacterAnimEnum.Suitcase_idle:
                _animationComp.Play(CharacterAnimEnum.Suitcase_idle.ToString());
                break;
            case CharacterAnimEnum.Suitcase_walk:
                isWalking = true;
                _animationComp.Play(CharacterAnimEnum.Suitcase_walk.ToString());
                break;
            case CharacterAnimEnum.Suitcase_Run:
                isRunning = true;
                _spMove.ChangeSpeed(_runSpeed);
                _animationComp.Play(CharacterAnimEnum.Suitcase_Run.ToString());
                break;
            case CharacterAnimEnum.Suitcase_death:
                _animationComp.Play(CharacterAnimEnum.Suitcase_death.ToString());
                break;
            case CharacterAnimEnum.bag_exchange:
                _animationComp.Play(CharacterAnimEnum.bag_exchange.ToString());
                break;
           case CharacterAnimEnum.bage_exchange_L:
                _animationComp.Play(CharacterAnimEnum.bage_exchange_L.ToString());
                break;
           case CharacterAnimEnum.Driving:
                _animationComp.Play(CharacterAnimEnum.Driving.ToString());
                break;
            case CharacterAnimEnum.DrivingDeath:
                _animationComp.Play(CharacterAnimEnum.DrivingDeath.ToString());
                break;
            case CharacterAnimEnum.ExitCar:
                _animationComp.Play(CharacterAnimEnum.ExitCar.ToString());
                break;
            case CharacterAnimEnum.Shoot:
                
                _animationComp.Play(CharacterAnimEnum.Shoot.ToString());

                // startFiringLaser must be assigned whenever isLaserEnemy is true.
                if (isLaserEnemy) {
                    startFiringLaser.StartLaser();
                }
                break;
            case CharacterAnimEnum.front_death:
                _animationComp.Play(CharacterAnimEnum.front_death.ToString());
                break;
            case CharacterAnimEnum.right_death:
                _animationComp.Play(CharacterAnimEnum.right_death.ToString());
                break;
            case CharacterAnimEnum.left_death:
                _animationComp.Play(CharacterAnimEnum.left_death.ToString());
                break;
            case CharacterAnimEnum.flying_back_death:
                _animationComp.Play(CharacterAnimEnum.flying_back_death.ToString());
                break;
            case CharacterAnimEnum.falling_back_death:
                _animationComp.Play(CharacterAnimEnum.falling_back_death.ToString());
                break;
            case CharacterAnimEnum.hostage_idle:
                _animationComp.Play(CharacterAnimEnum.hostage_idle.ToString());
                break;
            case CharacterAnimEnum.hostage_action:
                _animationComp.Play(CharacterAnimEnum.hostage_action.ToString());
                break;
        }
        
        _currentAnimstate = animationState;
    }

    /// <summary>
    /// For specific character
    /// </summary>
    public override void onAlert() {

        // A dead or already alerted character ignores the call, so OnCharacterAlert fires at most
        // once per character.
        if (isDead || isAlerted)
            return;
        
        if (OnCharacterAlert != null)
            OnCharacterAlert(this.gameObject);
        
        isAlerted = true;
        // Cancels pending walk coroutines so they cannot override the alert; runAfterALertCR then
        // switches to running after timeBeforeRun seconds.
        StopCoroutine("moveAfterIdle");
        StopCoroutine("resumeWalkingCR");
        StartCoroutine("runAfterALertCR");
        // A standing character plays the alert clip in place. A walking one also pauses on the
        // spline until run() resumes it. A running one is left unchanged. Example: idle character
        // with timeBeforeRun 2 plays the alert clip now, and run() starts the mover 2 s later.
        if (!isWalking && !isRunning)
            playAnimation(_alertAnimState);

        if (isWalking) {
            playAnimation(_alertAnimState);
            _spMove.Pause();
        } 

    }

    /// <summary>
    /// The isDead guard makes this run once: it stops movement, plays the death clip and hit sound,
    /// shuts down a ridden vehicle and laser, and may switch to the bomb death.
    /// </summary>
    public void S3DCharacterDamage_onDie(GameObject characterObj) {

        if (isDead)
            return;

        isDead = true;
        // Stop is called only on a mover that is both active and enabled.
        splineMove _moveScript = this.gameObject.GetComponent<splineMove>();
        if (_moveScript != null && _moveScript.isActiveAndEnabled)
            _moveScript.Stop();
        playAnimation(_deathAnimState);
        SoundManager.PlayFX(SoundManager.FX.HumanHit);
        if (isOnVehicle) {
            vehicleSM.Stop();
            vehicleAnim.Play();
            vehicleTiresScript.isActive = false;
        }

        if (isLaserEnemy) {
            startFiringLaser.TurnOffLaser();
        }

        // The bomb death clip is played last, so it replaces the death clip started above.
        if (HeadshotKill && !GetComponent<S3DCharacterDamage>().hitHeadShot && explosiveObject) {
            explosiveObject.gameObject.SetActive(true);
            explosiveObject.ApplyDamage(100);
            playAnimation(_bombDeathAnimState);

        }
        
    }

    /// <summary>
    /// Whatever GameObject is passed in, listeners receive this character's own GameObject.
    /// </summary>
    public void characterEscaped(GameObject character) {

        if (OnCharacterEscaped != null)
            OnCharacterEscaped(this.gameObject);

    }


    /// <summary>
    /// The int delay is converted to float seconds. SlowDown's StopAllCoroutines cancels it too.
    /// </summary>
    IEnumerator runAfterALertCR() {
        yield return new WaitForSeconds(timeBeforeRun);
        run();
        
    }

    /// <summary>
    /// A mover that was not started and is neither walking nor running is started. A walker paused
    /// by onAlert is resumed. In every case the speed and clip are then set to run.
    /// </summary>
    void run() {
        if (_spMove == null || isDead)
            return;

        if (!_spMove.onStart && !isRunning && !isWalking) {
            _spMove.StartMove();
            
        } else if (isWalking) {
            _spMove.Resume();
        }

        _spMove.ChangeSpeed(_runSpeed);

        playAnimation(_runAnimState);
    }

    /// <summary>
    /// After timeBeforeWalk seconds, starts the mover at walk speed unless onStart is already set.
    /// Male civilians and enemies get walking_inPlace, and every other type gets Girl_walk_inPlace.
    /// </summary>
    IEnumerator moveAfterIdle() {
        yield return new WaitForSeconds(timeBeforeWalk);

        // Checked after the wait, since the character may have been killed or lost its mover
        // meanwhile.
        if (_spMove == null || isDead)
            yield break;
        
        if (!_spMove.onStart) {
            _spMove.StartMove();
            _spMove.ChangeSpeed(_walkSpeed);
        }

        if (type == CharacterTypeEnum.CIVILIANMALE || type == CharacterTypeEnum.ENEMY) {
            playAnimation(CharacterAnimEnum.walking_inPlace);
        } else {
            playAnimation(CharacterAnimEnum.Girl_walk_inPlace);
        }
        
    }

    /// <summary>
    /// Freezes the character: the current clip runs at 0.01 speed rather than stopping, an enabled
    /// mover is paused, and every coroutine here is stopped so no pending walk or run restarts it.
    /// Needs _spMove non-null and a clip named after the current state.
    /// </summary>
    public void SlowDown() {
        _animationComp[_currentAnimstate.ToString()].speed = 0.01f;
        if(_spMove.enabled)
            _spMove.Pause();
        StopAllCoroutines();
    }
    
}
