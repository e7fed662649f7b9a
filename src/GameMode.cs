/*
 * Declares three game modes; Normal is zero, so an unset field reads as Normal.
 */
using UnityEngine;

public enum GameMode
{
    Normal,
    Pacifist,
    BossRush
}
