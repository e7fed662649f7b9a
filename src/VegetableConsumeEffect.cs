/*
 * Declares six consume effects, with Nourishment at zero as the value of an unset field.
 */
using UnityEngine;

public enum VegetableConsumeEffect
{
    Nourishment,
    AttackBuff,
    MovementSpeedBuff,
    AddExperience,
    ActivateMeleePet,
    ActivateRangedPet
}
