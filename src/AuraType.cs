/*
 * Declares three aura values, Frostbite, Blazing and Hellscream, numbered zero to two.
 */
using UnityEngine;

public enum AuraType
{
    Frostbite,
    Blazing,
    Hellscream,
}
