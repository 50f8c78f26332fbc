/*
 * Exposes public hooks that start and stop the scratch effect through SoundManager, for UI or
 * animation events.
 */
using SingleSceneTemplate;
using UnityEngine;

public class ScratchHandler : MonoBehaviour
{
    public void PlayScratchSound()
    {
        SoundManager.PlayFX(SoundManager.FX.Scratch);
    }

    public void StopScratchSound()
    {
        SoundManager.StopFX(SoundManager.FX.Scratch);
    }
}
