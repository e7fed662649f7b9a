using System.Collections.Generic;
using Player;
using UnityEngine;
using UnityEngine.InputSystem;
using Xunit;

namespace Game.Tests
{
    public class FishingTests : EngineTest
    {
        HUD_Controller hud;
        PlayerController player;
        FishingController fishing;

        void MakeLake()
        {
            hud = FunScene.Hud();
            player = GameController.player;
            SaveStateBehaviour.instance.gameStateSave.skipTutorials = true;
            GameController.currentBiome = ScriptableObject.CreateInstance<BiomeDatabaseEntry>();
            GameController.currentBiome.weather = ScriptableObject.CreateInstance<WeatherDatabaseEntry>();
            GameController.currentTime = 0;
            GameController.currentCurrency = 0;
            player.playerCameraFollow = FunScene.Sleeping<CameraFollow>();
            RewardItemDatabaseEntry soulstones = ScriptableObject.CreateInstance<RewardItemDatabaseEntry>();
            soulstones.nameReward = "CurrencyItem";
            soulstones.itemsToGive = new List<Reward> { new Reward { inventoryType = InventoryItem.ItemType.Currency, amount = 4 } };
            List<WeightedRewardItem> catchList = new List<WeightedRewardItem> { new WeightedRewardItem { item = soulstones, weight = 1 } };
            fishing = hud.fishingHud.AddComponent<FishingController>();
            FunScene.Wire(fishing);
            fishing.fishCatcher = new GameObject("FishCatcher").AddComponent<FishCatcher>();
            fishing.biome_items = new List<BiomeRewards> { new BiomeRewards { biomeType = GameController.currentBiome.type, _items_None = catchList, _items_Common = catchList,
                _items_Uncommon = new List<WeightedRewardItem>(), _items_Rare = new List<WeightedRewardItem>(), _items_Rare_Special = new List<WeightedRewardItem>() } };
        }

        WaterOrbit Orbit() => FunScene.Make<WaterOrbit>(o => o.ui_info = FunScene.Sleeping<UI_ResourcesInformation>());

        FishingSpotSpawner Spawner()
        {
            FishingSpotSpawner spawner = new GameObject("Spawner").AddComponent<FishingSpotSpawner>();
            spawner.fishingSpots = new List<Transform> { new GameObject("Spot0").transform, new GameObject("Spot1").transform };
            spawner.fishingSpots[1].position = new Vector3(10, 0, 0);
            spawner.prefabWaterOrbit = EngineLoop.MakePrefab(new GameObject("Orbit"));
            FunScene.Wire(spawner.prefabWaterOrbit.AddComponent<WaterOrbit>());
            spawner.prefabWaterOrbit.GetComponent<WaterOrbit>().ui_info = FunScene.Sleeping<UI_ResourcesInformation>();
            return spawner;
        }

        static void Press()
        {
            InputSystem.SetControl("<Keyboard>/space", 1);
            InputSystem.SetControl("<Keyboard>/space", 0);
            EngineLoop.Run(0.35f);
        }

        [Fact]
        public void ThreeCatchesThenThePressAfterClosesTheGameAndTheSpotMovesOn()
        {
            MakeLake();
            FishingSpotSpawner spawner = Spawner();
            EngineLoop.Step();
            WaterOrbit orbit = Object.FindObjectOfType<WaterOrbit>();

            hud.EnableFishingGame(player, orbit);
            Assert.True(fishing.randomArea.activeSelf);
            Assert.False(fishing.commonArea.activeSelf);
            Assert.True(GameController.gameControllerBehaviour.hasAlreadyFished);

            Press();
            Assert.Equal(4, GameController.currentCurrency);
            Assert.True(fishing.continueGO.activeSelf);
            Assert.True(orbit.animator.GetBool("Kraken"));
            Press();
            Assert.False(fishing.continueGO.activeSelf);
            Press();
            Press();
            Press();
            Assert.Equal(12, GameController.currentCurrency);
            Assert.Single(hud.listCurrentItems);

            Press();
            Assert.False(hud.fishingHud.activeSelf);
            Assert.True(player.playerInformation.GetCurrentThirstForBlood() > 0);
            EngineLoop.Run(1f);
            Assert.True(orbit == null);
            EngineLoop.Run(3.1f);
            WaterOrbit next = Object.FindObjectOfType<WaterOrbit>();
            Assert.NotEqual(orbit.indexSpot, next.indexSpot);
            Assert.Equal(spawner.fishingSpots[next.indexSpot].position, next.transform.position);
        }

        [Fact]
        public void AtNightTheSpotShrinksAwayWithoutANewOneAndByDayANewOneAppears()
        {
            MakeLake();
            Spawner();
            EngineLoop.Step();
            WaterOrbit first = Object.FindObjectOfType<WaterOrbit>();

            GameController.currentTime = 1;
            GameController.OnOnDaytimeChanged(1);
            Assert.True(first.animator.GetBool("Close"));
            EngineLoop.Run(5f);
            Assert.Null(Object.FindObjectOfType<WaterOrbit>());

            GameController.currentTime = 0;
            GameController.OnOnDaytimeChanged(0);
            Assert.NotNull(Object.FindObjectOfType<WaterOrbit>());
        }

        [Fact]
        public void WithBaitTheBaitAreasShowAndACatchInOneUsesABait()
        {
            MakeLake();
            player.inventory.AddItem(new InventoryItem { itemType = InventoryItem.ItemType.Bait, resourceType = InventoryItem.ResourceType.CommonBait, amount = 2 });

            hud.EnableFishingGame(player, Orbit());
            Assert.True(fishing.commonArea.activeSelf);
            Assert.False(fishing.randomArea.activeSelf);
            fishing.fishCatcher.gameObject.SendMessage("OnCollisionEnter", new Collision(new GameObject("CommonDrop").AddComponent<BoxCollider>()));
            Press();

            Assert.Equal(4, GameController.currentCurrency);
            Assert.Equal(1, player.inventory.itemList.Find(x => x.itemType == InventoryItem.ItemType.Bait).amount);
        }
    }
}
