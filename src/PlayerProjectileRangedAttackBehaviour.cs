/*
 * Moves a player projectile in a straight line along direction at attackMovementSpeed units per
 * second and spawns hit markers where it lands or strikes. It is destroyed on touching a Wall,
 * when the lifespan set by SetSizeAndDuration ends, or after 10 seconds at most. Touching an
 * ElCapitansChest or a BugBugEgg only spawns a marker, and the projectile keeps flying.
 */
using System.Collections;
using System.Collections.Generic;
using Enemies;
using UnityEngine;
using UnityEngine.UI;

public class PlayerProjectileRangedAttackBehaviour : MonoBehaviour
{
    public Player.PlayerController playerThatAttacks;

    /// <summary>
    /// Where the attack has to move to
    /// </summary>
    private Vector3 _destination;

    /// <summary>
    /// Update uses direction as given, so its length scales the speed: a direction of length 2
    /// moves twice as fast.
    /// </summary>
    private Vector3 _direction;

    public GameObject HitMarkerPrefab;

    private GameObject HitMarkerInstance;

    public float attackMovementSpeed;

    public Database.Scripts.AttackDatabaseEntry attackInformation;


    public Vector3 destination
    {
        get => _destination;
        set => _destination = value;
    }

    public Vector3 direction
    {
        get => _direction;
        set => _direction = value;
    }

    public float sizeModifier;

    public float lifeSpanModifier;

    public bool explodeOnHit = false;

    public bool piercing = false;

    public bool doubleDamage = false;

    public bool slowGoo = false;

    void Start()
    {
        // This 10-second cap applies even if the lifespan from SetSizeAndDuration is longer.
        Destroy(gameObject, 10);
    }

    void Update()
    {
        // Example: speed 20 at a frame time of 0.02 s moves the projectile 0.4 units.
        float step = attackMovementSpeed * Time.deltaTime;
        transform.position += direction * step;
    }


    public void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Wall")
        {
            HitMarkerInstance = Instantiate(HitMarkerPrefab, transform.position, transform.rotation);
            // Destroy takes effect at the end of the frame, so the chest and egg checks below
            // still run during this call.
            Destroy(gameObject);
        }

        ElCapitansChest enemy = other.gameObject.GetComponent<ElCapitansChest>();

        if (enemy != null)
        {
            HitMarkerInstance = Instantiate(HitMarkerPrefab, transform.position, transform.rotation);
        }

        BugBugEgg egg = other.gameObject.GetComponent<BugBugEgg>();

        if (egg != null)
        {
            HitMarkerInstance = Instantiate(HitMarkerPrefab, transform.position, transform.rotation);
        }
    }

    private IEnumerator WaitSeconds(float seconds)
    {
        yield return new WaitForSeconds(seconds);
        // The expiry marker is placed at ground level (y = 0) under the projectile, unlike contact
        // markers, which use the projectile's position.
        HitMarkerInstance = Instantiate(HitMarkerPrefab, new Vector3(transform.position.x, 0, transform.position.z), transform.rotation);
        Destroy(gameObject);
    }

    public void SetSizeAndDuration()
    {
        // Example: lifeSpan 2 with lifeSpanModifier 0.5 expires after 3 seconds. If the object is
        // destroyed earlier, the coroutine stops with it and spawns no marker.
        StartCoroutine(WaitSeconds(attackInformation.lifeSpan + (attackInformation.lifeSpan * lifeSpanModifier)));

        Vector3 currentScale = transform.localScale;
        currentScale = new Vector3(currentScale.x + currentScale.x * sizeModifier, currentScale.y + currentScale.y * sizeModifier,
            currentScale.z + currentScale.z * sizeModifier);
        transform.localScale = currentScale;
    }
}
