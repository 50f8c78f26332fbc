/*
 * Handles the three answers of a rate-the-game prompt: each plays a click and hides the prompt,
 * and Rate and Never also store the rateUs flag as 1.
 */
using UnityEngine;
using SingleSceneTemplate;

public class RateUs : MonoBehaviour
{
    public void RateUsClicked()
    {
        SoundManager.PlayFX(SoundManager.FX.ButtonClick);

        // This is the same flag that Never sets, so both answers leave the same stored value,
        // while Not Now leaves it untouched.
        PlayerPrefs.SetInt(Constants.rateUs, 1);
        PELDERIXAdSdkHelper.RateApp();
        gameObject.SetActive(false);
    }


    public void NotNowClicked()
    {
        SoundManager.PlayFX(SoundManager.FX.ButtonClick);

        gameObject.SetActive(false);
    }

    public void NeverClicked()
    {
        SoundManager.PlayFX(SoundManager.FX.ButtonClick);

        PlayerPrefs.SetInt(Constants.rateUs, 1);
        gameObject.SetActive(false);
    }
}
