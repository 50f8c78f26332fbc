// Stand-in for the first-person shooter kit: the player with its hit points, its weapons and their
// shots, the bullet of the slow-motion shot, the control buttons, and the kit's enemies and breakable
// objects. A shot hands its hit on to what it hits, as the kit's raycast does.
using System.Collections.Generic;
using UnityEngine;

public class FPSPlayer : MonoBehaviour
{
    public delegate void HitEvent(float health);

    /// <summary>Raised with the health from 0 to 1 after each hit.</summary>
    public static event HitEvent OnHit;

    public float hitPoints = 100f;
    public float maximumHitPoints = 100f;
    public bool invulnerable;
    public GameObject weaponCameraObj;
    public PlayerWeapons PlayerWeaponsComponent;

    public void ApplyDamage(float damage)
    {
        if (invulnerable || hitPoints <= 0f)
            return;
        hitPoints = Mathf.Clamp01((hitPoints - damage) / maximumHitPoints) * maximumHitPoints;
        if (OnHit != null)
            OnHit(hitPoints / maximumHitPoints);
        if (hitPoints <= 0f)
            FindObjectOfType<GamePlayManager>().OnPlayerDeath_AK();
    }
}

public class PlayerWeapons : MonoBehaviour
{
    /// <summary>Index 0 is unarmed, so the guns count from 1.</summary>
    public GameObject[] weaponOrder;
    public int firstWeapon;
    public WeaponBehavior CurrentWeaponBehaviorComponent;

    void Start()
    {
        for (int i = 0; i < weaponOrder.Length; i++)
            weaponOrder[i].SetActive(i == firstWeapon);
        CurrentWeaponBehaviorComponent = weaponOrder[firstWeapon].GetComponent<WeaponBehavior>();
    }
}

public class WeaponEffects : MonoBehaviour
{
}

public class WeaponBehavior : MonoBehaviour
{
    public delegate void BulletsUpdate(int totalBullets, int bulletsLeft);
    public delegate void FireOneShot();
    public delegate void FirstShotMissed();
    public delegate bool BulletTime(WeaponEffects weaponEffectsComponent, WeaponBehavior weaponBehaviour, RaycastHit hit, GameObject bulletPrefab, float damageAmt, Vector3 directionArg, Vector3 playerPos, Transform myTransform, bool isPlayer, bool isExplosion);

    public static event BulletsUpdate onBulletsUpdate;
    public static event FireOneShot onFireOneShot;
    public static event FirstShotMissed OnFirstShotMissed;
    /// <summary>Offered each shot that hits something; a true answer hands the shot to the bullet it was given.</summary>
    public static event BulletTime BulletTimeEffect;

    public int bulletsPerClip = 5;
    public int bulletsLeft = 5;
    public float damage = 100f;
    public GameObject weaponMesh;
    public Transform muzzleFlash;
    public GameObject bullet;
    public WeaponEffects weaponEffects;

    bool fired;

    void OnEnable()
    {
        BreakableWithPerson.OnEnemyHit += HitThrough;
    }

    void OnDisable()
    {
        BreakableWithPerson.OnEnemyHit -= HitThrough;
    }

    /// <summary>A shot that breaks an object with a person behind it hits that person as the event names.</summary>
    void HitThrough(Transform enemy, bool isHeadShot, bool isBodyShot, Vector3 attackDir, Vector3 attackerPos)
    {
        HandOn(new RaycastHit { collider = enemy.GetComponent<Collider>(), point = enemy.position }, damage, attackDir, attackerPos, transform);
    }

    /// <summary>Fires one bullet at what the sight rests on; a hit with no collider misses. An empty clip reloads first.</summary>
    public void Fire(RaycastHit hit)
    {
        if (!isActiveAndEnabled)
            return;
        if (bulletsLeft <= 0)
            bulletsLeft = bulletsPerClip;
        bulletsLeft--;
        weaponMesh.GetComponent<Animation>().Play("Fire");
        muzzleFlash.gameObject.SetActive(true);
        if (onBulletsUpdate != null)
            onBulletsUpdate(bulletsPerClip, bulletsLeft);
        if (onFireOneShot != null)
            onFireOneShot();

        Collider target = hit.collider;
        bool hitsCharacter = target != null && (target.GetComponentInParent<S3DCharacterDamage>() != null || target.GetComponentInParent<CharacterDamage>() != null);
        if (!fired && !hitsCharacter && OnFirstShotMissed != null)
            OnFirstShotMissed();
        fired = true;
        if (target == null)
            return;

        Vector3 direction = (hit.point - transform.position).normalized;
        if (BulletTimeEffect != null)
        {
            GameObject flying = Instantiate(bullet);
            flying.transform.position = transform.position;
            if (BulletTimeEffect(weaponEffects, this, hit, flying, damage, direction, transform.position, transform, true, false))
                return;
            Destroy(flying);
        }
        HandOn(hit, damage, direction, transform.position, transform);
    }

