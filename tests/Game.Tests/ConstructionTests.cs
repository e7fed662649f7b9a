/*
 * Drives the farm's building features through a scripted farm and the construction HUD. MakeFarm
 * must run first: it creates the wood and stone resources, registers three blueprints and sets
 * their ids, then builds the HUD. MakeWindow hangs a blueprint window with one slot prefab on that
 * HUD. The first test walks the player to empty plots, then unlocks and places a blueprint by
 * holding the mouse button. The other tests check that a shrine's experience bonus and its boon
 * share leave the modifier when the shrine is destroyed, and how the soul collector splits kills
 * into dust and scrap.
 */
using System.Linq;
using Database.Scripts;
using TMPro;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.UI;
using Xunit;
using W = Game.Tests.MerchantWorld;

namespace Game.Tests
{
    public class ConstructionTests : EngineTest
    {
        /// <summary>
        /// Kept from MakeFarm so the tests can unlock, price and compare against these exact
        /// entries.
        /// </summary>
        ConstructiblesDatabaseEntry shrine, collector;
        ResourceDatabaseEntry wood, stone;
        HUD_Controller hud;

        void MakeFarm()
        {
            DatabasesController db = W.Databases();
            SaveStateBehaviour.instance.gameStateSave.skipTutorials = true;
            // Blueprint reads wood and stone when it builds its cost list, so both must exist
            // before the first Blueprint call.
            wood = W.Resource(InventoryItem.ResourceType.Wood, "WoodItem");
            stone = W.Resource(InventoryItem.ResourceType.Stone, "StoneItem");
            db.constructiblesDatabase = ScriptableObject.CreateInstance<ConstructiblesDatabase>();
            Blueprint("Constructible_Well", 5, 4);
            shrine = Blueprint("Constructible_BatShrine", 20, 2, 3);
            collector = Blueprint("Constructible_SoulCollector", 30, 6);
            // Runs after all three blueprints are registered, because the tests read collector.id
            // afterwards.
            db.constructiblesDatabase.AddConstructionsToDatabaseAndSetIds();
            GameController.gameControllerBehaviour = W.Add<GameControllerBehaviour>(null, false);
            GameController.currentTime = 0;
            hud = W.Hud();
        }

        /// <summary>
        /// The first cost is always wood and every later one is stone. For example,
        /// Blueprint("Constructible_BatShrine", 20, 2, 3) gives a 20 currency unlock, 2 wood and 3
        /// stone.
        /// </summary>
        ConstructiblesDatabaseEntry Blueprint(string name, int unlockCost, params int[] costs)
        {
            var entry = ScriptableObject.CreateInstance<ConstructiblesDatabaseEntry>();
            entry.constructionName = name;
            entry.unlockCost = unlockCost;
            entry.resourcesCost = costs.Select((c, i) => new ResourceCost { amount = c, resource = i == 0 ? wood : stone }).ToList();
            Resources.Add("Constructibles", entry);
            return entry;
        }

        ConstructibleWindow_Controller MakeWindow()
        {
            // The slot is built once as a prefab that the window copies for each blueprint. Its
            // locked and cost groups carry the texts and images that the assertions read.
            ConstructibleSlot slot = EngineLoop.MakePrefab(W.Go()).AddComponent<ConstructibleSlot>();
            slot.slotImage = slot.gameObject.AddComponent<Image>();
            slot.lockedGOs = W.Go(slot.transform, false);
            slot.costsGOs = W.Go(slot.transform, false);
            slot.cost1Image = W.Add<Image>(slot.costsGOs.transform);
            slot.cost2Image = W.Add<Image>(slot.costsGOs.transform);
            slot.costCurrencyText = W.Text(slot.lockedGOs.transform);
            slot.nameText = W.Text(slot);
            slot.cost1Text = W.Text(slot.costsGOs.transform);
            slot.cost2Text = W.Text(slot.costsGOs.transform);

            var window = hud.constructiblesWindow = W.Add<ConstructibleWindow_Controller>(null, false);
            window.prefabSlot = slot;
            window.slotsContainer = W.Go(window.transform).transform;
            // One text component backs all four of these window texts, so they overwrite each
            // other. None of them is asserted on.
            window.currencyText = window.over_unlockText = window.over_nameText = window.over_descText = W.Text(window);
            window.overGO = W.Go(window.transform);
            window.hud_Controller = hud;
            window.holdButton = window.gameObject.AddComponent<Animator>();
            window.noCurrencyColor = Color.red;
            return window;
        }

