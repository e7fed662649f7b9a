/*
 * Declares two player states: Moving is zero and Planting is one.
 */
using UnityEngine;

namespace Player
{
    public enum PlayerState
    {
        Moving,
        Planting
    }
}
