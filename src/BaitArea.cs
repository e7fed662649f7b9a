/*
 * Declares bait areas: Common, Uncommon and Rare, each with a Special variant, between None and
 * Random.
 */
using UnityEngine;

public enum BaitArea
{
    None,
    Common,
    CommonSpecial,
    Uncommon,
    UncommonSpecial,
    Rare,
    RareSpecial,
    Random
}
