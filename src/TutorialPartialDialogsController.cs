/*
 * Declares five values: None at zero, then Fainted, Planted, Fished and BuildWell.
 */
using UnityEngine;

public enum TutorialPartialDialogsController
{
    None,
    Fainted,
    Planted,
    Fished,
    BuildWell,
}
