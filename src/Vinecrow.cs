/*
 * A timed area plant that, while the time stays Night, scares every non-boss enemy within range
 * roughly every 0.6 seconds and plays its melee animation. StartAttack must be called to scale the
 * object, schedule its destruction with a poof effect and start the CanAttack loop. The loop ends
 * at its first check after Night ends, while destruction still follows the timer.
 */
using System.Collections.Generic;
using Enemies;
using UnityEngine;
using UnityEngine.AI;

public class Vinecrow : MonoBehaviour
{
    public GameObject PoofFX;
    GameObject PoofInstance;

    public VegetableAOEAttackBehaviour attack;
    public GameObject plantSprite;
    public Database.Scripts.AttackDatabaseEntry attackDatabaseEntry;

    private GameObject _currentEnemyForDefensivePlant;

    public float lifeSpanModifier;
    public float sizeModifier;

    /// <summary>
    /// Size and lifespan grow by their modifiers as fractions of the base: sizeModifier 0.5 turns a
    /// scale of 2 into 3, and a lifespan of 4 with modifier 0.25 lasts 5 seconds. Without a
    /// database entry, the plant lasts 5 seconds.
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
            var enemiesO = GetAllEnemiesInRange();
            if (enemiesO.Count != 0)
            {
                foreach (var enemyO in enemiesO)
                {
                    if (!enemyO.enemyInformation.boss)
                        enemyO.StartCoroutine(enemyO.ScareThisEnemyForXSeconds(3f,plantSprite.transform.position));
                }
                
                plantSprite.GetComponent<Animator>().SetBool("Melee", true);
            }

            yield return new WaitForSeconds(0.1f);

            plantSprite.GetComponent<Animator>().SetBool("Ranged", false);
            plantSprite.GetComponent<Animator>().SetBool("Melee", false);
            yield return new WaitForSeconds(0.5f);
        }
    }

    private List<Enemy> GetAllEnemiesInRange()
    {
        var enemiesInRange = new List<Enemy>();
        if (GameController.enemiesSpawned == null)
            return enemiesInRange;
        // range is compared with the squared distance on the ground plane, so enemies closer than
        // about 22.4 units (the square root of 500) count, whatever their height.
        var range = 500;
        var currentPosition = plantSprite.transform.position;
        currentPosition.y = 0;
        foreach (var enemy in GameController.enemiesSpawned)
        {
            var targetPosition = enemy.transform.position;
            targetPosition.y = 0;

            var sqrRange = (targetPosition - currentPosition).sqrMagnitude;
            if(sqrRange < range)
                enemiesInRange.Add(enemy);
        }

        return enemiesInRange;
    }

    void DestroyThisObject()
    {
        PoofInstance = Instantiate(PoofFX, gameObject.transform.position, PoofFX.transform.rotation);
        Destroy(gameObject);
    }
}
