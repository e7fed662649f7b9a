/*
 * Keeps a NavMesh agent wandering: at start, and whenever its path is computed and leaves it under
 * 1 unit from the goal, it picks a new random point around itself.
 */
using UnityEngine;
using UnityEngine.AI;

public class Tornado : MonoBehaviour
{
    private NavMeshAgent _agent;
    
    void Start()
    {
        _agent = GetComponent<NavMeshAgent>();
        SetNewDestination();
    }

    void Update()
    {
        if (!_agent.pathPending && _agent.remainingDistance < 1)
        {
            SetNewDestination();
        }
    }
    
    private void SetNewDestination()
    {
        _agent.destination = GameController.GetRandomPointAroundThisObject(transform.position, 200, default);
    }
}
