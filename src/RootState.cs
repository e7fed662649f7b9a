/*
 * Declares root states Idle, Growing and Dead, with Idle at zero as the default.
 */
using UnityEngine;

public enum RootState
{
    Idle,
    Growing,
    Dead
}
