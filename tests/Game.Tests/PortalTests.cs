/*
 * Tests that drive three portal-like objects through the engine: the biome's weekly portal, the
 * demonic archway construction and the undertide portal. Each test calls NightWorld.Build for a
 * night with one enemy. It then adds by hand the components the scene would supply, and drives the
 * objects through day changes, trigger messages or Interact. Checks cover active flags, counters,
 * the night's enemy list and spawned items. MakeWeekPortal and InfoPanel build the scene objects
 * the controllers read. EndNightOnDay closes the night that ends on a chosen day.
 */
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class PortalTests : EngineTest
    {
        /// <summary>The biome's portal as the scene holds it, hidden, with its interaction prompt.</summary>
        static PortalController MakeWeekPortal()
        {
            var portal = NightWorld.Inactive("Portal").AddComponent<PortalController>();
            portal.hoverInteract = NightWorld.Inactive("Hover");
            // The prompt goes under its own inactive canvas object rather than staying at the
            // scene root.
            portal.hoverInteract.transform.SetParent(NightWorld.Inactive("PromptCanvas").transform);
            var prompt = portal.hoverInteract.AddComponent<UI_ResourcesInformation>();
            prompt.interactionActionText = portal.hoverInteract.AddComponent<TMPro.TextMeshProUGUI>();
            // The first test expects the prompt text in this color when the player holds 3
            // currency, together with the out-of-soulstones message.
            prompt.noEnergyColor = Color.red;
            // Registering the portal on the biome is how the day-change logic finds the object it
            // shows or hides.
            NightWorld.Biome.portal = portal.gameObject;
            return portal;
        }

        /// <summary>A construction's info panel, kept asleep: its contents are the constructions' job.</summary>
        static UI_ResourcesInformation InfoPanel()
        {
            var info = NightWorld.Inactive("Info").AddComponent<UI_ResourcesInformation>();
            info.transform.SetParent(NightWorld.Inactive("InfoCanvas").transform);
            // Only the panel itself is switched on; its parent canvas stays inactive, so the panel
            // is not active in the hierarchy.
            info.gameObject.SetActive(true);
            return info;
        }

        /// <summary>
        /// Sets the given day and the canGoToDay flag, then calls ChangeDay, so the portal logic
        /// acts as if the night ending on that day just finished.
        /// </summary>
        static void EndNightOnDay(int day)
        {
            GameController.SetCurrentDay(day);
            GameController.canGoToDay = true;
            GameController.gameControllerBehaviour.ChangeDay();
        }

        [Fact]
        public void TheWeeksPortalOpensOnTheThirdWeeksFirstDayGreetsThePlayerAndClosesAtNightfall()
        {
            NightWorld.Build(GameMode.Normal, NightWorld.Enemy(1));
            var portal = MakeWeekPortal();
            // With 3 currency the prompt turns noEnergyColor and Interact refuses with the
            // no-soulstones text.
            GameController.currentCurrency = 3;

            // The night of day 14 ends into day 15, which is 2 × 7 + 1: the third week's first
            // day.
            EndNightOnDay(14);
            Assert.True(portal.gameObject.activeSelf);
            Assert.False(NightWorld.Biome.carnivalPortal.activeSelf);
            // The opened portal is also recorded in the save state.
            Assert.True(SaveStateBehaviour.instance.gameStateSave.gameStateSerializable.portalIsActive);

            var player = GameController.player;
            player.tag = "Player";
            // OnTriggerEnter is a Unity message, so it is sent by name with a collider on an
            // object tagged Player.
            portal.SendMessage("OnTriggerEnter", player.gameObject.AddComponent<BoxCollider>());
            Assert.True(portal.playerOnTrigger && player.thisPlayerCanInteractWithPortal);
            Assert.True(portal.hoverInteract.activeSelf);
            Assert.Equal(Color.red, portal.hoverInteract.GetComponent<UI_ResourcesInformation>().interactionActionText.color);
            portal.Interact(player);
            Assert.True(NightWorld.Hud.noMoreSoulstonesText.activeSelf);

            // Moving to nightfall must hide the portal and clear both the trigger state and the
            // player's permission.
            GameController.ChangeCurrentTime();
            Assert.False(portal.gameObject.activeSelf);
            Assert.False(portal.playerOnTrigger || portal.hoverInteract.activeSelf);
            Assert.False(player.thisPlayerCanInteractWithPortal);
        }

        /// <summary>
        /// Ending night 7 leads into day 8, the second week's first day, where the portal keeps its
        /// state; ending night 9 leads into day 10, where it is closed.
        /// </summary>
        [Theory]
        [InlineData(7, true)]
        [InlineData(9, false)]
        public void TheSecondWeeksFirstDayLeavesThePortalAsItWasAndOtherDaysCloseIt(int lastNight, bool stillOpen)
        {
            NightWorld.Build(GameMode.Normal, NightWorld.Enemy(1));
            var portal = MakeWeekPortal();
            // Starting open makes any closing by the day change visible.
            portal.gameObject.SetActive(true);

            EndNightOnDay(lastNight);

            Assert.Equal(stillOpen, portal.gameObject.activeSelf);
        }

        [Fact]
        public void ABuiltDemonicArchwaySwitchedOnAddsThreeToFiveDemonsToEachNight()
        {
            var gcb = NightWorld.Build(GameMode.Normal, NightWorld.Enemy(1));
            // The demon comes from the first construction entry and is added to the night's
            // enemies, so the count below can find it.
            var demon = GameController.databasesController.constructiblesDatabase.constructions[0].demonicEnemy;
            NightWorld.Enemies.enemies.Add(demon);
            var archway = new GameObject("Archway").AddComponent<DemonicArchwayConstructible>();
            archway.unlocked = true;
            archway.worldConstruction = GameController.databasesController.constructiblesDatabase.constructions[0];
            archway.spriteRenderer = archway.gameObject.AddComponent<SpriteRenderer>();
            archway.ui_info = InfoPanel();
            archway.ui_needMaterial = new GameObject("NeedMaterial");
            // One engine step lets the new components run their startup before Interact is called.
            EngineLoop.Step();
            GameController.currentTime = 0;

            // The first Interact switches spawning on and raises the controller's archway count to
            // 1; CanStartSpawn then fills enemiesForThisNight with 3 to 5 copies of the demon.
            archway.Interact(GameController.player);
            Assert.True(archway.spawnMobs);
            Assert.Equal(1, gcb.numberOfDemonicArchway);
            gcb.CanStartSpawn();
            Assert.InRange(gcb.enemiesForThisNight.Count(e => e == demon), 3, 5);

            // A second Interact switches the archway off again and brings the count back to 0.
            archway.Interact(GameController.player);
            Assert.Equal(0, gcb.numberOfDemonicArchway);
        }

        [Fact]
        public void TheUndertidePortalTakesTheBaitOnOfferAndGivesABoxForEveryTen()
        {
            NightWorld.Build(GameMode.Normal, NightWorld.Enemy(1));
            // The box prefab carries an ItemWorld child, so a spawned box can be detected with
            // FindObjectOfType.
            var box = EngineLoop.MakePrefab(new GameObject("CommonBox", typeof(Rigidbody)));
            var item = NightWorld.Inactive("Item", typeof(BoxCollider), typeof(ItemWorld));
            item.transform.SetParent(box.transform);
            item.SetActive(true);
            // This resource entry maps the CommonBox type to the prefab the portal instantiates.
            var boxEntry = ScriptableObject.CreateInstance<ResourceDatabaseEntry>();
            boxEntry.resourceType = InventoryItem.ResourceType.CommonBox;
            boxEntry.resourcePrefab = box;
            GameController.databasesController.resourcesDatabase = ScriptableObject.CreateInstance<ResourceDatabase>();
            GameController.databasesController.resourcesDatabase.resources.Add(boxEntry);
            var player = GameController.player;
            player.inventory = player.gameObject.AddComponent<Inventory>();
            player.inventory.InstantiateInventory(null);
            var bait = new InventoryItem { itemType = InventoryItem.ItemType.Bait, resourceType = InventoryItem.ResourceType.CommonBait, amount = 4 };
            player.inventory.itemList.Add(bait);
            var portal = new GameObject("Undertide").AddComponent<UndertidePortalConstructible>();
            portal.unlocked = portal.canInteractOnThisDay = true;
            portal.ui_info = InfoPanel();
            portal.ui_ready = new GameObject("Ready");
            EngineLoop.Step();
            GameController.currentTime = 0;

            // All 4 bait are taken and counted; 4 is below ten, so no box appears.
            portal.Interact(player);
            Assert.Equal(4, portal.numberOfKills);
            Assert.Empty(player.inventory.itemList);
            Assert.Null(Object.FindObjectOfType<ItemWorld>());

            // Offering 8 more: the portal takes only 6 to reach 10, leaving 2, then spawns one box
            // and resets its count to 0.
            bait.amount = 8;
            player.inventory.itemList.Add(bait);
            portal.Interact(player);
            Assert.Equal(2, bait.amount);
            Assert.Equal(0, portal.numberOfKills);
            Assert.NotNull(Object.FindObjectOfType<ItemWorld>());
            // Another offer in this state takes none of the remaining 2 bait.
            portal.Interact(player);
            Assert.Equal(2, bait.amount);
        }
    }
}
