/*
 * Declares four class values, with Default at zero as the value of an unset field.
 */
using UnityEngine;

[System.Serializable]
public enum ClassType
{
    Default,

    Scarecrow,

    Pyromancer,

    Zoologist
}
