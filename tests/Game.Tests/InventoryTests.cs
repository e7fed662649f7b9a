/*
 * Checks how loot reaches and leaves the player's inventory: drops pulled by the loot scoop and
 * collected on contact, a full inventory, removal of a whole stack, and a box dropped from its
 * inventory slot. Each test builds the farm-day player through MakePlayer, with a collider for
 * drops to touch and a LootScoop working for it. Each drop is a copy of FarmWorld.DropPrefab
 * placed along x.
 */
using System.Linq;
using Player;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class InventoryTests : EngineTest
    {
        PlayerController player;
        LootScoop scoop;

        void MakePlayer()
        {
            player = FarmWorld.Day();
            // Drops are collected by sending them this collider in a trigger message.
            player.gameObject.AddComponent<BoxCollider>();
            scoop = new GameObject("LootScoop").AddComponent<LootScoop>();
            scoop.playerController = player;
        }

        ItemWorld Drop(InventoryItem.ResourceType resource, float x)
        {
            // A fresh copy of a new drop prefab, so each drop is independent; its ItemWorld sits
            // on child 0 and is given an amount of 1.
            var drop = Object.Instantiate(FarmWorld.DropPrefab(InventoryItem.ItemType.Resource, resource));
            drop.transform.position = new Vector3(x, 0, 0);
            var item = drop.transform.GetChild(0).GetComponent<ItemWorld>();
            item.SetItem(1);
            return item;
        }

        /// <summary>
        /// Sums every stack of the resource, giving 0 when none is held.
        /// </summary>
        int Amount(InventoryItem.ResourceType resource) =>
            player.inventory.itemList.Where(i => i.resourceType == resource).Sum(i => i.amount);

        /// <summary>
        /// The scooped drop starts moving toward the player at the origin, and the unscooped one is
        /// still collected on contact; both wood drops end in a single stack of 2.
        /// </summary>
        [Fact]
        public void LootInTheScoopFliesToThePlayerAndStacksInTheInventory()
        {
            MakePlayer();
            ItemWorld first = Drop(InventoryItem.ResourceType.Wood, 10), second = Drop(InventoryItem.ResourceType.Wood, -10);
            EngineLoop.Run(1.1f);

            scoop.gameObject.SendMessage("OnTriggerEnter", first.GetComponent<Collider>());
            EngineLoop.Run(0.1f);
            Assert.True(first.transform.position.x < 10);
            first.gameObject.SendMessage("OnTriggerEnter", player.GetComponent<Collider>());
            second.gameObject.SendMessage("OnTriggerEnter", player.GetComponent<Collider>());
            EngineLoop.Step();

            Assert.True(first == null && second == null);
            Assert.Single(player.inventory.itemList);
            Assert.Equal(2, Amount(InventoryItem.ResourceType.Wood));
        }

        /// <summary>
        /// With the only slot holding water, scooping and contact add the second water to its stack
        /// but leave the wood in the world and show the inventory-full text.
        /// </summary>
        [Fact]
        public void AFullInventoryLeavesNewKindsOfLootInTheWorldButStacksHeldKinds()
        {
            MakePlayer();
            player.inventory.maxItems = 1;
            player.inventory.AddItem(GameController.GetResourceInventoryItem(InventoryItem.ResourceType.Water, 1));
            ItemWorld wood = Drop(InventoryItem.ResourceType.Wood, 10), water = Drop(InventoryItem.ResourceType.Water, 10);
            EngineLoop.Run(1.6f);

            scoop.gameObject.SendMessage("OnTriggerEnter", wood.GetComponent<Collider>());
            scoop.gameObject.SendMessage("OnTriggerEnter", water.GetComponent<Collider>());
            Assert.False(wood.IsMovingTowardsPlayer());
            Assert.True(water.IsMovingTowardsPlayer());

            wood.gameObject.SendMessage("OnTriggerEnter", player.GetComponent<Collider>());
            water.gameObject.SendMessage("OnTriggerEnter", player.GetComponent<Collider>());
            EngineLoop.Step();
            Assert.True(wood != null && water == null);
            Assert.True(GameController.HUD_Controller_Player.invFullText.activeSelf);
            Assert.Equal(0, Amount(InventoryItem.ResourceType.Wood));
            Assert.Equal(2, Amount(InventoryItem.ResourceType.Water));
        }

        /// <summary>
        /// Removing all 3 wood takes the wood stack out, leaving water as the only stack.
        /// </summary>
        [Fact]
        public void RemovingAStacksWholeAmountTakesItOutOfTheInventory()
        {
            MakePlayer();
            player.inventory.AddItem(GameController.GetResourceInventoryItem(InventoryItem.ResourceType.Wood, 3));
            player.inventory.AddItem(GameController.GetResourceInventoryItem(InventoryItem.ResourceType.Water, 2));

            player.inventory.RemoveItemAmount(GameController.GetResourceInventoryItem(InventoryItem.ResourceType.Wood, 1), 3);

            Assert.Equal(InventoryItem.ResourceType.Water, Assert.Single(player.inventory.itemList).resourceType);
            Assert.Equal(2, Amount(InventoryItem.ResourceType.Water));
        }

        /// <summary>
        /// The three boxes occupy slot 0 of the 25 slots laid out for maxItems 25. Dropping from
        /// that slot removes one box, leaves the wood alone and spawns a box ItemWorld.
        /// </summary>
        [Fact]
        public void DroppingAMysteryBoxFromItsInventorySlotTakesOneAndPutsItInTheWorld()
        {
            MakePlayer();
            for (int i = 0; i < 3; i++) player.inventory.AddItem(GameController.GetCarnivalBoxInventoryItem(InventoryItem.ResourceType.CarnivalBoxSingle));
            player.inventory.AddItem(GameController.GetResourceInventoryItem(InventoryItem.ResourceType.Wood, 4));

            UI_Inventory ui = player.inventoryUI;
            ui.SetInventory(player.inventory);
            // The true argument includes inactive slots.
            UI_InventoryItem[] slots = ui.itemSlotContainter.GetComponentsInChildren<UI_InventoryItem>(true);
            Assert.Equal(25, slots.Length);
            Assert.Equal(InventoryItem.ItemType.CarnivalBox, slots[0].currentItem.itemType);

            slots[0].DropThisItem();
            Assert.Equal(2, Amount(InventoryItem.ResourceType.CarnivalBoxSingle));
            Assert.Equal(4, Amount(InventoryItem.ResourceType.Wood));
            Assert.Equal(InventoryItem.ItemType.CarnivalBox, Object.FindObjectOfType<ItemWorld>().itemType);
        }
    }
}
