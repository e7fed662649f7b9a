/*
 * Declares random event kinds, with None at zero for an unset event type.
 */
using UnityEngine;

[System.Serializable]
public enum RandomEventType
{
    None,
    ItemDelivery,
    ItemSeller,
    Action,
    PacifistDelivery
}
