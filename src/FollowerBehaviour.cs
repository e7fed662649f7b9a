/*
 * Moves a follower around the player and has it attack using settings from its
 * FollowersDatabaseEntry. Update orbits the player at a ten-unit radius and shows the trail only
 * while GameController.currentTime is nonzero. UpdateInformation must run after player and
 * followerInformation are assigned. It applies the sprite and scale, then starts a once-per-second
 * AttackAtNight timer. That timer picks the nearest eligible enemy and either fires a projectile
 * at it or scares it.
 */
using Database.Scripts;
using Enemies;
using Player;
using UnityEngine;


public class FollowerBehaviour : MonoBehaviour
{
    /// <summary>
    /// Update does nothing until this is assigned from outside.
    /// </summary>
    [HideInInspector]
    public GameObject player;
    
    public GameObject TrailOBJ;
    [HideInInspector]
    public FollowersDatabaseEntry followerInformation;

    public SpriteRenderer followerSpite;

    public GameObject rangedAttack;

    public GameObject slowingGoo;

    public GameObject currentClosestEnemy;
    void Update()
    {
        if (player == null)
        {
            return;
        }

        Vector3 playerPos = player.transform.position;
        // Orbit rate in degrees per second is angle times movementSpeed. For example, angle 30 and
        // speed 2 give 60 degrees per second around the player.
        transform.RotateAround(playerPos, Vector3.up,  followerInformation.angle * Time.deltaTime * followerInformation.movementSpeed);

        // Projects the follower onto a ten-unit sphere around the player. The MoveTowards step of
        // 10 reaches that point in one frame unless the follower is more than twenty units from
        // the player.
        Vector3 desiredPosition = (transform.position - playerPos).normalized * 10f + playerPos;
        transform.position = Vector3.MoveTowards(transform.position, desiredPosition, 10f);

        // Uses the same condition as AttackAtNight, so the trail shows exactly when attacks are
        // possible.
        if (GameController.currentTime == 0)
        {
            TrailOBJ.SetActive(false);
        }
        else
        {
            TrailOBJ.SetActive(true);
        }
    }

    public void UpdateInformation()
    {
        followerSpite.sprite = followerInformation.followerSprite;
        
        // If the followers information is melee, then scale it down.
        if (followerInformation.isMelee)
        {
            // The small scale is set first and undone when the player object has no
            // PlayerController. Only melee followers of an object with that component stay small.
            transform.localScale = new Vector3(0.35f, 0.35f, 0.35f);
            // If the player has no PlayerController, return it to its normal size
            if (player.GetComponent<PlayerController>() == null)
            {
                transform.localScale = new Vector3(1f, 1f, 1f);
            }
        }
        
        // First attack check after one second, then every second. Each call of UpdateInformation
        // schedules one more repeat.
        InvokeRepeating(nameof(AttackAtNight), 1f, 1.0f);
        
    }

    public void AttackAtNight()
    {
        if (GameController.currentTime == 0)
        {
            return;
        }

        // Melee followers never attack through this timer.
        if (followerInformation.isMelee)
        {
            return;
        }
        
        currentClosestEnemy = GetClosestEnemy();
        if (currentClosestEnemy == null)
        {
            return;
        }

        // Ranged followers shoot, and goo spitters use the slowing goo prefab instead. Non-ranged
        // followers only act when scaresEnemies is set.
        if (followerInformation.isRanged)
        {
            var spawnOBJ = rangedAttack;
            if (followerInformation.gooSpit)
            {
                spawnOBJ = slowingGoo;
            }
            ShootProjectile(0, spawnOBJ);
        }
        else
        {
            if (followerInformation.scaresEnemies)
            {
                ScareEnemy();
            }
        }
    }

