/*
 * On its first alert, copies this character's shoot and attack ranges into its AI component; later
 * alerts do nothing.
 */
using UnityEngine;
using UnityEngine.AI;

public class NPCCharacterBehaviour : CommonCharacterBehaviour
{
    public int ShootRange;
    public int AttackRange;

    bool isAlerted;

    AI _npcAI;

    void Start ()
    {
        _npcAI = gameObject.GetComponent<AI> ();
    }

    public override void onAlert ()
    {
        if (isAlerted)
            return;

        isAlerted = true;

        _npcAI.shootRange = ShootRange;
        _npcAI.attackRange = AttackRange;
    }

}
