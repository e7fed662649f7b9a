/*
 * A buildable statue that, once unlocked, shoots projectiles at nearby enemies during the night.
 * ChangedDay starts the CanAttack coroutine at night and stops it at other times. CanAttack keeps
 * one target until it is destroyed or leaves range, then picks the closest valid enemy, and paces
 * shots by the attack rate. After unlocking, further interaction is disabled, and while a player
 * stands in the trigger the range area is shown.
 */
using System.Collections;
using Enemies;
using MyBox;
using Player;
using UnityEngine;
using Database.Scripts;

public class RangedStatueConstructible : ConstructibleWorldInstance
{
    [Separator("--- Ranged Statue ---")]
    public float attackRange;
    public float attacksPerSecond;
    public Transform shootingPoint;
    public GameObject attackPrefab;
        
    private Coroutine _attackCoroutine;
    private GameObject _currentEnemy;

    public GameObject rangedArea;
    public GameObject RausonParticles;
        
    // Start is called before the first frame update
    void Start()
    {
        ui_info.constructibleWorldInstance = this;
        GameController.OnDaytimeChanged += ChangedDay;
    }
    
    private void OnDestroy()
    {
        GameController.OnDaytimeChanged -= ChangedDay;
    }
        
    private void ChangedDay(int time)
    {
        // Time 1 starts the attack loop once built. Any other time stops it and, if still locked,
        // shows the materials needed.
        if (time == (int)TimePeriod.Night)
        {
            ui_needMaterial.SetActive(false);
            // The handle is stored so the next day-time change can stop this loop. CanAttack reads
            // GameController.currentTime on entry, so the loop runs only if that value already
            // reads Night here.
            if (unlocked) _attackCoroutine = StartCoroutine(CanAttack());
            return; // day is over
        }
        
        if (_attackCoroutine != null)
        {
            StopCoroutine(_attackCoroutine);
        }
        
        if (unlocked)
        {
            return;
        }
        
        PopulatePopupNeedMaterials();
        ui_needMaterial.SetActive(true);
    }
    
    public override void Interact(PlayerController playerDidAction)
    {
        if (GameStateManager.Instance.CurrentGameState == GameState.Pause) return;
        if (GameController.currentTime == (int)TimePeriod.Night) return;
        
        player = playerDidAction;
        if (unlocked == false)
        {
            InteractNotUnlocked(playerDidAction);
            if (unlocked)
            {
                spriteRenderer.sprite = worldConstruction.constructionDefault;
                // Once unlocked, the statue takes no further interactions.
                canInteractWith = false;
                RausonParticles.SetActive(true);
            }
        }

        EndInteract();
    }

    private IEnumerator CanAttack()
    {
        // The loop also ends by itself as soon as the time is no longer Night.
        while (GameController.currentTime == (int)TimePeriod.Night)
        {
            // A destroyed enemy compares equal to null under Unity's object comparison, so a new
            // target is chosen.
            if (_currentEnemy == null)
            {
                _currentEnemy = GetClosestEnemy();
            }

            if (_currentEnemy != null)
            {
                // accommodate enemies leaving the range
                if (!EnemyStillInRange())
                {
                    _currentEnemy = GetClosestEnemy();
                }

                if (_currentEnemy != null)
                {
                    ShootProjectile(0f);
                }
            }

            yield return new WaitForSeconds(0.1f);

            // only wait the rest of the attack time if there's a target. If there are no targets, wait for a short period
            if (_currentEnemy != null)
            {
                // With a target, the two waits add to one shot every 1 / rate seconds. At 3
                // attacks per second that is 0.1 + 0.233 seconds.
                yield return new WaitForSeconds(1 / GetAttacksPerSecond() - 0.1f);
            }
            else
            {
                yield return new WaitForEndOfFrame();
            }
        }
    }
    