    /// <summary>Gives the hit to the character, tire or object that was hit.</summary>
    public static void HandOn(RaycastHit hit, float damage, Vector3 direction, Vector3 attackerPos, Transform attacker)
    {
        S3DCharacterDamage character = hit.collider.GetComponentInParent<S3DCharacterDamage>();
        CharacterDamage enemy = hit.collider.GetComponentInParent<CharacterDamage>();
        BurstTire tire = hit.collider.GetComponent<BurstTire>();
        if (character != null)
        {
            character.isHeadshot(hit.collider);
            character.ApplyDamage(damage, direction, attackerPos, attacker, true, false);
        }
        else if (enemy != null)
        {
            enemy.ApplyDamage(damage);
        }
        else if (tire != null)
        {
            tire.HitTire();
        }
        else
        {
            hit.collider.SendMessage("ApplyDamage", damage, SendMessageOptions.DontRequireReceiver);
        }
    }
}

public class Bullet : MonoBehaviour
{
    public float speed = 40f;

    RaycastHit hit;
    float damage;
    Vector3 direction;
    Vector3 attackerPos;
    Transform attacker;
    bool flying;

    public void SetAttributes(WeaponEffects weaponEffects, RaycastHit hit, float damage, Vector3 direction, Vector3 attackerPos, Transform attacker, bool isPlayer, bool isExplosion)
    {
        this.hit = hit;
        this.damage = damage;
        this.direction = direction;
        this.attackerPos = attackerPos;
        this.attacker = attacker;
        flying = true;
    }

    void Update()
    {
        if (!flying)
            return;
        transform.position = Vector3.MoveTowards(transform.position, hit.point, speed * Time.deltaTime);
        if (transform.position != hit.point)
            return;
        flying = false;
        WeaponBehavior.HandOn(hit, damage, direction, attackerPos, attacker);
        Destroy(gameObject);
    }
}

public class InputControl : MonoBehaviour
{
    public List<GameObject> heldButtons = new List<GameObject>();

    public void ButtonDown(GameObject button)
    {
        if (!heldButtons.Contains(button))
            heldButtons.Add(button);
    }

    public void ButtonUp(GameObject button)
    {
        heldButtons.Remove(button);
    }
}

public class CharacterDamage : MonoBehaviour
{
    public delegate void CharacterDied();

    public static event CharacterDied OnCharacterDied;

    public float hitPoints = 100f;

    public void ApplyDamage(float damage)
    {
        if (hitPoints <= 0f)
            return;
        hitPoints -= damage;
        if (hitPoints > 0f)
            return;
        hitPoints = 0f;
        if (OnCharacterDied != null)
            OnCharacterDied();
    }
}

/// <summary>Shoots the player every fireInterval seconds while the player is within shootRange.</summary>
public class AI : MonoBehaviour
{
    public float shootRange;
    public float attackRange;
    public float damage = 10f;
    public float fireInterval = 1f;

    FPSPlayer player;
    CharacterDamage health;
    float sinceShot;

    void Start()
    {
        player = FindObjectOfType<FPSPlayer>();
        health = GetComponent<CharacterDamage>();
    }

    void Update()
    {
        if (player == null || (health != null && health.hitPoints <= 0f))
            return;
        sinceShot += Time.deltaTime;
        if (sinceShot >= fireInterval && Vector3.Distance(transform.position, player.transform.position) <= shootRange)
        {
            sinceShot = 0f;
            player.ApplyDamage(damage);
        }
    }
}

/// <summary>Breaks at zero hit points and is deactivated.</summary>
public class BreakableObject : MonoBehaviour
{
    public float hitPoints = 50f;

    public void ApplyDamage(float damage)
    {
        if (hitPoints <= 0f)
            return;
        hitPoints -= damage;
        if (hitPoints > 0f)
            return;
        hitPoints = 0f;
        gameObject.SetActive(false);
    }
}

/// <summary>Explodes at zero hit points and is deactivated.</summary>
public class ExplosiveObject : BreakableObject
{
}
