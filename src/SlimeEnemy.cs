/*
 * Splits a slime into one smaller copy when its enemy behaviour reports death. Each copy has 80
 * percent of the dying slime's scale and the death count plus one. Initialize stops splitting once
 * the count reaches 2. A slime starting at count 0 and scale 1 leaves copies of 0.8 and then 0.64.
 */
using Enemies;
using UnityEngine;

public class SlimeEnemy : MonoBehaviour
{
    public SlimeEnemy slimeEnemyPrefab;
    public int numberOfDeaths;
    EnemyBehaviour _enemyBehaviour;

    float _currentScale;
    bool _spawnNewSlimes;

    bool _dead;
    
    private void OnEnable()
    {
        _enemyBehaviour = GetComponent<EnemyBehaviour>();
        _enemyBehaviour.OnEnemyStateChanged += OnEnemyStateChanged;
        _currentScale = transform.localScale.x;
        _spawnNewSlimes = true;
    }

    private void OnEnemyStateChanged(EnemyState enemyState)
    {
        if (!_spawnNewSlimes)
        {
            return;
        }

        // Keeps repeated Dead notifications from spawning more than one copy.
        if (_dead)
        {
            return;
        }
        
        if (enemyState == EnemyState.Dead)
        {
            _dead = true;
            _currentScale = transform.localScale.x;
            var _newSlimeEnemy = Instantiate(slimeEnemyPrefab, transform.position, Quaternion.identity);
            _newSlimeEnemy.transform.localScale = new Vector3(_currentScale * 0.8f, _currentScale * 0.8f, _currentScale * 0.8f);
            _newSlimeEnemy.Initialize(numberOfDeaths + 1);
        }
    }

    /// <summary>
    /// Called right after Instantiate, so it overrides the true that OnEnable set during
    /// instantiation.
    /// </summary>
    private void Initialize(int _numberOfDeaths)
    {
        numberOfDeaths = _numberOfDeaths;
        if (numberOfDeaths >= 2)
        {
            _spawnNewSlimes = false;
        }
        else
        {
            _spawnNewSlimes = true;
        }
    }
}
