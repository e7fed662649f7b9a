using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using W = Game.Tests.MerchantWorld;

namespace Game.Tests
{
    public class BoonTests : EngineTest
    {
        static BuffModifiersDatabaseEntry Tier(int level, int cost, int playerLevel, BuffModifiersDatabaseEntry next)
        {
            var tier = ScriptableObject.CreateInstance<BuffModifiersDatabaseEntry>();
            tier.buffModifierType = BuffModifierType.Experience;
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
        public void TheReliquaryOpensTheBoonsWindowAndAnUnlockedTierMovesItsSlotOn()
        {
            var db = W.Databases();
            db.buffModifiersDatabase = ScriptableObject.CreateInstance<BuffModifiersDatabase>();
            BuffModifiersDatabaseEntry first = Tier(1, 10, 1, Tier(2, 40, 5, null));
            db.buffModifiersDatabase.AddbuffModifiersToDatabaseAndSetIds();
            HUD_Controller hud = W.Hud();
            hud.playerAssociated.playerInformation.playerLevel = 3;
            GameController.currentXpBoonUnlocked = -1;
            GameController.xpModifier = 1f;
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
            window.currencyText = window.overActionText = window.lockedText = window.buttonCostumesText = window.buttonClassesText = W.Text(window);
            window.overSlot = window.boonsView = window.passivesView = W.Go(window.transform);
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

            BoonSlot xp = window.slotsContainer.GetComponentsInChildren<BoonSlot>().Single(s => s.boonType == BuffModifierType.Experience);
            Assert.Equal("0/2 10", xp.slotName.text + " " + xp.costText.text);
            Assert.Equal(Color.white, xp.costText.color);
            Assert.True(xp.unlockedGos.activeSelf && !xp.lockedGos.activeSelf);
            Assert.True(GameController.playerControlRemoved);

            GameController.UnlockBoon(first);
            EngineLoop.Step();

            xp = window.slotsContainer.GetComponentsInChildren<BoonSlot>().Single(s => s.boonType == BuffModifierType.Experience);
            Assert.Equal("1/2 40", xp.slotName.text + " " + xp.costText.text);
            Assert.Equal(Color.red, xp.costText.color);
            Assert.True(xp.lockedGos.activeSelf && !xp.unlockedGos.activeSelf);
            Assert.Equal(1.1f, GameController.xpModifier, 4);
        }
    }
}
