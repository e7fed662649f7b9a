/*
 * Sends a dust-emitting NavMesh walker toward a randomly chosen enemy camp. OnEnable caches the
 * particle emission and agent, then schedules SelectCamp half a second later. SelectCamp picks a
 * camp in the current biome that is active and not all dead, and Update switches the dust off once
 * the agent arrives.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.AI;

public class CampScent : MonoBehaviour
{
    public GameObject                   camp;
    public float                        speed;
    
    private bool                        _canMove = false;
    private ParticleSystem              _particleSystem;
    private ParticleSystem.EmissionModule _dustEmission;
    private NavMeshAgent                _navMeshAgent;

    private void OnEnable()
    {
        _particleSystem                     = GetComponent<ParticleSystem>();
        _dustEmission = _particleSystem.emission;
        _navMeshAgent = GetComponent<NavMeshAgent>();

        // Camp selection runs 0.5 s after every enable, through a string-named Invoke.
        Invoke("SelectCamp", 0.5f);
    }
    
    private void Update()
    {
        if (_canMove)
        {
            // pathPending is checked first because remainingDistance is not reliable until a path
            // has been computed. Arrival within 1 unit clears _canMove, so this check stops
            // running.
            if (!_navMeshAgent.pathPending && _navMeshAgent.remainingDistance < 1f)
            {
                _canMove                                = false;
                _dustEmission.enabled       = false;
            }
        }
    }

    public void SelectCamp()
    {
        var list                = GameController.currentBiomePrefab.enemyCamps.Where(x => x.isActiveAndEnabled && !x.allDead).ToList();
        
        // With no eligible camp, the agent is disabled and the object keeps its current parent and
        // position.
        if (list.Count == 0)
        {
            _canMove = false;
            _navMeshAgent.enabled = false;
            return;
        }
        
        camp                    = list[UnityEngine.Random.Range(0, list.Count)].gameObject;
        
        if (camp == null)
        {
            return;
        }
		
        _canMove                = true;
        _dustEmission.enabled   = true;
        transform.SetParent(null);
        _navMeshAgent.enabled   = true;
        // The camp's x and z are used with the walker's own y, so the target height matches the
        // walker.
        _navMeshAgent.SetDestination(new Vector3(camp.transform.position.x, transform.position.y, camp.transform.position.z));
    }
}
