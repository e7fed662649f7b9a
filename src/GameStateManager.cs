/*
 * Lazily created singleton that holds the current game state and raises OnGameStateChanged when it
 * changes. The private constructor forces all access through Instance.
 */
using UnityEngine;

public class GameStateManager
{
    
    private static GameStateManager _instance;
    public static GameStateManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new GameStateManager();
            }
            
            return _instance;
        }
    }
    public delegate void GameStateChangeHandler(GameState newGameState);
    public event GameStateChangeHandler OnGameStateChanged;

    /// <summary>
    /// Starts at the enum's default value until SetState is called.
    /// </summary>
    public GameState CurrentGameState { get; private set; }
    
    private GameStateManager()
    {
        
    }
    
    public void SetState(GameState newGameState)
    {
        // Setting the same state again does nothing and raises no event.
        if (newGameState == CurrentGameState) return;

        CurrentGameState = newGameState;
        OnGameStateChanged?.Invoke(newGameState);
    }
}
