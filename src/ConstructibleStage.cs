/*
 * Declares three construction stages in order, with NoConstruction at zero as the unset default.
 */
using UnityEngine;

[System.Serializable]
public enum ConstructibleStage
{
    NoConstruction,
    UnderConstruction,
    Built
}
