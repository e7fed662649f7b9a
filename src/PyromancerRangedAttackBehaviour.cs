/*
 * Pyromancer variant of the ranged area. On top of the inherited half-second ticks, it deals a
 * single hit and a scare to whatever enters it. Shortly after being enabled it turns toward its
 * player or a given direction, and it applies a 5 s lifetime if SetSizeAndDuration has not been
 * called by then.
 */
using Enemies;
using UnityEngine;

public class PyromancerRangedAttackBehaviour : PlayerRangedAttackBehaviour
{
    [HideInInspector]
    public Vector3 setDirection = Vector3.zero;

    private void OnEnable()
    {
        // Deferred because Instantiate runs OnEnable before the spawner can assign
        // playerThatAttacks or setDirection, or call SetSizeAndDuration.
        Invoke(nameof(FacePlayer), 0.01f);
    }

    public void OnTriggerEnter(Collider other)
    {
        var damage = attackInformation.damage;
        if (doubleDamage)
        {
            damage *= 2;
        }
                
        if (playerThatAttacks != null && playerThatAttacks._rangedMastery)
        {
            damage *= 2;
        }
        
        var enemy = other.gameObject.GetComponent<Enemy>();
        var chest = other.gameObject.GetComponent<ElCapitansChest>();
        var draculasBat = other.gameObject.GetComponent<DraculasBat>();

        if (enemy != null)
        {
            enemy.TakeDamage(damage);
            enemy.ScareThisEnemy(2f, transform.position);
        }
        if (chest != null)
        {
            chest.ActivateThisChestIfEnemy();
            chest.TakeDamage(damage);
        }
        if (draculasBat != null)
        {
            draculasBat.KillThisBat();
        }
        
    }

    private void FacePlayer()
    {
        if (playerThatAttacks == null)
        {
            transform.rotation = Quaternion.LookRotation(setDirection, Vector3.up);
        }
        else
        {
            Vector3 dir = playerThatAttacks.transform.position - transform.position;
            transform.rotation = Quaternion.LookRotation(dir, Vector3.up);
        }
        // Keeps only the yaw, minus 90°, and drops pitch and roll.
        transform.eulerAngles = new Vector3(0f,transform.eulerAngles.y - 90f, 0f);
        
        Debug.Log(setSizeAndDuration);
        if (!setSizeAndDuration)
        {
            Destroy(gameObject, 5f);
        }
    }
}
