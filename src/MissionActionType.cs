/*
 * Declares mission action kinds numbered by position, from None at zero to Survive3Days at 40.
 */
using UnityEngine;

[System.Serializable]
public enum MissionActionType
{
    None,
    Plant,
    Water,
    Harvest,
    GatherSeedFromBush,
    PrepareField,
    CleanField,
    Deliver,
    CollectWater,
    EmbraceTheNight,
    ConsumeAVegetable,
    EmbraceTheDay,
    Fishing,
    Dig,
    Collect,
    ReleaseSouls,
    ActivateDome,
    UseResource,
    OpenChest,
    Compost,
    Craft,
    DefeatCamp,
    FishingUsingBait,
    FishingSpecialArea,
    FishSomething,
    PlantAnything,
    HarvestAnything,
    /// <summary>
    /// Survive7Days (27) and Survive3Days (40) are separate members, so adding another day count
    /// means adding a member. Inserting one here would renumber every later member.
    /// </summary>
    Survive7Days,
    EnterHouse,
    OpenWardrobe,
    OpenBoons,
    OpenAlchemyTable,
    PlaceTraps,
    OpenVeggiepedia,
    SurviveNight,
    BuildWell,
    EnterPortal,
    CollectWaterFromWell,
    OpenInventory,
    BuildBlueprint,
    Survive3Days
}
