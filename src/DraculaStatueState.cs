/*
 * Declares statue states Inactive, Active and Dead, with Inactive at zero as the default.
 */
using UnityEngine;

public enum DraculaStatueState
{
    Inactive,
    Active,
    Dead
}
