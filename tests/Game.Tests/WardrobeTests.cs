/*
 * Checks buying, equipping and levelling a class from the wardrobe. MakeWorld builds a started
 * level-2 player with 150 currency and a default costume 0, plus one buyable class, the Scarecrow.
 * The Scarecrow costs 100 and comes with costume 5, its own attacks, a two-step experience table
 * and a skill database. MakeWorld also builds a closed wardrobe whose slot prefab starts with its
 * cost, owned and selected markers hidden. The first test buys the class by holding on its slot
 * and then switches back through the default slot, and the second feeds class experience in
 * through the player.
 */
using System.Collections.Generic;
using System.Linq;
using Database.Scripts;
using Player;
using UnityEngine;
using UnityEngine.InputSystem;
using Xunit;

namespace Game.Tests
{
    public class WardrobeTests : EngineTest
    {
        PlayerController player;
        ClassDatabaseEntry scarecrow;
        WardrobeController wardrobe;

        // The game with the default costume and one class to buy, the Scarecrow, and the wardrobe
        // window of the player's HUD (closed).
        void MakeWorld()
        {
            PlayerTestWorld.Scene();
            // Skill 7 lengthens the dash and goes into the Scarecrow's skill database below, so
            // learning it shows in the dash distance.
            var skill = PlayerTestWorld.Skill(7, 1, SkillEffect.ChangeDash, EffectChange.IncreaseDashLength, 1);
            var db = PlayerTestWorld.Databases();
            SteamScript.instanceSteamScript = PlayerTestWorld.Off<SteamScript>("Steam");
            // Costume 0 is the default look, and any other id is a Scarecrow class skin.
            CustomizationDatabaseEntry Costume(int id)
            {
                var c = ScriptableObject.CreateInstance<CustomizationDatabaseEntry>();
                c.id = id;
                c.customName = "Default_Class";
                c.isDefaultCustom = id == 0;
                c.isClassSkin = id != 0;
                c.classType = id == 0 ? ClassType.Default : ClassType.Scarecrow;
                c.uiSprite = new Sprite();
                return c;
            }
            db.customizationDatabase = ScriptableObject.CreateInstance<CustomizationDatabase>();
            db.customizationDatabase.customizations = new List<CustomizationDatabaseEntry> { Costume(0), Costume(5) };
            scarecrow = ScriptableObject.CreateInstance<ClassDatabaseEntry>();
            scarecrow.classType = ClassType.Scarecrow;
            scarecrow.id = 1;
            scarecrow.classStringIdentifier = "Default_Class";
            // A cost of 100 against 150 currency allows exactly one purchase and leaves 50.
            scarecrow.costAmount = 100;
            scarecrow.costume = db.customizationDatabase.customizations[1];
            scarecrow.primaryAttack = db.attackDatabase.attacks[2];
            scarecrow.secondaryAttack = db.attackDatabase.attacks[3];
            // Level 0 needs 100 experience and level 1 needs 300, and the table has no entry past
            // level 1, so level 2 is where the second test stops rising.
            scarecrow.experienceToNextLevels = new List<ExperienceToNextLevel>
                { new ExperienceToNextLevel { level = 0, experienceToNextLevel = 100 }, new ExperienceToNextLevel { level = 1, experienceToNextLevel = 300 } };
            scarecrow.skillDatabase = ScriptableObject.CreateInstance<SkillDatabase>();
            scarecrow.skillDatabase.skills = new List<SkillDatabaseEntry> { skill, PlayerTestWorld.Skill(8, 2, SkillEffect.ChangeDash) };
            db.classDatabase = ScriptableObject.CreateInstance<ClassDatabase>();
            db.classDatabase.classes = new List<ClassDatabaseEntry> { scarecrow };
            // The static game state is reset so that no class is owned and only costume 0 is
            // unlocked and worn.
            GameController.classesUnlocked = new List<ClassUnlocked>();
            GameController.unlockedCustomizationsList = new List<int> { 0 };
            GameController.currentCustomization = 0;
            GameController.currentCurrency = 150;

            player = PlayerTestWorld.Player();
            player.playerInformation.playerLevel = 2;
            PlayerTestWorld.Start(player);

            wardrobe = PlayerTestWorld.Wire(PlayerTestWorld.Off<WardrobeController>("Wardrobe"));
            wardrobe.hud_Controller = GameController.HUD_Controller_Player;
            wardrobe.overGO.SetActive(false);
            var slot = EngineLoop.MakePrefab(new GameObject("Slot"));
            slot.AddComponent<UIElement_Clickable>();
            wardrobe.prefabSlot = PlayerTestWorld.Wire(slot.AddComponent<WardrobeSlot>());
            wardrobe.prefabSlot.bgImage.gameObject.AddComponent<UIElement_Clickable>();
            wardrobe.prefabSlot.spriteDefaultClass = new Sprite();
            // The markers start hidden, so any that the tests find active were turned on by the
            // wardrobe itself.
            foreach (var go in new[] { wardrobe.prefabSlot.costGOs, wardrobe.prefabSlot.ownedText, wardrobe.prefabSlot.selectedText })
                go.SetActive(false);
        }

