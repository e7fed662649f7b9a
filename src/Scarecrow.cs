/*
 * Places a temporary decoy with a hit-point count that, during the night, pulls every non-boss
 * enemy within range toward itself every 0.1 seconds. Each enemy attack that touches it costs one
 * hit point. When hit points run out, or five seconds after Start, it tells the game controller to
 * retarget enemies if it is night and then destroys itself. StartFollower can attach one follower,
 * chosen by priority from three follower entries, that follows the decoy.
 */
using System.Collections;
using System.Collections.Generic;
using Enemies;
using Player;
using UnityEngine;

public class Scarecrow : MonoBehaviour
{
    public FollowersDatabaseEntry bat;
    public FollowersDatabaseEntry dog;
    public FollowersDatabaseEntry frog;

    public FollowerBehaviour follower;
    
    /// <summary>
    /// Compared with the squared horizontal distance, so a range of 25 reaches enemies within 5
    /// units.
    /// </summary>
    public int range;
    /// <summary>
    /// Starting value becomes maxhp in Start; each hit removes exactly one.
    /// </summary>
    public int hp;
    public int maxhp;
    public HP_Canvas hpCanvas;
    public GameObject hitMarker;
    private Coroutine _tauntCoroutine;

    public bool withBat;
    public bool withDog;
    public bool withFrog;

    void Start()
    {
        GameController.OnDaytimeChanged += ChangeDayTime;

        // Must run before the canvas is set up so the bar's maximum matches the starting hit
        // points.
        maxhp = hp;
        hpCanvas.SetMaxHP(hp);
        
        // If it is not night, the coroutine's loop condition fails at once and it ends, waiting
        // for ChangeDayTime to restart it.
        _tauntCoroutine = StartCoroutine(TauntEnemies());
        // The decoy lives at most five seconds; DestroyAfterSeconds does nothing if damage already
        // brought it to zero.
        Invoke(nameof(DestroyAfterSeconds), 5f);
    }

    private void OnDestroy()
    {
        GameController.OnDaytimeChanged -= ChangeDayTime;
    }

    private void ChangeDayTime(int time)
    {
        if (time == (int)TimePeriod.Night)
        {
            // The handle is overwritten so that a later switch away from night stops the newest
            // taunt loop.
            _tauntCoroutine = StartCoroutine(TauntEnemies());
        }
        else
        {
            if (_tauntCoroutine != null)
            {
                StopCoroutine(_tauntCoroutine);
            }
        }
    }

    private IEnumerator TauntEnemies()
    {
        // Stops by itself once night ends, rechecking every 0.1 seconds.
        while (GameController.currentTime == (int)TimePeriod.Night)
        {
            List<Enemy> enemiesInRange = GetAllEnemiesInRange();

            if (enemiesInRange.Count != 0)
            {
                foreach (Enemy enemy in enemiesInRange)
                {
                    if (enemy.enemyInformation.boss)
                        continue;

                    if (enemy == null)
                        continue;

                    enemy.TauntThisEnemy(this);
                }
            }
            
            yield return new WaitForSeconds(0.1f);
        }
    }

    private List<Enemy> GetAllEnemiesInRange()
    {
        List<Enemy> enemiesInRange = new List<Enemy>();
        int distance = range;

        Vector3 originalPosition = transform.position;
        // Heights are flattened to 0 so only ground-plane distance counts.
        originalPosition.y = 0;

        // A null enemy list means nothing has spawned, so an empty result is returned.
        if (GameController.enemiesSpawned == null)
            return enemiesInRange;

        foreach (Enemy enemy in GameController.enemiesSpawned)
        {
            Vector3 enemyPosition = enemy.transform.position;
            enemyPosition.y = 0;
            if ((enemyPosition - originalPosition).sqrMagnitude < distance)
            {
                enemiesInRange.Add(enemy);
            }
        }

        return enemiesInRange;
    }

    private void OnTriggerEnter(Collider other)
    {
        // Only objects tagged EnemyAttack count: the projectile is removed and a hit marker is
        // left where it struck.
        if (other.tag.Equals("EnemyAttack"))
        {
            Instantiate(hitMarker, other.transform.position, hitMarker.transform.rotation);
            Destroy(other.gameObject);
            TakeDamage();
        }
    }

    private void TakeDamage()
    {
        --hp;
        hpCanvas.UpdateCurrentHP(hp, maxhp);

        if (hp <= 0)
        {
            // Retargeting is requested only at night, when enemies may be taunted toward this
            // decoy.
            if (GameController.currentTime == (int)TimePeriod.Night)
            {
                GameController.EnemiesChangeTarget(this);
            }

            Destroy(gameObject);
        }
    }

    private void DestroyAfterSeconds()
    {
        if (hp <= 0)
            return;
        
        if (GameController.currentTime == (int)TimePeriod.Night)
        {
            GameController.EnemiesChangeTarget(this);
        }

        // The marker is placed at a fixed height of 2 above the decoy's position.
        Instantiate(hitMarker, new Vector3(transform.position.x, 2f, transform.position.z), hitMarker.transform.rotation);
        Destroy(gameObject);
    }

    public void StartFollower(bool doppelgangerOnDashWithBat, bool doppelgangerOnDashWithDog, bool doppelgangerOnDashWithFrog)
    {
        withBat = doppelgangerOnDashWithBat;
        withDog = doppelgangerOnDashWithDog;
        withFrog = doppelgangerOnDashWithFrog;
        
        // Only one follower is used, with bat before dog before frog; with none set, the follower
        // stays as it was and is not activated.
        if (withBat)
        {
            follower.followerInformation = bat;
        }
        else if (withDog)
        {
            follower.followerInformation = dog;
        }
        else if (withFrog)
        {
            follower.followerInformation = frog;
        }
        else
        {
            return;
        }

        // The decoy is set as the follower's player, so it attaches to the decoy and not to the
        // real player.
        follower.player = gameObject;
        follower.gameObject.SetActive(true);

        follower.UpdateInformation();
    }
}
