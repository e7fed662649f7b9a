/*
 * Grows branching chains of root objects toward the house and regrows them when cut. rootsList
 * keeps one list of root objects per chain. Each grown RootBehaviour calls SpawnNewNode to append
 * the next node. NodeKilled restarts growth from the cut point after a delay. One counter hands
 * out node ids, so every root's id is distinct, and children store it as their parentId.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Enemies;
using UnityEngine;
using Random = UnityEngine.Random;

public class GroveKeeperAttack : MonoBehaviour
{

    public GameObject rootPrefab;

    /// <summary>
    /// The outer index is the chain index passed to RootBehaviour.Initialize as globalListIndex.
    /// Inner lists can hold destroyed entries until RestartGrowing prunes them.
    /// </summary>
    public List<List<GameObject>> rootsList;

    /// <summary>
    /// Chain indices that have already forked, so each chain forks at most once.
    /// </summary>
    public List<int> rootListWithFork;

    private int _nodeId;

    public bool isMatriarch;

    private void Start()
    {
        rootListWithFork = new List<int>();
        
        rootsList = new List<List<GameObject>>();
        _nodeId = 0;

        // Non-matriarch instances start their first chain at their own position. Matriarch ones
        // need StartNewRoot called from outside.
        if (!isMatriarch)
        {
            StartNewRoot(transform.position);   
        }
        
    }

    public void StartNewRoot(Vector3 position)
    {
        List<GameObject> _newList = new List<GameObject>();
        var newNode = Instantiate(rootPrefab, position, Quaternion.identity,null);
        // A first node gets parentId -1 and a turn of -30 to 30 degrees.
        newNode.GetComponent<RootBehaviour>().Initialize(this, _nodeId, rootsList.Count, Random.Range(-30, 31), -1);
        _nodeId++;
        _newList.Add(newNode);
        rootsList.Add(_newList);
    }
    
    public void SpawnNewNode(Vector3 position, int indexGlobalList, int parentId, int random = 0, bool hideCanvas = false)
    {
        var newNode = Instantiate(rootPrefab, position, Quaternion.identity,null);

        // Rolls 1 to 10. A 1 (one in ten) gives a 50 to 69 degree turn and may also fork the chain
        // below.
        var _ran = Random.Range(1, 11);


        if (random == 0)
        {
            if (_ran < 2)
            {
                random = Random.Range(50, 70);
            }
            else
            {
                random = Random.Range(-30, 31);
            }
        }
        else
        {
            // A passed angle is negated, so a fork's second node turns the opposite way, for
            // example 60 becomes -60.
            random = -random;
        }

        newNode.GetComponent<RootBehaviour>().Initialize(this, _nodeId, indexGlobalList, random, parentId);

        if (hideCanvas)
        {
            newNode.GetComponent<RootBehaviour>().HideHpCanvasAndCrystal();
        }
        
        _nodeId++;
        

        // The fork adds a second node at the same position with the same parentId, with its canvas
        // and crystal hidden. The chain is already recorded by then, so that recursive call cannot
        // fork again.
        if (_ran < 2 && !rootListWithFork.Contains(indexGlobalList))
        {
            rootListWithFork.Add(indexGlobalList);

            rootsList[indexGlobalList].Add(newNode);
            SpawnNewNode(position, indexGlobalList, parentId, random, true);
        }
        else
        {
            rootsList[indexGlobalList].Add(newNode);
        }
        
        
    }

    public void NodeKilled(int listIndex, int parentId)
    {
        StartCoroutine(RestartGrowing(listIndex, parentId));
    }

    IEnumerator RestartGrowing(int listIndex, int parentId)
    {
        yield return new WaitForSeconds(1f);
        // Walks backwards so removing destroyed entries does not skip the next one.
        for (int i = rootsList[listIndex].Count - 1; i >= 0 ; i--)
        {
            if (rootsList[listIndex][i] == null)
            {
                rootsList[listIndex].Remove(rootsList[listIndex][i]);
            }
        }

        if (rootsList[listIndex].Count == 0)
        {
            yield break;
        }

        yield return new WaitForSeconds(0.2f);
        
        if (rootsList[listIndex].Count == 0)
        {
            yield break;
        }
        
        // Regrowth happens only while the killed node's parent is still in the chain.
        var _nodeInList = rootsList[listIndex].FirstOrDefault(x => x != null && x.GetComponent<RootBehaviour>().nodeId == parentId);

        if (_nodeInList != null)
        {
            // If a node with the same parentId survives, the replacement turns by the negated 80
            // to 109 degrees and hides its canvas. Otherwise it rolls a fresh angle.
            if (rootsList[listIndex].FirstOrDefault(x => x != null && x.GetComponent<RootBehaviour>().parentId == parentId) != null)
            {
                
                SpawnNewNode(_nodeInList.GetComponent<RootBehaviour>().nextNodePosition.position, listIndex, parentId, Random.Range(80, 110), true);
            }
            else
            {
                SpawnNewNode(_nodeInList.GetComponent<RootBehaviour>().nextNodePosition.position, listIndex, parentId, 0);
            }
        }
    }

    private void OnDestroy()
    {
        
        // Cancels pending regrowth before telling every remaining root that the boss died.
        StopAllCoroutines();
        foreach (var item in rootsList)
        {
            if (item == null)
            {
                continue;
            }
            foreach (var VARIABLE in item)
            {
                if (VARIABLE == null)
                {
                    continue;
                }

                // Once the house has no hp left, the whole loop exits and the remaining roots are
                // left as they are.
                if (GameController.house.hp <= 0)
                {
                    return;       
                }
                
                VARIABLE.GetComponent<RootBehaviour>().BossKilled();
            }
        }
    }
}
