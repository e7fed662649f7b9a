/*
 * Runs a chest tied to a boss, held in _elCapitan, that reacts when the player touches it. A real
 * chest opens, takes a tenth of the boss's base health and removes itself a second later. An enemy
 * chest turns into a mimic, wakes nearby enemy chests, registers as a boss minion and walks over
 * the NavMesh toward the house, which it damages on arrival. In enemy mode each player attack
 * costs it one HP until KillThisChest runs. SetElCapitan must be called before the player can
 * touch the chest, since both the nova and the neighbour search read _elCapitan.
 */
using System;
using System.Collections.Generic;
using Attacks;
using Database.Scripts;
using Enemies;
using Player;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.Serialization;
using Random = System.Random;

public class ElCapitansChest : MonoBehaviour
{
    public GameObject SandOBJ;
    public GameObject MyShadow;
    public GameObject MySound;
    public Sprite OpenSprite;
    public Sprite MimicChestSprite;
    public SpriteRenderer MySprite;
    public GameObject GreenBurst;
    public GameObject RedBurst;
    public NavMeshAgent agent;
    /// <summary>
    /// Set as soon as KillThisChest starts, so later calls from a hit, the house check or the
    /// delayed Invoke do nothing.
    /// </summary>
    public bool _dead;
    public List<EnemyIndicator> enemyIndicator;
    public bool isARealChest;
    public bool isAnEnemy;
    /// <summary>
    /// True only while the chest walks as a mimic; it picks the branch taken in Update,
    /// OnTriggerEnter and KillThisChest.
    /// </summary>
    public bool enemyMode;
    public BoxCollider boxCollider;
    public SphereCollider sphereCollider;
    public HP_Canvas hpCanvas;
    public int maxHp;
    public int currentHp;
    public GameObject hitMarkerPrefab;
    private EnemyBehaviour _elCapitan;
    /// <summary>
    /// Each flag guards a one-time effect: house damage in Update and boss damage in ActivateNova.
    /// </summary>
    private bool _didDamageToHouse;
    private bool _didDamageToBoss;
    /// <summary>
    /// When set, touching this chest does not wake its neighbours.
    /// </summary>
    public bool isMatriarch;

	// Use this for initialization
	void Start () 
    {
        enemyMode = false;
        agent = GetComponent<NavMeshAgent>();
        enemyIndicator = new List<EnemyIndicator>();
        currentHp = maxHp;
	}

	// Update is called once per frame
	void Update () 
    {
        if (!enemyMode) return;

        // remainingDistance can be read before the path is computed, so this check waits until the
        // path is no longer pending.
        if (!agent.pathPending && agent.remainingDistance <= .5f && !_didDamageToHouse)
        {
            // Set before the damage call because Update keeps running near the goal during the
            // one-second destroy delay, and the house must be hit only once.
            _didDamageToHouse = true;
            GameController.house.TakeDamage();
            KillThisChest();
        }
	}

    public void SetElCapitan(EnemyBehaviour elCapitan)
    {
        _elCapitan = elCapitan;
    }

    public void ActivateEnemyMode()
    {
        // Returns early so a chest woken twice, by a touch and by a neighbour, is counted as one
        // minion.
        if (enemyMode) return;

        GameController.gameControllerBehaviour.AddEnemyToList(gameObject);
        GameController.gameControllerBehaviour.numberBossMinions++;
        GameController.UpdateHUDEnemies();
        
        MySound.SetActive(true);
        hpCanvas.gameObject.SetActive(true);
        hpCanvas.SetMaxHP(maxHp);
        enemyMode = true;
        // The sphere collider that detected the player is swapped for the box collider used while
        // it is an enemy.
        sphereCollider.enabled = false;
        boxCollider.enabled = true;
        gameObject.layer = LayerMask.NameToLayer("Enemy");
        NavMeshHit hit;
        // Picks a random point within 10 units of the house and snaps it to the nearest NavMesh
        // point, searching up to 9999 units with area mask 1, so the agent gets a point on the
        // mesh as its goal.
        NavMesh.SamplePosition(GameController.GetRandomPointAroundHouse(10f), out hit, 9999f, 1);
        agent.SetDestination(hit.position);

        GetComponent<Animator>().SetBool("Moving", true);

        MySprite.sprite = MimicChestSprite;

        // Reparenting the sand to the biome leaves it in place while the chest walks away.
        if (SandOBJ != null)
            SandOBJ.transform.parent = GameController.gameControllerBehaviour.currentBiomePrefab.transform;
    }

