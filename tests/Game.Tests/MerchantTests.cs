/*
 * Builds a merchant event, its window and the player around it, then drives the window through the
 * HUD to check the listed wares, hold-to-buy purchases and cost colours. MerchantWorld makes the
 * scene pieces and leaves most of them inactive. MakeMerchant must run first in each test, because
 * it sets the window and merchant fields the tests then read. Purchases go through the shared
 * GameController statics (player, currency, HUD), so each test sets them again before use.
 */
using System.Collections.Generic;
using System.Linq;
using Database.Scripts;
using Player;
using TMPro;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.UI;
using Xunit;
using RT = InventoryItem.ResourceType;

namespace Game.Tests
{
    // The scene pieces the merchant window and its neighbours read: the save, the databases, the player, its HUD.
    internal static class MerchantWorld
    {
        public static GameObject Go(Transform parent = null, bool active = true)
        {
            var go = new GameObject("Go");
            go.transform.SetParent(parent);
            go.SetActive(active);
            return go;
        }

        public static T Add<T>(Transform parent = null, bool active = true) where T : Component => Go(parent, active).AddComponent<T>();
        public static TextMeshProUGUI Text(Component parent) => Add<TextMeshProUGUI>(parent.transform);

        public static DatabasesController Databases()
        {
            // The save state stays inactive, so its Awake does not run; the code reaches it only
            // through SaveStateBehaviour.instance.
            SaveStateBehaviour.instance = Add<SaveStateBehaviour>(null, false);
            var db = Add<DatabasesController>();
            db.resourcesDatabase = ScriptableObject.CreateInstance<ResourceDatabase>();
            db.eventDatabase = ScriptableObject.CreateInstance<EventDatabase>();
            return db;
        }

        public static ResourceDatabaseEntry Resource(RT type, string name)
        {
            var entry = ScriptableObject.CreateInstance<ResourceDatabaseEntry>();
            entry.resourceType = type;
            entry.nameIdentifier = name;
            // Registers the entry under "Resource", then tells the resource database reached
            // through GameController.databasesController to gather its entries and set their ids.
            Resources.Add("Resource", entry);
            GameController.databasesController.resourcesDatabase.AddResourcesToDatabaseAndSetIds();
            return entry;
        }

        // The player with its inventory and a HUD that shows toasts and hides its holders for windows.
        // The player uses the mouse and no dialog is open, whatever an earlier test left in the game's statics.
        public static HUD_Controller Hud()
        {
            GameController.playerIsPlayingWithGamepad = GameController.dialogIsActive = false;
            var player = Add<PlayerController>(null, false);
            player.gameObject.AddComponent<PlayerInput>().actions = new PlayerControls().asset;
            player.gameObject.tag = "Player";
            player.inventory = player.gameObject.AddComponent<Inventory>();
            player.inventory.playerAssociated = GameController.player = player;
            player.inventoryUI = Add<UI_Inventory>(null, false);
            player.skillTreeUI = Go(null, false);
            player.playerCameraFollow = Add<CameraFollow>(null, false);
            player.playerCameraFollow.realCamera = player.playerCamera = player.playerCameraFollow.gameObject.AddComponent<Camera>();
            var hud = GameController.HUD_Controller_Player = Add<HUD_Controller>(null, false);
            hud.playerAssociated = player;
            // All of these holders and quest objects are one single active object, so anything
            // that hides or shows one of them affects them all.
            hud.holderThirstGO = hud.holderSeedsGO = hud.holderLevelGO = hud.holderDayWeekGO = hud.holderIconsCooldownsGO =
                hud.holderTipsGO = hud.holderQuestsGO = hud.Quest01GO = hud.Quest02GO = hud.Quest03GO = hud.Quest04GO = hud.Quest05GO = Go();
            hud.NoQuestsText = Text(hud.holderQuestsGO.transform);
            hud.fishingHud = hud.alchemyWindow = hud.boonsWindow = hud.wardrobeWindow = Go(null, false);
            GameObject toast = EngineLoop.MakePrefab(Go());
            var note = toast.AddComponent<ItemNotification>();
            note.itemImage = toast.AddComponent<Image>();
            note.nameText = Text(toast.transform);
            note.amountText = Text(toast.transform);
            note.animatorAmount = toast.AddComponent<Animator>();
            hud.itemCollectedNotificationPrefab = toast;
            hud.itemCollectedNotificationContainer = Go();
            return hud;
        }

