/*
 * Declares two phases: Normal is zero and Angry is one.
 */
using UnityEngine;

namespace Enemies
{
    public enum DraculaPhase
    {
        Normal,
        Angry
    }
}
