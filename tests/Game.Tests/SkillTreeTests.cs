/*
 * Checks learning and resetting skills through a test world built by PlayerTestWorld. StartPlayer
 * gives a started player one level and one skill point, and Row wires a level-1 row of three
 * options into the HUD's skill tree. The tests click options or call LearnSkill, reset the tree,
 * and read the result from the player's skill list and points, the options' state, the dash
 * distance, the global passive flags and the aura damage. Dash presses and releases space so that
 * a test can read the dash from the player's x position right after.
 */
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
    public class SkillTreeTests : EngineTest
    {
        PlayerController StartPlayer(params SkillDatabaseEntry[] skills)
        {
            PlayerTestWorld.Scene();
            PlayerTestWorld.Databases(skills);
            var p = PlayerTestWorld.Player();
            p.playerInformation.playerLevel = 1;
            // With a single point, a second click in the same row has nothing to spend, and the
            // first test relies on that.
            p.playerInformation.skillPoints = 1;
            PlayerTestWorld.Start(p);
            return p;
        }

        // The tree's row of level 1 with its three options, as the skill tree shows it.
        static SkillTreeLevelContainer Row(HUD_Controller hud, params int[] ids)
        {
            var go = new GameObject("Level1");
            // The object stays inactive while components are added and wired, so the row's Awake
            // and OnEnable only run once all its fields are set.
            go.SetActive(false);
            var row = go.AddComponent<SkillTreeLevelContainer>();
            row.skillTree = hud.skillTree;
            row.hudController = hud;
            row.skillTreeLevel = 1;
            row.enableColor = Color.red;
            row.levelImage = go.AddComponent<Image>();
            row.levelNumberText = new GameObject("Number").AddComponent<TextMeshProUGUI>();
            // Each id becomes a child option with its own SkillButton, text and lock icon, and the
            // row keeps its clickable element.
            var options = ids.Select(id =>
            {
                var b = new GameObject("Option" + id);
                b.transform.SetParent(go.transform);
                var button = b.AddComponent<SkillButton>();
                button.idSkill = id;
                button.text = b.AddComponent<TextMeshProUGUI>();
                button.lockedIcon = new GameObject("Lock");
                return b.AddComponent<UIElement_Clickable>();
            }).ToArray();
            (row.option1Element, row.option2Element, row.option3Element) = (options[0], options[1], options[2]);
            // All three option texts share the number label, and only the first three ids are
            // used, so fewer than three ids would throw at the tuple above.
            row.option1Text = row.option2Text = row.option3Text = row.levelNumberText;
            hud.skillTree.levelContainers.Add(row);
            go.SetActive(true);
            return row;
        }

        static void Dash()
        {
            // Press and release happen in one call, so the key is not held into the next frame.
            InputSystem.SetControl("<Keyboard>/space", 1);
            InputSystem.SetControl("<Keyboard>/space", 0);
        }

        [Fact]
        public void ClickingASkillSpendsThePointAppliesItAndLocksTheOtherOptionsUntilTheTreeIsReset()
        {
            var p = StartPlayer(PlayerTestWorld.Skill(1, 1, SkillEffect.ChangeDash, EffectChange.IncreaseDashLength, 1),
                PlayerTestWorld.Skill(2, 1, SkillEffect.ChangeDash), PlayerTestWorld.Skill(3, 1, SkillEffect.ChangeDash));
            var row = Row(GameController.HUD_Controller_Player, 1, 2, 3);
            // One step lets the row update once, so the options are open before any click.
            EngineLoop.Step();
            Assert.True(row.option2Element.interactable);

            // Buying option 1 with the only point makes every option unclickable, greys the
            // others' text to alpha 0.3 and paints the level image with the row's enableColor.
            row.option1Element.GetComponent<SkillButton>().UnlockSkill();
            Assert.Equal(new[] { 1 }, p.playerInformation.idSkills);
            Assert.Equal(0, p.playerInformation.skillPoints);
            Assert.False(row.option1Element.interactable || row.option2Element.interactable || row.option3Element.interactable);
            Assert.Equal(0.3f, row.option2Element.GetComponent<SkillButton>().text.color.a);
            Assert.Equal(Color.red, row.levelImage.color);
            Dash();
            // With the length skill the dash covers 60 units on a diagonal, so x is -60·cos(π/4) ≈
            // -42.426, checked to three decimals.
            Assert.Equal(-60f * Mathf.Cos(Mathf.PI / 4), p.transform.position.x, 3);

            // A click on a locked option changes nothing, and the list still holds only skill 1.
            row.option2Element.GetComponent<SkillButton>().UnlockSkill();
            Assert.Equal(new[] { 1 }, p.playerInformation.idSkills);

            GameController.HUD_Controller_Player.skillTree.ResetSkillTreeButtonClicked();
            Assert.Empty(p.playerInformation.idSkills);
            Assert.Equal(1, p.playerInformation.skillPoints);
            // The reset empties the skills, returns the point and reopens every option of the row.
            Assert.True(row.option1Element.interactable && row.option2Element.interactable && row.option3Element.interactable);
            EngineLoop.Run(2f);
            // Back at the origin, x measures only the new dash: -30·cos(π/4) ≈ -21.213, half the
            // boosted length.
            p.transform.position = Vector3.zero;
            Dash();
            Assert.Equal(-30f * Mathf.Cos(Mathf.PI / 4), p.transform.position.x, 3);
        }

        [Fact]
        public void ACoopResetKeepsTheSharedPassiveThatTheFirstPlayerStillOwns()
        {
            var p = StartPlayer(PlayerTestWorld.Skill(5, 1, SkillEffect.ChangePassive), PlayerTestWorld.Skill(6, 1, SkillEffect.ChangePassive));
            // Entries 0 and 1 are the ones passed as ids 5 and 6, and the flag checks below rely
            // on that order.
            GameController.databasesController.skillsDatabase.skills[0].passiveEffect = PassiveEffect.BloodySoil;
            GameController.databasesController.skillsDatabase.skills[1].passiveEffect = PassiveEffect.Overgrowth;
            // The co-op player wakes (its Start, which loads its save, is not needed here).
            var coop = PlayerTestWorld.Player(true);
            coop.gameObject.SetActive(true);
            coop.playerInformation.playerLevel = 1;
            coop.playerInformation.skillPoints = 1;
            // Both flags are global and start false, so turning true can only come from the two
            // LearnSkill calls.
            GameController.bloodySoil = GameController.overgrowth = false;

            p.LearnSkill(5);
            coop.LearnSkill(6);
            Assert.True(GameController.bloodySoil && GameController.overgrowth);

            // The co-op reset drops only its own Overgrowth, while BloodySoil stays because the
            // first player still has skill 5, and the co-op player gets its point back.
            coop.ResetSkillTree();
            Assert.True(GameController.bloodySoil);
            Assert.False(GameController.overgrowth);
            Assert.Equal(1, coop.playerInformation.skillPoints);
        }

        [Fact]
        public void ResettingTheTreeKeepsTheBlazingAurasOwnDamageAndUndoesOnlyTheEnchantedDoubling()
        {
            var p = StartPlayer(PlayerTestWorld.Skill(7, 1, SkillEffect.ChangePassive), PlayerTestWorld.Skill(8, 1, SkillEffect.ChangePassive));
            GameController.databasesController.skillsDatabase.skills[0].passiveEffect = PassiveEffect.BlazingAura;
            GameController.databasesController.skillsDatabase.skills[1].passiveEffect = PassiveEffect.DoubleAuraEffectAndSize;
            var blazing = p.blazingAura.GetComponent<AuraController>();
            // A base damage of 3 is the value that both resets below must leave.
            blazing.auraType = AuraType.Blazing;
            blazing.damage = 3;

            // Never doubled: the reset leaves the aura's damage as it was.
            p.LearnSkill(7);
            // The reset also returns the skill point, which lets skill 8 be learned next.
            p.ResetSkillTree();
            Assert.Equal(3, blazing.damage);

            // Doubled by day, before the aura ever started: the reset brings it back to 3.
            p.LearnSkill(8);
            // DoubleAuraEffectAndSize takes the damage from 3 to 6.
            Assert.Equal(6, blazing.damage);
            p.ResetSkillTree();
            Assert.Equal(3, blazing.damage);
        }
    }
}
