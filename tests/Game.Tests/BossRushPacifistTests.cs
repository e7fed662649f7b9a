/*
 * Checks boss-rush nights built with NightWorld: the extra bosses drawn on a week-four boss night,
 * the Sandrhino bar shared by both HUDs in co-op, and the delay before the victory screen takes
 * input. Each test sets the week and day, starts the night through GameControllerBehaviour, then
 * reads its fields, the HUD sliders or a click count.
 */
using System.Linq;
using System.Reflection;
using Database.Scripts;
using Enemies;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.InputSystem;
using Xunit;

namespace Game.Tests
{
    public class BossRushPacifistTests : EngineTest
    {
        [Fact]
        public void ABossRushBossNightInWeekFourBringsThreeMoreBossesFromTheDatabase()
        {
            var biomeBoss = NightWorld.Enemy(10, Boss.Skully);
            var others = new[] { NightWorld.Enemy(11, Boss.Yeetus), NightWorld.Enemy(12, Boss.Dracula), NightWorld.Enemy(13, Boss.Glutton) };
            var gcb = NightWorld.Build(GameMode.BossRush, new[] { NightWorld.Enemy(1), biomeBoss }.Concat(others).ToArray());
            GameController.currentBiome.boss = biomeBoss;
            // Day 28 of week 4, with the biome's boss set, is the night on which the three extras
            // are expected.
            GameController.currentWeek = 4;
            GameController.SetCurrentDay(28);

            gcb.CanStartSpawn();

            Assert.Equal(3, gcb.bossRushExtraBosses);
            var extras = new[] { gcb.secondExtraBossPrefab, gcb.thirdExtraBossPrefab, gcb.fourthExtraBossPrefab }.Select(b => b.GetComponent<Enemy>()).ToList();
            Assert.Equal(new[] { 2, 3, 4 }, extras.Select(e => e.bossRushExtraBossNumber));
            // Compared as sets so the order of the draw does not matter, while each of the three
            // other bosses must be used.
            Assert.Equal(others.ToHashSet(), extras.Select(e => e.enemyInformation).ToHashSet());
            Assert.All(extras, e => Assert.True(e.bossRushExtraBoss));
            // Four bosses in all: the biome's own plus the three extras.
            Assert.Equal(4, GameController.enemiesSpawned.Count(e => e.enemyInformation.boss));
            Assert.Equal(4, gcb.numberBossMinions);
        }

        [Fact]
        public void InCoopTheSandrhinosBossRushBarGoesDownOnBothPlayersHuds()
        {
            var sandrhino = NightWorld.Enemy(10, Boss.Sandrhino);
            var gcb = NightWorld.Build(GameMode.BossRush, NightWorld.Enemy(1), sandrhino, NightWorld.Enemy(11, Boss.Matriarch));
            var coopHud = NightWorld.AddPlayer(true);
            GameController.currentBiome.boss = sandrhino;
            GameController.currentWeek = 2;
            GameController.SetCurrentDay(14);
            gcb.CanStartSpawn();
            EngineLoop.Step();
            var boss = gcb.bossPrefab.GetComponent<Enemy>();
            // Sandrhino starts at 48; 4 damage must bring the boss-rush bar on both HUDs to 44
            // while the co-op HUD's single bar keeps its value.
            Assert.Equal(48, GameController.sandrhinoCurrentHp);
            float coopSingleBar = coopHud.bossHPbarSlider.value;

            boss.TakeDamage(4);

            Assert.Equal(44, NightWorld.Hud.bossRush_bar1_bossHPbarSlider.value);
            Assert.Equal(44, coopHud.bossRush_bar1_bossHPbarSlider.value);
            Assert.Equal(coopSingleBar, coopHud.bossHPbarSlider.value);
        }

        [Fact]
        public void AfterTheLastBossTheBossRushVictoryScreenTakesTheSelectButtonOnlyAfterThirteenSeconds()
        {
            var gcb = NightWorld.Build(GameMode.BossRush, NightWorld.Enemy(1));
            var screen = NightWorld.Inactive("YouWon").AddComponent<VictoryScreenBossRush>();
            screen.dateText = screen.gameObject.AddComponent<TMPro.TextMeshProUGUI>();
            screen.goToMenu = new GameObject("GoToMenu").AddComponent<UIElement_Clickable>();
            screen.goToDiscord = new GameObject("GoToDiscord").AddComponent<UIElement_Clickable>();
            // The private _onClick event is reached by reflection so clicks on the menu button can
            // be counted.
            int menuClicks = 0;
            ((UnityEvent)typeof(UIElement_Clickable).GetField("_onClick", BindingFlags.Instance | BindingFlags.NonPublic)
                .GetValue(screen.goToMenu)).AddListener(() => menuClicks++);
            gcb.youWonMessage = screen.gameObject;

            gcb.StartAfterDraculaAnimation();
            EngineLoop.Run(1.1f);
            Assert.True(screen.gameObject.activeSelf);
            Assert.False(GameController.player.enabled);
            // About 1.1 s after the win the press is ignored; after 13 more seconds the same press
            // clicks the menu button once.
            Press("<Keyboard>/enter");
            Assert.Equal(0, menuClicks);

            EngineLoop.Run(13);
            Press("<Keyboard>/enter");
            Assert.Equal(1, menuClicks);
        }

        static void Press(string control)
        {
            // Press and release each get their own frame, so the game sees one press and then its
            // end.
            InputSystem.SetControl(control, 1);
            EngineLoop.Step();
            InputSystem.SetControl(control, 0);
            EngineLoop.Step();
        }
    }
}