    private void ShootProjectile(float angle)
    {
        // The projectile is aimed only if the prefab carries a VegetableAttackBehaviour.
        var tempGameObject = Instantiate(attackPrefab, shootingPoint.transform.position, Quaternion.identity);
        VegetableAttackBehaviour behaviour = tempGameObject.GetComponent<VegetableAttackBehaviour>();
        if (behaviour)
        {
            // The only caller passes angle 0, which gives the identity rotation. The direction
            // then points straight from the spawn point to the enemy.
            behaviour.direction = (Quaternion.AngleAxis(angle, Vector3.up) * _currentEnemy.transform.position - tempGameObject.transform.position).normalized;
            behaviour.speed = 150;
        }
    }

    #region Closest Enemy

    /// <summary>
    /// Returns the nearest eligible enemy inside range, or null when none qualify. Null entries are
    /// skipped. El Capitan is never targeted, and Dracula is targeted only while Materialized.
    /// Objects without an Enemy component are still considered.
    /// </summary>
    private GameObject GetClosestEnemy()
    {
        GameObject closestEnemy = null;
        var maxDistance = attackRange;

        // disregard the y axis
        var towerPosition = transform.position;
        towerPosition.y = 0;

        foreach (var enemy in GameController.gameControllerBehaviour.enemiesOnMap)
        {
            if (enemy == null) continue;
            
            var tempEnemy = enemy.GetComponent<Enemy>();
            if (tempEnemy)
            {
                if (tempEnemy.IsBoss && tempEnemy.enemyInformation.bossName == Boss.ElCapitan)
                {
                    continue;
                }
    
                if (tempEnemy.IsBoss && tempEnemy.enemyInformation.bossName == Boss.Dracula)
                {
                    if (tempEnemy.GetComponent<EnemyBehaviour>()._draculaState != DraculaState.Materialized) continue;
                }
            }
                
            Vector3 enemyPosition = enemy.transform.position;
            // disregard the y axis
            enemyPosition.y = 0;
                
            var diff = enemyPosition - towerPosition;
            var currentDistance = diff.sqrMagnitude;
            // Squared distances are compared against attackRange, so an attackRange of 100 accepts
            // enemies closer than 10 units horizontally. The strict comparison keeps the first of
            // two equally near enemies.
            if (currentDistance < maxDistance)
            {
                maxDistance = currentDistance;
                closestEnemy = enemy;
            }
        }
        return closestEnemy;
    }
    
    /// <summary>
    /// Requires _currentEnemy to be non-null. It uses the same squared-distance test as
    /// GetClosestEnemy.
    /// </summary>
    private bool EnemyStillInRange()
    {
        var distance = attackRange;
        var towerPosition = transform.position;
        towerPosition.y = 0;
        Vector3 enemyPosition = _currentEnemy.transform.position;
        enemyPosition.y = 0;
        var currentDistance = (enemyPosition - towerPosition).sqrMagnitude;
        
            
        return currentDistance < distance;
    }

    #endregion
    
    public override void CompleteDeserialization()
    {
        if (constructibleController.stage == ConstructibleStage.UnderConstruction)
        {
            spriteRenderer.sprite = worldConstruction.underConstruction;
            PopulatePopupNeedMaterials();
            ui_needMaterial.SetActive(true);
            return;
        }
        if(constructibleController.stage == ConstructibleStage.Built)
        {
            spriteRenderer.sprite = worldConstruction.constructionDefault;
            canInteractWith = false;
            RausonParticles.SetActive(true);
        }
    }
    
    public override void TriggerEnter(Player.PlayerController playerThatDoesAction)
    {
        // The base handling runs first. The range area is shown only for a built statue.
        base.TriggerEnter(playerThatDoesAction);
        if (unlocked)
        {
            rangedArea.SetActive(true);
        }
    }
     
    public override void TriggerExit(Player.PlayerController playerLeaving)
    {
        base.TriggerExit(playerLeaving);
        if (unlocked)
        {
            rangedArea.SetActive(false);
        }
    }

    private float GetAttacksPerSecond()
    {
        // The modifier scales the base rate, so 2 attacks per second with a modifier of 0.25 gives
        // 2.5.
        return attacksPerSecond + attacksPerSecond * GameController.increaseAttackSpeedEyeOfRausonModifier;
    }
}
