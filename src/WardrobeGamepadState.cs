/*
 * Declares two states: Wardrobe is zero and Classes is one.
 */
using UnityEngine;

public enum WardrobeGamepadState
{
    Wardrobe,
    Classes,
}
