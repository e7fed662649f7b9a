/*
 * Declares a single member, Well, which is also the zero default.
 */
using UnityEngine;

[System.Serializable]
public enum WorldConstructionType
{
    Well
}
