/*
 * Declares buff modifier kinds, with None at zero as the value of an unset field. Members are
 * numbered by position, so inserting or reordering one shifts the number of every later member
 * wherever these values are kept as integers.
 */
using UnityEngine;

public enum BuffModifierType 
{
    None,
    Experience,
    MovementSpeed,
    DomeHealth,
    HouseHeart,

    BerryHungerRestore,
    DroplingSpawnFromPlant,
    CurrencyDropped,
    GlobalCooldownReduction,
    GlobalPlantHealth,
    ReduceHungerPerDay,

    IncreaseInventory,
    IncreaseDropBaits,
    IncreaseDropResources,
    IncreaseXPCompost,
    IncreaseAmountWaterFromWell,
    IncreaseMaterialsYieldFromConstructions,

    IncreaseAttackSpeedEyeOfRauson,
    IncreaseXpStatues,
    ReduceHungerCostCompleteConstructions,
    ReduceCostCraftingPlanks,
    ReduceCostCraftingBricks,

    /// <summary>
    /// The nine members prefixed Perm_ form the last block, so new members appended after them keep
    /// earlier numbers intact.
    /// </summary>
    Perm_ClassStartingLevel,   
    Perm_ClassMovementSpeed,
    Perm_ClassExperienceGained,
    Perm_CrowberriesDropped,
    Perm_SoulstonesDropped,
    Perm_BuildingResourceDropped,
    Perm_ReducedHungerCost,
    Perm_ReducedAlchemyCost,
    Perm_ReducedWardrobeCost
}
