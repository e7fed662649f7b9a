/*
 * Every half second, calls GetKnockedBack with strength -800 and the trap's position on each enemy
 * that has touched the trigger. Enemies are added once and never removed, so the effect keeps
 * applying after they leave; destroyed ones are filtered out.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Enemies;
using Player;
using UnityEngine;

public class TrapSuctionEffect : MonoBehaviour
{
    private List<Enemy> _listEnemiesInsideArea;

    private void Start()
    {
        _listEnemiesInsideArea = new List<Enemy>();
        StartCoroutine(TakeDamageOverTime());
    }

    private void OnTriggerStay(Collider other)
    {
        var enemy = other.gameObject.GetComponent<Enemy>();
        if (enemy != null && !_listEnemiesInsideArea.Contains(enemy))
        {
            _listEnemiesInsideArea.Add(enemy);
        }
    }

    private IEnumerator TakeDamageOverTime()
    {
        while (true)
        {
            var listEnemies = _listEnemiesInsideArea.Where(enemy => enemy != null);
            foreach (var enemy in listEnemies)
            {
                enemy.GetKnockedBack(transform.position, -800);
            }

            yield return new WaitForSeconds(0.5f);
        }
    }
}
