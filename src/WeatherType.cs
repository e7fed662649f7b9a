/*
 * Declares six weather types, with ClearSkies at zero as the default of an unset field.
 */
using UnityEngine;

public enum WeatherType
{
    ClearSkies,
    Rainstorm,
    DryWinds,
    FoggyPatch,
    PlagueOfLocusts,
    BloodMoon
}
