/*
 * Moves an area attack along direction while the game is not paused, drops a hit marker on the
 * ground below it after 0.9 seconds, and destroys the attack object two seconds after it starts.
 * The game state is tracked through GameStateManager events for as long as the object is enabled.
 */
using System.Collections;
using Player;
using UnityEngine;

public class VegetableAOEAttackBehaviour : MonoBehaviour
{
    private GameState _gameState;
    public Vector3 direction = Vector3.zero;
    public GameObject HitMarkerPrefab;

    private GameObject HitMarkerInstance;

    // Start is called before the first frame update
    private void Start()
    {
        StartCoroutine(WaitSeconds(0.9f));
        Destroy(gameObject, 2f);
    }

    private IEnumerator WaitSeconds(float seconds)
    {
        yield return new WaitForSeconds(seconds);

        // The marker is placed at ground height 0 beneath the attack, with the attack's rotation.
        HitMarkerInstance = Instantiate(
            HitMarkerPrefab,
            new Vector3(transform.position.x, 0f, transform.position.z),
            transform.rotation
        );
    }

    private void OnEnable()
    {
        GameStateManager.Instance.OnGameStateChanged += OnGameStateChanged;
        // Reading the current state at once lets Update see a pause that began before this object
        // was enabled.
        OnGameStateChanged(GameStateManager.Instance.CurrentGameState);
    }

    private void OnDisable()
    {
        GameStateManager.Instance.OnGameStateChanged -= OnGameStateChanged;
    }

    private void OnGameStateChanged(GameState newGameState)
    {
        _gameState = newGameState;
    }

    // Update is called once per frame
    private void Update()
    {
        if (_gameState == GameState.Pause)
        {
            return;
        }

        if (direction == Vector3.zero)
        {
            return;
        }

        var velocity = 50f * Time.deltaTime;
        // direction is not normalized, so the speed is 50 units per second times its length.
        transform.position += direction * velocity;
    }
}
