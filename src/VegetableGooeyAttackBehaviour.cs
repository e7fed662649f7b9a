/*
 * Runs a gooey projectile that turns into a slowing pool. It either flies along direction in
 * Update or is pushed by ApplyForce. It becomes an area on hitting the floor after 0.4 s, or when
 * TouchedEnemy is called. The area slows each enemy once on entry and restores its speed on exit,
 * and after 10 s DestroyArea restores everyone still inside and destroys the object. Movement
 * halts while the game state is Pause.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Enemies;
using UnityEngine;

public class VegetableGooeyAttackBehaviour : MonoBehaviour
{
    public GameObject   gravityObject;
    public GameObject   hitMarkerPrefab;
    
    private GameState   _gameState;
    [HideInInspector]
    public bool         areaCreated;
    public Vector3      direction = Vector3.zero;
    
    private List<Enemy> _listEnemiesInsideArea;
    private Rigidbody   _rigidBody;
    private bool        _canTriggerWithFloor;
    public GameObject   pool;

    private void OnEnable()
    {
        // Reads the current state immediately so that _gameState is correct before the first
        // change event. OnDisable removes the handler.
        GameStateManager.Instance.OnGameStateChanged                    += OnGameStateChanged;
        OnGameStateChanged(GameStateManager.Instance.CurrentGameState);
        _rigidBody                  = GetComponent<Rigidbody>();
        _rigidBody.useGravity       = true;
        gravityObject.SetActive(false);
    }

    private void OnDisable()
    {
        GameStateManager.Instance.OnGameStateChanged                    -= OnGameStateChanged;
    }

    void Start()
    {
        _listEnemiesInsideArea      = new List<Enemy>();
        // Floor contacts during the first 0.4 s after Start are ignored.
        StartCoroutine(WaitSeconds(0.4f));
    }
    
    IEnumerator WaitSeconds(float seconds)
    {
        yield return new WaitForSeconds(seconds);
        _canTriggerWithFloor = true;
    }
    
    private void OnGameStateChanged(GameState newGameState)
    {
        _gameState = newGameState;
    }
    
    void Update()
    {
        if (_gameState == GameState.Pause)
        {
            return;
        }
        
        if (direction == Vector3.zero)
        {
            return;
        }
        
        if (areaCreated)
        {
            return;
        }
        
        // direction is not normalized, so its length scales the speed. For example, (0,0,2) moves
        // 100 units per second.
        float distancePerSecond = 50f * Time.deltaTime;
        transform.position += direction * distancePerSecond;
    }
    
    /// <summary>
    /// Does the same as CreateSlowingArea. The object is pinned at y 1.5, physics motion stops, the
    /// BoxCollider is swapped for the SphereCollider, the pool is shown and destruction is
    /// scheduled in 10 s. areaCreated makes any second call a no-op.
    /// </summary>
    public void TouchedEnemy()
    {
        if (areaCreated)
        {
            return;
        }
        
        _rigidBody.useGravity   = false;
        transform.position      = new Vector3(transform.position.x, 1.5f, transform.position.z);
        direction               = Vector3.zero;
        areaCreated             = true;
        
        _rigidBody.velocity     = Vector3.zero;   
        GetComponent<BoxCollider>().enabled = false;
        GetComponent<SphereCollider>().enabled = true;
        pool.SetActive(true);
        Invoke("DestroyArea", 10f);
    }
    
    public void CreateSlowingArea()
    {
        if (areaCreated)
        {
            return;
        }
        
        _rigidBody.useGravity   = false;
        transform.position      = new Vector3(transform.position.x, 1.5f, transform.position.z);
        direction               = Vector3.zero;
        areaCreated             = true;

        _rigidBody.velocity = Vector3.zero;
        GetComponent<BoxCollider>().enabled     = false;
        GetComponent<SphereCollider>().enabled  = true;
        
        pool.SetActive(true);
        Invoke("DestroyArea", 10f);
    }
    
    public void OnTriggerEnter(Collider other)
    {
        if (other.tag.Equals("Floor") && _canTriggerWithFloor)
        {
            CreateSlowingArea();
        }
    }

    void OnTriggerStay(Collider other)
    {
        if (!areaCreated)
        {
            return;
        }
        
        var enemy = other.gameObject.GetComponent<Enemy>();
        
        if (enemy != null)
        {
            // The list makes SlowThisEnemy run once per entry, although OnTriggerStay fires every
            // physics step.
            if (!_listEnemiesInsideArea.Contains(enemy))
            {
                _listEnemiesInsideArea.Add(enemy);
                enemy.SlowThisEnemy(false);
            }
        }
    }
    
    void OnTriggerExit(Collider other)
    {
        if (!areaCreated)
        {
            return;
        }
        
        var enemy = other.gameObject.GetComponent<Enemy>();
        
        if (enemy != null)
        {
            if (_listEnemiesInsideArea.Contains(enemy))
            {
                _listEnemiesInsideArea.Remove(enemy);
                // Only enemies recorded as slowed get their speed restored.
                enemy.RestoreSpeed();
            }
        }
    }

    public void ApplyForce(bool fromPlant)
    {
        _rigidBody = GetComponent<Rigidbody>();
        // Adds 500 along the object's up and 500 along its forward axis.
        _rigidBody.AddForce(transform.up * 500f);
        _rigidBody.AddForce(transform.forward * 500f);
    }
    
    public void DestroyArea()
    {
        // The null check skips enemies destroyed while inside the area.
        var enemiesToDelete = _listEnemiesInsideArea.Where(enemy => enemy != null);
        
        foreach (var enemy in enemiesToDelete)
        {
            enemy.RestoreSpeed();
        }
        
        Destroy(gameObject);
    }
}
