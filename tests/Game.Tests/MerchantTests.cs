using System.Collections.Generic;
using System.Linq;
using Database.Scripts;
using Player;
using TMPro;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    // The scene pieces the merchant window reads: the save holder, the databases, the player and its HUD.
    internal static class MerchantWorld
    {
        public static GameObject Inactive(string name)
        {
            var go = new GameObject(name);
            go.SetActive(false);
            return go;
        }

        public static void Save()
        {
            SaveStateBehaviour.instance = Inactive("Save").AddComponent<SaveStateBehaviour>();
        }

        public static DatabasesController Databases()
        {
            var db = new GameObject("Databases").AddComponent<DatabasesController>();
            db.resourcesDatabase = ScriptableObject.CreateInstance<ResourceDatabase>();
            db.eventDatabase = ScriptableObject.CreateInstance<EventDatabase>();
            return db;
        }

        public static ResourceDatabaseEntry Resource(InventoryItem.ResourceType type, string name)
        {
            var entry = ScriptableObject.CreateInstance<ResourceDatabaseEntry>();
            entry.resourceType = type;
            entry.nameIdentifier = name;
            Resources.Add("Resource", entry);
            return entry;
        }

        public static PlayerController Player()
        {
            var go = Inactive("Player");
            go.AddComponent<PlayerInput>().actions = new PlayerControls().asset;
            var player = go.AddComponent<PlayerController>();
            player.inventoryUI = Inactive("InventoryUI").AddComponent<UI_Inventory>();
            player.skillTreeUI = Inactive("SkillTree");
            return player;
        }

        public static HUD_Controller Hud(PlayerController player)
        {
            var hud = Inactive("HUD").AddComponent<HUD_Controller>();
            hud.playerAssociated = player;
            hud.holderThirstGO = hud.holderSeedsGO = hud.holderLevelGO = hud.holderDayWeekGO =
                hud.holderIconsCooldownsGO = hud.holderTipsGO = hud.holderQuestsGO = new GameObject("Holder");
            hud.Quest01GO = hud.Quest02GO = hud.Quest03GO = hud.Quest04GO = hud.Quest05GO = hud.holderQuestsGO;
            hud.NoQuestsText = Text(hud.holderQuestsGO.transform);
            hud.fishingHud = hud.alchemyWindow = hud.boonsWindow = hud.wardrobeWindow = Inactive("Window");
            return hud;
        }

        public static TextMeshProUGUI Text(Transform parent)
        {
            var go = new GameObject("Text");
            go.transform.SetParent(parent);
            return go.AddComponent<TextMeshProUGUI>();
        }
    }

    public class MerchantTests : EngineTest
    {
        MerchantWindowController window;
        MerchantEvent merchant;

        // A seller event in the database with two resource wares; the window is built as the scene holds it.
        void MakeMerchant()
        {
            MerchantWorld.Save();
            DatabasesController db = MerchantWorld.Databases();
            var wood = MerchantWorld.Resource(InventoryItem.ResourceType.Wood, "WoodItem");
            var stone = MerchantWorld.Resource(InventoryItem.ResourceType.Stone, "StoneItem");
            db.resourcesDatabase.AddResourcesToDatabaseAndSetIds();

            var seller = ScriptableObject.CreateInstance<EventDatabaseEntry>();
            seller.type = RandomEventType.ItemSeller;
            seller.merchantRequests.merchantRequests = new List<MerchantRequestOption>
            {
                new MerchantRequestOption
                {
                    id = 4,
                    merchantItems = new List<MerchantItem>
                    {
                        Ware(1, InventoryItem.ResourceType.Wood, 3),
                        Ware(2, InventoryItem.ResourceType.Stone, 8),
                        Ware(3, InventoryItem.ResourceType.Wood, 1)
                    }
                }
            };
            Resources.Add("Events", seller);
            db.eventDatabase.AddEventsToDatabaseAndSetIds();

            PlayerController player = MerchantWorld.Player();
            HUD_Controller hud = MerchantWorld.Hud(player);

            merchant = MerchantWorld.Inactive("Merchant").AddComponent<MerchantEvent>();
            merchant.DeserializeEvent(new MerchantItemListSerializable
            {
                id = 4,
                merchantItems = new List<MerchantItemSerializable>
                {
                    new MerchantItemSerializable { id = 1, amountLeft = 2 },
                    new MerchantItemSerializable { id = 2, amountLeft = 1 },
                    new MerchantItemSerializable { id = 3, amountLeft = 0 }
                }
            });

            GameObject slotGo = EngineLoop.MakePrefab(new GameObject("MerchantSlot"));
            MerchantSlot slot = slotGo.AddComponent<MerchantSlot>();
            slot.slotImage = slotGo.AddComponent<Image>();
            slot.costCurrencyText = MerchantWorld.Text(slotGo.transform);
            slot.nameText = MerchantWorld.Text(slotGo.transform);
            slot.amountLeftText = MerchantWorld.Text(slotGo.transform);

            GameObject windowGo = MerchantWorld.Inactive("MerchantWindow");
            window = windowGo.AddComponent<MerchantWindowController>();
            window.prefabSlot = slot;
            window.slotsContainer = new GameObject("Slots").transform;
            window.slotsContainer.SetParent(windowGo.transform);
            window.currencyText = MerchantWorld.Text(windowGo.transform);
            window.hud_Controller = hud;
            window.overGO = new GameObject("Over");
            window.over_buyText = MerchantWorld.Text(windowGo.transform);
            window.vegetableContainerOver = new GameObject("Veg");
            window.defaultInfoContainerOver = new GameObject("Info");
            window.daysText = MerchantWorld.Text(windowGo.transform);
            window.restoresText = MerchantWorld.Text(windowGo.transform);
            window.holdButton = windowGo.AddComponent<Animator>();
            window.noCurrencyColor = Color.red;
            hud.merchantWindow = window;
        }

        static MerchantItem Ware(int id, InventoryItem.ResourceType type, int cost) => new MerchantItem
        {
            id = id,
            item = new InventoryItem { itemType = InventoryItem.ItemType.Resource, resourceType = type },
            cost = new List<ResourceCost> { new ResourceCost { amount = cost } }
        };

        MerchantSlot[] Slots() => window.slotsContainer.GetComponentsInChildren<MerchantSlot>();

        [Fact]
        public void TheMerchantWindowListsTheWaresLeftOfTheSellerFoundInTheEventDatabase()
        {
            MakeMerchant();
            GameController.currentCurrency = 5;

            window.hud_Controller.OpenMerchantWindow(merchant);

            MerchantSlot[] slots = Slots();
            Assert.Equal(new[] { "Fa", "Kő" }, slots.Select(s => s.nameText.text));
            Assert.Equal(new[] { "3", "8" }, slots.Select(s => s.costCurrencyText.text));
            Assert.Equal(new[] { "2", "1" }, slots.Select(s => s.amountLeftText.text));
            Assert.Equal("5", window.currencyText.text);
            Assert.True(GameController.playerControlRemoved);
        }

        [Fact]
        public void ACurrencyChangeRecoloursEachCostByWhatThePlayerCanAfford()
        {
            MakeMerchant();
            GameController.currentCurrency = 5;
            window.hud_Controller.OpenMerchantWindow(merchant);
            Assert.Equal(new[] { Color.white, Color.red }, Slots().Select(s => s.costCurrencyText.color));

            GameController.currentCurrency = 2;
            GameController.CallOnCurrencyChangedEvent();

            Assert.Equal(new[] { Color.red, Color.red }, Slots().Select(s => s.costCurrencyText.color));
            Assert.Equal("2", window.currencyText.text);
            window.gameObject.SetActive(false);
        }
    }
}
