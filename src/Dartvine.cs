/*
 * A defensive plant that fires a VegetableDartAttackBehaviour dart at its target about every 0.6 s
 * while it is night. StartAttack scales it and schedules its removal. CanAttack keeps one target
 * until it is destroyed. ShootProjectile gives each dart a flat unit direction toward the target's
 * position at firing time.
 */
using System.Collections;
using Database.Scripts;
using Enemies;
using UnityEngine;

public class Dartvine : MonoBehaviour
{
    public GameObject PoofFX;
    private GameObject PoofInstance;
    public VegetableDartAttackBehaviour attack;
    public GameObject plantSprite;
    public AttackDatabaseEntry attackDatabaseEntry;

    private GameObject _currentEnemyForDefensivePlant;

    public float lifeSpanModifier;
    public float sizeModifier;

    /// <summary>
    /// Uses the same growth rule as the other plants, value times (1 + modifier), and a 5 s life
    /// when no database entry is set.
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
        // The loop stops at the first check made outside night. Each pass waits 0.1 s, resets the
        // Ranged and Melee animator flags, then waits 0.5 s.
        while (GameController.currentTime == (int)TimePeriod.Night)
        {
            // A destroyed target compares equal to null in Unity, which triggers a new search;
            // otherwise the old target stays.
            if (_currentEnemyForDefensivePlant == null) _currentEnemyForDefensivePlant = GetClosestEnemy();

            if (_currentEnemyForDefensivePlant != null)
            {
                ShootProjectile(0f);
                plantSprite.GetComponent<Animator>().SetBool("Ranged", true);
            }

            yield return new WaitForSeconds(0.1f);
            plantSprite.GetComponent<Animator>().SetBool("Ranged", false);
            plantSprite.GetComponent<Animator>().SetBool("Melee", false);

            yield return new WaitForSeconds(0.5f);
        }
    }

    void ShootProjectile(float angle)
    {
        var newAttack = Instantiate(attack);
        newAttack.transform.position = plantSprite.transform.position + new Vector3(0, 2, 0);
        // The rotation is applied to the enemy's world position before the dart's position is
        // subtracted. CanAttack passes 0, which leaves the position unchanged, so the dart points
        // straight at the enemy.
        newAttack.GetComponent<VegetableDartAttackBehaviour>().direction =
            (Quaternion.AngleAxis(angle, Vector3.up) * _currentEnemyForDefensivePlant.transform.position - newAttack.transform.position)
            .normalized;
        // Flatten y, then normalize again so horizontal speed does not depend on the height
        // difference between dart and target.
        newAttack.GetComponent<VegetableDartAttackBehaviour>().direction.y = 0;
        newAttack.GetComponent<VegetableDartAttackBehaviour>().direction.Normalize();
    }

    private GameObject GetClosestEnemy()
    {
        GameObject closestEnemy = null;
        // The squared limit of 4000 reaches about 63.2 units horizontally, the widest reach of the
        // three plants.
        float bestTargetDistance = 4000f;

        var currentPos = plantSprite.transform.position;
        currentPos.y = 0F;

        foreach (var enemy in GameController.gameControllerBehaviour.enemiesOnMap)
        {
            // Applies the same exclusions as the other plants: null entries, ElCapitan bosses, and
            // Dracula unless Materialized.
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

    void DestroyThisObject()
    {
        PoofInstance = Instantiate(PoofFX, transform.position, PoofFX.transform.rotation);
        Destroy(gameObject);
    }
}
