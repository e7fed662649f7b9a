/*
 * Gives a root node hit points that player attacks wear down, showing them on hpCanvas and calling
 * KillThisRoot on rootBehaviour once they reach zero. Melee and projectile hits use the attack's
 * own damage, doubled when flagged; the other attack kinds deal one point.
 */
using Database.Scripts;
using UnityEngine;

public class RootNodeStart : MonoBehaviour
{
    public RootBehaviour rootBehaviour;
    public int hp;
    public int max_hp;

    public HP_Canvas hpCanvas;
	void Start () {
        // The inspector value of hp becomes the maximum, so the bar starts full.
        max_hp = hp;
        hpCanvas.SetMaxHP(hp);
	}

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag.Equals("PlayerAttack"))
        {
            Attacks.PlayerMeleeAttackBehaviour playerMeleeAttackBehaviour =
                other.GetComponent<Attacks.PlayerMeleeAttackBehaviour>();
            if (playerMeleeAttackBehaviour)
            {
                // Only melee-type attacks have their collider removed on contact.
                if (playerMeleeAttackBehaviour.attackInformation.attackType == AttackType.Melee)
                    playerMeleeAttackBehaviour.DestroyCollider();
                int dmg = playerMeleeAttackBehaviour.attackInformation.damage;
                if (playerMeleeAttackBehaviour.doubleAttack)
                    dmg *= 2;
                TakeDamage(dmg);
            }

            PlayerProjectileRangedAttackBehaviour playerProjectile =
                other.GetComponent<PlayerProjectileRangedAttackBehaviour>();
            if (playerProjectile)
            {
                int dmg = playerProjectile.attackInformation.damage;
                if (playerProjectile.doubleDamage)
                    dmg *= 2;
                TakeDamage(dmg, playerProjectile.explodeOnHit);
                
                // Piercing projectiles are left alive.
                if (!playerProjectile.piercing)
                    Destroy(other.gameObject);
            }

            if (other.GetComponent<VegetableAttackBehaviour>())
            {
                TakeDamage(1);
                Destroy(other.gameObject);
            }

            if (other.GetComponent<VegetableDartAttackBehaviour>())
            {
                TakeDamage(1);
                Destroy(other.gameObject);
            }

            if (other.GetComponent<VegetableAOEAttackBehaviour>())
            {
                TakeDamage(1);
            }

            if (other.gameObject.name.Contains("Follower"))
            {
                
                // The FollowerBehaviour sits on the parent of the colliding object; only melee
                // followers deal damage.
                FollowerBehaviour followerBehaviour = other.gameObject.transform.parent.GetComponent<FollowerBehaviour>();
                if (followerBehaviour && followerBehaviour.followerInformation.isMelee)
                {
                    TakeDamage(1);
                }
            }

            if (other.gameObject.name.Contains("HitMarkerExplosive_Prefab"))
            {
                TakeDamage(1);
            }
        }
    }

    public void TakeDamage(int damage, bool explosiveAttack = false)
    {
        hp -= damage;
        if (hp <= 0)
        {
            rootBehaviour.KillThisRoot(true);
        }

        hpCanvas.UpdateCurrentHP(hp, max_hp, false);
    }
}
