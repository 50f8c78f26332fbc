/*
 * xUnit facts that drive game components through the stub engine and check what they leave behind.
 * Each fact either loads a scene or builds a bare game object, then advances frames or seconds of
 * game time. It then checks one of three things: the state of the components, the GUI labels
 * drawn, or the console output. Sound facts go through SoundManager.Instance, whose volumes are
 * expected to carry over to the instance made by the next load.
 */
using SingleSceneTemplate;
using UnityEngine;
using Xunit;

public class ComponentTests : GameTest
{
    [Fact]
    public void SoundManagerPlaysMusicAndEffectsAtTheirVolumesAndStopsOnlyTheLongEffects()
    {
        Load(Constants.SceneNameEnum.GameScene);
        SoundManager sm = SoundManager.Instance;
        SoundManager.SetMusic(SoundManager.Music.GamePlay, SoundManager.MusicState.Play);
        Assert.True(sm.gamePlay.isPlaying);
        SoundManager.SetMusic(SoundManager.Music.GamePlay, SoundManager.MusicState.Pause);
        Assert.False(sm.gamePlay.isPlaying);
        SoundManager.SetMusic(SoundManager.Music.GamePlay, SoundManager.MusicState.UnPause);
        Assert.True(sm.gamePlay.isPlaying);
        SoundManager.SetMusic(SoundManager.Music.GamePlay, SoundManager.MusicState.Stop);
        Assert.False(sm.gamePlay.isPlaying);
        // 0.4 matches the default MusicVolume checked in the next fact, so stopping must not
        // change the volume.
        Assert.Equal(0.4f, sm.gamePlay.volume);

        SoundManager.PlayFX(SoundManager.FX.ButtonClick);
        SoundManager.PlayFX(SoundManager.FX.Alert);
        SoundManager.PlayFX(SoundManager.FX.HumanHit);
        Assert.Equal(0.8f, sm.buttonClick.volume);
        // Exactly one of the hit sounds may be playing after one HumanHit, so the effect picks a
        // single clip from the set.
        Assert.Single(sm.humanHitSounds, s => s.isPlaying);
        SoundManager.StopFX(SoundManager.FX.ButtonClick);
        SoundManager.StopFX(SoundManager.FX.Alert);
        // StopFX must halt the alert but leave the button click playing.
        Assert.True(sm.buttonClick.isPlaying);
        Assert.False(sm.alert.isPlaying);

        Level(7);
        Assert.True(SoundManager.Instance.helicopterAmbiance.isPlaying);
        // Deactivating the helicopter object must stop its ambiance sound.
        GameObject.Find("Helicopter").SetActive(false);
        Assert.False(SoundManager.Instance.helicopterAmbiance.isPlaying);
    }

    [Fact]
    public void VolumesAreSavedAndTheFirstEnabledSoundManagerServes()
    {
        Load(Constants.SceneNameEnum.GameScene);
        Assert.Equal(0.8f, SoundManager.Instance.SoundVolume);
        Assert.Equal(0.4f, SoundManager.Instance.MusicVolume);
        SoundManager first = SoundManager.Instance;
        first.MusicVolume = 0.2f;
        first.SoundVolume = 0.5f;
        Assert.Equal(0.2f, first.mainMenu.volume);

        // A second SoundManager made while the first exists must not take over Instance.
        MenuScenes.SoundManager();
        Assert.Same(first, SoundManager.Instance);
        Load(Constants.SceneNameEnum.GameScene);
        Assert.NotSame(first, SoundManager.Instance);
        // The new instance from a fresh load must read back the volumes set on the old one, so
        // they outlive the instance that set them.
        Assert.Equal(0.2f, SoundManager.Instance.MusicVolume);
        Assert.Equal(0.5f, SoundManager.Instance.SoundVolume);
    }

    [Fact]
    public void FPSDisplayDrawsItsSmoothedFrameTime()
    {
        new GameObject("FPS").AddComponent<FPSDisplay>();
        Engine.RunFrames(120);
        var label = Assert.Single(GUI.shown);
        // The expected label implies frames of 1/30 s each once 120 frames have settled the
        // smoothed time.
        Assert.Equal("33.3 ms (30 fps)", label.Key);
        // Integer division: a 720-pixel screen gives 2880 / 100 = 28.
        Assert.Equal(Screen.height * 4 / 100, label.Value.fontSize);
    }

    [Fact]
    public void RotateTurnsByItsSpeedInGameTime()
    {
        Rotate rotate = new GameObject("Spinner").AddComponent<Rotate>();
        rotate.rot = new Vector3(0f, 90f, 0f);
        rotate.speed = 0.5f;
        Engine.RunSeconds(2f);
        // 90 degrees times speed 0.5 over 2 seconds gives 90 degrees; the last argument compares
        // to one decimal place.
        Assert.Equal(90f, rotate.transform.localEulerAngles.y, 1);
        Time.timeScale = 0f;
        Engine.RunSeconds(2f);
        // With timeScale at zero the angle must stay at 90, so Rotate follows scaled game time.
        Assert.Equal(90f, rotate.transform.localEulerAngles.y, 1);
    }

    [Fact]
    public void MoveSampleGoesTwoUnitsAlongXAndBackForEver()
    {
        MoveSample sample = new GameObject("Mover").AddComponent<MoveSample>();
        Engine.RunSeconds(1.1f);
        // The mover reaches x = 2, is back at 0 one second later, then at 2 again, so each leg
        // takes about a second.
        Assert.Equal(2f, sample.transform.position.x, 1);
        Engine.RunSeconds(1f);
        Assert.Equal(0f, sample.transform.position.x, 1);
        Engine.RunSeconds(1f);
        Assert.Equal(2f, sample.transform.position.x, 1);
    }

    [Fact]
    public void SampleInfoShowsItsLabelsAndOpensItsLink()
    {
        new GameObject("Info").AddComponent<SampleInfo>();
        Engine.RunFrames(1);
        Assert.Equal(3, GUI.shown.Count);
        // No link opens until the host clicks.
        Assert.DoesNotContain("OpenURL", Output);
        Assert.True(Host.Click("http://itween.pixelplacement.com"));
        Engine.RunFrames(1);
        // The click takes effect only once the next frame has run.
        Assert.Contains("OpenURL http://itween.pixelplacement.com", Output);
    }

    [Fact]
    public void MainMenuLiveRaisesItsOwnEvent()
    {
        Load(Constants.SceneNameEnum.GameScene);
        int live = -1;
        MainMenuLive.MMButtonClick handler = index => live = index;
        MainMenuLive.onMMbuttonclick += handler;
        new GameObject("Live Menu").AddComponent<MainMenuLive>().buttonClick(0);
        // The handler comes off the static event before the assert, so later facts don't call it.
        MainMenuLive.onMMbuttonclick -= handler;
        Assert.Equal(0, live);
        Engine.RunFrames(1);
        // One frame after the click, the Level Selection panel under Canvas must be inactive.
        Assert.False(Active("Canvas/Level Selection"));
    }
}
