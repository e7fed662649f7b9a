/*
 * Declares ten biome values, and an unset field holds HuntsmanGrove because it is zero.
 */
using UnityEngine;

public enum BiomeType
{
    // Default
    HuntsmanGrove,

    MonasteryGraveyard,
    GlowbugForest,
    SouthernBarrens,
    HuntingGrounds,
    SilverbaneBay,
    CastleGardens,
    SnowscaleTundra,
    CarnivalOfChaos,
    HellfirePlains,
}
