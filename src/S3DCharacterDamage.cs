/*
 * Tracks a character's hit points and fires a serializable UnityEvent carrying the character's
 * GameObject when they run out, then destroys the object five seconds later. Callers can also test
 * whether a hit collider is tagged Head, which latches the hitHeadShot flag.
 */
using UnityEngine;

public class S3DCharacterDamage : MonoBehaviour
{
    // Public
    public float hitPoints = 100;
    public bool hitHeadShot;

    private CapsuleCollider headCollider;
    // OnDie Events
    [System.Serializable]
    public class OnDieEvent : UnityEngine.Events.UnityEvent<GameObject>
    {
    }
	
	public OnDieEvent OnDie;

    void Start()
    {
        CapsuleCollider[] colliders = gameObject.GetComponents<CapsuleCollider>();

        if (colliders != null && colliders.Length > 1)
        {
            // When the object has two or more capsule colliders, the second one found is kept as
            // the head collider; with one or none it stays null.
            headCollider = colliders[1];
        }
    }
	
	public void ApplyDamage(float damage, Vector3 attackDir, Vector3 attackerPos ,Transform attacker, bool isPlayer, bool isExplosion, Rigidbody hitBody = null, float bodyForce = 0)
	{
		// Damage is ignored once hit points reach zero, so OnDie fires at most once per object.
		if (hitPoints <= 0)
        	return;

        // Example: at 100 hit points, 30 damage leaves 70; a later hit of 70 or more drops them to
        // exactly 0, fires OnDie and schedules destruction after 5 seconds.
        if (hitPoints - damage > 0)
		{
            hitPoints -= damage;
		}
        else
        {
            hitPoints = 0;

            OnDie.Invoke(gameObject);

            Destroy(gameObject, 5);
        }
    }

    public bool isHeadshot(Collider hitCollider)
    {
        if (hitCollider.gameObject.CompareTag("Head"))
        {
            // Only ever set to true here and never cleared, so it stays true after the first
            // matching check.
            hitHeadShot = true;
            return true;
        }
        else
        {
            return false;
        }
    }
    
}
