/*
 * Declares two enums in Database.Scripts: EffectChange, a long list of effect kinds, and
 * TypeOfChange, with Percentage and Increment. Each one starts with None at zero, so an unset
 * field of either type holds None.
 */
using UnityEngine;

namespace Database.Scripts
{ 
    /// <summary>
    /// Has 46 members numbered by position. Appending keeps the existing numbers, but inserting a
    /// member mid-list renumbers every member after it.
    /// </summary>
    public enum EffectChange
    {
        None,
        ChangeAttack,
        IncreaseSize,
        IncreaseLifeSpan,
        AttackSpeed,
        MovementSpeed,
        IncreaseDashLength,
        LeaveAOEOnDashLocation,
        AddProjectileRanged,
        ReduceCooldown,
        MeleeInCross,
        RangedProjectileExplodeOnHit,
        PullEnemiesToTheCenter,
        RangedProjectilesPiercing,
        MeleeInLine,
        ProjectilesOnDashLocation,
        Add2HorizontalMelee,
        Add2VerticalMelee,
        AddSwarmOfBatsToSkill,
        MaxTrapsModifier,
        TrapsDamageModifier,
        SpawnOneMoreTrapAfterTrigger,
        SpawnRangedNova,
        TrapsIncreaseSize,
        TrapsSuctionEffect,
        AddBackwardsRanged,
        BackwardsMeleeInLine,
        TrapSpawnOnTrigger,
        DoppelgangerOnDashLocation,
        AddMeleeAttack,
        FearScreamOnDash,
        SpawnLivingShadow,
        RangedMastery,
        MeleeMastery,
        LaserAttack,
        DoppelgangerOnDashWithBat,
        DoppelgangerOnDashWithDog,
        DoppelgangerOnDashWithFrog,
        SpawnPyroWallOnTrigger,
        TrapsSpawnTwoMore,
        /// <summary>
        /// These six trap-spawn members for named plants close the list, numbered 40 to 45, after
        /// the general TrapSpawnOnTrigger at 27.
        /// </summary>
        TrapSpawnOnTriggerBroodvine,
        TrapSpawnOnTriggerDartvine,
        TrapSpawnOnTriggerFangmaw,
        TrapSpawnOnTriggerHellvine,
        TrapSpawnOnTriggerThornmaw,
        TrapSpawnOnTriggerVinecrow
    }

    /// <summary>
    /// Percentage is 1 and Increment is 2, so a stored integer of 0 reads as None.
    /// </summary>
    public enum TypeOfChange
    { 
        None,
        Percentage,
        Increment
    }
}
