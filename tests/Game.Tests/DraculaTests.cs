/*
 * Tests the Dracula boss night and the Castle Gardens bats. The NightWorld and FarmWorld helpers
 * build the scene, EngineLoop advances time, and each test asserts on boss, statue and bat state.
 * DraculaNight fills the dracula and statues fields, which the first two tests then read. Slash
 * lands a player melee hit by sending OnTriggerEnter, and Hp reads the boss bar.
 */
using System.Collections.Generic;
using System.Linq;
using Attacks;
using Database.Scripts;
using Enemies;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class DraculaTests : EngineTest
    {
        /// <summary>
        /// The first spawned enemy whose entry is marked boss. It stays null until DraculaNight
        /// runs.
        /// </summary>
        EnemyBehaviour dracula;
        List<DraculaStatue> statues;

        // The week's last night in a biome with Dracula, his bats and two statues, as the biome's scene holds them.
        void DraculaNight()
        {
            var boss = NightWorld.Enemy(7, Boss.Dracula);
            // Enemy id 8 is the bat minion. The third test expects this same id in the unlocked
            // list.
            var bat = NightWorld.Enemy(8);
            bat.prefabEnemy = EngineLoop.MakePrefab(new GameObject("Bat", typeof(Animator)));
            FarmWorld.Wire(bat.prefabEnemy.AddComponent<DraculasBat>());
            boss.bossMinions = new List<EnemyDatabaseEntry> { bat };
            // Enemy 1 is an ordinary night enemy built alongside the boss.
            var gcb = NightWorld.Build(GameMode.Normal, NightWorld.Enemy(1), boss);
            FarmWorld.Wire(boss.prefabEnemy.GetComponent<EnemyBehaviour>());
            GameController.currentBiome.boss = boss;
            // Day 7 makes this the week's last night, as the method's comment describes.
            GameController.SetCurrentDay(7);
            GameController.house.houseTarget = GameController.houseTarget;
            // The barrier starts as a bare object. The first test expects it to be active during
            // the bat circle and inactive again once the circle ends.
            NightWorld.Biome.draculaBarrier = new GameObject("Barrier");
            statues = new List<DraculaStatue>();
            for (int i = 0; i < 2; i++)
            {
                var statue = FarmWorld.Wire(new GameObject("Statue", typeof(Animator)).AddComponent<DraculaStatue>());
                statue.hpCanvas = statue.gameObject.AddComponent<HP_Canvas>();
                NightWorld.Fill(statue.hpCanvas);
                statue.mouseTargetLasers = FarmWorld.Wire(statue.gameObject.AddComponent<MouseTargetLasers>());
                statue.conLasers = new List<ConLaser>();
                statue.PoofOBJ = EngineLoop.MakePrefab(new GameObject("Poof"));
                // With 6 hit points, two slashes of 4 bring a statue down (4 leaves it up, 8 ≥ 6
                // topples it), and one slash of 6 is enough on its own.
                statue.statueMaxHp = 6;
                statues.Add(statue);
            }
            NightWorld.Biome.draculaStatues = statues;
            EngineLoop.Step(); // the scene's statues have started, waiting for him
            gcb.CanStartSpawn();
            // Half a second lets the spawner place the boss. First throws if no boss has spawned.
            EngineLoop.Run(0.5f);
            dracula = GameController.enemiesSpawned.First(e => e.enemyInformation.boss);
        }

        /// <summary>
        /// Sends OnTriggerEnter to every component on the target, carrying a collider on a
        /// PlayerAttack-tagged object whose melee attack deals the given damage, just as a landed
        /// swing would.
        /// </summary>
        static void Slash(Component target, int damage)
        {
            var slash = NightWorld.Inactive("Slash");
            slash.tag = "PlayerAttack";
            var melee = slash.AddComponent<PlayerMeleeAttackBehaviour>();
            melee.attackInformation = ScriptableObject.CreateInstance<AttackDatabaseEntry>();
            melee.attackInformation.damage = damage;
            melee.playerThatAttacks = GameController.player;
            target.SendMessage("OnTriggerEnter", slash.AddComponent<BoxCollider>());
        }

        /// <summary>
        /// The cast truncates the slider's float value.
        /// </summary>
        int Hp => (int)NightWorld.Hud.bossHPbarSlider.value; // the boss bar shows his hit points

        /// <summary>
        /// Traces the boss's states. At 40 he shrugs off 5 damage as a silhouette. Felling statue 0
        /// materializes him and leaves statue 1 inactive and unhurtable. 10 damage takes him to 30,
        /// three quarters of 40, which starts the bat circle and raises the barrier; there he
        /// ignores a further 10. After 10.2 s he is a silhouette again and statue 1 is active.
        /// </summary>
        [Fact]
        public void DraculaComesAsAnUnhurtableSilhouetteSendingBatsUntilAStatueFallsThenTurnsToBatsAtThreeQuarters()
        {
            DraculaNight();
            Assert.Equal(DraculaState.Silhouette, dracula._draculaState);
            Assert.All(statues, s => Assert.True(s.gameObject.activeSelf && s.statueState == DraculaStatueState.Active));
            dracula.TakeDamage(5);
            Assert.Equal(40, Hp);

            // Three seconds in the silhouette state produce three bats.
            EngineLoop.Run(3f);
            Assert.Equal(3, Object.FindObjectsOfType<DraculasBat>().Length);

            Slash(statues[0], 4);
            Assert.Equal(DraculaStatueState.Active, statues[0].statueState);
            Slash(statues[0], 4);
            Assert.False(statues[0].gameObject.activeSelf);
            Assert.Equal(DraculaState.Materialized, dracula._draculaState);
            Assert.Equal(DraculaStatueState.Inactive, statues[1].statueState);
            Slash(statues[1], 10);
            Assert.Equal(6, statues[1].statueHitPoints);

            dracula.TakeDamage(10);
            Assert.Equal(30, Hp);
            Assert.Equal(DraculaState.BatCircle, dracula._draculaState);
            Assert.True(NightWorld.Biome.draculaBarrier.activeSelf);
            dracula.TakeDamage(10);
            Assert.Equal(30, Hp);

            EngineLoop.Run(10.2f);
            Assert.Equal(DraculaState.Silhouette, dracula._draculaState);
            Assert.False(NightWorld.Biome.draculaBarrier.activeSelf);
            Assert.Equal(DraculaStatueState.Active, statues[1].statueState);
        }

        /// <summary>
        /// The first circle is started at 30 hit points, and its three bats fly straight. A bat
        /// that reaches the house then leaves him at 30. The second circle, at 20, follows the
        /// second statue's fall and switches the weather to the rainstorm entry. A bat from that
        /// circle reaching the house heals him to 21.
        /// </summary>
        [Fact]
        public void TheBatCircleSendsAStraightBatEachSecondAndOnceDraculaIsAngryABatAtTheHouseHealsHim()
        {
            DraculaNight();
            EngineLoop.Run(3f);
            Slash(statues[0], 6);
            dracula.TakeDamage(10);
            // Bats already present are excluded so that only the circle's own bats are counted.
            var before = Object.FindObjectsOfType<DraculasBat>().ToList();
            EngineLoop.Run(3.05f);
            var circle = Object.FindObjectsOfType<DraculasBat>().Except(before).ToList();
            Assert.Equal(3, circle.Count);
            Assert.All(circle, b => Assert.False(b._parabolicMovement));
            circle[0].HitHouse();
            // Unity destroys objects at the end of the frame, so one step is needed before the bat
            // reads as gone.
            EngineLoop.Step();
            // Unity's overloaded == reports a destroyed object as null even though the reference
            // is still set, so Assert.Null would not catch it.
            Assert.True(circle[0] == null);
            Assert.Equal(30, Hp);

            // Waits out the rest of the 10.2 s circle so the second statue can be attacked.
            EngineLoop.Run(7.2f);
            var rain = ScriptableObject.CreateInstance<WeatherDatabaseEntry>();
            (rain.id, rain.type) = (3, WeatherType.Rainstorm);
            GameController.databasesController.weatherDatabase = ScriptableObject.CreateInstance<WeatherDatabase>();
            GameController.databasesController.weatherDatabase.weather.Add(rain);
            // Starting at 0 makes the change to the rainstorm's id 3 visible.
            GameController.currentWeather = 0;
            Slash(statues[1], 6);
            dracula.TakeDamage(10);
            Assert.Equal(3, GameController.currentWeather);
            Assert.Equal(DraculaState.BatCircle, dracula._draculaState);
            Assert.Equal(20, Hp);
            EngineLoop.Run(1.05f);
            Object.FindObjectsOfType<DraculasBat>().Last().HitHouse();
            Assert.Equal(21, Hp);
        }

        /// <summary>
        /// Builds a night whose only minion is the bat, flagged as a Castle Gardens biome minion
        /// shown in the Veggiepedia. Two bats are slain. Id 8 enters the unlocked list once, not
        /// twice, and the night's enemy count drops by 2.
        /// </summary>
        [Fact]
        public void TheFirstCastleGardensBatSlainUnlocksTheBatInTheVeggiepediaAndEachOneCountsDownTheNight()
        {
            var bat = NightWorld.Enemy(8);
            (bat.biomeMinion, bat.biomeType, bat.dontShowOnVeggiepedia) = (true, BiomeType.CastleGardens, false);
            bat.prefabEnemy = EngineLoop.MakePrefab(new GameObject("Bat", typeof(Animator)));
            FarmWorld.Wire(bat.prefabEnemy.AddComponent<DraculasBat>());
            var gcb = NightWorld.Build(GameMode.Normal, NightWorld.Enemy(1), bat);
            GameController.currentBiome.type = NightWorld.Biome.biomeType = BiomeType.CastleGardens;
            GameController.house.houseTarget = GameController.houseTarget;
            var unlocked = SaveStateBehaviour.instance.gameStateSave.listEnemiesUnlocked;
            // Cleared so the assertion sees only what this night adds.
            unlocked.Clear();
            gcb.CanStartSpawn();
            // RunUntil returns false if two bats are not present within its limit of 30.
            Assert.True(EngineLoop.RunUntil(() => Object.FindObjectsOfType<DraculasBat>().Length >= 2, 30));
            int left = gcb.totalNumberOfEnemies;

            // A single point of damage is enough to slay each bat.
            foreach (var slain in Object.FindObjectsOfType<DraculasBat>().Take(2)) Slash(slain, 1);

            Assert.Equal(new[] { 8 }, unlocked);
            Assert.Equal(left - 2, gcb.totalNumberOfEnemies);
        }
    }
}
