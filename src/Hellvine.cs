/*
 * Runs a temporary turret plant. StartAttack scales the plant, schedules its removal and starts
 * CanAttack. During the night that coroutine keeps one target, chosen by GetClosestEnemy from the
 * controller's enemy list, and fires VegetableHellvineAttackBehaviour projectiles at it on a fixed
 * rhythm. When the timer ends, DestroyThisObject leaves a poof effect and destroys the plant.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// Short-lived plant that repeatedly shoots at the nearest valid enemy, then poofs away after its
/// entry's life span.
/// </summary>
public class Hellvine : MonoBehaviour
{
  public GameObject PoofFX;
  private GameObject PoofInstance;
  public VegetableHellvineAttackBehaviour attack;
  public GameObject plantSprite;
  public Database.Scripts.AttackDatabaseEntry attackDatabaseEntry;
  private GameObject _currentEnemyForDefensivePlant;
  public float lifeSpanModifier;
  public float sizeModifier;

  public void StartAttack()
  {
    var localScale = transform.localScale;
    // Each axis grows by sizeModifier times itself; for example, a scale of 2 with sizeModifier
    // 0.25 becomes 2.5.
    localScale = new Vector3(localScale.x + localScale.x*sizeModifier,localScale.y + localScale.y*sizeModifier,localScale.z + localScale.z*sizeModifier);
    
    transform.localScale = localScale;
    
    // Lifetime is lifeSpan*(1+lifeSpanModifier).
    Invoke(nameof(DestroyThisObject),attackDatabaseEntry.lifeSpan + attackDatabaseEntry.lifeSpan * lifeSpanModifier);
    StartCoroutine(CanAttack());
  }

  public IEnumerator CanAttack()
  {
    // The loop ends as soon as it is no longer night. After that the plant stops shooting and just
    // waits for its removal.
    while (GameController.currentTime == (int)TimePeriod.Night)
    {
      // A target is kept until it is destroyed, even if nearer enemies appear later.
      if (_currentEnemyForDefensivePlant == null)
      {
        _currentEnemyForDefensivePlant = GetClosestEnemy();
      }
      
      if (_currentEnemyForDefensivePlant != null)
      {
        ShootProjectile(0f);
        plantSprite.GetComponent<Animator>().SetBool("Ranged",true);
      }

      // One cycle lasts 0.6 seconds: the ranged pose shows for 0.1 seconds after a shot, then the
      // plant rests for 0.5 seconds.
      yield return new WaitForSeconds(0.1f);
      
      plantSprite.GetComponent<Animator>().SetBool("Ranged",false);
      plantSprite.GetComponent<Animator>().SetBool("Melee",false);
      yield return new WaitForSeconds(0.5f);
    }
  }

  private void ShootProjectile(float angle)
  {
    var projectile = Instantiate(attack);
    
    projectile.transform.position = plantSprite.transform.position + new Vector3(0,2f,0);
    // With an angle of 0 the rotation leaves the enemy position unchanged, so the shot aims from
    // its spawn point, 2 units above the sprite, straight at the enemy.
    projectile.GetComponent<VegetableHellvineAttackBehaviour>().direction = ((Quaternion.AngleAxis(angle, Vector3.up) * _currentEnemyForDefensivePlant.transform.position) - projectile.transform.position).normalized;
    // Flattened, then normalized again, so a steep shot keeps its horizontal speed.
    projectile.GetComponent<VegetableHellvineAttackBehaviour>().direction.y = 0;
    projectile.GetComponent<VegetableHellvineAttackBehaviour>().direction.Normalize();
  }

  private GameObject GetClosestEnemy()
  {
    GameObject enemy = null;
    // The distances compared below are squared, so 2000 limits targets to about 44.7 units
    // horizontally. With nothing in range the method returns null.
    var minorDistance = 2000f;
    var thisPosition = plantSprite.transform.position;
    thisPosition.y = 0;
    
    foreach (var currentEnemy in GameController.gameControllerBehaviour.enemiesOnMap)
    {
      if(currentEnemy == null)
        continue;

      var isBossElCapitan = false;
      
      var isBossDracula = false;
      
      var possibleEnemy = currentEnemy.GetComponent<Enemies.Enemy>();
      
      if (possibleEnemy)
      {
        // El Capitan is never targeted, and Dracula is targeted only while materialized.
        isBossElCapitan = possibleEnemy.IsBoss && possibleEnemy.enemyInformation.bossName == Database.Scripts.Boss.ElCapitan;
        
        isBossDracula = possibleEnemy.IsBoss && possibleEnemy.enemyInformation.bossName == Database.Scripts.Boss.Dracula;
      }
      
      if (isBossElCapitan)
        continue;
    
      if (isBossDracula)
      {
        var enemyBehaviour = possibleEnemy.GetComponent<Enemies.EnemyBehaviour>();
        if (enemyBehaviour._draculaState != Enemies.DraculaState.Materialized)
          continue;
      }
      
      var enemyPos = currentEnemy.transform.position;
      // Heights are zeroed so that only horizontal distance counts.
      enemyPos.y = 0;
      var diff = enemyPos - thisPosition;
      var curDistance = diff.sqrMagnitude;
      if (curDistance < minorDistance)
      {
        minorDistance = curDistance;
        enemy = currentEnemy;
      }
    }
    return enemy;
  }

  private void DestroyThisObject()
  {
    PoofInstance = Instantiate(PoofFX, transform.position, PoofFX.transform.rotation);
    Destroy(gameObject);
  }
}
