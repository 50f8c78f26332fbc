/*
 * Raises the static OnEnemyHit event as a body shot on the linked enemy, with zero direction and
 * position, before applying the base damage.
 */
using UnityEngine;

public class BreakableWithPerson : BreakableObject
{
    public delegate void EnemyHit(Transform obj, bool isHeadShot, bool isBodyShot, Vector3 attackDir, Vector3 attackerPos);

    public static event EnemyHit OnEnemyHit;
    public Transform enemy;

    /// <summary>
    /// Because this uses new rather than override, calls made through a BreakableObject reference
    /// run the base method and skip this event.
    /// </summary>
    public new void ApplyDamage(float damage)
    {
        if (OnEnemyHit != null)
        {
            OnEnemyHit(enemy, false, true, Vector3.zero, Vector3.zero);
        }
        base.ApplyDamage(damage);
    }
}
