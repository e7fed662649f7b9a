/*
 * Builds a HUD scene around an unwoken player and checks the HUD's boss-rush bars, thirst and debt
 * bars, item notifications and an HP bar. FunScene creates each object inactive, fills its
 * engine-typed fields by reflection, applies the test's settings and only then activates it, so
 * Awake and Start see a finished object. xUnit builds a new HudTests for each test, so every test
 * gets its own HUD from FunScene.Hud. That call also installs the save state, databases, mailbox
 * and other statics the HUD reads.
 */
using System;
using System.Reflection;
using Database.Scripts;
using Player;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

namespace Game.Tests
{
    // What the scenes would hold for the HUD, the dialog box and the minigames.
    internal static class FunScene
    {
        // The component on an object that wakes after its fields are set; each empty engine-typed field
        // (a GameObject, a text, a slider, an animator...) gets an object of its own under it.
        internal static T Make<T>(Action<T> set = null, Transform parent = null, bool active = true) where T : Component
        {
            // The component is added while its object is inactive, so it does not wake until after
            // wiring and the caller's settings; with active false it stays asleep.
            GameObject go = Inactive(typeof(T).Name);
            if (parent != null) go.transform.SetParent(parent);
            T component = go.AddComponent<T>();
            Wire(component);
            set?.Invoke(component);
            go.SetActive(active);
            return component;
        }

        internal static void Wire(Component component)
        {
            Assembly engine = typeof(Object).Assembly;
            // Walks the component's types until the first one from the engine assembly, so fields
            // of engine base classes are skipped.
            for (Type t = component.GetType(); t.Assembly != engine; t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    Type ft = f.FieldType;
                    // Only serialized fields of engine types that are still unset qualify; the
                    // cast to Object with Unity's inequality treats destroyed objects as unset.
                    if (!(f.IsPublic || f.IsDefined(typeof(SerializeField))) || ft.Assembly != engine || f.GetValue(component) as Object != null) continue;
                    if (ft != typeof(GameObject) && (!typeof(Component).IsAssignableFrom(ft) || ft.IsAbstract)) continue;
                    GameObject child = new GameObject(f.Name);
                    child.transform.SetParent(component.transform);
                    // A Transform field takes the child's own transform; other types reuse a
                    // component already on the child or add a new one.
                    f.SetValue(component, ft == typeof(GameObject) ? child : ft == typeof(Transform) ? child.transform : child.GetComponent(ft) ?? child.AddComponent(ft));
                }
        }

        // A component that the code only reads from: it never wakes.
        internal static T Sleeping<T>() where T : Component => Inactive(typeof(T).Name).AddComponent<T>();

        static GameObject Inactive(string name)
        {
            GameObject go = new GameObject(name);
            go.SetActive(false);
            return go;
        }

        internal static T Prefab<T>() where T : Component
        {
            // Made through EngineLoop.MakePrefab and wired, but never activated by this code.
            T component = EngineLoop.MakePrefab(new GameObject(typeof(T).Name)).AddComponent<T>();
            Wire(component);
            return component;
        }

        // A player as the HUD reads it: its information and windows, never woken.
        internal static PlayerController Player()
        {
            // The player stays inactive throughout; its information, inventory UI, inventory and
            // input are attached directly.
            GameObject go = Inactive("Player");
            PlayerController player = go.AddComponent<PlayerController>();
            Wire(player);
            player.playerInformation = new Player.Player();
            player.inventoryUI = go.AddComponent<UI_Inventory>();
            player.playerInformation.playerController = player;
            player.inventory = go.AddComponent<Inventory>();
            player.inventory.InstantiateInventory(null);
            player.inventory.playerAssociated = player;
            // Wire filled playerCanvas, and the scaler is added to that field's object.
            player.playerCanvas.gameObject.AddComponent<CanvasScaler>();
            go.AddComponent<PlayerInput>().actions = new PlayerControls().asset;
            GameController.player = player;
            GameController.coopPlayer = null;
            GameController.dialogIsActive = false;
            return player;
        }

        internal static HUD_Controller Hud()
        {
            // The save-state static is cleared before a new active SaveStateBehaviour is added
            // with the debt tutorial marked finished.
            SaveStateBehaviour.instance = null;
            new GameObject("SaveState").AddComponent<SaveStateBehaviour>().gameStateSave = new GameStateSave { finishedTutorialDebt = true };
            PlayerController player = Player();
            Transform canvas = new GameObject("Canvas", typeof(CanvasScaler)).transform;
            // The HUD is placed under a canvas with a scaler and linked to the player before it
            // wakes.
            HUD_Controller hud = Make<HUD_Controller>(h => h.playerAssociated = player, canvas);
            new GameObject("QuestPanel", typeof(RectTransform)).transform.SetParent(hud.questWindowAnimator.transform);
            // These four windows start hidden.
            foreach (GameObject window in new[] { hud.fishingHud, hud.alchemyWindow, hud.boonsWindow, hud.wardrobeWindow })
                window.SetActive(false);
            hud.itemCollectedNotificationPrefab = Prefab<ItemNotification>().gameObject;
            hud.itemCollectedNotificationPrefab.AddComponent<Animator>();
            GameController.mailbox = Sleeping<Mailbox>();
            GameController.databasesController = Sleeping<DatabasesController>();
            // One resource entry for each ResourceType value, so a lookup of any type finds an
            // entry; the notification test relies on this for CarnivalBossBox.
            GameController.databasesController.resourcesDatabase = ScriptableObject.CreateInstance<ResourceDatabase>();
            foreach (InventoryItem.ResourceType type in Enum.GetValues(typeof(InventoryItem.ResourceType)))
            {
                ResourceDatabaseEntry entry = ScriptableObject.CreateInstance<ResourceDatabaseEntry>();
                entry.resourceType = type;
                GameController.databasesController.resourcesDatabase.resources.Add(entry);
            }
            GameController.gameControllerBehaviour = Sleeping<GameControllerBehaviour>();
            SteamScript.instanceSteamScript = Sleeping<SteamScript>();
            return hud;
        }
    }