    private void ActivateNova()
    {
        if (_didDamageToBoss) return;
        _didDamageToBoss = true;

        // Keeping enemy mode off means KillThisChest will not remove a minion that was never
        // added.
        enemyMode = false;
        sphereCollider.enabled = false;
        GreenBurst.SetActive(true);
        MySprite.sprite = OpenSprite;

        if (SandOBJ != null)
            SandOBJ.transform.parent = GameController.gameControllerBehaviour.currentBiomePrefab.transform;
        
        // Ten percent of the boss's base health, truncated: a base of 455 gives 45.
        int dmgToBoss = (int)(_elCapitan.enemyInstance._baseHealth * 0.1f);
        _elCapitan.TakeDamage(dmgToBoss, false);

        // The one-second delay lets the green burst and the open sprite show before the chest is
        // removed.
        Invoke("KillThisChest", 1);

    }

    public void KillThisChest()
    {
        if (_dead) return;
        _dead = true; 
        // Only a chest registered in ActivateEnemyMode undoes that registration here.
        if (enemyMode)
        {
            GameController.gameControllerBehaviour.RemoveEnemyFromList(gameObject);
            GameController.gameControllerBehaviour.numberBossMinions--;
            GameController.UpdateHUDEnemies();
        }

        foreach (var indicator in enemyIndicator)
        {
            Destroy(indicator.gameObject);
        }
        RedBurst.SetActive(true);
        MySprite.sprite = null;
        MyShadow.SetActive(false);
        hpCanvas.gameObject.SetActive(false);

        if (SandOBJ != null)
            Destroy(SandOBJ, 1f);
        
        // Destruction waits one second so the red burst can play.
        Destroy(gameObject, 1f);
    }

    private void OnTriggerEnter(Collider other)
    {
        if (!enemyMode)
        {
            if (other.gameObject.tag.Equals("Player"))
            {
                // Checked before isAnEnemy, so a chest with both flags acts as a real chest.
                if (isARealChest)
                {
                    ActivateNova();
                    return;
                }

                if (isAnEnemy)
                {
                    ActivateEnemyMode();
                    // Only the touched chest spreads activation; woken neighbours go through
                    // ActivateThisChestIfEnemy and do not search further.
                    ActivateChestsAround(3000);                   
                }
            }

            return;
        }

        // A real chest never takes hits here.
        if (isARealChest)
            return;
        
        
        
        // Each check below is independent, so a collider carrying several of these components
        // costs one HP per match.
        if (other.gameObject.tag.Equals("PlayerAttack"))
        {
            

            PlayerMeleeAttackBehaviour playerMeleeAttackBehaviour = other.GetComponent<PlayerMeleeAttackBehaviour>();
            if (playerMeleeAttackBehaviour)
            {
                Debug.Log("");
                TakeDamage(1);
                Destroy(other.gameObject);
            }

            PlayerProjectileRangedAttackBehaviour playerProjectile =
                other.GetComponent<PlayerProjectileRangedAttackBehaviour>();
            if (playerProjectile)
            {
                TakeDamage(1);
                // Piercing projectiles survive to reach other targets.
                if (!playerProjectile.piercing)
                    Destroy(other.gameObject);
            }

            if (other.GetComponent<PlayerHellFireAttackBehaviour>())
            {
                TakeDamage(1);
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

            if (other.gameObject.name.Contains("HitMarkerExplosive_Prefab"))
            {
                TakeDamage(1);
                Destroy(other.gameObject);
            }

        }
    }

    public void TakeDamage(int damage)
    {
        // HP is not clamped and can go below zero; any value at or under zero kills the chest.
        currentHp -= damage;
        hpCanvas.UpdateCurrentHP(currentHp, maxHp, false);

        Instantiate(hitMarkerPrefab, transform.position, transform.rotation);

        if (currentHp <= 0)
        {
            KillThisChest();
        }
    }

    public void ActivateThisChestIfEnemy()
    {
        if (isAnEnemy)
            ActivateEnemyMode();
    }

    private void ActivateChestsAround(float radius)
    {
        if (isMatriarch) return;
        
        foreach (var chest in _elCapitan.activeChests)
        {
            if (chest == null) continue;
               
            // The radius is compared with the squared distance, so 3000 reaches chests closer than
            // about 54.8 units.
            if ((chest.transform.position - transform.position).sqrMagnitude < radius &&
                chest.GetComponent<ElCapitansChest>() != this)
            {
                chest.GetComponent<ElCapitansChest>().ActivateThisChestIfEnemy();
            }
        }
    }
}
