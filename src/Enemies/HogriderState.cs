/*
 * Declares eight states: rider and hog variants, plus Attacking and ChangingState.
 */
using UnityEngine;

namespace Enemies
{
    public enum HogriderState
    {
        RiderChasing,
        HogChasing,
        RiderDashing,
        HogDashing,
        Attacking,
        RiderMoving,
        HogMoving,
        ChangingState
    }
}
