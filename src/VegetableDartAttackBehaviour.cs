/*
 * Moves a dart along a fixed direction at 150 units per second unless the game is paused or
 * direction is zero. The dart is removed after 1 s or on contact with a Wall trigger, and only a
 * wall hit leaves a hit marker on the ground plane.
 */
using Enemies;
using UnityEngine;

public class VegetableDartAttackBehaviour : MonoBehaviour
{
    public GameObject HitMarkerPrefab;
    private GameObject HitMarkerInstance;
    public Vector3 direction = Vector3.zero;

    private GameState _gameState;

    private void OnEnable()
    {
        GameStateManager.Instance.OnGameStateChanged += OnGameStateChanged;
        OnGameStateChanged(GameStateManager.Instance.CurrentGameState);
        // The timer is scheduled on every enable, so within one second a dart can travel up to 150
        // units.
        Invoke("DestroyByTime", 1f);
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
        var speed = 150 * Time.deltaTime;
        transform.position += direction * speed;
    }

    void DestroyByTime()
    {
        Destroy(gameObject);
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