    private void ShootProjectile(float angle, GameObject attackGo)
    {
        var bullet = Instantiate(attackGo);
        // The projectile starts two units above the sprite.
        bullet.transform.position = followerSpite.transform.position + new Vector3(0f, 2f, 0f);
        
        // If the prefab has both behaviours, only the ranged one is configured.
        PlayerProjectileRangedAttackBehaviour _playerProjectileRangedAttackBehaviour = bullet.GetComponent<PlayerProjectileRangedAttackBehaviour>();
        VegetableGooeyAttackBehaviour _playerProjectileStickyAttackBehaviour = bullet.GetComponent<VegetableGooeyAttackBehaviour>();

        if (_playerProjectileRangedAttackBehaviour != null)
        {
            // AngleAxis rotates the enemy position around the world origin. With the angle 0 used
            // here it changes nothing. The y part is dropped after normalizing, so the vector can
            // be shorter than 1. For example, a bullet 2 above and 4 across from its target keeps
            // a horizontal length of about 0.89.
            _playerProjectileRangedAttackBehaviour.direction =
                (Quaternion.AngleAxis(angle, Vector3.up) * currentClosestEnemy.transform.position - bullet.transform.position)
                .normalized;
            Vector3 direction = _playerProjectileRangedAttackBehaviour.direction;
            _playerProjectileRangedAttackBehaviour.direction = new Vector3(direction.x, 0, direction.z);    
            _playerProjectileRangedAttackBehaviour.slowGoo = followerInformation.gooSpit;
        }
        else if (_playerProjectileStickyAttackBehaviour != null)
        {
            _playerProjectileStickyAttackBehaviour.direction =
                (Quaternion.AngleAxis(angle, Vector3.up) * currentClosestEnemy.transform.position - bullet.transform.position)
                .normalized;
            Vector3 direction = _playerProjectileStickyAttackBehaviour.direction;
            _playerProjectileStickyAttackBehaviour.direction = new Vector3(direction.x, 0, direction.z);    
            _playerProjectileStickyAttackBehaviour.ApplyForce(false);
        }
        
    }

    GameObject GetClosestEnemy()
    {
        GameObject _closestEnemy = null;
        // Only enemies beating attackRange are candidates. The comparison is against squared
        // distance, so a range of 100 reaches enemies up to 10 units away.
        float _dist = followerInformation.attackRange;

        Vector3 position = transform.position;
        position.y = 0;
        foreach (var item in GameController.gameControllerBehaviour.enemiesOnMap)
        {
            if (item == null)
            {
                continue;
            }
            var thisEnemy = item.GetComponent<Enemies.Enemy>();
            if (thisEnemy)
            {
                // ElCapitan bosses are never targeted, and Dracula only while materialized. Items
                // without an Enemy component skip these checks and remain candidates.
                if (thisEnemy.IsBoss && thisEnemy.enemyInformation.bossName == Boss.ElCapitan)
                {
                    continue;
                }

                if (thisEnemy.IsBoss && thisEnemy.enemyInformation.bossName == Boss.Dracula)
                {
                    if (thisEnemy.GetComponent<EnemyBehaviour>()._draculaState != DraculaState.Materialized)
                    {
                        continue;
                    }
                }
            }
            
            Vector3 enemyPosition = item.transform.position;
            enemyPosition.y = 0;
            // Heights are zeroed, so only horizontal distance counts.
            Vector3 diff = enemyPosition - position;
            var curDst = diff.sqrMagnitude;
            if (curDst < _dist)
            {
                _dist = curDst;
                _closestEnemy = item;
            }
        }

        return _closestEnemy;
    }

    void ScareEnemy()
    {
        if (currentClosestEnemy.GetComponent<Enemies.Enemy>())
        {
            // Scares for 3 seconds relative to the player's position. The coroutine runs on this
            // follower, so it stops if the follower is disabled or destroyed.
            StartCoroutine(currentClosestEnemy.GetComponent<Enemies.Enemy>().ScareThisEnemyForXSeconds(3, player.transform.position));
        }
    }

}
