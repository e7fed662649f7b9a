/*
 * Runs an enemy egg that has hit points and hatches its enemy after five seconds, unless it is
 * broken first or the time of day changes. Start registers the egg with the game controller and
 * counts it as a boss minion when its entry says so. It also subscribes to daytime changes, and
 * OnDestroy undoes both the list entry and the subscription. Tagged player attacks and vegetable
 * attacks reach TakeDamage through OnTriggerEnter. Hatching, breaking and the daytime change each
 * show the poof, hide the egg, destroy the detached health bar and remove the egg one second
 * later.
 */
using Database.Scripts;
using Enemies;
using Player;
using UnityEngine;

public class BugBugEgg : MonoBehaviour
{
  public EnemyDatabaseEntry enemy;

  public GameObject spawnIndicator;
  public GameObject DestroyPoofOBJ, EggOBJ;

  public int hp;
  public int max_hp;

  public HP_Canvas hpCanvas;

  void Start()
  {
    // The inspector value of hp becomes the maximum, so the health bar starts full.
    max_hp = hp;
    hpCanvas.SetMaxHP(hp);
    Invoke(nameof(SpawnEnemy), 5f);
    // Once detached, the health bar is no longer destroyed along with the egg, so every ending
    // destroys hpCanvas.gameObject itself.
    hpCanvas.transform.SetParent(null);
    
    if(enemy.bossMinionEnemy)
      GameController.gameControllerBehaviour.numberBossMinions++;
    GameController.UpdateHUDEnemies();
    GameController.OnDaytimeChanged += OnDayTimeChanged;
    GameController.gameControllerBehaviour.AddEnemyToList(gameObject);
  }

  private void OnDestroy()
  {
    GameController.gameControllerBehaviour.RemoveEnemyFromList(gameObject);
    GameController.OnDaytimeChanged -= OnDayTimeChanged;
  }

  void OnDayTimeChanged(int time)
  {
    // StopAllCoroutines does not cancel the pending Invoke of SpawnEnemy. Setting hp to -1 is what
    // makes that call, and any later TakeDamage, return at once.
    hp = -1;
    StopAllCoroutines();

    DestroyPoofOBJ.SetActive(true);
    EggOBJ.SetActive(false);
    Destroy(hpCanvas.gameObject);
    Destroy(gameObject, 1f);
  }

  void SpawnEnemy()
  {
    // An egg that has been broken, or cleared by the daytime change, hatches nothing.
    if(hp <= 0)
      return;
    
    var newEnemy = Instantiate(enemy.prefabEnemy);
    newEnemy.GetComponent<Enemy>().SetEnemyInformation(enemy, 1, false); 
    newEnemy.transform.position = transform.position;
    GameController.AddEnemy(newEnemy.GetComponent<Enemy>());
    newEnemy.GetComponent<EnemyBehaviour>().SpawnIndicatorForThisEnemy();
    DestroyPoofOBJ.SetActive(true);
    EggOBJ.SetActive(false);
    Destroy(hpCanvas.gameObject);
    Destroy(gameObject, 1f);
  }

  private void OnTriggerEnter(Collider other)
  {
    // The checks below are separate ifs, so an object carrying several of these components deals
    // damage once for each of them.
    if (other.gameObject.tag.Equals("PlayerAttack"))
    {
      var meleeAttack = other.GetComponent<Attacks.PlayerMeleeAttackBehaviour>();
      if (meleeAttack)
      {
        // Only a Melee-type attack loses its collider on contact, so other attack types on this
        // component can keep hitting.
        if (meleeAttack.attackInformation.attackType == AttackType.Melee)
        {
          meleeAttack.DestroyCollider();
        }
        var dmg = meleeAttack.attackInformation.damage;
        // Example: damage 3 with doubleAttack set deals 6.
        if(meleeAttack.doubleAttack)
          dmg *= 2;
        TakeDamage(dmg);
      }
      var ranged = other.GetComponent<PlayerProjectileRangedAttackBehaviour>();

      if (ranged)
      {
        var dmg = ranged.attackInformation.damage;
        
        if(ranged.doubleDamage)
          dmg *= 2;
        
        TakeDamage(dmg,ranged.explodeOnHit);
        // Piercing projectiles stay alive and can go on to other targets.
        if(!ranged.piercing)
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
        // The follower's component is read from the parent of the touching object, and only melee
        // followers hurt the egg.
        var followerBehaviour = other.gameObject.transform.parent.GetComponent<FollowerBehaviour>();

        if (followerBehaviour)
        {
          if (followerBehaviour.followerInformation.isMelee)
          {
            TakeDamage(1);
          }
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
    // Once hp is at or below zero the egg is already dying, so further hits change no counters.
    if (hp <= 0)
      return;
    
    hp -= damage;
    if (hp <= 0)
    {
      // A biome minion lowers the total enemy count, and this takes precedence. Otherwise a boss
      // minion lowers the count that Start raised, and an egg that is neither changes neither
      // count.
      if (enemy.biomeMinion)
      {
        GameController.gameControllerBehaviour.totalNumberOfEnemies--;
      }else if(enemy.bossMinionEnemy)
      {
        GameController.gameControllerBehaviour.numberBossMinions--;
      }

      GameController.UpdateHUDEnemies();
      DestroyPoofOBJ.SetActive(true);
      EggOBJ.SetActive(false);
      if(hpCanvas!=null)
        Destroy(hpCanvas.gameObject);
      Destroy(gameObject, 1f);
    }

    if (hpCanvas != null)
    {
      // Example: max_hp 5 and a hit of 2 leave hp at 3, shown as 3 of 5. On an overkill the bar
      // receives a negative hp.
      hpCanvas.UpdateCurrentHP(hp, max_hp);
    }
  }
}