        [Fact]
        public void AtAnEmptyPlotTheInteractionOpensTheBlueprintsWindowWithTheUnlockedOnesFirstAndHoldingUnlocksAndPlacesThem()
        {
            MakeFarm();
            // Only the collector is marked unlocked in the save. The well is still expected to
            // show as owned, and the shrine as locked.
            SaveStateBehaviour.instance.gameStateSave.gameStateSerializable.unlockedConstructibles.Add(collector.id);
            GameController.currentCurrency = 3;
            ConstructibleWindow_Controller window = MakeWindow();
            window.holdSlider = W.Add<Slider>(window.transform);
            GameController.gameControllerBehaviour.soundController = W.Add<AudioSource>().gameObject.AddComponent<SoundsController>();
            // Only the shrine gets a construction prefab, so it is the one blueprint the test
            // places.
            shrine.constructionPrefab = EngineLoop.MakePrefab(W.Go());
            shrine.constructionPrefab.AddComponent<ConstructibleWorldInstance>().worldConstruction = shrine;
            var player = GameController.player;
            var playerCollider = player.gameObject.AddComponent<BoxCollider>();
            ConstructibleController Plot()
            {
                var p = W.Add<ConstructibleController>();
                p.interactCanvas = W.Add<UI_ResourcesInformation>(p.transform, false).gameObject;
                p.spriteRendererPreview = W.Add<SpriteRenderer>(p.transform);
                p.spriteRendererNoConstruction = W.Add<SpriteRenderer>(p.transform);
                p.spriteRenderer = p.gameObject.AddComponent<SpriteRenderer>();
                p.gameObject.AddComponent<BoxCollider>();
                p.SendMessage("OnTriggerEnter", playerCollider);
                return p;
            }
            // The player hovers a slot and holds the mouse button until the window's bar fills.
            ConstructibleSlot[] Hold(int slot)
            {
                window.slotsContainer.GetComponentsInChildren<ConstructibleSlot>()[slot].OnPointerEnterEvent();
                InputSystem.SetControl("<Mouse>/leftButton", 1);
                EngineLoop.Run(1f);
                InputSystem.SetControl("<Mouse>/leftButton", 0);
                // Slots are fetched again after the hold, because an unlock rebuilds the grid and
                // the old array would be stale.
                return window.slotsContainer.GetComponentsInChildren<ConstructibleSlot>();
            }
            var plot = Plot();
            Assert.True(plot.interactCanvas.activeSelf);

            plot.Interact(player);

            ConstructibleSlot[] slots = window.slotsContainer.GetComponentsInChildren<ConstructibleSlot>();
            Assert.Equal(new[] { "Vízkút", "Lélekgyűjtő", "Denevér szentély" }, slots.Select(s => s.nameText.text));
            Assert.Equal(new[] { true, true, false }, slots.Select(s => s.isOwned));
            Assert.Equal("6/20", slots[1].cost1Text.text + "/" + slots[2].costCurrencyText.text);
            Assert.Equal(Color.red, slots[2].costCurrencyText.color);
            Assert.Same(plot, window.currentConstructible);
            Assert.False(plot.interactCanvas.activeSelf);
            // Opening the window hides the plot's canvas and takes control away from the player
            // until a blueprint is placed.
            Assert.True(GameController.playerControlRemoved);

            // The unlock rebuilds the grid; the shrine, now owned, is placed from the new grid.
            GameController.currentCurrency = 23;
            Assert.Equal(new[] { true, true, true }, Hold(2).Select(s => s.isOwned));
            // 23 − 20 for the shrine unlock leaves 3.
            Assert.Equal(3, GameController.currentCurrency);
            // A short tap on the owned shrine, with less currency than any unlock, places nothing.
            window.slotsContainer.GetComponentsInChildren<ConstructibleSlot>()[1].OnPointerEnterEvent();
            InputSystem.SetControl("<Mouse>/leftButton", 1);
            // A 0.1 s press is released before the bar fills. The extra second after release shows
            // that the bar does not finish on its own.
            EngineLoop.Run(0.1f);
            InputSystem.SetControl("<Mouse>/leftButton", 0);
            EngineLoop.Run(1f);
            Assert.NotEqual(ConstructibleStage.UnderConstruction, plot.stage);
            Assert.True(window.gameObject.activeSelf);
            // After the rebuild the shrine sits at index 1. Holding there places it, which closes
            // the window and gives control back.
            Hold(1);
            Assert.Equal(ConstructibleStage.UnderConstruction, plot.stage);
            Assert.Same(shrine, plot.constructible.worldConstruction);
            Assert.False(window.gameObject.activeSelf || GameController.playerControlRemoved);

            // Opened again at another plot, the window places a blueprint as well.
            var plot2 = Plot();
            plot2.Interact(player);
            Hold(1);
            Assert.Equal(ConstructibleStage.UnderConstruction, plot2.stage);
            Assert.Same(shrine, plot2.constructible.worldConstruction);
        }

