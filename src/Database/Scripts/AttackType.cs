/*
 * Declares six attack kinds in Database.Scripts, with Passive at zero as the unset default.
 */
using UnityEngine;

namespace Database.Scripts
{
    public enum AttackType
    {
        Passive,
        Ranged,
        ProjectileRanged,
        Melee,
        Spawn,
        HellfireTrail
    }
}
