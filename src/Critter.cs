/*
 * Moves a critter around the NavMesh. A coroutine picks a random point, waits for the agent to
 * arrive, then picks the next one. Players entering the trigger make the critter flee at a higher
 * speed, and they are tracked so fleeing resumes after each arrival until they leave. A daytime
 * event hides the sprite's parent at night, and Update mirrors the sprite toward the agent's
 * destination. SetOwnerDestination ends both wandering and fleeing and parks the critter near a
 * given point.
 */
using System.Collections;
using System.Collections.Generic;
using MyBox;
using UnityEngine;
using UnityEngine.AI;
using Player;

public class Critter : MonoBehaviour
{
    [Separator("Vitals")]

    public SpriteRenderer critterSprite;
    public float runAwaySpeed;
    public float idleSpeed;

    private NavMeshAgent _navMeshAgent;
    /// <summary>
    /// Handle of the one movement loop that runs at a time. It is stopped before a new loop starts,
    /// and it is null between an arrival and the next start.
    /// </summary>
    private Coroutine _goToNextPositionCoroutine;
    /// <summary>
    /// Players currently inside the trigger, with no duplicates. The first one is fled from again
    /// after each arrival.
    /// </summary>
    private List<PlayerController> _players;
    private Animator MyAnim;
    
    public bool canRunAwayFromPlayer = true;
    public bool eventCritter;
    
    public Vector3 destination;
    
    public void Start()
    {
        _players = new List<PlayerController>();
        
        _navMeshAgent = GetComponent<NavMeshAgent>();
        _navMeshAgent.speed = idleSpeed;
        MyAnim = GetComponent<Animator>();
        MyAnim.SetBool("Moving", true);
        // Wandering begins at idle speed from the first frame.
        _goToNextPositionCoroutine = StartCoroutine(GoToNextPosition(RandomDirection()));
        
        GameController.OnDaytimeChanged += ChangedTime;
    }
    
    private void OnDestroy()
    {
        GameController.OnDaytimeChanged -= ChangedTime;
    }

    private void ChangedTime(int time)
    {
        if(time == (int)TimePeriod.Night)
        {
            // Both branches toggle the sprite's parent rather than the sprite itself, and do
            // nothing when the sprite or its parent is missing.
            if (critterSprite && critterSprite.gameObject.transform.parent != null)
            {
                critterSprite.gameObject.transform.parent.gameObject.SetActive(false);
            }
        }
        else
        {
            if (critterSprite && critterSprite.gameObject.transform.parent != null)
            {
                critterSprite.gameObject.transform.parent.gameObject.SetActive(true);
            }   
        }
    }

    private void Update()
    {
        var dir = (_navMeshAgent.destination - transform.position).normalized;
        // Rotating 45° about Y comes before the quadrant test. For example, heading (0,0,1)
        // becomes about (0.71,0,0.71), which has z > 0, so the sprite is flipped.
        Vector3 q = Quaternion.AngleAxis(45, Vector3.up) * dir;
        bool isLeft = false;
        // In effect the sprite is flipped when the rotated z is positive and x is nonzero. Any
        // zero component leaves it unflipped.
        if (q.x < 0 && q.z < 0) { isLeft = false; } else if (q.x < 0 && q.z > 0)
        {
            isLeft = true;
        }
        else if (q.x > 0 && q.z < 0)
        {
            isLeft = false;
        }
        else if (q.x > 0 && q.z > 0)
        {
            isLeft = true;
        }

        critterSprite.transform.localEulerAngles = isLeft ? new Vector3(0, 180, 0) : new Vector3(0, 0, 0);
    }

    public void RunAwayFromPlayer(PlayerController player)
    {
        if (!canRunAwayFromPlayer)
            return;
        
        _navMeshAgent.speed = runAwaySpeed;
        var direction = (transform.position - player.gameObject.transform.position).normalized;

        // The target is the NavMesh point nearest a spot 20 units straight away from the player,
        // searched within 1000 units on area mask 1.
        NavMesh.SamplePosition(transform.position + direction * 20f, out var hit, 1000f, 1);
        var newPos = hit.position;
        _navMeshAgent.SetDestination(newPos);
        if (_goToNextPositionCoroutine != null)
        {
            StopCoroutine(_goToNextPositionCoroutine);
        }
        // The flee heading is passed on to the next wander-point pick.
        _goToNextPositionCoroutine = StartCoroutine(GoToNextPosition(direction));
    }

    private void OnTriggerEnter(Collider other)
    {
        var p = other.GetComponent<PlayerController>();
        if (p != null)
        {
            if (!_players.Contains(p))
            {
                _players.Add(p);
            }
            RunAwayFromPlayer(p);
        }
    }

    private void OnTriggerExit(Collider other)
    {
        var p = other.GetComponent<PlayerController>();
        if (p != null)
        {
            if (_players.Contains(p))
            {
                _players.Remove(p);
            }
        }
    }

    private IEnumerator GoToNextPosition(Vector3 direction)
    {
        // The half-second delay gives the agent time to take the new destination before
        // remainingDistance is polled.
        yield return new WaitForSeconds(0.5f);
        while (_navMeshAgent.remainingDistance > 0.1f)
        {
            yield return new WaitForEndOfFrame();
        }

        _navMeshAgent.speed = idleSpeed;
        _navMeshAgent.SetDestination(GameController.GetRandomPointAroundThisObject(transform.position, 40f, direction));
        // The handle is cleared before RunAwayFromPlayer so that call does not stop this running
        // coroutine through the stored handle.
        _goToNextPositionCoroutine = null;

        if (_players.Count > 0)
        {
            // While players remain inside the trigger, flight restarts from the first of them, and
            // that call starts the next loop itself.
            RunAwayFromPlayer(_players[0]);
        }
        else
        {
            _goToNextPositionCoroutine = StartCoroutine(GoToNextPosition(RandomDirection()));
        }
    }

    private Vector3 RandomDirection()
    {
        // Each component is drawn from ±180 and the vector is then normalized, so only its heading
        // on the XZ plane matters.
        var pos = new Vector3(Random.Range(-180f, 180f), 0f, Random.Range(-180f, 180f));
        return pos.normalized;
    }

    public void SetOwnerDestination(Vector3 position)
    {
        // Clearing the list and canRunAwayFromPlayer keeps the trigger and the loop from
        // restarting fleeing after StopAllCoroutines.
        _players.Clear();
        canRunAwayFromPlayer = false;
        StopAllCoroutines();
        // The destination is the NavMesh point nearest the given position offset by (4,0,-3), and
        // it is kept in the public destination field.
        NavMesh.SamplePosition(position + new Vector3(4f,0f,-3f), out var hit, 1000f, 1);
        destination = hit.position;
        _navMeshAgent.SetDestination(destination);
    }
}