        /// <summary>
        /// Adds up the amounts of every inventory entry of the type, so a resource counts the same
        /// in one stack or several; two wood entries of one each give 2.
        /// </summary>
        public static int Held(RT type) => GameController.player.inventory.itemList.Where(x => x.resourceType == type).Sum(x => x.amount);
    }

    public class MerchantTests : EngineTest
    {
        MerchantWindowController window;
        MerchantEvent merchant;

        // A seller event in the database with resource wares, one sold out; the window as the scene holds it.
        void MakeMerchant()
        {
            DatabasesController db = MerchantWorld.Databases();
            MerchantWorld.Resource(RT.Wood, "WoodItem");
            MerchantWorld.Resource(RT.Stone, "StoneItem");
            var seller = ScriptableObject.CreateInstance<EventDatabaseEntry>();
            seller.type = RandomEventType.ItemSeller;
            // One request option, id 4, with three wares: wood for 3, stone for 8 and wood for 1.
            seller.merchantRequests.merchantRequests = new List<MerchantRequestOption>
            {
                new MerchantRequestOption { id = 4, merchantItems = new List<MerchantItem> { Ware(1, RT.Wood, 3), Ware(2, RT.Stone, 8), Ware(3, RT.Wood, 1) } }
            };
            Resources.Add("Events", seller);
            db.eventDatabase.AddEventsToDatabaseAndSetIds();
            HUD_Controller hud = MerchantWorld.Hud();

            merchant = MerchantWorld.Add<MerchantEvent>(null, false);
            // Saved amounts are paired with ware ids by position: ware 1 has 2 left, ware 2 has 1
            // and ware 3 has 0, while id 4 matches the request option above. Ware 3, at 0, is the
            // sold-out one the window must leave out.
            merchant.DeserializeEvent(new MerchantItemListSerializable
            {
                id = 4,
                merchantItems = new[] { 2, 1, 0 }.Select((left, i) => new MerchantItemSerializable { id = i + 1, amountLeft = left }).ToList()
            });

            MerchantSlot slot = EngineLoop.MakePrefab(MerchantWorld.Go()).AddComponent<MerchantSlot>();
            slot.slotImage = slot.gameObject.AddComponent<Image>();
            slot.costCurrencyText = MerchantWorld.Text(slot);
            slot.nameText = MerchantWorld.Text(slot);
            slot.amountLeftText = MerchantWorld.Text(slot);

            window = hud.merchantWindow = MerchantWorld.Add<MerchantWindowController>(null, false);
            window.prefabSlot = slot;
            window.slotsContainer = MerchantWorld.Go(window.transform).transform;
            // These four labels are one text component, so a later write to any of them replaces
            // what the currency assertion reads.
            window.currencyText = window.over_buyText = window.daysText = window.restoresText = MerchantWorld.Text(window);
            window.hud_Controller = hud;
            window.overGO = window.vegetableContainerOver = window.defaultInfoContainerOver = MerchantWorld.Go();
            window.holdButton = window.gameObject.AddComponent<Animator>();
            window.holdSlider = window.gameObject.AddComponent<Slider>();
            window.nameSlotText = window.defaultText = MerchantWorld.Text(window);
            // The colour the affordability test expects on costs the player cannot pay.
            window.noCurrencyColor = Color.red;
        }

        /// <summary>
        /// Each ware has one cost entry whose amount shows up as the slot's cost text, as in "3"
        /// and "8" below.
        /// </summary>
        static MerchantItem Ware(int id, RT type, int cost) => new MerchantItem
        {
            id = id,
            item = new InventoryItem { itemType = InventoryItem.ItemType.Resource, resourceType = type },
            cost = new List<ResourceCost> { new ResourceCost { amount = cost } }
        };

        /// <summary>
        /// GetComponentsInChildren skips inactive children by default and returns the rest in
        /// hierarchy order, so index 0 is the first slot still shown.
        /// </summary>
        MerchantSlot[] Slots() => window.slotsContainer.GetComponentsInChildren<MerchantSlot>();

        // The player hovers the first slot and holds the mouse button until the hold bar fills.
        void HoldOnFirstSlot()
        {
            Slots()[0].OnPointerEnterEvent();
            // With the pointer over the slot, the left button is held through one simulated second
            // of frames and then released, so the next call starts a new press.
            InputSystem.SetControl("<Mouse>/leftButton", 1);
            EngineLoop.Run(1f);
            InputSystem.SetControl("<Mouse>/leftButton", 0);
        }

