/*
 * Declares biome modifier values, with None at zero as the value of an unset field.
 */
using UnityEngine;

public enum BiomeModifier
{
    None,
    PlantsGrowFaster,
    PlantsDropExtraSeed,
}
