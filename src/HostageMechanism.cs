/*
 * Lets a level alert its hostage or make its enemy shoot, each only while that character is alive.
 * Alerting the hostage also clears the hostage flag on this object's LevelScript.
 */
using UnityEngine;

public class HostageMechanism : MonoBehaviour
{

    public CharacterBehaviour hostageCharacterBehaviour;
    public CharacterBehaviour enemyCharacterBehaviour;

    public void AlertHostage ()
    {
        if (!hostageCharacterBehaviour.isDead) {
            hostageCharacterBehaviour.onAlert ();
            GetComponent<LevelScript> ().isHostageLevel = false;
        }
    }

    public void AlertEnemy ()
    {
        if (!enemyCharacterBehaviour.isDead) {
            enemyCharacterBehaviour.playAnimation (CharacterAnimEnum.Shoot);
        }
    }
}
