/*
 * Declares Veggies, Enemies and Bosses states, with Veggies at zero as the default.
 */
using UnityEngine;

public enum VeggiepediaGamepadState
{
    Veggies,
    Enemies,
    Bosses,
}
