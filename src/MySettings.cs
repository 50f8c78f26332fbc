/*
 * Binds the music and sound sliders to SoundManager volumes and a quality slider to Unity's
 * quality level. Start copies the current values into the sliders and applies the stored quality;
 * each slider callback writes its change back, with quality also kept in PlayerPrefs.
 */
using UnityEngine;
using UnityEngine.UI;

public class MySettings : MonoBehaviour
{

    public Slider musicSlider;
    public Slider soundSlider;

    public Slider qualitySlider;


    void Start ()
    {
        musicSlider.value = SoundManager.Instance.MusicVolume;
        soundSlider.value = SoundManager.Instance.SoundVolume;
        qualitySlider.value = PlayerPrefs.GetFloat (SingleSceneTemplate.Constants.quality, 1);
        SetQuality (qualitySlider.value);
    }

    public void CrossButtonClicked()
    {
        SoundManager.PlayFX(SoundManager.FX.ButtonClick);
        gameObject.SetActive(false);
    }

    public void MusicSliderValueChanged()
    {
        SoundManager.Instance.MusicVolume = musicSlider.value;
    }

    public void SoundSliderValueChanged()
    {
        SoundManager.Instance.SoundVolume = soundSlider.value;
    }

    public void QualitySliderValueChanged()
    {
        PlayerPrefs.SetFloat (SingleSceneTemplate.Constants.quality, qualitySlider.value);
        SetQuality (qualitySlider.value);
    }

    void SetQuality(float val)
    {
        // Splits the 0 to 1 slider into six bands of about 0.167 each; for example 0.4 falls in
        // the third band and selects level 2, and anything above 0.835 selects level 5.
        if (val <= 0.167f) {
            QualitySettings.SetQualityLevel (0);
        } else if (val <= 0.334f) {
            QualitySettings.SetQualityLevel (1);
        } else if (val <= 0.501) {
            QualitySettings.SetQualityLevel (2);
        } else if (val <= 0.668) {
            QualitySettings.SetQualityLevel (3);
        } else if (val <= 0.835) {
            QualitySettings.SetQualityLevel (4);
        } else {
            QualitySettings.SetQualityLevel (5);
        }
    }
}
