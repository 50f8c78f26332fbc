/*
 * Gives UI or animation events two public hooks that play the dialog-box and stamp effects through
 * SoundManager.
 */
using SingleSceneTemplate;
using UnityEngine;

public class PlaySound : MonoBehaviour
{
    public void PlayLevelSound()
    {
        SoundManager.PlayFX(SoundManager.FX.DialogBox);
    }

    public void PlayStampSound()
    {
        SoundManager.PlayFX(SoundManager.FX.Stamp);
    }
}
