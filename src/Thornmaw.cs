/*
 * Defensive plant that, during the night, keeps taunting nearby non-boss enemies toward itself and
 * later removes itself with a puff effect. StartAttack should be called after attackDatabaseEntry
 * and the modifiers are set. It scales the object, schedules DestroyThisObject and starts the
 * taunt loop.
 */
using System.Collections;
using System.Collections.Generic;

using Enemies;
using UnityEngine;

public class Thornmaw : MonoBehaviour
    {
        public GameObject PoofFX;
        private GameObject PoofInstance;
        public VegetableAttackBehaviour attack;
        public GameObject plantSprite;

       public Database.Scripts.AttackDatabaseEntry attackDatabaseEntry;  
       private GameObject _currentEnemyForDefensivePlant;
       public float lifeSpanModifier = 0f;
       public float sizeModifier = 0f;


       public void StartAttack()
       {
           var wantedSize = transform.localScale;
           wantedSize = new Vector3(wantedSize.x + (wantedSize.x * sizeModifier), wantedSize.y + (wantedSize.y * sizeModifier), wantedSize.z + (wantedSize.z * sizeModifier));
           transform.localScale = wantedSize;
           // Lifetime is lifeSpan × (1 + lifeSpanModifier), or 5 s when no entry is assigned.
           if (attackDatabaseEntry)
           {
               Invoke(nameof(DestroyThisObject), attackDatabaseEntry.lifeSpan + (attackDatabaseEntry.lifeSpan * lifeSpanModifier));   
           }
           else
           {
               Invoke(nameof(DestroyThisObject), 5f); 
           }
            StartCoroutine(CanAttack());
        }

        public IEnumerator CanAttack()
        {
            // The condition is checked on every pass. Once the period is no longer night the loop
            // ends for good, and if StartAttack runs outside the night the plant never taunts.
            while (GameController.currentTime == (int)TimePeriod.Night)
            {
                //Cansulta todos los enemigos en rango
                List<Enemy> enemies = GetAllEnemiesInRange();
                
                if (enemies.Count != 0)
                {
                    //Recorre cada enemigo en rango para atacarles
                    foreach (var enemy in enemies)
                    {
                        if (!enemy.enemyInformation.boss)
                        {
                            // Bosses are excluded. Each pass renews a 5 s taunt, and one pass
                            // takes about 0.3 s (0.1 s + 0.2 s).
                            enemy.TauntThisEnemy(gameObject, 5f);
                        }
                        
                    }
                    
                }
                
                yield return new WaitForSeconds(.1f);
                plantSprite.GetComponent<Animator>().SetBool("Ranged", false);
                plantSprite.GetComponent<Animator>().SetBool("Melee", false);
                yield return new WaitForSeconds(.2f);
            }
        }

        private List<Enemy> GetAllEnemiesInRange()
        {
            List<Enemy> enemies = new List<Enemy>();
            if (GameController.enemiesSpawned == null)
            {
                return enemies;
            }
            
            // Compared against squared distance, so 2000 means a radius of about 44.7 units on the
            // ground plane. The distance is measured from the plant sprite, with heights ignored.
            var rangeF = 2000f;
            
            var pos2 = plantSprite.transform.position;
            pos2.y = 0f;
            
            foreach (var enemy in GameController.enemiesSpawned)
            {
                var pos1 = enemy.transform.position;
                pos1.y = 0f;
                var distancesqr = (pos1 - pos2).sqrMagnitude;
                
                if (distancesqr < rangeF)
                {
                    enemies.Add(enemy);
                }
            }

            return enemies;
        }
        
        private void DestroyThisObject()
        {
            // The puff appears at this position with the prefab's own rotation, just before the
            // plant is destroyed.
            PoofInstance = Instantiate(PoofFX, transform.position, PoofFX.transform.rotation);
            Destroy(gameObject);
        }
    }
