/*
 * Stops the siren and helicopter ambience loops through SoundManager whenever this component is
 * disabled, and holds matching private helpers that start each loop.
 */
using SingleSceneTemplate;
using UnityEngine;

public class PlayAmbiance : MonoBehaviour
{
    /// <summary>
    /// Both loops are stopped here so ambience does not keep playing after the object is switched
    /// off.
    /// </summary>
    private void OnDisable()
    {
        StopSirenAmbiance();
        StopHelicopterAmbiance();
    }

    private void PlaySirenAmbiance()
    {
        SoundManager.PlayFX(SoundManager.FX.SirenAmbiance);
    }

    private void PlayHelicopterAmbiance()
    {
        SoundManager.PlayFX(SoundManager.FX.HelicopterAmbiance);
    }

    private void StopSirenAmbiance()
    {
        SoundManager.StopFX(SoundManager.FX.SirenAmbiance);
    }

    private void StopHelicopterAmbiance()
    {
        SoundManager.StopFX(SoundManager.FX.HelicopterAmbiance);
    }
}
