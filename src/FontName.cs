/*
 * Declares nine font names, mostly Beastman variants, with Beastman at zero as the default.
 */
using UnityEngine;

public enum FontName
{ 
    Beastman,
    BeastmanBold, 
    BeastmanOutline, 
    BeastmanOutlineThinner, 
    BeastmanOutlineWhite,
    BeastmanOutlineWhiteThinner,
    BeastmanShadow,
    MountainsOfChristmas,
    WhimsyOutline
}
