/*
 * Runs one of three area effects on enemies inside the object's trigger volume, chosen by
 * auraType. Blazing damages them every second, Hellscream frightens them every two seconds, and
 * Frostbite slows each one as it enters. Trigger callbacks keep a list of the enemies inside, and
 * the repeating coroutine started in Start walks that list each tick. SetDoubleEffect and
 * ResetDoubleEffect strengthen or restore the effect and the object's scale, using the damage from
 * before the first doubling and the scale read at Start.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Database.Scripts;
using Enemies;
using MyBox;
using Player;
using UnityEngine;

public class AuraController : MonoBehaviour
{
    public AuraType auraType;
    [ConditionalField(nameof(auraType), false, AuraType.Blazing)]
    public int damage;

    /// <summary>
    /// Start overwrites this with the object's own scale, so ResetDoubleEffect returns to the scale
    /// the aura started with, not to this initial value.
    /// </summary>
    private Vector3 _originalLocalScale = new(5f, 5f, 5f);

    /// <summary>
    /// Holds each enemy at most once, and entries are removed only in OnTriggerExit, so the
    /// coroutines filter out entries whose enemy has been destroyed.
    /// </summary>
    private List<Enemy> _listEnemiesInsideArea;

    private int _baseDamage;
    private float _secondsBlazing;
    private float _secondsHellscream;
    private bool _doubleEffect = false;

    private void Start()
    {
        _listEnemiesInsideArea = new List<Enemy>();

        switch (auraType)
        {
            case AuraType.Blazing:
                _secondsBlazing = 1f;
                StartCoroutine(DamageEnemies());
                break;
            case AuraType.Hellscream:
                _secondsHellscream = 2f;
                StartCoroutine(FearEnemies());
                break;
            case AuraType.Frostbite:
                break;
        }

        _originalLocalScale = transform.localScale;
    }

    private void OnTriggerStay(Collider other)
    {
        var enemy = other.gameObject.GetComponent<Enemy>();
        // OnTriggerStay fires on every physics step while the colliders overlap, so the Contains
        // check stops an enemy from being added, or slowed by Frostbite, more than once per stay.
        if (enemy != null && !_listEnemiesInsideArea.Contains(enemy))
        {
            _listEnemiesInsideArea.Add(enemy);

            if (auraType is AuraType.Frostbite)
            {
                // The slow is applied only on entry, so a later SetDoubleEffect does not change
                // enemies already inside; they keep the strength in force when they entered.
                enemy.GetComponent<EnemyBehaviour>().SlowThisEnemy(_doubleEffect);
            }
        }
    }

    private void OnTriggerExit(Collider other)
    {
        var enemy = other.gameObject.GetComponent<Enemy>();
        if (enemy != null && _listEnemiesInsideArea.Contains(enemy))
        {
            // Speed is restored on exit for every aura type, not just Frostbite.
            enemy.GetComponent<EnemyBehaviour>().RestoreSpeed();
            _listEnemiesInsideArea.Remove(enemy);
        }
    }

    private IEnumerator DamageEnemies()
    {
        while (true)
        {
            // Unity's null comparison drops enemies that have been destroyed but are still listed.
            var listEnemies = _listEnemiesInsideArea.Where(enemy => enemy != null);
            foreach (var enemy in listEnemies)
            {
                // El Capitan bosses are never affected, and Dracula only while materialized.
                if (enemy.IsBoss && enemy.enemyInformation.bossName == Boss.ElCapitan)
                {
                    continue;
                }

                if (enemy.IsBoss && enemy.enemyInformation.bossName == Boss.Dracula &&
                    enemy.GetComponent<EnemyBehaviour>()._draculaState != DraculaState.Materialized)
                {
                    continue;
                }

                enemy.TakeDamage(damage, false);
            }

            // A new wait is built on each pass, so the interval is read again every tick.
            yield return new WaitForSeconds(_secondsBlazing);
        }
    }

    private IEnumerator FearEnemies()
    {
        while (true)
        {
            var listEnemies = _listEnemiesInsideArea.Where(enemy => enemy != null);

            foreach (var enemy in listEnemies)
            {
                if (enemy.IsBoss && enemy.enemyInformation.bossName == Boss.ElCapitan)
                {
                    continue;
                }

                if (enemy.IsBoss && enemy.enemyInformation.bossName == Boss.Dracula &&
                    enemy.GetComponent<EnemyBehaviour>()._draculaState != DraculaState.Materialized)
                {
                    continue;
                }

                // The scare coroutine runs on the enemy, so it ends even if the aura is disabled
                // or destroyed mid-scare.
                enemy.StartCoroutine(enemy.ScareThisEnemyForXSeconds(2f, transform.position));
            }

            // Because the wait is rebuilt on each pass, halving _secondsHellscream in
            // SetDoubleEffect takes effect after the current wait: 2 seconds becomes 1.
            yield return new WaitForSeconds(_secondsHellscream);
        }
    }
    
    public void SetDoubleEffect()
    {
        // The base damage is captured only on the first call, so repeated calls compound: damage
        // 10 becomes 20, then 40, and the scale doubles again each time, while ResetDoubleEffect
        // still returns damage to 10.
        if (!_doubleEffect) _baseDamage = damage;
        _doubleEffect = true;
        switch (auraType)
        {
            case AuraType.Blazing:
                damage *= 2;
                break;
            case AuraType.Hellscream:
                _secondsHellscream /= 2;
                break;
        }

        transform.localScale *= 2;
    }
    
    public void ResetDoubleEffect()
    {
        switch (auraType)
        {
            case AuraType.Blazing:
                // Restores damage to its value before the first doubling; without one it stays.
                if (_doubleEffect) damage = _baseDamage;
                break;
            case AuraType.Hellscream:
                // Resets to the fixed 2-second interval from Start, not to a saved value.
                _secondsHellscream = 2f;
                break;
        }
        _doubleEffect = false;

        transform.localScale = _originalLocalScale;
    }
}