        [Fact]
        public void TheMerchantWindowListsTheWaresLeftAndHoldingOnThemBuysThemUntilTheEmptyStoreEndsTheEvent()
        {
            MakeMerchant();
            // 14 is exactly 3 + 3 + 8, the price of both wood units and the stone, so emptying the
            // store leaves 0.
            GameController.currentCurrency = 14;
            GameController.gameControllerBehaviour = MerchantWorld.Add<GameControllerBehaviour>(null, false);
            SoundsController sounds = GameController.gameControllerBehaviour.soundController = MerchantWorld.Add<SoundsController>(null, false);
            sounds.MyAudioSource = sounds.gameObject.AddComponent<AudioSource>();
            SteamScript.instanceSteamScript = MerchantWorld.Add<SteamScript>(null, false);
            merchant.ui_Talk = MerchantWorld.Add<UI_ResourcesInformation>(null, false);
            merchant.eventController = MerchantWorld.Add<Event_Controller>();
            merchant.eventController.stage = EventStage.EventOngoing;
            var goodbye = ScriptableObject.CreateInstance<DialogsDatabaseEntry>();
            goodbye.listOfSentences = new List<Sentence> { new Sentence { sentenceIdentifier = "DialogEvent_Merchat_Default_EmptyShop", speakingCharacter = ScriptableObject.CreateInstance<CharactersDatabaseEntry>() } };
            merchant.merchantRequest.emptyStoreDialog = new List<DialogsDatabaseEntry> { goodbye };
            var dialog = MerchantWorld.Add<DialogController>(null, false);
            dialog.sentenceText = dialog.characterNameText = MerchantWorld.Text(dialog);
            dialog.faceImage = dialog.gameObject.AddComponent<Image>();
            dialog.dialogArea = MerchantWorld.Go(null, false);
            dialog.audioSourceGroup = dialog.gameObject.AddComponent<AudioSourceGroup>();
            dialog.audioSourceGroup.typingSources = new[] { dialog.gameObject.AddComponent<AudioSource>() };
            // The dialog object is switched on only after its fields are set, so its Awake and
            // OnEnable find them in place.
            dialog.gameObject.SetActive(true);

            window.hud_Controller.OpenMerchantWindow(merchant);

            // Each slot reads name/cost/amount left; the sold-out third ware is absent and ware 1
            // shows its 2 left.
            Assert.Equal(new[] { "Fa/3/2", "Kő/8/1" }, Slots().Select(s => s.nameText.text + "/" + s.costCurrencyText.text + "/" + s.amountLeftText.text));
            Assert.Equal("14", window.currencyText.text);
            Assert.True(GameController.playerControlRemoved);

            // Two wood purchases cost 6, which leaves 8. They also use up ware 1, whose slot then
            // drops out of the list, leaving stone first.
            HoldOnFirstSlot();
            HoldOnFirstSlot();
            Assert.Equal(2, MerchantWorld.Held(RT.Wood));
            Assert.Equal(new[] { "Kő/8/1" }, Slots().Select(s => s.nameText.text + "/" + s.costCurrencyText.text + "/" + s.amountLeftText.text));

            window.CloseWindow();
            window.hud_Controller.OpenMerchantWindow(merchant);
            HoldOnFirstSlot();
            // The stone takes the last 8 and empties the store. The test expects the window to
            // close and the event to reach completed.
            Assert.Equal(1, MerchantWorld.Held(RT.Stone));
            Assert.Equal(0, GameController.currentCurrency);
            Assert.False(window.gameObject.activeSelf);
            Assert.Equal(EventStage.EventCompleted, merchant.eventController.stage);
        }

        [Fact]
        public void ACurrencyChangeRecoloursEachCostByWhatThePlayerCanAfford()
        {
            MakeMerchant();
            // With 5, the wood at 3 is affordable and stays white, while the stone at 8 takes
            // noCurrencyColor.
            GameController.currentCurrency = 5;
            window.hud_Controller.OpenMerchantWindow(merchant);
            Assert.Equal(new[] { Color.white, Color.red }, Slots().Select(s => s.costCurrencyText.color));

            GameController.currentCurrency = 2;
            // Raising the currency event recolours the open window without reopening it. At 2
            // neither price is affordable, and the currency label shows the new amount.
            GameController.CallOnCurrencyChangedEvent();

            Assert.Equal(new[] { Color.red, Color.red }, Slots().Select(s => s.costCurrencyText.color));
            Assert.Equal("2", window.currencyText.text);
        }
    }
}
