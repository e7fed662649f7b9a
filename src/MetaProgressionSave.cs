/*
 * Serializable save data for progress kept across runs: a dark crystal count and, for each of nine
 * permanent passives, a float modifier and an int unlock level. FormerlySerializedAs lets data
 * saved under the older permanentPassiveN names load into the renamed fields.
 */
using System;
using MyBox;
using UnityEngine;
using UnityEngine.Serialization;

[Serializable]
public class MetaProgressionSave
{
    /// <summary>
    /// Created inline, so a new save object starts with all the defaults below.
    /// </summary>
    public MetaProgressionSerializable metaProgressionSerializable = new();
}

[Serializable]
public class MetaProgressionSerializable
{
    /// <summary>
    /// Starts at 0 in a new save.
    /// </summary>
    public int darkCrystals;
    
    [Separator("Permanent Passives")]
    [FormerlySerializedAs("permanentPassive1Modifier")]
    public float permanentClassStartingLevelModifier;
    [FormerlySerializedAs("currentPermanentPassive1ModifierUnlocked")]
    public int currentPermanentClassStartingLevelModifierUnlocked = -1;
    [FormerlySerializedAs("permanentPassive2Modifier")]
    public float permanentClassMovementSpeedModifier = 1;
    [FormerlySerializedAs("currentPermanentPassive2ModifierUnlocked")]
    public int currentPermanentClassMovementSpeedModifierUnlocked = -1;
    [FormerlySerializedAs("permanentPassive3Modifier")]
    public float permanentClassExperienceGainedModifier = 1;
    [FormerlySerializedAs("currentPermanentPassive3ModifierUnlocked")]
    public int currentPermanentClassExperienceGainedModifierUnlocked = -1;
    [FormerlySerializedAs("permanentPassive4Modifier")]
    public float permanentCrowberriesDroppedModifier;
    [FormerlySerializedAs("currentPermanentPassive4ModifierUnlocked")]
    public int currentPermanentCrowberriesDroppedModifierUnlocked = -1;
    [FormerlySerializedAs("permanentPassive5Modifier")]
    public float permanentSoulstonesDroppedModifier;
    [FormerlySerializedAs("currentPermanentPassive5ModifierUnlocked")]
    public int currentPermanentSoulstonesDroppedModifierUnlocked = -1;
    [FormerlySerializedAs("permanentPassive6Modifier")]
    public float permanentBuildingResourceDroppedModifier;
    [FormerlySerializedAs("currentPermanentPassive6ModifierUnlocked")]
    public int currentPermanentBuildingResourceDroppedModifierUnlocked = -1;
    [FormerlySerializedAs("permanentPassive7Modifier")]
    public float permanentReducedHungerCostModifier;
    [FormerlySerializedAs("currentPermanentPassive7ModifierUnlocked")]
    public int currentPermanentReducedHungerCostModifierUnlocked = -1;
    [FormerlySerializedAs("permanentPassive8Modifier")]
    public float permanentReducedAlchemyCostModifier;
    [FormerlySerializedAs("currentPermanentPassive8ModifierUnlocked")]
    public int currentPermanentReducedAlchemyCostModifierUnlocked = -1;
    [FormerlySerializedAs("permanentPassive9Modifier")]
    public float permanentReducedWardrobeCostModifier;
    [FormerlySerializedAs("currentPermanentPassive9ModifierUnlocked")]
    public int currentPermanentReducedWardrobeCostModifierUnlocked = -1;

}
