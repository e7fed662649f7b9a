/*
 * Spawns a short-lived defensive plant that releases a VegetableAttackCritter above itself about
 * every 0.6 s while it is night and it has a target. StartAttack scales the plant, schedules its
 * removal and starts the CanAttack loop. GetClosestEnemy picks a target that is kept until
 * destroyed, and DestroyThisObject leaves a poof effect.
 */
using System.Collections;
using Database.Scripts;
using Enemies;
using UnityEngine;

public class Broodvine : MonoBehaviour
{
    public GameObject PoofFX;

    private GameObject PoofInstance;
    public VegetableAttackCritter attack;
    public GameObject plantSprite;
    public AttackDatabaseEntry attackDatabaseEntry;

    private GameObject _currentEnemyForDefensivePlant;


    public float lifeSpanModifier;
    public float sizeModifier;

    /// <summary>
    /// Scale and life span each grow by their modifier as a fraction: scale 1 with sizeModifier 0.2
    /// becomes 1.2, and a 10 s life span with lifeSpanModifier 0.5 becomes 15 s. Without a database
    /// entry, the plant lasts 5 s.
    /// </summary>
    public void StartAttack()
    {
        transform.localScale = new Vector3(transform.localScale.x + transform.localScale.x * sizeModifier,
            transform.localScale.y + transform.localScale.y * sizeModifier,
            transform.localScale.z + transform.localScale.z * sizeModifier);

        if (attackDatabaseEntry)
        {
            Invoke("DestroyThisObject", attackDatabaseEntry.lifeSpan + attackDatabaseEntry.lifeSpan * lifeSpanModifier);
        }
        else
        {
            Invoke("DestroyThisObject", 5f);
        }


        StartCoroutine(CanAttack());
    }

    public IEnumerator CanAttack()
    {
        // The condition is tested once per cycle, so the loop ends at the first check after night
        // is over and never restarts.
        while (GameController.currentTime == (int)TimePeriod.Night)
        {
            // Unity reports a destroyed object as null, so a killed target gets replaced; a living
            // one is kept even when another enemy comes closer.
            if (_currentEnemyForDefensivePlant == null)
            {
                _currentEnemyForDefensivePlant = GetClosestEnemy();
            }

            if (_currentEnemyForDefensivePlant != null)
            {
                ShootProjectile();
                plantSprite.GetComponent<Animator>().SetBool("Ranged", true);
            }

            yield return new WaitForSeconds(0.1f);
            plantSprite.GetComponent<Animator>().SetBool("Ranged", false);
            plantSprite.GetComponent<Animator>().SetBool("Melee", false);

            yield return new WaitForSeconds(0.5f);
        }
    }

    void ShootProjectile()
    {
        if (_currentEnemyForDefensivePlant == null) return;

        // The spawned critter picks and chases its own target; only its start position is set
        // here.
        var newAttack = Instantiate(attack);
        newAttack.transform.position = plantSprite.transform.position + new Vector3(0, 2, 0);
    }

    private GameObject GetClosestEnemy()
    {
        GameObject closestEnemy = null;
        // This is a squared-distance limit, so only enemies within about 44.7 units horizontally
        // qualify; one 30 units east and 30 north gives 1800 and counts.
        float bestTargetDistance = 2000f;

        var currentPos = plantSprite.transform.position;
        currentPos.y = 0F;

        foreach (var enemy in GameController.gameControllerBehaviour.enemiesOnMap)
        {
            if (enemy == null) continue;
            var enemyDatabase = enemy.GetComponent<Enemy>();
            // ElCapitan bosses are never targeted, and Dracula is targeted only while
            // Materialized.
            if (enemyDatabase && enemyDatabase.IsBoss && enemyDatabase.enemyInformation.bossName == Boss.ElCapitan) continue;
            if (enemyDatabase && enemyDatabase.IsBoss && enemyDatabase.enemyInformation.bossName == Boss.Dracula)
            {
                if(enemyDatabase.GetComponent<EnemyBehaviour>()._draculaState != DraculaState.Materialized)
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


    void DestroyThisObject()
    {
        PoofInstance = Instantiate(PoofFX, transform.position, PoofFX.transform.rotation);
        Destroy(gameObject);
    }
}
