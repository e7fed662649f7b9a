/*
 * Declares passive effects, with None at zero. The three aura members are numbered 9 to 11 here
 * against 0 to 2 in AuraType, so their integer values do not line up.
 */
using UnityEngine;

namespace Database.Scripts
{
    public enum PassiveEffect
    {
        None,
        BloodySoil,
        MidnightSnack,
        Overgrowth,
        VeggieLover,
        HellfireTrail,
        IncrementXpModifier,
        IncrementAttackSpeedModifier,
        IncrementMovementSpeedModifier,
        FrostbiteAura,
        BlazingAura,
        HellscreamAura,
        DoubleAuraEffectAndSize
    }
}
