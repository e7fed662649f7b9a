/*
 * Declares one request type, Action, which is also its zero default.
 */
using UnityEngine;

[System.Serializable]
public enum MissionRequestType
{
    Action
}
