/*
 * Serializable reward whose inspector fields are shown conditionally, first by reward type, then
 * by item type.
 */
using Database.Scripts;
using MyBox;
using UnityEngine;

[System.Serializable]
public class Reward
{


	public RewardType rewardType;
	[ConditionalField("rewardType", false, RewardType.InventoryItem)] public InventoryItem.ItemType inventoryType;
	[ConditionalFieldAttribute("inventoryType", false, InventoryItem.ItemType.Vegetable, InventoryItem.ItemType.Seed)]
	public VegetableDatabaseEntry vegetable;
	
	/// <summary>
	/// Shown only for the listed non-vegetable item kinds; vegetable and seed rewards use the
	/// vegetable field instead.
	/// </summary>
	[ConditionalFieldAttribute("inventoryType", false, InventoryItem.ItemType.Resource, InventoryItem.ItemType.Bait, InventoryItem.ItemType.CarnivalBox, InventoryItem.ItemType.LootBox, InventoryItem.ItemType.CarnivalInvitation, InventoryItem.ItemType.CarnivalTicket)]
	public InventoryItem.ResourceType resourceType;


	public int amount;
	public bool amountIsMaxForRandom;

	public int MinAmount;
}
