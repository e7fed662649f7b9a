/*
 * Declares Menu, GamePlay and Pause states, with Menu at zero as the default.
 */
using UnityEngine;

public enum GameState
{
    Menu,
    GamePlay,
    Pause
}
