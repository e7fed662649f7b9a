/*
 * Spawns one enemy per spawn point when the camp is enabled, each type picked at random from
 * listOfEnemies, and removes any still present when it is disabled. Update waits until every
 * spawned enemy is gone, then unlocks the treasure, reports DefeatCamp for each player and
 * refreshes the camp scent of any player tracking this camp. EnemyKilled only feeds the kill
 * counters. PlayerDidntKilledEveryEnemy stops the watch and locks the treasure instead.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Database.Scripts;
using Enemies;
using MyBox;
using UnityEngine;

public class EnemyCamp : MonoBehaviour
{
    private List<GameObject> _enemies;
    public List<EnemyDatabaseEntry> listOfEnemies;
    public GameObject enemyPrefab;
    public List<GameObject> spawnPoints;
    public bool allDead = false;
    private bool _canCheckIfDead = false;

    [Separator("Camp Reward")]
    public TreasureEnemyCamp campTreasure;
    private int _maxNumberOfEnemies = 0;
    private int _numberOfEnemies = 0;


    void OnEnable()
    {
        // The list is reset before the early exit, so the OnDisable that SetActive(false) triggers
        // walks an empty list.
        _enemies = new List<GameObject>();
        
        if (GameController.gameControllerBehaviour.enemiesForThisNight.Count == 0)
        {
            gameObject.SetActive(false);
            return;
        }

        allDead = false;
        
        foreach (var spawnPoint in spawnPoints)
        {
            GameObject enemyPrefabToSpawn = Instantiate(enemyPrefab, spawnPoint.transform.position, Quaternion.identity);
            Enemy enemy = enemyPrefabToSpawn.GetComponent<Enemy>();
            enemyPrefabToSpawn.GetComponent<EnemyBehaviour>().enemyCamp = this;
            enemy.SetEnemyInformation(listOfEnemies[UnityEngine.Random.Range(0, listOfEnemies.Count)], 1, false, -1);
            _enemies.Add(enemyPrefabToSpawn);
        }

        // Both counters start at the spawn count; for example, 4 spawn points and one EnemyKilled
        // call leave 3 remaining, and NumberOfEnemiesKilled returns 1.
        _numberOfEnemies = spawnPoints.Count;
        _maxNumberOfEnemies = spawnPoints.Count;
        _canCheckIfDead = true;
    }

    void OnDisable()
    {
        foreach (var enemyObj in _enemies)
        {
            if (enemyObj != null)
            {
                foreach (var indicator in enemyObj.GetComponent<EnemyBehaviour>().enemyIndicator)
                {
                    if (indicator == null) continue;
                
                    Destroy(indicator.gameObject);
                }
                enemyObj.GetComponent<EnemyBehaviour>().PoofEnemy();
            }
        }       
    }

    void Update()
    {
        if (_canCheckIfDead == false) return;
        // Destroyed Unity objects compare equal to null, so Find returns null once all spawned
        // enemies are destroyed. The two flags make the reward run at most once per enable.
        if (_enemies.Count == 0 || _enemies.Find(x => x != null) == null)
        {
            if (!allDead)
            {
                _canCheckIfDead = false;
                allDead = true;
                AllEnemiesFromThisCampAreDead();

                //Quest
                CampScent campScent = GameController.player.campScent.GetComponent<CampScent>();
                if (campScent.camp.GetInstanceID() == gameObject.GetInstanceID())
                {
                    campScent.SelectCamp();
                }
                if (GameController.coopPlayer != null)
                {
                    CampScent coopCampScent = GameController.coopPlayer.campScent.GetComponent<CampScent>();
                    if (coopCampScent.camp.GetInstanceID() == gameObject.GetInstanceID())
                    {
                        coopCampScent.SelectCamp();
                    }
                }
            }
        }
    }

    private void AllEnemiesFromThisCampAreDead()
    {
        // Drop Treasure
        if (campTreasure != null)
        {
            campTreasure.SetTreasureNotLocked();
        }
        
        GameController.PlayerDidAnAction(MissionActionType.DefeatCamp, GameController.player);
        if (GameController.coopPlayer != null)
        {
            GameController.PlayerDidAnAction(MissionActionType.DefeatCamp, GameController.coopPlayer);
        }
    }

    public void PlayerDidntKilledEveryEnemy()
    {
        StartCoroutine(SetLockedTreasure());
    }
    /// <summary>
    /// After 0.1 seconds the watch is switched off, so a camp locked this way never reaches the
    /// reward in Update.
    /// </summary>
    private IEnumerator SetLockedTreasure()
    {
        yield return new WaitForSeconds(0.1f);
        _canCheckIfDead = false;
        campTreasure.SetTreasureLocked();
    }

    public void EnemyKilled()
    {
        _numberOfEnemies--;
        campTreasure.ui_info.SetValues();
    }

    public int NumberOfEnemiesKilled()
    {
        return _maxNumberOfEnemies - _numberOfEnemies;
    }
    
    public int GetMaxNumberOfEnemies()
    {
        return _maxNumberOfEnemies;
    }
}
