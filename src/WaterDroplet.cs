/*
 * Runs a water droplet that, once it lands on the floor, wanders the NavMesh between random nearby
 * points. On Start it spawns a screen indicator on each player's canvas and schedules a poof after
 * 30 s. The poof plays its effect and animation and destroys the droplet 2 s later, and OnDestroy
 * removes the indicators.
 */
using UnityEngine;
using UnityEngine.AI;

public class WaterDroplet : MonoBehaviour
{
    public GameObject PoofFX;
    private GameObject PoofInstance;
    public GameObject indicatorObject;
    public Animator animator;
    
    private NavMeshAgent _agent;
    private BoxCollider _boxCollider;
    private Rigidbody _rigidbody;
    private bool _canRunFromPlayer;
    private bool _canCheckRunFromPlayer;
    private Vector3 _destination;
    private GameObject _playerIndicator;
    private GameObject _coopIndicator;
    
    void Start()
    {
        // The despawn timer starts at Start, whether or not the droplet has landed.
        Invoke("PoofWaterDroplet", 30f);
        _agent          = GetComponent<NavMeshAgent>();
        _boxCollider    = GetComponent<BoxCollider>();
        _rigidbody      = GetComponent<Rigidbody>();
        _destination    = Vector3.zero;
        
        StartCoroutine(WaitToChangeBool());
        
        SpawnIndicator(GameController.player.playerCamera, GameController.player.playerCanvas, GameController.player, GameController.player.playerHelpPerspectiveCamera);

        if (GameController.coopPlayer != null)
        {
            SpawnIndicator(GameController.coopPlayer.playerCamera, GameController.coopPlayer.playerCanvas, GameController.coopPlayer, GameController.coopPlayer.playerHelpPerspectiveCamera);
        }
    }

    private void Update()
    {
        if (_canRunFromPlayer)
        {
            // A zero _destination means no target has been set yet. Within 1 unit of the target, a
            // new one is picked, so the droplet keeps moving.
            if (_destination != Vector3.zero && !_agent.pathPending && _agent.remainingDistance <= 1)
            {
                GetNewDestination();
            }
        }
    }

    private System.Collections.IEnumerator WaitToChangeBool()
    {
        yield return new WaitForSeconds(0.2f);
        _canCheckRunFromPlayer = true;
    }

    private void OnCollisionEnter(Collision other)
    {
        // The floor is matched by GameObject name, not by tag.
        if (other.gameObject.name.Equals("Floor"))
        {
            if (_canCheckRunFromPlayer)
            {
                // Landing switches the droplet once from physics to navigation. The box collider
                // goes off and the rigidbody becomes kinematic so the agent moves it. This happens
                // only after the 0.2 s set by WaitToChangeBool.
                if (!_canRunFromPlayer)
                {
                    _canRunFromPlayer = true;
                    _boxCollider.enabled = false;
                    _agent.enabled = true;
                    _rigidbody.isKinematic = true;
                    GetNewDestination();
                    transform.GetChild(0).GetComponent<Animator>().SetBool("Land", true);
                }
            }
        }
    }

    private void GetNewDestination()
    {
        // Samples a point within 50 units of a random offset up to 50 units away, using area mask
        // 1.
        NavMesh.SamplePosition(Random.insideUnitSphere * 50 + transform.position, out NavMeshHit hit, 50, 1);
        _destination = hit.position;
        _agent.SetDestination(_destination);
    }
    
    /// <summary>
    /// Each indicator is parented to the given player's canvas and stored per player so that
    /// OnDestroy can remove it.
    /// </summary>
    private void SpawnIndicator(Camera camera, Canvas playerCanvas, Player.PlayerController player, Camera cameraHelpPerspective)
    {
        var indicator = Instantiate(indicatorObject, playerCanvas.transform);
        var indicatorScript = indicator.GetComponent<WaterDropletIndicator>();
        indicatorScript.dropletTarget   = this.gameObject;
        indicatorScript.playerAssociated = player;
        indicatorScript.camera          = camera;
        indicatorScript.cameraAuxForPerspective = cameraHelpPerspective;
        indicatorScript.canvas          = playerCanvas;
        
        if (player.isCoopPlayer)
        {
            _coopIndicator = indicator;
        }
        else
        {
            _playerIndicator = indicator;
        }
    }

    void PoofWaterDroplet()
    {
        PoofInstance            = Instantiate(PoofFX, transform.position, PoofFX.transform.rotation);
        animator.SetBool("Poof", true);
        Destroy(this.gameObject, 2f);
    }

    private void OnDestroy()
    {
        Destroy(_playerIndicator);
        // The coop indicator exists only when a coop player was present at Start.
        if (_coopIndicator != null)
        {
            Destroy(_coopIndicator);
        }
    }
}
