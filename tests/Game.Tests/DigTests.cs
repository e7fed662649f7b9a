/*
 * Digging tests on a farm day. DigWorld builds the pieces: reward entries, weighted tables with
 * equal weights, interactables with their info panel wired in, and a dig spot with drop prefabs.
 * It also collects every landed drop into the inventory. The tests dig a spot by holding interact,
 * and check that a chest roll buries a chest that opens into the biome's rewards and is gone after
 * nightfall. They also check that an event dig releases its critter once, and that at night spots
 * stay closed while nightfall clears pending events.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Player;
using UnityEngine;
using Xunit;
using IT = InventoryItem.ItemType;
using RT = InventoryItem.ResourceType;

namespace Game.Tests
{
    /// <summary>Dig spots and buried chests as a biome holds them, in a day on the farm.</summary>
    internal static class DigWorld
    {
        /// <summary>
        /// Sets a non-public instance field by name. GetField returns null for a name it can't
        /// find, so a wrong name throws on SetValue.
        /// </summary>
        public static void SetPrivate(object o, string field, object value) =>
            o.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(o, value);

        /// <summary>
        /// A reward entry that gives one resource item of the given type and amount.
        /// </summary>
        public static RewardItemDatabaseEntry Reward(string name, RT type, int amount)
        {
            var r = ScriptableObject.CreateInstance<RewardItemDatabaseEntry>();
            r.name = name;
            r.itemsToGive = new List<Reward> { new Reward { rewardType = RewardType.InventoryItem, inventoryType = IT.Resource, resourceType = type, amount = amount } };
            return r;
        }

        /// <summary>
        /// Every entry gets weight 1, so each is equally likely; a single entry is always rolled.
        /// </summary>
        public static List<WeightedRewardItem> Table(params RewardItemDatabaseEntry[] items) =>
            items.Select(i => new WeightedRewardItem { item = i, weight = 1 }).ToList();

        /// <summary>An interactable with its hold-to-confirm panel as a child, wired as the scene does.</summary>
        public static T Slot<T>(bool prefab = false) where T : InteractableSlot
        {
            // Components added to an inactive object don't wake until it is activated. That leaves
            // time for the wiring below to finish first.
            var go = new GameObject(typeof(T).Name, typeof(Animator));
            if (prefab) EngineLoop.MakePrefab(go);
            else go.SetActive(false);
            var slot = FarmWorld.Wire(go.AddComponent<T>());
            var ui = new GameObject("Info");
            ui.SetActive(false);
            ui.transform.SetParent(go.transform);
            // Looked up by its public field name on T; a type without a ui_info field would fail
            // here.
            typeof(T).GetField("ui_info").SetValue(slot, FarmWorld.Wire(ui.AddComponent<UI_ResourcesInformation>()));
            return slot;
        }

        public static DigSlot Spot(params RewardItemDatabaseEntry[] rewards)
        {
            var spot = Slot<DigSlot>();
            SetPrivate(spot, "_items", Table(rewards));
            spot.spawnableObjects = new List<GameObject> { FarmWorld.DropPrefab(IT.Resource, RT.Wood) };
            spot.prefabSouldustDrop = FarmWorld.DropPrefab(IT.Resource);
            spot.prefabCommonBaitDrop = spot.prefabUncommonBaitDrop = spot.prefabRareBaitDrop = FarmWorld.DropPrefab(IT.Bait);
            // Activated only after the table and prefabs are set. The step after it runs the
            // spot's start with everything in place.
            spot.gameObject.SetActive(true);
            EngineLoop.Step();
            return spot;
        }

        /// <summary>The player walks over every drop once it has landed; what each gave is then in the inventory.</summary>
        public static void PickAll(PlayerController player)
        {
            // Adds database entries for the resources a dig can drop, so their pickups can be put
            // into the inventory. Each call adds them again.
            foreach (var type in new[] { RT.SoulDust, RT.SoulScrap, RT.UncommonBait, RT.RareBait })
            {
                var resource = ScriptableObject.CreateInstance<ResourceDatabaseEntry>();
                resource.resourceType = type;
                GameController.databasesController.resourcesDatabase.resources.Add(resource);
            }
            // 0.2 s lets the drops land before they are picked up.
            EngineLoop.Run(0.2f);
            foreach (var item in Object.FindObjectsOfType<ItemWorld>()) item.PickUp(player);
        }

        /// <summary>
        /// Sums over all stacks, since one resource can be split across several inventory entries.
        /// </summary>
        public static int Held(PlayerController player, RT type) => player.inventory.itemList.Where(x => x.resourceType == type).Sum(x => x.amount);
    }

    public class DigTests : EngineTest
    {
        [Fact]
        public void HoldingInteractAtADigSpotDigsItsRewardSouldustAndBaitsCostsHungerAndTheSpotShrinksAway()
        {
            PlayerController player = FarmWorld.Day();
            GameController.showUI = true;
            GameController.increaseDropBaitsModifier = 1;
            DigSlot spot = DigWorld.Spot(DigWorld.Reward("Wood", RT.Wood, 3));

            spot.TriggerEnter(player);
            Assert.True(spot.ui_info.gameObject.activeSelf);
            spot.StartInteract(player);
            // Holding for just past the interact hold time completes the dig.
            EngineLoop.Run(GameController.holdTimeInteract + 0.1f);

            // The dig costs hunger, leaving 5.
            Assert.Equal(5, player.playerInformation.GetCurrentThirstForBlood());
            DigWorld.PickAll(player);
            Assert.Equal(3, DigWorld.Held(player, RT.Wood));
            Assert.InRange(DigWorld.Held(player, RT.SoulDust), 2, 6);
            Assert.InRange(player.inventory.itemList.Where(x => x.itemType == IT.Bait).Sum(x => x.amount), 2, 3); // 1 or 2, plus the modifier's 1
            Assert.False(spot.ui_info.gameObject.activeSelf);
            Assert.True(spot.gameObject.activeSelf);
            EngineLoop.Run(1f);
            // The spot stays active right after the dig and is gone a second later.
            Assert.False(spot.gameObject.activeSelf);
        }

        [Fact]
        public void AChestDigRollBuriesAChestThatOpensIntoTheBiomesRewardsAndGoesAtNight()
        {
            PlayerController player = FarmWorld.Day();
            GameController.showUI = true;
            var chest = DigWorld.Slot<ChestDig>(true);
            chest.numberOfDrops = 2;
            chest.spawnableObjects = new List<GameObject> { FarmWorld.DropPrefab(IT.Resource, RT.Stone) };
            // One table for the current biome, with a single 2-stone reward. Two drops are
            // expected to give the 4 stone asserted at 619.
            DigWorld.SetPrivate(chest, "NewItemsList", new List<ChestDig.BiomeRewardsTreasure>
            {
                new ChestDig.BiomeRewardsTreasure { biomeType = GameController.currentBiome.type, listItems = DigWorld.Table(DigWorld.Reward("Stone", RT.Stone, 2)) }
            });
            chest.prefabSouldustDrop = chest.prefabSoulfragmentDrop = FarmWorld.DropPrefab(IT.Resource);
            // The spot's only reward is named ChestDig, so its roll always buries the chest
            // instead of giving wood.
            DigSlot spot = DigWorld.Spot(DigWorld.Reward("ChestDig", RT.Wood, 3));
            spot.prefabChest = chest.gameObject;

            spot.InteractAction(player);
            // The spot creates a new chest from the prefab, so that new instance is fetched here
            // and used for the rest of the test.
            chest = Object.FindObjectOfType<ChestDig>();
            EngineLoop.Step();
            Assert.DoesNotContain(Object.FindObjectsOfType<ItemWorld>(), i => i.resourceType == RT.Wood);

            chest.TriggerEnter(player);
            Assert.True(player.thisPlayerCanInteractWithTreasure);
            chest.StartInteract(player);
            EngineLoop.Run(GameController.holdTimeInteract + 0.1f);
            DigWorld.PickAll(player);
            Assert.Equal(4, DigWorld.Held(player, RT.Stone));
            Assert.Equal(chest.openedChest, chest.treasureImage.sprite);
            Assert.False(chest.ui_info.gameObject.activeSelf);

            GameController.OnOnDaytimeChanged(GameController.currentTime = 1); // nightfall, as the day/night job raises it
            EngineLoop.Run(1.1f);
            // Unity's == null is true for a destroyed object, which Assert.Null would not see.
            Assert.True(chest == null);
        }

        [Fact]
        public void AnEventDigGivesTheRequestsCritterOnceWhileAtNightNoSpotOpensAndNightfallTakesThemAndTheirEvent()
        {
            PlayerController player = FarmWorld.Day();
            GameController.showUI = true;
            var critter = EngineLoop.MakePrefab(new GameObject("Critter"));
            critter.AddComponent<UnityEngine.AI.NavMeshAgent>();
            DigSlot spot = DigWorld.Spot(DigWorld.Reward("Wood", RT.Wood, 3));
            spot.transform.position = new Vector3(4, 2, 9);
            spot.eventDig = true;
            spot.actionRequestOption = new ActionRequestOption { critterPrefab = critter };

            spot.InteractAction(player);
            // The critter appears at the spot's x and z, at height 0.75.
            Assert.Equal(new Vector3(4, 0.75f, 9), Object.FindObjectOfType<UnityEngine.AI.NavMeshAgent>().transform.position);
            Assert.Empty(Object.FindObjectsOfType<ItemWorld>());
            Assert.False(spot.eventDig);
            // The event is used up: no drops, the flag is cleared and the request is dropped, so a
            // second dig gives no second critter.
            Assert.Null(spot.actionRequestOption);

            DigSlot other = DigWorld.Spot(DigWorld.Reward("Wood", RT.Wood, 3));
            other.eventDig = true;
            // Time 1 counts as night here, as at nightfall in the chest test.
            GameController.currentTime = 1;
            other.TriggerEnter(player);
            // At night the spot doesn't open its info panel when the player walks in.
            Assert.False(other.ui_info.gameObject.activeSelf);
            other.InteractAction(player);
            Assert.Equal(5, player.playerInformation.GetCurrentThirstForBlood());
            GameController.OnOnDaytimeChanged(1);
            // Nightfall clears the pending event, and the spot is gone 1.2 s later.
            Assert.False(other.eventDig);
            EngineLoop.Run(1.2f);
            Assert.False(other.gameObject.activeSelf);
        }
    }
}
