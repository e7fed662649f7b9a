/*
 * Damages whatever enemies, roots, eggs, chests and statues overlap this object's trigger, once
 * every half second. OnTriggerStay and OnTriggerExit keep five membership lists, one per target
 * type, and the coroutine started in Start reads those lists on each tick. SetSizeAndDuration
 * scales the object and schedules its destruction; this class destroys the object by no other
 * path. Each hit deals the attack entry's damage, doubled by doubleDamage and doubled again when
 * the owning player has ranged mastery.
 */
using System.Collections;
using System.Collections.Generic;
using Database.Scripts;
using Enemies;
using Player;
using UnityEngine;

public class PlayerRangedAttackBehaviour : MonoBehaviour
{
    /// <summary>
    /// Owner of the attack, set by spawning code rather than the Inspector. It may stay null, in
    /// which case the ranged-mastery doubling is skipped.
    /// </summary>
    [HideInInspector]
    public PlayerController playerThatAttacks = null;
    public AttackDatabaseEntry attackInformation;
    /// <summary>
    /// Fractional growth applied only by SetSizeAndDuration: 0 keeps the current scale and 0.5
    /// makes it 1.5 times larger.
    /// </summary>
    public float sizeModifier = 0f;
    /// <summary>
    /// Fractional extension of attackInformation.lifeSpan, applied only by SetSizeAndDuration.
    /// </summary>
    public float lifeSpanModifier = 0f;
    /// <summary>
    /// When set, every enemy hit on a tick is also passed to GetKnockedBack with this object's
    /// position and a strength of -800.
    /// </summary>
    public bool pullEnemiesToTheCenter = false;
    public bool doubleDamage = false;

    /// <summary>
    /// Targets currently inside the trigger, one list per component type. An object carrying
    /// several of these components lands in several lists and is hit once per list on each tick.
    /// </summary>
    internal List<Enemy> _listEnemiesInsideArea;
    internal List<RootNodeStart> _listRootsInsideArea;
    internal List<BugBugEgg> _listBugBugEggs;
    internal List<ElCapitansChest> _listChests;
    internal List<DraculaStatue> _draculaStatues;

    /// <summary>
    /// Set once SetSizeAndDuration has run; subclasses read it to decide whether a default lifetime
    /// still has to be applied.
    /// </summary>
    public bool setSizeAndDuration;
    
    private void Start()
    {
        // The lists are created before the coroutine starts, so its first tick walks empty lists
        // rather than null ones.
        _listEnemiesInsideArea = new List<Enemy>();
        _listRootsInsideArea = new List<RootNodeStart>();
        _listBugBugEggs = new List<BugBugEgg>();
        _listChests = new List<ElCapitansChest>();
        _draculaStatues = new List<DraculaStatue>();
        
        // The loop never exits on its own; Unity stops it when this object is destroyed.
        StartCoroutine(TakeDamageOverTime());
    }

    public void SetSizeAndDuration()
    {
        Vector3 wantedSize = transform.localScale;
        // Each axis grows by its own share: a scale of 2 with sizeModifier 0.5 becomes 2 + 1 = 3.
        // Calling this method twice compounds the growth.
        wantedSize = new Vector3(wantedSize.x + (wantedSize.x * sizeModifier), wantedSize.y + (wantedSize.y * sizeModifier), wantedSize.z + (wantedSize.z * sizeModifier));
        transform.localScale = wantedSize;
        setSizeAndDuration = true;
        
        // Lifetime is lifeSpan × (1 + lifeSpanModifier); for example, 4 s with 0.25 gives 5 s.
        Destroy(gameObject,attackInformation.lifeSpan + (attackInformation.lifeSpan * lifeSpanModifier));
    }
    
    /// <summary>
    /// Runs on every physics step while a collider stays inside the trigger. The Contains checks
    /// keep each target in its list only once, so damage follows the coroutine's pace rather than
    /// how often this fires.
    /// </summary>
    public virtual void OnTriggerStay(Collider other)
    {
        var enemy = other.gameObject.GetComponent<Enemy>();
        var rootStart = other.gameObject.GetComponent<RootNodeStart>();
        var bugBugEgg = other.gameObject.GetComponent<BugBugEgg>();
        var chest = other.gameObject.GetComponent<ElCapitansChest>();
        var dracStatue = other.gameObject.GetComponent<DraculaStatue>();
        
        if (enemy != null)
        {
            if (!_listEnemiesInsideArea.Contains(enemy))
            {
                _listEnemiesInsideArea.Add(enemy);
            }
        }
        if (rootStart != null)
        {
            if (!_listRootsInsideArea.Contains(rootStart))
            {
                _listRootsInsideArea.Add(rootStart);
            }
        }
        if (bugBugEgg != null)
        {
            if (!_listBugBugEggs.Contains(bugBugEgg))
            {
                _listBugBugEggs.Add(bugBugEgg);
            }
            
        }
        if (chest != null)
        {
            if (!_listChests.Contains(chest))
            {
                _listChests.Add(chest);
            }
            
        }
        if (dracStatue != null)
        {
            if (!_draculaStatues.Contains(dracStatue))
            {
                _draculaStatues.Add(dracStatue);
            }

        }
        
    }