    public class HudTests : EngineTest
    {
        /// <summary>
        /// Each test's HUD, built fresh in the constructor.
        /// </summary>
        readonly HUD_Controller hud;

        public HudTests() => hud = FunScene.Hud();

        static EnemyDatabaseEntry Boss(string name, int health)
        {
            EnemyDatabaseEntry boss = ScriptableObject.CreateInstance<EnemyDatabaseEntry>();
            boss.enemyName = name;
            boss.baseHealth = health;
            return boss;
        }

        /// <summary>
        /// The expected slider values are three times the base healths, with 30 giving 90 and 50
        /// giving 150, and currentWeek is 3. Index 2 of UpdateBossBarMultiple addresses the third
        /// bar.
        /// </summary>
        [Fact]
        public void BossRushBarsShowTheHogsHealthAndNameAndTheSecondBossOnTheThirdBar()
        {
            GameController.GameMode = GameMode.BossRush;
            GameController.currentWeek = 3;
            EnemyDatabaseEntry hogRider = Boss("HogriderBossName", 100);
            hogRider.bossName = Database.Scripts.Boss.HogRider;
            hogRider.hogName = "VoltaireName";
            hogRider.hogBaseHealth = 30;

            hud.EnableAndPopulateMultipleBossBars(hogRider, Boss("SkullyBossName", 50), isHog1: true);
            Assert.Equal(90, hud.bossRush_bar1_bossHPbarSlider.maxValue);
            Assert.Equal("Voltaire", hud.bossRush_bar1_NameText.text);
            Assert.Equal(150, hud.bossRush_bar3_bossHPbarSlider.value);
            Assert.Equal("Skully", hud.bossRush_bar3_NameText.text);
            Assert.True(hud.bossRush_row2_GO.activeSelf);

            hud.UpdateBossBarMultiple(40, 2);
            Assert.Equal(40, hud.bossRush_bar3_bossHPbarSlider.value);
        }

        /// <summary>
        /// Thirst 112 fills the thirst bar at 100/100, and the remaining 12 shows on the debt bar
        /// out of 20 with its glow on.
        /// </summary>
        [Fact]
        public void ThirstAbove100SpillsIntoTheDebtBar()
        {
            hud.playerAssociated.playerInformation.SetCurrentThirstForBlood(112);
            hud.UpdateThirstBar();
            Assert.Equal("100/100", hud.thirstText.text);
            Assert.Equal("12/20", hud.debtText.text);
            Assert.True(hud.debtGlowObject.activeSelf);
        }

        /// <summary>
        /// The first pickup of 5 currency blinks for under 0.2 s. A second pickup of 2 joins the
        /// same entry, shown as x7, while a box of another type opens a second entry named through
        /// its resource's identifier.
        /// </summary>
        [Fact]
        public void AnItemNotificationBlinksItsAmountBrieflyAndAddsTheNextPickupOfTheSameItem()
        {
            hud.AddItemNotification(new InventoryItem { itemType = InventoryItem.ItemType.Currency, amount = 5 });
            ItemNotification notification = Assert.Single(hud.listCurrentItems);
            Assert.True(notification.animatorAmount.GetBool("Blink"));
            EngineLoop.Run(0.2f);
            Assert.False(notification.animatorAmount.GetBool("Blink"));

            hud.AddItemNotification(new InventoryItem { itemType = InventoryItem.ItemType.Currency, amount = 2 });
            Assert.Single(hud.listCurrentItems);
            Assert.Equal("x7", notification.amountText.text);

            GameController.databasesController.GetResourceByType(InventoryItem.ResourceType.CarnivalBossBox).nameIdentifier = "CarnivalBossBox";
            hud.AddItemNotification(new InventoryItem { itemType = InventoryItem.ItemType.CarnivalBossBox, amount = 1 });
            Assert.Equal(GameStrings.GetUIString("CarnivalBossBox"), hud.listCurrentItems[1].nameText.text);
        }

        /// <summary>
        /// After a heal at full health, a hit to 4 of 5 must leave both the value slider and its
        /// trail slider at 4 once a second has passed.
        /// </summary>
        [Fact]
        public void AHitAfterAHealAtFullHealthDropsTheHealthBarAndItsTrail()
        {
            GameController.showUI = true;
            HP_Canvas bar = FunScene.Make<HP_Canvas>();
            bar.SetMaxHP(5);
            // A heal that finds the bar already full (a full dome refilled) has nothing to fill.
            bar.RecoverHP(5, 5);
            EngineLoop.Run(1f);

            bar.UpdateCurrentHP(4, 5);
            EngineLoop.Run(1f);
            Assert.Equal(4, bar.sliderHP.value);
            Assert.Equal(4, bar.sliderAnim.value);
        }
    }
}
