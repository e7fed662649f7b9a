/*
 * Declares four health stages, First to Fourth, numbered zero to three.
 */
using UnityEngine;

namespace Enemies
{
    public enum DraculaHealthState
    {
        First,
        Second,
        Third,
        Fourth
    }
}