    /// <summary>
    /// Drops targets as they leave, so later ticks stop hitting them. An object destroyed while
    /// inside may never reach this method; the tick loop skips such entries as null.
    /// </summary>
    public virtual void OnTriggerExit(Collider other)
    {
        var enemy = other.gameObject.GetComponent<Enemy>();
        var rootStart = other.gameObject.GetComponent<RootNodeStart>();
        var bugBugEgg = other.gameObject.GetComponent<BugBugEgg>();
        var chest = other.gameObject.GetComponent<ElCapitansChest>();
        var dracStatue = other.gameObject.GetComponent<DraculaStatue>();
        
        if (enemy != null)
        {
            if (_listEnemiesInsideArea.Contains(enemy))
            {
                _listEnemiesInsideArea.Remove(enemy);
            }
        }
        if (rootStart != null)
        {
            if (_listRootsInsideArea.Contains(rootStart))
            {
                _listRootsInsideArea.Remove(rootStart);
            }
        }
        if (bugBugEgg != null)
        {
            if (_listBugBugEggs.Contains(bugBugEgg))
            {
                _listBugBugEggs.Remove(bugBugEgg);
            }
            
        }
        if (chest != null)
        {
            if (_listChests.Contains(chest))
            {
                _listChests.Remove(chest);
            }
        }
        if (dracStatue != null)
        {
            if (_draculaStatues.Contains(dracStatue))
            {
                _draculaStatues.Remove(dracStatue);
            }

        }
        
    }

    /// <summary>
    /// Every 0.5 s, applies one hit to each listed target. The multipliers stack: damage 10 with
    /// doubleDamage and ranged mastery gives 10 × 2 × 2 = 40.
    /// </summary>
    IEnumerator TakeDamageOverTime()
    {
        while (true)
        {
            foreach (var e in _listEnemiesInsideArea)
            {
                // Unity objects destroyed after being listed compare equal to null, so they are
                // skipped but stay in the list.
                if(e == null)
                    continue;

                var damage = attackInformation.damage;
                if (doubleDamage)
                {
                    damage *= 2;
                }
                
                if (playerThatAttacks != null && playerThatAttacks._rangedMastery)
                {
                    damage *= 2;
                }

                // Boss rules: El Capitan never takes damage from this area, Dracula only in the
                // Materialized state, and Grove Keeper only while its BoxCollider is enabled.
                // Other bosses are hit normally.
                if (e.IsBoss)
                {
                    if (e.enemyInformation.bossName == Boss.ElCapitan)
                    {
                        continue;
                    } else if (e.enemyInformation.bossName == Boss.Dracula)
                    {
                        if (e.GetComponent<EnemyBehaviour>()._draculaState != DraculaState.Materialized)
                        {
                            continue;
                        }
                        
                    } else if (e.enemyInformation.bossName == Boss.GroveKeeper)
                    {
                        if (!e.gameObject.GetComponent<BoxCollider>().enabled)
                        {
                            continue;
                        }
                        
                    }
                    
                }
                
                e.TakeDamage(damage);
                if (pullEnemiesToTheCenter)
                {
                    e.GetKnockedBack(transform.position, -800);
                }
            }

            // Roots, eggs, chests and statues use the same damage calculation as enemies, but have
            // no boss exceptions and no pull.
            foreach (var r in _listRootsInsideArea)
            {
                if(r == null)
                    continue;

                var damage = attackInformation.damage;
                if (doubleDamage)
                {
                    damage *= 2;
                }
                
                if (playerThatAttacks != null && playerThatAttacks._rangedMastery)
                {
                    damage *= 2;
                }

                r.TakeDamage(damage);
            }

            foreach (var bugBugEgg in _listBugBugEggs)
            {
                if(bugBugEgg == null)
                    continue;

                var damage = attackInformation.damage;
                if (doubleDamage)
                {
                    damage *= 2;
                }
                
                if (playerThatAttacks != null && playerThatAttacks._rangedMastery)
                {
                    damage *= 2;
                }

                bugBugEgg.TakeDamage(damage);
            }

            foreach (var chest in _listChests)
            {
                if(chest == null)
                    continue;

                var damage = attackInformation.damage;
                if (doubleDamage)
                {
                    damage *= 2;
                }
                
                if (playerThatAttacks != null && playerThatAttacks._rangedMastery)
                {
                    damage *= 2;
                }

                chest.TakeDamage(damage);
            }

            foreach (var dracStatue in _draculaStatues)
            {
                if(dracStatue == null)
                    continue;
                
                var damage = attackInformation.damage;
                if (doubleDamage)
                {
                    damage *= 2;
                }
                
                if (playerThatAttacks != null && playerThatAttacks._rangedMastery)
                {
                    damage *= 2;
                }
                
                dracStatue.TakeDamage(damage); 
            }

            // WaitForSeconds counts scaled time, so setting Time.timeScale to 0 also halts the
            // ticks.
            yield return new WaitForSeconds(.5f);
        }
    }
}
