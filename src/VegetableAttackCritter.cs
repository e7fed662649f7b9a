/*
 * A small creature spawned by Broodvine that walks on the NavMesh toward the nearest eligible
 * enemy. When it touches any enemy, it deals 1 damage to every eligible enemy within 10 units and
 * then removes itself. It retargets when its target is destroyed or dead and turns its sprite to
 * face its heading. If it never makes contact, it is destroyed after 5 s.
 */
using UnityEngine;
using Enemies;
using Database.Scripts;
using UnityEngine.AI;

public class VegetableAttackCritter : MonoBehaviour
{
    private GameObject _closestEnemy;
    private NavMeshAgent _agent;
    public SpriteRenderer sprite;

    // Start is called before the first frame update
    private void Start()
    {
        _agent = GetComponent<NavMeshAgent>();
        _closestEnemy = GetClosestEnemy();

        GetComponent<Animator>().SetBool("Moving", true);
        // The 5 s removal happens whether or not the critter has hit anything.
        Invoke("DestroyThisCritter", 5f);
    }

    private void Update()
    {
        // With no target, the critter searches and then skips movement for this frame.
        if (_closestEnemy == null)
        {
            _closestEnemy = GetClosestEnemy();
            return;
        }

        // If no other enemy exists, GetClosestEnemy returns null and the critter waits a frame.
        if (_closestEnemy && _closestEnemy.GetComponent<EnemyBehaviour>().IsDead())
            _closestEnemy = GetClosestEnemy();
        if (_closestEnemy == null) return;

        // The destination is reset every frame, so the critter follows a moving enemy.
        _agent.SetDestination(_closestEnemy.transform.position);
        var direction = (_agent.destination - transform.position).normalized;


        // Rotating by 45 degrees about up maps the four diagonal quadrants to screen directions.
        // Heading (1,0,0) becomes about (0.71,0,-0.71), the right case, with no flip. Heading
        // (-1,0,0) becomes about (-0.71,0,0.71), the left case, and is flipped. A component of
        // exactly 0 matches no case, which leaves the sprite unflipped.
        var toDirection = Quaternion.AngleAxis(45, Vector3.up) * direction;

        var spriteFlip = false;

        if (toDirection.x < 0 && toDirection.z < 0) //this works for down
            spriteFlip = false;
        else if (toDirection.x < 0 && toDirection.z > 0) //this works for left
            spriteFlip = true;
        else if (toDirection.x > 0 && toDirection.z < 0) //this works for right
            spriteFlip = false;
        else if (toDirection.x > 0 && toDirection.z > 0) //this works for top
            spriteFlip = true;

        // Flipping is done by turning the sprite 180 degrees about y, not through the renderer's
        // flip flag.
        sprite.transform.localEulerAngles = spriteFlip ? new Vector3(0, 180, 0) : new Vector3(0, 0, 0);
    }


    private void OnTriggerEnter(Collider other)
    {
        // Any enemy contact triggers an area hit. The enemy that collided is damaged only if it is
        // itself within the 10-unit range.
        if (other.GetComponent<Enemy>())
        {
            foreach (var enemy in GetEnemiesInRange())
                if (enemy.GetComponent<Enemy>())
                {
                    if (enemy.GetComponent<Enemy>().IsBoss &&
                        enemy.GetComponent<Enemy>().enemyInformation.bossName == Boss.ElCapitan) return;
                    if (enemy.GetComponent<Enemy>().IsBoss &&
                        enemy.GetComponent<Enemy>().enemyInformation.bossName == Boss.Dracula)
                    {
                        if (enemy.GetComponent<EnemyBehaviour>()._draculaState !=
                            DraculaState.Materialized) return;
                    }
                    
                    enemy.GetComponent<Enemy>().TakeDamage(1);
                }

            _closestEnemy = null;
            // A single contact uses up the critter.
            Destroy(gameObject);
        }
    }

    private GameObject GetClosestEnemy()
    {
        GameObject closestEnemy = null;
        // There is no distance limit, so any eligible enemy on the map can be chosen, however far
        // away.
        var bestTargetDistance = float.PositiveInfinity;

        var currentPos = transform.position;
        currentPos.y = 0F;

        foreach (var enemy in GameController.gameControllerBehaviour.enemiesOnMap)
        {
            if (enemy == null) continue;
            var enemyDatabase = enemy.GetComponent<Enemy>();
            if (enemyDatabase && enemyDatabase.IsBoss && enemyDatabase.enemyInformation.bossName == Boss.ElCapitan)
                continue;
            if (enemyDatabase && enemyDatabase.IsBoss && enemyDatabase.enemyInformation.bossName == Boss.Dracula)
            {
                if (enemyDatabase.GetComponent<EnemyBehaviour>()._draculaState != DraculaState.Materialized)
                    continue;
            }

            var pos = enemy.transform.position;
            pos.y = 0;
            var diff = pos - currentPos;
            var currDistance = diff.sqrMagnitude;
            if (currDistance < bestTargetDistance)
            {
                bestTargetDistance = currDistance;
                closestEnemy = enemy;
            }
        }

        return closestEnemy;
    }

    /// <summary>
    /// The list keeps every enemy within a squared distance of 100 (10 units).
    /// </summary>
    private System.Collections.Generic.List<GameObject> GetEnemiesInRange()
    {
        var listOfEnemies = new System.Collections.Generic.List<GameObject>();

        // An enemy 6 units east and 7 north gives 36 + 49 = 85 and is inside; 8 and 7 give 113 and
        // are outside.
        float rangeRadius = 100;

        var currentPos = transform.position;
        currentPos.y = 0F;

        foreach (var enemy in GameController.gameControllerBehaviour.enemiesOnMap)
        {
            if (enemy == null) continue;
            var enemyDatabase = enemy.GetComponent<Enemy>();
            if (enemyDatabase && enemyDatabase.IsBoss && enemyDatabase.enemyInformation.bossName == Boss.ElCapitan)
                continue;
            if (enemyDatabase && enemyDatabase.IsBoss && enemyDatabase.enemyInformation.bossName == Boss.Dracula)
            {
                if (enemyDatabase.GetComponent<EnemyBehaviour>()._draculaState != DraculaState.Materialized)
                    continue;
            }

            var pos = enemy.transform.position;
            pos.y = 0;
            var diff = pos - currentPos;
            var currDistance = diff.sqrMagnitude;
            if (currDistance < rangeRadius)
            {
                listOfEnemies.Add(enemy);
            }
        }

        return listOfEnemies;
    }

    private void DestroyThisCritter()
    {
        Destroy(gameObject);
    }
}
