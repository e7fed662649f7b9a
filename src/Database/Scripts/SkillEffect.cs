/*
 * Declares six skill effect values, all starting with Change, with ChangePrimaryAttack at zero.
 */
using UnityEngine;

namespace Database.Scripts
{
    public enum SkillEffect
    {
        ChangePrimaryAttack,
        ChangeSecondaryAttack,
        ChangePassive,
        ChangeSpawn,
        ChangeDash,
        ChangeTraps
    }
}
