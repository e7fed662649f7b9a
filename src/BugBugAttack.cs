/*
 * Runs an enemy's egg-laying attack as coroutines. DoAttack clears canAttack, switches
 * non-matriarch animators from flying to landing and egg poses, waits three seconds, spawns three
 * eggs, then asks the enemy behaviour to move again. IsMoving sets canAttack back one second after
 * it starts, so the attack only repeats once both coroutines have been started.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Rendering;

public class BugBugAttack : MonoBehaviour
{
    public bool canAttack;
    public GameObject egg;
    public Transform spawnPosition1;
    public Transform spawnPosition2;
    public Transform spawnPosition3;
    private Enemies.EnemyBehaviour _enemyBehaviour;

    public bool isMatriarch;

    private void Start()
    {
        _enemyBehaviour = GetComponent<Enemies.EnemyBehaviour>();
    }

    public IEnumerator DoAttack()
    {
        // Cleared first so callers checking canAttack cannot start a second attack while this one
        // runs.
        canAttack = false;
        if (!isMatriarch)
        {
            _enemyBehaviour._Animator.SetBool("BugFly", false);
            _enemyBehaviour._Animator.SetBool("BugLand", true);
            _enemyBehaviour._Animator.SetBool("BugEgg", true);
        }

        yield return new WaitForSeconds(3);
        SpawnEggs();
        yield return new WaitForSeconds(0.1f);
        if (!isMatriarch)
        {
            _enemyBehaviour.BugBugChangePosition();   
        }

    }

    public IEnumerator IsMoving()
    {
        yield return new WaitForSeconds(1f);
        canAttack = true;
    }

    public void SpawnEggs()
    {
        // Places one egg at each of the three spawn transforms in turn. All three transforms must
        // be assigned.
        for (int i = 0; i < 3; i++)
        {
            switch (i)
            {
                case 0:
                    Instantiate(egg, spawnPosition1.position, Quaternion.identity);
                    break;
                case 1:
                    Instantiate(egg, spawnPosition2.position, Quaternion.identity);
                    break;
                case 2:
                    Instantiate(egg, spawnPosition3.position, Quaternion.identity);
                    break;
            }
        }
    }
}
