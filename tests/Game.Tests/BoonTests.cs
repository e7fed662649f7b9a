/*
 * Drives the boon shop end to end: the table's Interact opens the HUD's boons window, which builds
 * one slot per boon from the buff-modifier database, and holding the mouse over a slot buys that
 * boon's next tier. Tier registers chained tier entries that AddbuffModifiersToDatabaseAndSetIds
 * then loads and numbers. With 25 currency the purchases run 25 - 10 (experience) = 15, 15 - 10
 * (speed) = 5, a refused 40, then 5 - 5 (dome health) = 0. Every purchase rebuilds the grid, so
 * slots are looked up again after each hold.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.UI;
using Xunit;
using W = Game.Tests.MerchantWorld;

namespace Game.Tests
{
    public class BoonTests : EngineTest
    {
        /// <summary>
        /// Because C# evaluates arguments first, the next tier passed in is created and registered
        /// before the tier that points to it; every tier counts toward a maximum of 2 and adds 0.1
        /// to its modifier.
        /// </summary>
        static BuffModifiersDatabaseEntry Tier(int level, int cost, int playerLevel, BuffModifiersDatabaseEntry next,
            BuffModifierType type = BuffModifierType.Experience)
        {
            var tier = ScriptableObject.CreateInstance<BuffModifiersDatabaseEntry>();
            tier.buffModifierType = type;
            tier.level = level;
            tier.maxLevel = 2;
            tier.cost = cost;
            tier.playerLevelThatUnlocks = playerLevel;
            tier.valueToBeAddedToModifier = 0.1f;
            tier.nextBuff = next;
            Resources.Add("BuffModifiers", tier);
            return tier;
        }

        [Fact]
        public void TheReliquaryOpensTheBoonsWindowAndHoldingOnSlotsBuysBoonsUntilOneIsTooDear()
        {
            var db = W.Databases();
            db.buffModifiersDatabase = ScriptableObject.CreateInstance<BuffModifiersDatabase>();
            // A boon of one tier, made first so its id 0 follows the -1 of nothing bought.
            Tier(1, 5, 1, null, BuffModifierType.DomeHealth).maxLevel = 1;
            // Experience: tier 1 costs 10, and tier 2 costs 40 and needs player level 5.
            Tier(1, 10, 1, Tier(2, 40, 5, null));
            const BuffModifierType speed = BuffModifierType.MovementSpeed;
            // A last tier is buyable only when its id follows the bought one's, so the dear tier 2 has a tier 3.
            Tier(1, 10, 1, Tier(2, 40, 1, Tier(3, 90, 1, null, speed), speed), speed);
            // A boon no tier of which was bought, locked until player level 5.
            Tier(1, 10, 5, null, BuffModifierType.CurrencyDropped);
            db.buffModifiersDatabase.AddbuffModifiersToDatabaseAndSetIds();
            HUD_Controller hud = W.Hud();
            // Level 3 is below the 5 the currency boon needs, so that boon shows as locked by
            // level.
            hud.playerAssociated.playerInformation.playerLevel = 3;
            // The helper's player stays inactive, so its input is paired here as an active one pairs it.
            hud.playerAssociated.GetComponent<PlayerInput>().SwitchCurrentControlScheme("Keyboard");
            // -1 marks each boon as having no tier bought yet.
            GameController.currentXpBoonUnlocked = GameController.currentMovementSpeedBoonUnlocked = -1;
            GameController.currentDomeHealthBoonUnlocked = GameController.currentCurrencyDroppedUnlocked = -1;
            GameController.xpModifier = 1f;
            GameController.movementSpeedModifier = 0f;
            GameController.gameControllerBehaviour = W.Add<GameControllerBehaviour>(null, false);
            GameObject sounds = W.Add<AudioSource>().gameObject;
            GameController.gameControllerBehaviour.soundController = sounds.AddComponent<SoundsController>();
            // Starts hidden; it shows when a hold asks for more than the player holds.
            hud.noMoreSoulstonesText = W.Go(null, false);
            GameController.currentCurrency = 25;

            BoonSlot slot = EngineLoop.MakePrefab(W.Go()).AddComponent<BoonSlot>();
            slot.slotImg = slot.slotBoonImg = slot.gameObject.AddComponent<Image>();
            slot.clickableComponent = slot.gameObject.AddComponent<UIElement_Clickable>();
            slot.slotName = W.Text(slot);
            slot.costText = W.Text(slot);
            slot.manaIcon = W.Add<Image>(slot.transform).gameObject;
            slot.unlockedGos = W.Go(slot.transform);
            slot.lockedGos = W.Go(slot.transform);

            var window = W.Add<Boon_Controller>(hud.boonsWindow.transform);
            window.hud_Controller = hud;
            window.prefabSlot = slot;
            window.slotsContainer = W.Go(window.transform).transform;
            // These fields share objects; the assertions read only lockedText and overSlot,
            // together with the red noCurrencyColor set below.
            window.currencyText = window.overActionText = window.lockedText = window.buttonCostumesText = window.buttonClassesText = W.Text(window);
            window.overSlot = window.boonsView = window.passivesView = window.unlockBG = window.keyToUnlockGO = W.Go(window.transform);
            window.overNameText = window.overDescText = W.Text(window);
            window.contentTransform = W.Add<RectTransform>(window.transform);
            window.buttonCostumesImage = window.buttonClassesImage = window.currencyImage = window.gameObject.AddComponent<Image>();
            window.holdButton = window.gameObject.AddComponent<Animator>();
            window.holdSlider = window.gameObject.AddComponent<Slider>();
            window.noCurrencyColor = Color.red;

            var table = W.Add<BoonsTable>();
            BoonsTable.instance = table;
            table.interactCanvas = W.Go();
            table.Interact(hud.playerAssociated);
            EngineLoop.Step();

            // Single also checks that the grid holds exactly one slot per boon type.
            BoonSlot Slot(BuffModifierType type) => window.slotsContainer.GetComponentsInChildren<BoonSlot>().Single(s => s.boonType == type);
            BoonSlot xp = Slot(BuffModifierType.Experience);
            // The text reads tiers bought over maximum, then the next tier's cost; it is white
            // because 25 covers 10.
            Assert.Equal("0/2 10", xp.slotName.text + " " + xp.costText.text);
            Assert.Equal(Color.white, xp.costText.color);
            Assert.True(xp.unlockedGos.activeSelf && !xp.lockedGos.activeSelf);
            Assert.True(GameController.playerControlRemoved);

            // Hovering the boon locked by level shows its popup with the level it needs.
            Slot(BuffModifierType.CurrencyDropped).OnPointerEnterEvent();
            EngineLoop.Run(0.1f);
            Assert.True(window.overSlot.activeSelf);
            Assert.Equal(GameStrings.GetUIString("Boons_BoonLockedByLevel").Replace("[X]", "5"), window.lockedText.text);
            Slot(BuffModifierType.CurrencyDropped).OnPointerExitEvent();

            // Each purchase rebuilds the grid; the pointer then enters the new slot under it.
            BoonSlot Hold(BuffModifierType type)
            {
                Slot(type).OnPointerEnterEvent();
                EngineLoop.Run(0.1f);
                InputSystem.SetControl("<Mouse>/leftButton", 1);
                // The button is held 0.2 s past holdTimeInteract so the hold completes, then
                // released, and the slot is looked up afresh in the rebuilt grid.
                EngineLoop.Run(GameController.holdTimeInteract + 0.2f);
                InputSystem.SetControl("<Mouse>/leftButton", 0);
                EngineLoop.Run(0.1f);
                return Slot(type);
            }

            xp = Hold(BuffModifierType.Experience);
            Assert.Equal("1/2 40", xp.slotName.text + " " + xp.costText.text);
            // Tier 2 costs 40 against the 15 left, so its cost turns red and the slot shows
            // locked.
            Assert.Equal(Color.red, xp.costText.color);
            Assert.True(xp.lockedGos.activeSelf && !xp.unlockedGos.activeSelf);
            // xpModifier went from 1 to 1.1 by the tier's 0.1.
            Assert.Equal(1.1f, GameController.xpModifier, 4);

            BoonSlot fast = Hold(speed);
            Assert.Equal("1/2 40", fast.slotName.text + " " + fast.costText.text);
            Assert.Equal(5, GameController.currentCurrency);
            // Speed tier 2 costs 40 with only 5 left: the purchase is refused, currency stays at 5
            // and the speed modifier keeps its single 0.1.
            Hold(speed);
            Assert.True(hud.noMoreSoulstonesText.activeSelf);
            Assert.Equal(5, GameController.currentCurrency);
            Assert.Equal(0.1f, GameController.movementSpeedModifier, 4);

            // Buying the only tier of a boon shows it at its new, top level.
            Assert.Equal("1/1", Hold(BuffModifierType.DomeHealth).slotName.text);
            // 5 - 5 leaves nothing.
            Assert.Equal(0, GameController.currentCurrency);
        }
    }
}
