using System;
using UnityEngine;

/// <summary>
/// Serializable so reward entries can be edited in the Inspector. weight is presumably used for
/// weighted random picks.
/// </summary>
[Serializable()]
public class RewardItem
{
    public String name;
    public InventoryItem.ItemType itemType;
    public Database.Scripts.VegetableDatabaseEntry vegetable;
    public InventoryItem.ResourceType resourceType;
    public int amount;
    public bool amountisMaxForRandom;
    public float weight;
}
