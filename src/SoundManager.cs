/*
 * Central audio player reached through static methods: enums name each music track, music action
 * and sound effect, and switch statements map them to AudioSource fields set in the inspector. The
 * first instance to be enabled becomes the shared Instance, and every static call goes through it,
 * so one must be enabled before any sound is requested. Sound and music volumes are loaded from
 * PlayerPrefs on enable, saved back whenever they are set, and applied to a source each time it is
 * played.
 */
using UnityEngine;
using SingleSceneTemplate;

public class SoundManager : MonoBehaviour
{
    public enum Music
    {
        MainMenu,
        GamePlay,
        Loading
    }

    public enum MusicState
    {
        Play,
        Pause,
        UnPause,
        Stop
    }

    public enum FX
    {
        ButtonClick,
        LevelFail,
        LevelComplete,
        Scratch,
        Alert,
        HeadShot,
        BodyShot,
        GlassBreak,
        DialogBox,
        Fire,
        SlowMo,
        Stamp,
        HumanHit,
        SirenAmbiance,
        HelicopterAmbiance,
    }

    public AudioSource mainMenu;
    public AudioSource gamePlay;
    public AudioSource loading;

    public AudioSource buttonClick;
    public AudioSource levelFail;
    public AudioSource levelComplete;
    public AudioSource scratch;
    public AudioSource alert;

    public AudioSource headShot;
    public AudioSource bodyShot;

    public AudioSource glassBreak;
    public AudioSource dialogBox;

    public AudioSource fire;
    public AudioSource slowMo;
    public AudioSource stampSound;
    public AudioSource[] humanHitSounds;

    public AudioSource sirenAmbiance;
    public AudioSource helicopterAmbiance;

    public static SoundManager Instance;

    private float soundVolume = 0.8f;
    private float musicVolume = 0.6f;

    private void OnEnable()
    {
        // Later instances do not replace the first one, but they still load and save volumes into
        // their own fields.
        if (Instance == null)
        {
            Instance = this;
        }

        // Going through the properties writes the loaded values back and saves them. When nothing
        // is stored, the music default of 0.4 here overrides the 0.6 field initializer.
        SoundVolume = PlayerPrefs.GetFloat(Constants.sound, 0.8f);
        MusicVolume = PlayerPrefs.GetFloat(Constants.music, 0.4f);
    }

    public float SoundVolume
    {
        get
        { return soundVolume; }
        set
        {
            // The assignment inside the call stores the value and passes it to PlayerPrefs in one
            // step. Effect sources get the new volume only on their next PlayFX.
            PlayerPrefs.SetFloat(Constants.sound, (soundVolume = value));
            PlayerPrefs.Save();
        }
    }

    public float MusicVolume
    {
        get
        { return musicVolume; }

        set
        {
            PlayerPrefs.SetFloat(Constants.music, value);
            PlayerPrefs.Save();

            musicVolume = value;

            // Only the main-menu and gameplay tracks are updated live; the loading track picks up
            // the volume when SetMusic next runs for it.
            mainMenu.volume = musicVolume;
            gamePlay.volume = musicVolume;
        }
    }

    public static void SetMusic(Music music, MusicState musicState)
    {
        AudioSource musicAS = null;

        switch (music)
        {
            case Music.MainMenu:
                musicAS = Instance.mainMenu;
                break;
            case Music.GamePlay:
                musicAS = Instance.gamePlay;
                break;
            case Music.Loading:
                musicAS = Instance.loading;
                break;
        }

        if (musicAS != null)
        {
            musicAS.volume = Instance.musicVolume;

            // Play restarts the track from the beginning and returns; the other states act on the
            // track's current playback.
            if (musicState == MusicState.Play)
            {
                musicAS.Play();
                return;
            }

            if (musicState == MusicState.Pause)
            {
                musicAS.Pause();
            }
            else if (musicState == MusicState.UnPause)
            {
                musicAS.UnPause();
            }
            else if (musicState == MusicState.Stop)
            {
                musicAS.Stop();
            }
        }
    }

    public static void PlayFX(FX fx)
    {

        AudioSource fxAS = null;

        switch (fx)
        {
            case FX.ButtonClick:
                fxAS = Instance.buttonClick;
                break;
            case FX.LevelFail:
                fxAS = Instance.levelFail;
                break;
            case FX.LevelComplete:
                fxAS = Instance.levelComplete;
                break;
            case FX.Scratch:
                fxAS = Instance.scratch;
                break;
            case FX.Alert:
                fxAS = Instance.alert;
                break;
            case FX.HeadShot:
                fxAS = Instance.headShot;
                break;
            case FX.BodyShot:
                fxAS = Instance.bodyShot;
                break;
            case FX.GlassBreak:
                fxAS = Instance.glassBreak;
                break;
            case FX.DialogBox:
                fxAS = Instance.dialogBox;
                break;
            case FX.Fire:
                fxAS = Instance.fire;
                break;
            case FX.SlowMo:
                fxAS = Instance.slowMo;
                break;
            case FX.Stamp:
                fxAS = Instance.stampSound;
                break;
            case FX.HumanHit:
                // Picks one hit sound at random; the integer Range excludes its upper bound, so
                // with three sources the index is 0, 1 or 2.
                fxAS = Instance.humanHitSounds[UnityEngine.Random.Range(0, Instance.humanHitSounds.Length)];
                break;
            case FX.SirenAmbiance:
                fxAS = Instance.sirenAmbiance;
                break;
            case FX.HelicopterAmbiance:
                fxAS = Instance.helicopterAmbiance;
                break;
        }

        // Unassigned sources are skipped silently, as is any effect without a case.
        if (fxAS)
        {
            fxAS.volume = Instance.SoundVolume;
            fxAS.Play();
        }
    }

    public static void StopFX(FX fx)
    {
        AudioSource fxAS = null;

        // Only alert, scratch and the two ambience loops can be stopped; stopping any other effect
        // does nothing.
        switch (fx)
        {
            case FX.Alert:
                fxAS = Instance.alert;
                break;
            case FX.Scratch:
                fxAS = Instance.scratch;
                break;
            case FX.SirenAmbiance:
                fxAS = Instance.sirenAmbiance;
                break;
            case FX.HelicopterAmbiance:
                fxAS = Instance.helicopterAmbiance;
                break;
        }

        if (fxAS)
            fxAS.Stop();
    }
}
