/*
 * Moves a projectile along a fixed direction at speed units per second; it stands still while the
 * game is paused or while direction is zero. It drops a hit marker on the ground plane 0.9 s after
 * Start and destroys itself at 1 s. Touching a Wall trigger drops the marker and removes it at
 * once.
 */
using System.Collections;
using Enemies;
using UnityEngine;

public class VegetableAttackBehaviour : MonoBehaviour
{
    public GameObject HitMarkerPrefab;
    private GameObject HitMarkerInstance;
    public Vector3 direction = Vector3.zero;

    public float speed = 50f;
    private GameState _gameState;

    // Start is called before the first frame update
    private void Start()
    {
        StartCoroutine(WaitSeconds(0.9f));
        Destroy(gameObject, 1);
    }

    IEnumerator WaitSeconds(float seconds)
    {
        yield return new WaitForSeconds(seconds);
        HitMarkerInstance = Instantiate(HitMarkerPrefab, new Vector3(transform.position.x, 0, transform.position.z),
            transform.rotation);
    }

    private void OnEnable()
    {
        GameStateManager.Instance.OnGameStateChanged += OnGameStateChanged;
        // Calling the handler once seeds _gameState with the current state, because the event
        // reports only later changes.
        OnGameStateChanged(GameStateManager.Instance.CurrentGameState);
    }

    private void OnDisable()
    {
        GameStateManager.Instance.OnGameStateChanged -= OnGameStateChanged;
    }

    void OnGameStateChanged(GameState newGameState)
    {
        _gameState = newGameState;
    }

    void Update()
    {
        if (_gameState == GameState.Pause) return;

        if (direction == Vector3.zero) return;
        var speed = this.speed * Time.deltaTime;
        transform.position += direction * speed;
    }


    public void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.CompareTag("Wall"))
        {
            HitMarkerInstance = Instantiate(HitMarkerPrefab, new Vector3(transform.position.x, 0, transform.position.z), transform.rotation);
            Destroy(gameObject);
        }
    }
}