        [Fact]
        public void ADestroyedShrineNoLongerAddsTheStatuesXpBoonToTheXpModifier()
        {
            // Both are static on GameController, so they are set to known values first. A 0.1
            // shrine percentage should then give exactly 1.1.
            GameController.xpModifier = 1f;
            GameController.increaseXpStatuesModifier = 0f;
            var built = W.Add<ShrineConstructible>();
            built.percentage = 0.1f;
            built.ui_info = W.Add<UI_ResourcesInformation>(built.transform, false);
            // One step lets the shrine add its percentage to the modifier.
            EngineLoop.Step();
            Assert.Equal(1.1f, GameController.xpModifier, 4);

            var boon = ScriptableObject.CreateInstance<BuffModifiersDatabaseEntry>();
            boon.buffModifierType = BuffModifierType.IncreaseXpStatues;
            boon.valueToBeAddedToModifier = 0.05f;
            GameController.UnlockBoon(boon);
            // 1 + 0.1 from the shrine + 0.05 from the boon = 1.15.
            Assert.Equal(1.15f, GameController.xpModifier, 4);

            Object.Destroy(built.gameObject);
            EngineLoop.Step();
            // Destroying the shrine takes both its 0.1 and the boon's 0.05 off. Unlocking the boon
            // again without a shrine then adds nothing.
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
            // Database entries for both soul resources, so the collector's rewards can go into the
            // inventory.
            W.Resource(InventoryItem.ResourceType.SoulDust, "SoulDustItem");
            W.Resource(InventoryItem.ResourceType.SoulScrap, "SoulScrapItem");
            var built = W.Add<SoulCollectorConstructible>();
            built.worldConstruction = collector;
            // Unlocked and usable today, so Interact pays out instead of being refused.
            built.unlocked = built.canInteractOnThisDay = true;
            built.spriteRenderer = built.gameObject.AddComponent<SpriteRenderer>();
            built.ui_ready = W.Go(built.transform);
            built.ui_info = W.Add<UI_ResourcesInformation>(W.Go(built.transform, false).transform);
            EngineLoop.Step();
            built.SetNumberKillsSoulsCollector(kills);

            built.Interact(GameController.player);

            Assert.Equal(dust, W.Held(InventoryItem.ResourceType.SoulDust));
            Assert.Equal(scrap, W.Held(InventoryItem.ResourceType.SoulScrap));
            Assert.Equal(0, built.numberOfKills);
            // Collecting resets the kills and blocks a second collection the same day, with the
            // ready marker hidden.
            Assert.False(built.canInteractOnThisDay || built.ui_ready.activeSelf);
        }
    }
}
