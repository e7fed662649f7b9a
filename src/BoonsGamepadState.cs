/*
 * Declares two gamepad states, Boons and Passives, with Boons as the zero default.
 */
using UnityEngine;

public enum BoonsGamepadState
{
    Boons,
    Passives,
}