        /// <summary>
        /// Only active slots under the class container are returned, in hierarchy order.
        /// </summary>
        WardrobeSlot[] ClassSlots() => wardrobe.slotsContainerClasses.GetComponentsInChildren<WardrobeSlot>();

        [Fact]
        public void HoldingOnAClassInTheWardrobeBuysAndEquipsItAndTheDefaultSlotTakesItBack()
        {
            MakeWorld();
            wardrobe.gameObject.SetActive(true);
            // Opening the class tab lists the default class first, then the Scarecrow.
            wardrobe.Classes_Click();
            var slots = ClassSlots();
            Assert.Equal(new[] { ClassType.Default, ClassType.Scarecrow }, slots.Select(s => s.classType));
            // The default class shows the player's own level and its own picture.
            Assert.Equal(GameStrings.GetUIString("Wardrobe_Classes_Level").Replace("[X]", "2"), slots[0].levelText.text);
            Assert.Same(wardrobe.prefabSlot.spriteDefaultClass, slots[0].slotImage.sprite);
            Assert.True(slots[0].selectedText.activeSelf);
            Assert.Equal("100", slots[1].costText.text);

            // A hold that leaves the slot before the bar fills buys nothing, even once released.
            slots[1].OnPointerEnterEvent();
            EngineLoop.Run(0.3f);
            InputSystem.SetControl("<Mouse>/leftButton", 1);
            EngineLoop.Run(0.2f);
            slots[1].OnPointerExitEvent();
            InputSystem.SetControl("<Mouse>/leftButton", 0);
            // Two more seconds after the late release show that it does not complete the purchase.
            EngineLoop.Run(2f);
            Assert.Equal(150, GameController.currentCurrency);
            Assert.Empty(GameController.classesUnlocked);

            slots[1].OnPointerEnterEvent();
            InputSystem.SetControl("<Mouse>/leftButton", 1);
            // One full second of holding buys the class: 150 - 100 leaves 50, the class starts at
            // its level-0 requirement of 100, and the player takes the class, its primary attack
            // and costume 5.
            EngineLoop.Run(1f);
            Assert.Equal(50, GameController.currentCurrency);
            Assert.Equal(ClassType.Scarecrow, GameController.classesUnlocked.Single().classType);
            Assert.Equal(100, GameController.classesUnlocked[0].experienceToNextLevel);
            Assert.Equal(ClassType.Scarecrow, player.playerInformation.currentClassType);
            Assert.Same(scarecrow.primaryAttack, player.playerCurrentAttack);
            Assert.Equal(5, GameController.currentCustomization);
            Assert.True(slots[1].isOwned);

            // Clicking the owned default slot switches back to the default class, attack 0 and
            // costume 0, and moves the selected marker.
            slots[0].ClickSlot();
            Assert.Equal(ClassType.Default, player.playerInformation.currentClassType);
            Assert.Same(GameController.databasesController.attackDatabase.attacks[0], player.playerCurrentAttack);
            Assert.Equal(0, GameController.currentCustomization);
            Assert.True(slots[0].selectedText.activeSelf);
            Assert.False(slots[1].selectedText.activeSelf);
        }
    
        [Fact]
        public void AClassPlayersExperienceLevelsTheClassAndLearnsItsSkillUpToTheFinalLevel()
        {
            MakeWorld();
            // Both experience modifiers are 1, so each amount added counts in full.
            SaveStateBehaviour.instance.metaProgressionSave.metaProgressionSerializable.permanentClassExperienceGainedModifier = 1;
            GameController.xpModifier = 1;
            // Id 1 is the Scarecrow, and from here on the experience the player earns goes to this
            // class.
            GameController.UnlockClass(1, player);
            var unlocked = GameController.classesUnlocked.Single();

            // 130 = 100 to pass level 0 plus 30 carried into level 1, whose requirement is 300,
            // and the player's own experience stays 0.
            player.playerInformation.AddExperience(130);
            Assert.Equal(1, unlocked.currentLevel);
            Assert.Equal(30, unlocked.experienceCurrentLevel);
            Assert.Equal(300, unlocked.experienceToNextLevel);
            Assert.Equal(0, player.playerInformation.experiencePoints);
            // Holding space dashes at once, and x at -60·cos(π/4) ≈ -42.426 shows that skill 7 was
            // learned on reaching class level 1.
            InputSystem.SetControl("<Keyboard>/space", 1);
            Assert.Equal(-60f * Mathf.Cos(Mathf.PI / 4), player.transform.position.x, 3);

            // 30 + 270 = 300 fills level 1 exactly and reaches level 2.
            player.playerInformation.AddExperience(270);
            Assert.Equal(2, unlocked.currentLevel);
            // At the final level, further experience is not kept: the level stays 2 and the
            // current amount stays 0.
            player.playerInformation.AddExperience(1000);
            Assert.Equal(2, unlocked.currentLevel);
            Assert.Equal(0, unlocked.experienceCurrentLevel);
        }
    }
}
