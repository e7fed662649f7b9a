using System.Collections.Generic;
using System.Linq;
using Database.Scripts;
using Player;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    public class ConstructionTests : EngineTest
    {
        ConstructiblesDatabaseEntry well, shrine, collectorEntry;
        ResourceDatabaseEntry wood, stone;
        PlayerController player;
        HUD_Controller hud;

        void MakeFarm()
        {
            MerchantWorld.Save();
            SaveStateBehaviour.instance.gameStateSave.skipTutorials = true;
            DatabasesController db = MerchantWorld.Databases();
            wood = MerchantWorld.Resource(InventoryItem.ResourceType.Wood, "WoodItem");
            stone = MerchantWorld.Resource(InventoryItem.ResourceType.Stone, "StoneItem");
            db.resourcesDatabase.AddResourcesToDatabaseAndSetIds();
            db.constructiblesDatabase = ScriptableObject.CreateInstance<ConstructiblesDatabase>();
            well = Blueprint(ConstructibleType.Well, "Constructible_Well", 5, 4);
            shrine = Blueprint(ConstructibleType.Shrine, "Constructible_BatShrine", 20, 2, 3);
            collectorEntry = Blueprint(ConstructibleType.SoulsCollector, "Constructible_SoulCollector", 30, 6);
            db.constructiblesDatabase.AddConstructionsToDatabaseAndSetIds();

            GameController.gameControllerBehaviour = MerchantWorld.Inactive("GameController").AddComponent<GameControllerBehaviour>();
            player = MerchantWorld.Player();
            player.gameObject.tag = "Player";
            player.inventory = player.gameObject.AddComponent<Inventory>();
            player.inventory.playerAssociated = player;
            GameController.player = player;
            hud = MerchantWorld.Hud(player);
            GameController.HUD_Controller_Player = hud;
        }

        ConstructiblesDatabaseEntry Blueprint(ConstructibleType type, string name, int unlockCost, params int[] costs)
        {
            var entry = ScriptableObject.CreateInstance<ConstructiblesDatabaseEntry>();
            entry.constructibleType = type;
            entry.constructionName = name;
            entry.unlockCost = unlockCost;
            entry.resourcesCost = costs.Select((c, i) => new ResourceCost { amount = c, resource = i == 0 ? wood : stone }).ToList();
            Resources.Add("Constructibles", entry);
            return entry;
        }

        static GameObject Child(GameObject parent, bool active = true)
        {
            var go = new GameObject("Child");
            go.transform.SetParent(parent.transform);
            go.SetActive(active);
            return go;
        }

        static T Child<T>(GameObject parent, bool active = true) where T : Component => Child(parent, active).AddComponent<T>();

        ConstructibleWindow_Controller MakeWindow()
        {
            GameObject slotGo = EngineLoop.MakePrefab(new GameObject("ConstructibleSlot"));
            ConstructibleSlot slot = slotGo.AddComponent<ConstructibleSlot>();
            slot.slotImage = slotGo.AddComponent<Image>();
            slot.lockedGOs = Child(slotGo, false);
            slot.costsGOs = Child(slotGo, false);
            slot.costCurrencyText = Child<TextMeshProUGUI>(slot.lockedGOs);
            slot.nameText = Child<TextMeshProUGUI>(slotGo);
            slot.cost1Text = Child<TextMeshProUGUI>(slot.costsGOs);
            slot.cost1Image = Child<Image>(slot.costsGOs);
            slot.cost2Text = Child<TextMeshProUGUI>(slot.costsGOs);
            slot.cost2Image = Child<Image>(slot.costsGOs);

            GameObject windowGo = MerchantWorld.Inactive("ConstructiblesWindow");
            var window = windowGo.AddComponent<ConstructibleWindow_Controller>();
            window.prefabSlot = slot;
            window.slotsContainer = Child(windowGo).transform;
            window.currencyText = Child<TextMeshProUGUI>(windowGo);
            window.overGO = Child(windowGo);
            window.over_unlockText = Child<TextMeshProUGUI>(windowGo);
            window.hud_Controller = hud;
            window.holdButton = windowGo.AddComponent<Animator>();
            window.noCurrencyColor = Color.red;
            hud.constructiblesWindow = window;
            return window;
        }

        [Fact]
        public void AtAnEmptyPlotTheInteractionOpensTheBlueprintsWindowWithTheUnlockedOnesFirst()
        {
            MakeFarm();
            SaveStateBehaviour.instance.gameStateSave.gameStateSerializable.unlockedConstructibles.Add(collectorEntry.id);
            GameController.currentCurrency = 3;
            GameController.currentTime = 0;
            ConstructibleWindow_Controller window = MakeWindow();
            player.playerCameraFollow = MerchantWorld.Inactive("CameraFollow").AddComponent<CameraFollow>();
            player.playerCameraFollow.realCamera = player.playerCamera = player.playerCameraFollow.gameObject.AddComponent<Camera>();

            var plot = new GameObject("Plot").AddComponent<ConstructibleController>();
            plot.interactCanvas = Child<UI_ResourcesInformation>(plot.gameObject, false).gameObject;
            plot.spriteRendererPreview = Child<SpriteRenderer>(plot.gameObject);
            plot.spriteRendererNoConstruction = Child<SpriteRenderer>(plot.gameObject);
            plot.SendMessage("OnTriggerEnter", player.gameObject.AddComponent<BoxCollider>());
            Assert.True(plot.interactCanvas.activeSelf);

            plot.Interact(player);

            ConstructibleSlot[] slots = window.slotsContainer.GetComponentsInChildren<ConstructibleSlot>();
            Assert.Equal(new[] { "Vízkút", "Lélekgyűjtő", "Denevér szentély" }, slots.Select(s => s.nameText.text));
            Assert.Equal(new[] { true, true, false }, slots.Select(s => s.isOwned));
            Assert.Equal("6", slots[1].cost1Text.text);
            Assert.False(slots[1].cost2Text.gameObject.activeSelf);
            Assert.True(slots[2].lockedGOs.activeSelf);
            Assert.Equal("20", slots[2].costCurrencyText.text);
            Assert.Equal(Color.red, slots[2].costCurrencyText.color);
            Assert.Same(plot, window.currentConstructible);
            Assert.False(plot.interactCanvas.activeSelf);
            Assert.True(GameController.playerControlRemoved);
        }

        [Fact]
        public void ADestroyedShrineNoLongerAddsTheStatuesXpBoonToTheXpModifier()
        {
            MakeFarm();
            GameController.xpModifier = 1f;
            GameController.increaseXpStatuesModifier = 0f;
            var built = new GameObject("Shrine").AddComponent<ShrineConstructible>();
            built.percentage = 0.1f;
            built.ui_info = Child<UI_ResourcesInformation>(built.gameObject, false);
            EngineLoop.Step();
            Assert.Equal(1.1f, GameController.xpModifier, 4);

            var boon = ScriptableObject.CreateInstance<BuffModifiersDatabaseEntry>();
            boon.buffModifierType = BuffModifierType.IncreaseXpStatues;
            boon.valueToBeAddedToModifier = 0.05f;
            GameController.UnlockBoon(boon);
            Assert.Equal(1.15f, GameController.xpModifier, 4);

            Object.Destroy(built.gameObject);
            EngineLoop.Step();
            Assert.Equal(1f, GameController.xpModifier, 4);
            GameController.UnlockBoon(boon);
            Assert.Equal(1f, GameController.xpModifier, 4);
        }

        [Theory]
        [InlineData(9, 9, 0)]
        [InlineData(10, 0, 1)]
        public void TheSoulCollectorTurnsEachTenKillsIntoScrapAndTheRestIntoDust(int kills, int dust, int scrap)
        {
            MakeFarm();
            GameController.currentTime = 0;
            MerchantWorld.Resource(InventoryItem.ResourceType.SoulDust, "SoulDustItem");
            MerchantWorld.Resource(InventoryItem.ResourceType.SoulScrap, "SoulScrapItem");
            GameController.databasesController.resourcesDatabase.AddResourcesToDatabaseAndSetIds();
            var collector = new GameObject("SoulCollector").AddComponent<SoulCollectorConstructible>();
            collector.worldConstruction = collectorEntry;
            collector.unlocked = true;
            collector.canInteractOnThisDay = true;
            collector.spriteRenderer = collector.gameObject.AddComponent<SpriteRenderer>();
            collector.ui_ready = Child(collector.gameObject);
            var panel = Child(collector.gameObject, false);
            collector.ui_info = Child<UI_ResourcesInformation>(panel);
            GameObject toast = EngineLoop.MakePrefab(new GameObject("Toast"));
            var note = toast.AddComponent<ItemNotification>();
            note.itemImage = toast.AddComponent<Image>();
            note.nameText = Child<TextMeshProUGUI>(toast);
            note.amountText = Child<TextMeshProUGUI>(toast);
            note.animatorAmount = toast.AddComponent<Animator>();
            hud.itemCollectedNotificationPrefab = toast;
            hud.itemCollectedNotificationContainer = new GameObject("Toasts");
            EngineLoop.Step();
            collector.SetNumberKillsSoulsCollector(kills);

            collector.Interact(player);

            int Held(InventoryItem.ResourceType type) => player.inventory.itemList.Where(x => x.resourceType == type).Sum(x => x.amount);
            Assert.Equal(dust, Held(InventoryItem.ResourceType.SoulDust));
            Assert.Equal(scrap, Held(InventoryItem.ResourceType.SoulScrap));
            Assert.Equal(0, collector.numberOfKills);
            Assert.False(collector.canInteractOnThisDay);
            Object.Destroy(collector.gameObject);
            EngineLoop.Step();
        }
    }
}
