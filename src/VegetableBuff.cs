/*
 * Declares vegetable buffs, with None at zero as the unset default.
 */
using UnityEngine;

public enum VegetableBuff
{
    None,
    MoreHP,
    LessWater,
    DoubleDrops,
    LessDaysToBeReady,
    DoubleAmmoRangedPlant,
    DoubleAttackSpeedRangedPlant
}
