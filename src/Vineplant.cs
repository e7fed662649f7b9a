/*
 * A timed plant that, while the time stays Night, fires a projectile at one locked target roughly
 * every 0.6 seconds. StartAttack scales the object, schedules its destruction with a poof effect
 * and starts CanAttack. The loop picks the closest valid enemy only when it has no target, and
 * keeps that target until the object is destroyed and compares equal to null.
 */
using Enemies;
using UnityEngine;

public class Vineplant : MonoBehaviour
{
    public GameObject PoofFX;
    GameObject PoofInstance;


    public VegetableAttackBehaviour attack;
    public GameObject plantSprite;
    public Database.Scripts.AttackDatabaseEntry attackDatabaseEntry;

    private GameObject _currentEnemyForDefensivePlant;

    public float lifeSpanModifier;
    public float sizeModifier;

    /// <summary>
    /// Scale and lifespan grow by their modifiers as fractions, the same way as in Vinecrow;
    /// without a database entry, the plant lasts 5 seconds.
    /// </summary>
    public void StartAttack()
    {
        var transformLocalScale = transform.localScale;
        transformLocalScale = new Vector3 (transformLocalScale.x + transformLocalScale.x * sizeModifier,
            transformLocalScale.y + transformLocalScale.y * sizeModifier,
            transformLocalScale.z + transformLocalScale.z * sizeModifier);
        transform.localScale = transformLocalScale;
        if (attackDatabaseEntry)
            Invoke(nameof(DestroyThisObject), attackDatabaseEntry.lifeSpan + attackDatabaseEntry.lifeSpan * lifeSpanModifier);
        else
            Invoke(nameof(DestroyThisObject), 5f);
        StartCoroutine(CanAttack());
    }

    public System.Collections.IEnumerator CanAttack()
    {
        while (GameController.currentTime == (int)TimePeriod.Night)
        {
            // The target is chosen once and reused each cycle, so a nearer enemy that arrives
            // later is ignored until the current one is gone.
            if (_currentEnemyForDefensivePlant == null)
            {
                _currentEnemyForDefensivePlant = GetClosestEnemy();
            }

            if (_currentEnemyForDefensivePlant != null)
            {
                ShootProjectile(0);
                plantSprite.GetComponent<Animator>().SetBool("Ranged", true);
            }

            yield return new WaitForSeconds(0.1f);
            plantSprite.GetComponent<Animator>().SetBool("Ranged", false);
            plantSprite.GetComponent<Animator>().SetBool("Melee", false);
            yield return new WaitForSeconds(0.5f);
        }
    }

    /// <summary>
    /// The projectile spawns 2 units above the plant, and its direction is flattened onto the
    /// ground plane and normalised. The only caller passes angle 0, for which the rotation leaves
    /// the target position unchanged.
    /// </summary>
    private void ShootProjectile(float angle)
    {
        var attackProjectile = Instantiate(attack);
        attackProjectile.transform.position = plantSprite.transform.position + new Vector3(0, 2f, 0);
            
        attackProjectile.GetComponent<VegetableAttackBehaviour>().direction =
            (Quaternion.AngleAxis(angle, Vector3.up) * _currentEnemyForDefensivePlant.transform.position - attackProjectile.transform.position).normalized;
        attackProjectile.GetComponent<VegetableAttackBehaviour>().direction.y = 0;
        attackProjectile.GetComponent<VegetableAttackBehaviour>().direction.Normalize();
    }

    /// <summary>
    /// Returns the nearest enemy by squared ground distance, limited to under 2000, which is about
    /// 44.7 units. Null entries, El Capitan, and Dracula while not Materialized are skipped, and
    /// the result is null when nothing qualifies.
    /// </summary>
    private GameObject GetClosestEnemy()
    {
        GameObject currentEnemy = null;
        var preferredDistance = 2000f;
        var currentPosition = plantSprite.transform.position;
        currentPosition.y = 0;

        foreach (var enemy in GameController.gameControllerBehaviour.enemiesOnMap)
        {

            if (enemy == null) continue;
            var enemyScript = enemy.GetComponent<Enemy>();

            //If the enemy is a boss then we need to check if we are not fighting El Capitan or Dracula in it's hiding state. If we are that enemy cannot be used
            if (enemyScript && enemyScript.IsBoss && enemyScript.enemyInformation.bossName ==
                Database.Scripts.Boss.ElCapitan) continue;
            if (enemyScript && enemyScript.IsBoss && enemyScript.enemyInformation.bossName ==
                Database.Scripts.Boss.Dracula &&
                enemy.GetComponent<EnemyBehaviour>()._draculaState != DraculaState.Materialized) continue;
            
            var targetPosition = enemy.transform.position;
            targetPosition.y = 0;

            var direction = targetPosition - currentPosition;
            var distance = direction.sqrMagnitude;
            // The strict less-than keeps the first enemy found when two are at the same distance.
            if (!(distance < preferredDistance)) continue;
            preferredDistance = distance;
            currentEnemy = enemy;
        }

        return currentEnemy;
    }

    void DestroyThisObject()
    {
        PoofInstance = Instantiate(PoofFX, gameObject.transform.position, PoofFX.transform.rotation);
        Destroy(gameObject);
    }
}
