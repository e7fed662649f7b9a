/*
 * Declares three event stages in order, with EventStart at zero as the default.
 */
using UnityEngine;

[System.Serializable]
public enum EventStage
{
    EventStart,
    EventOngoing,
    EventCompleted
}
