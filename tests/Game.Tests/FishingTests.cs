/*
 * Drives the fishing minigame end to end on a small lake. The constructor builds the HUD, a
 * FishingController whose every rarity table yields the same four-currency reward, and a spawner
 * over two spots, then steps once so the first WaterOrbit exists. The tests interact with that
 * orbit and send space presses through Press. They check currency, bait, the HUD areas and player
 * control, and how the spawner removes and respawns orbits as the daytime changes.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.InputSystem;
using Xunit;

namespace Game.Tests
{
    public class FishingTests : EngineTest
    {
        readonly HUD_Controller hud;
        readonly FishingController fishing;
        readonly FishingSpotSpawner spawner;
        readonly WaterOrbit orbit;

        // A lake with two fishing spots whose every catch is four soulstones, by day.
        public FishingTests()
        {
            hud = FunScene.Hud();
            Random.InitState(1); // a catch's bait or soul drop is rolled: a fixed seed makes the run repeat
            SaveStateBehaviour.instance.gameStateSave.skipTutorials = true;
            GameController.currentBiome = ScriptableObject.CreateInstance<BiomeDatabaseEntry>();
            GameController.currentBiome.weather = ScriptableObject.CreateInstance<WeatherDatabaseEntry>();
            // Both start at zero: time 0 is the daytime in which the spawner shows orbits, and
            // zero currency lets the tests read the catches' sum directly.
            GameController.currentTime = GameController.currentCurrency = 0;
            GameController.player.playerCameraFollow = FunScene.Make<CameraFollow>(null, null, false);
            RewardItemDatabaseEntry soulstones = ScriptableObject.CreateInstance<RewardItemDatabaseEntry>();
            soulstones.itemsToGive.Add(new Reward { inventoryType = InventoryItem.ItemType.Currency, amount = 4 });
            // One entry of weight 1, so every roll picks the four-currency reward.
            List<WeightedRewardItem> catches = new List<WeightedRewardItem> { new WeightedRewardItem { item = soulstones, weight = 1 } };
            fishing = hud.fishingHud.AddComponent<FishingController>();
            FunScene.Wire(fishing);
            fishing.fishCatcher = new GameObject("FishCatcher").AddComponent<FishCatcher>();
            // The same list backs every rarity, so whichever rarity a catch rolls, it pays four
            // currency.
            fishing.biome_items.Add(new BiomeRewards { _items_None = catches, _items_Common = catches, _items_Uncommon = catches, _items_Rare = catches, _items_Rare_Special = catches });

            spawner = new GameObject("Spawner").AddComponent<FishingSpotSpawner>();
            spawner.fishingSpots = new List<Transform> { new GameObject("Spot0").transform, new GameObject("Spot1").transform };
            // Spot 1 sits ten units from spot 0, so the two positions differ and the first test
            // can tell which spot the next orbit uses.
            spawner.fishingSpots[1].position = new Vector3(10, 0, 0);
            spawner.prefabWaterOrbit = FunScene.Prefab<WaterOrbit>().gameObject;
            spawner.prefabWaterOrbit.GetComponent<WaterOrbit>().ui_info = FunScene.Sleeping<UI_ResourcesInformation>();
            // One frame lets the spawner place its first orbit, which the constructor then finds.
            EngineLoop.Step();
            orbit = Object.FindObjectOfType<WaterOrbit>();
        }

        /// <summary>
        /// Presses and releases space, then runs 0.35 seconds so the minigame handles the press
        /// before the next one.
        /// </summary>
        static void Press()
        {
            InputSystem.SetControl("<Keyboard>/space", 1);
            InputSystem.SetControl("<Keyboard>/space", 0);
            EngineLoop.Run(0.35f);
        }

        [Fact]
        public void ThreeCatchesThenThePressAfterClosesTheGameAndTheSpotMovesOn()
        {
            // With no bait in the inventory, the random area shows instead of the common bait
            // area.
            orbit.InteractAction(GameController.player);
            Assert.True(GameController.playerControlRemoved);
            Assert.True(fishing.randomArea.activeSelf);
            Assert.False(fishing.commonArea.activeSelf);

            // Presses alternate: a catch pays four and shows continue, and the next press hides
            // it; here catch, continue, catch, continue, catch gives 3 × 4 = 12.
            Press();
            Assert.Equal(4, GameController.currentCurrency);
            Assert.True(fishing.continueGO.activeSelf);
            Press();
            Assert.False(fishing.continueGO.activeSelf);
            Press();
            Press();
            Press();
            Assert.Equal(12, GameController.currentCurrency);
            // The three currency rewards show as a single HUD entry.
            Assert.Single(hud.listCurrentItems);

            // The press after the third catch closes the game, returns control and leaves some
            // thirst for blood on the player.
            Press();
            Assert.False(hud.fishingHud.activeSelf);
            Assert.False(GameController.playerControlRemoved);
            Assert.True(GameController.player.playerInformation.GetCurrentThirstForBlood() > 0);
            EngineLoop.Run(1f);
            // Unity's equality reports the destroyed orbit as null.
            Assert.True(orbit == null);
            EngineLoop.Run(3.1f);
            WaterOrbit next = Object.FindObjectOfType<WaterOrbit>();
            // 1 - indexSpot picks the other spot of the two: index 0 gives 1, and 1 gives 0.
            Assert.Equal(spawner.fishingSpots[1 - orbit.indexSpot].position, next.transform.position);
        }

        [Fact]
        public void AtNightTheSpotShrinksAwayWithoutANewOneAndByDayANewOneAppears()
        {
            // Time 1 with its daytime event is night: the orbit shrinks and is gone within five
            // seconds, and no new one is spawned.
            GameController.currentTime = 1;
            GameController.OnOnDaytimeChanged(1);
            EngineLoop.Run(5f);
            Assert.Null(Object.FindObjectOfType<WaterOrbit>());

            GameController.currentTime = 0;
            // Back to day, an orbit is there at once, without any frame being run.
            GameController.OnOnDaytimeChanged(0);
            Assert.NotNull(Object.FindObjectOfType<WaterOrbit>());

            // Switched off and on again (its orbit goes with it), the spawner still follows the day.
            spawner.gameObject.SetActive(false);
            spawner.gameObject.SetActive(true);
            EngineLoop.Step();
            // After a frame the disabled-and-enabled spawner has no orbit until a night and a day
            // pass.
            Assert.Null(Object.FindObjectOfType<WaterOrbit>());
            GameController.currentTime = 1;
            GameController.OnOnDaytimeChanged(1);
            GameController.currentTime = 0;
            GameController.OnOnDaytimeChanged(0);
            Assert.NotNull(Object.FindObjectOfType<WaterOrbit>());
        }

        [Fact]
        public void WithBaitTheBaitAreasShowAndACatchInOneUsesABait()
        {
            // Two common baits make the bait areas show in place of the random one.
            GameController.player.inventory.AddItem(new InventoryItem { itemType = InventoryItem.ItemType.Bait, resourceType = InventoryItem.ResourceType.CommonBait, amount = 2 });
            hud.EnableFishingGame(GameController.player, orbit);
            Assert.True(fishing.commonArea.activeSelf);
            Assert.False(fishing.randomArea.activeSelf);

            // Calls the catcher's collision handler directly with a collision against an object
            // named CommonDrop, as a drop reaching the catcher.
            fishing.fishCatcher.SendMessage("OnCollisionEnter", new Collision(new GameObject("CommonDrop").AddComponent<BoxCollider>()));
            Press();
            Assert.Equal(4, GameController.currentCurrency);
            // The catch used one of the two baits, leaving one.
            Assert.Equal(1, GameController.player.inventory.itemList.Find(x => x.itemType == InventoryItem.ItemType.Bait).amount);
        }
    }
}
