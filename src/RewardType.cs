/*
 * Declares two reward kinds, with Experience at zero as the value of an unset field.
 */
using UnityEngine;

[System.Serializable]
public enum RewardType
{
    Experience,
    InventoryItem
}
