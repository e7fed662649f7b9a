/*
 * Builds the night as GameController reads it and checks how it runs. NightWorld resets the static
 * game state, then makes the save, weather, databases, biome, house, a sleeping player with its
 * HUD, and a GameControllerBehaviour, and steps the loop once. Components go onto inactive
 * objects, so their startup waits until the references they read are set. The tests cover saving
 * at nightfall, a wave spawned when the player leaves the house, the day that follows, the wave's
 * size per mode, week and day, the swap made by an attracting vegetable, early kills and the boss
 * intro. GameController is static, so each Build overwrites whatever an earlier test left.
 */
using System;
using System.IO;
using System.Threading;
using System.Linq;
using System.Reflection;
using Database.Scripts;
using Enemies;
using Player;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.Rendering.PostProcessing;
using Xunit;

namespace Game.Tests
{
    /// <summary>The night's world as the game scene holds it; what other jobs own is left asleep.</summary>
    internal static class NightWorld
    {
        /// <summary>
        /// These are set by each Build and read by the tests after it: the enemy database given to
        /// Build, the biome scene object and the main player's HUD.
        /// </summary>
        public static EnemyDatabase Enemies;
        public static Biome Biome;
        public static HUD_Controller Hud;

        /// <summary>
        /// The enemies passed in become the whole enemy database, so a test decides which entries a
        /// night can spawn.
        /// </summary>
        public static GameControllerBehaviour Build(GameMode mode, params EnemyDatabaseEntry[] enemies)
        {
            // GameController's fields are static and outlive a test, so every value a night reads
            // is reset here to night 1 (currentTime 1) of day 1, week 1, with no coop player,
            // dialog, planted vegetables or spawned enemies.
            GameController.GameMode = mode;
            GameController.DAYS_OF_THE_WEEK = 7;
            GameController.currentTime = 1;
            GameController.currentWeek = 1;
            GameController.currentDayForSpawnMath = 1;
            GameController.coopPlayer = null;
            GameController.dialogIsActive = false;
            GameController.canGoToDay = GameController.allEnemiesWereSpawned = false;
            GameController.vegetablesPlanted = new();
            GameController.enemiesSpawned = new();
            GameController.earlyAccessPlayer = false;
            // The two singletons are cleared so that no object from an earlier test stays
            // reachable through them.
            WeatherController.instance = null;
            SaveStateBehaviour.instance = null;

            // The save object is never activated, so its own startup never runs. The test fills in
            // only the fields the night reads.
            var save = Inactive("Save").AddComponent<SaveStateBehaviour>();
            save.optionsStateSave.gameOptionsSerializable.countryIdentifier = "EN";
            save.currentSaveStateName = "slot1";
            save.gameStateSave.finishedTutorial = true;
            SteamScript.instanceSteamScript = Inactive("Steam").AddComponent<SteamScript>();
            Fill(new GameObject("Weather").AddComponent<WeatherController>()); // with the effects the players' Start hands it
            GameController.mailbox = Inactive("Mailbox").AddComponent<Mailbox>();

            Enemies = ScriptableObject.CreateInstance<EnemyDatabase>();
            Enemies.enemies = enemies.ToList();
            // The constructibles database holds one archway whose demonic enemy is an entry
            // outside the enemy database.
            var archway = ScriptableObject.CreateInstance<ConstructiblesDatabaseEntry>();
            archway.constructibleType = ConstructibleType.DemonicArchway;
            archway.demonicEnemy = Enemy(90);
            // The databases are assigned while the object is inactive, and the object is activated
            // only then, so its startup sees them.
            var dbGo = Inactive("Databases");
            var db = dbGo.AddComponent<DatabasesController>();
            db.enemyDatabase = Enemies;
            db.constructiblesDatabase = ScriptableObject.CreateInstance<ConstructiblesDatabase>();
            db.constructiblesDatabase.constructions.Add(archway);
            dbGo.SetActive(true);

            var weather = ScriptableObject.CreateInstance<WeatherDatabaseEntry>();
            weather.type = WeatherType.FoggyPatch;
            // The current biome is SouthernBarrens with foggy weather; BiomeMinion entries match
            // it by this type.
            GameController.currentBiome = ScriptableObject.CreateInstance<BiomeDatabaseEntry>();
            GameController.currentBiome.type = BiomeType.SouthernBarrens;
            GameController.currentBiome.weather = weather;
            Biome = new GameObject("Biome").AddComponent<Biome>();
            Biome.biomeType = BiomeType.SouthernBarrens;
            // The portals start active; the first test expects the portal inactive once the day
            // has come.
            Biome.portal = new GameObject("Portal");
            Biome.carnivalPortal = new GameObject("CarnivalPortal");
            GameController.currentBiomePrefab = Biome;

            var house = Inactive("House").AddComponent<House>();
            // The house has 10 hit points. Its target child sits at (0, 0, 40), the point enemies
            // walk to and EnemyTests measure distances from.
            house.hp = house.maxHP = 10;
            GameController.house = house;
            GameController.houseTarget = new GameObject("HouseTarget");
            GameController.houseTarget.transform.SetParent(house.transform);
            GameController.houseTarget.transform.position = new Vector3(0, 0, 40);

            Hud = AddPlayer(false);

            var go = Inactive("GameController");
            var gcb = go.AddComponent<GameControllerBehaviour>();
            gcb.pauseMenu = new GameObject("PauseMenu");
            gcb.currentBiomePrefab = Biome;
            // There is one spawn point, and the boss path has one child point, which the boss
            // tests move to place the boss.
            gcb.spawnPoints = new() { new GameObject("SpawnPoint") };
            gcb.firstBossPathPoints = new GameObject("BossPath");
            new GameObject("BossPoint").transform.SetParent(gcb.firstBossPathPoints.transform);
            gcb.PP_Volume = new GameObject("PP", typeof(Animator)).AddComponent<PostProcessVolume>();
            gcb.soundController = Inactive("Sounds").AddComponent<SoundsController>();
            gcb.soundController.MyAudioSource = gcb.soundController.gameObject.AddComponent<AudioSource>();
            gcb.MusicOBJ = Inactive("Music", typeof(PlayRandomClip));
            gcb.gluttonAnimation = new GameObject("GluttonAnimation");
            gcb.carnivalObject = new GameObject("Carnival");
            // Activation runs the controller's startup with every reference above set.
            go.SetActive(true);
            // The save is loaded by the game's own start (DeserializeGameState, 0.01 s in): that is the save's job.
            EngineLoop.Step();
            // The save instance is set only after the first step, so code run during that step
            // finds no save.
            SaveStateBehaviour.instance = save;
            // Spawn-math day and week are set back to 1 after the step, so every test starts from
            // the same point whatever the start left.
            GameController.currentDayForSpawnMath = 1;
            GameController.currentWeek = 1;
            return gcb;
        }

        /// <summary>
        /// The object is made inactive before the components are added, so their Awake and OnEnable
        /// wait until a test activates it.
        /// </summary>
        public static GameObject Inactive(string name, params Type[] components)
        {
            var go = new GameObject(name);
            go.SetActive(false);
            foreach (var t in components) go.AddComponent(t);
            return go;
        }

        /// <summary>Gives each unset UI reference of a component an object of its own, as the scene wires them.</summary>
        public static void Fill(Component c)
        {
            // Only public instance fields are filled.
            foreach (var f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
            {
                var t = f.FieldType;
                // Fields already set are skipped, and so are types from the game's own assembly
                // and abstract types. Only Unity GameObject and Component fields get an object.
                if (f.GetValue(c) != null || t.Assembly == typeof(GameController).Assembly || t.IsAbstract) continue;
                if (t != typeof(GameObject) && !typeof(Component).IsAssignableFrom(t)) continue;
                var child = new GameObject(f.Name);
                child.transform.SetParent(c.transform);
                // Each filled field gets a child named after it. A GameObject field gets the
                // child, a Transform field gets the child's existing transform, which cannot be
                // added a second time, and any other component type is added to the child.
                f.SetValue(c, t == typeof(GameObject) ? child : t == typeof(Transform) ? child.transform : child.AddComponent(t));
            }
        }

        /// <summary>An enemy's database entry with a prefab built as the game's enemy prefabs are.</summary>
        public static EnemyDatabaseEntry Enemy(int id, Boss? boss = null)
        {
            var e = ScriptableObject.CreateInstance<EnemyDatabaseEntry>();
            e.id = id;
            // Passing a boss makes the entry a boss with 40 base health that does not pick a
            // random vegetable. Without one, the entry is a grunt with 4 base health that does.
            e.boss = boss != null;
            e.bossName = boss ?? default;
            e.attackRandomVeggie = !e.boss;
            e.baseHealth = e.boss ? 40 : 4;
            e.attackDistance = 2;
            e.attackPerSecond = 1;
            e.movementSpeed = 20;
            e.dontShowOnVeggiepedia = true;
            // The prefab carries an Animator, a Rigidbody and a NavMeshAgent. The sprite and HP
            // children are made before the Enemy component is added.
            var go = EngineLoop.MakePrefab(new GameObject("Enemy" + id, typeof(Animator), typeof(Rigidbody), typeof(NavMeshAgent)));
            var sprite = new GameObject("Sprite", typeof(SpriteRenderer));
            sprite.transform.SetParent(go.transform);
            var hp = new GameObject("HP");
            hp.transform.SetParent(go.transform);
            // The type is qualified because, inside this method, the bare name Enemy refers to the
            // method itself.
            var enemy = go.AddComponent<Enemies.Enemy>();
            enemy.enemySprite = sprite;
            enemy.shootPoint = sprite;
            enemy.hpCanvas = hp.AddComponent<HP_Canvas>();
            Fill(enemy.hpCanvas);
            // One marker prefab serves as both hit marker and death effect.
            enemy.HitMarkerPrefab = enemy.DeathPrefab = EngineLoop.MakePrefab(new GameObject("Marker"));
            enemy.objectHelpRotation = new GameObject("Orbit");
            enemy.objectHelpRotation.transform.SetParent(go.transform);
            e.prefabEnemy = go;
            // The attack prefab holds an EnemyAttack; EnemyTests find its instances with
            // FindObjectOfType.
            var attack = EngineLoop.MakePrefab(new GameObject("Attack" + id));
            attack.AddComponent<EnemyAttack>();
            e.attack = attack;
            return e;
        }

        /// <summary>A player (asleep: the player's job is tested elsewhere) with the cameras and HUD the night reads.</summary>
        public static HUD_Controller AddPlayer(bool coop)
        {
            var player = Inactive("Player").AddComponent<PlayerController>();
            player.isCoopPlayer = coop;
            player.playerCamera = new GameObject("Camera", typeof(Animator), typeof(PostProcessVolume)).AddComponent<Camera>();
            player.playerUICamera = new GameObject("UICamera").AddComponent<Camera>();
            player.playerCanvas = new GameObject("Canvas").AddComponent<Canvas>();
            player.playerCurrentSecondaryAttack = ScriptableObject.CreateInstance<AttackDatabaseEntry>();
            player.inventoryUI = Inactive("Inventory").AddComponent<UI_Inventory>();
            player.skillTreeUI = Inactive("SkillTree");
            player.playerCameraFollow = Inactive("CameraFollow").AddComponent<CameraFollow>();
            // The inventory lives on the player's own object and is set up before the HUD is
            // linked to the player.
            player.inventory = player.gameObject.AddComponent<Inventory>();
            player.inventory.InstantiateInventory(null);
            var hud = Inactive("HUD").AddComponent<HUD_Controller>();
            Fill(hud);
            hud.playerAssociated = player;
            // A coop player fills the coop slots, and any other player fills the main player and
            // HUD slots.
            if (coop) (GameController.coopPlayer, GameController.HUD_Controller_Coop) = (player, hud);
            else (GameController.player, GameController.HUD_Controller_Player) = (player, hud);
            return hud;
        }

        public static void KillAll()
        {
            // The list is copied first because killed enemies leave enemiesSpawned, and changing a
            // List while it is enumerated throws. 1000 damage is more than either base health.
            foreach (var enemy in GameController.enemiesSpawned.ToArray()) enemy.TakeDamage(1000);
        }
    }

    public class DayNightTests : EngineTest
    {
        [Fact]
        public void AtNightfallTheGameIsSavedTheWaveComesWhenThePlayerLeavesTheHouseAndKillingItBringsTheDay()
        {
            var grunt = NightWorld.Enemy(1);
            var gcb = NightWorld.Build(GameMode.Normal, NightWorld.Enemy(0, Boss.Skully), grunt);
            // Time 0 is day here: ChangeDay below turns it into night 1, and the day's return is
            // seen as the time going back to 0.
            GameController.currentTime = 0;
            var player = GameController.player;

            // DataPath comes from EngineTest; the save is expected under the name set in Build.
            var saved = Path.Combine(DataPath, "slot1.sav");
            try { gcb.ChangeDay(); }
            finally
            {
                // The save is written on a thread of its own: the test waits for it before its folder goes.
                Assert.True(SpinWait.SpinUntil(() => File.Exists(saved) && new FileInfo(saved).Length > 16, 5000));
                Thread.Sleep(200);
            }
            Assert.Equal(1, GameController.currentTime);
            Assert.True(player._isInsideHouse);
            Assert.Equal(new Vector3(989.18f, 0, 1011.5f), player.transform.position);
            // Nightfall swaps the post-process profile to the night one. No enemy exists while the
            // player is inside.
            Assert.Same(gcb.PP_Night, gcb.PP_Volume.profile);
            Assert.Empty(GameController.enemiesSpawned);

            // Leaving the house is simulated by sending the door's trigger message directly, with
            // a collider added to the player.
            new GameObject("HouseDoor").AddComponent<TriggerLeaveHouse>().SendMessage("OnTriggerEnter", player.gameObject.AddComponent<BoxCollider>());
            Assert.True(EngineLoop.RunUntil(() => GameController.allEnemiesWereSpawned, 30));
            Assert.Equal(new Vector3(-7.5f, 0, 13), player.transform.position);
            // Day 1 is not the week's last, so the boss entry is not spawned: all six enemies are
            // the grunt.
            Assert.Equal(6, GameController.enemiesSpawned.Count);
            Assert.All(GameController.enemiesSpawned, e => Assert.Same(grunt, e.enemyInformation));
            Assert.EndsWith(": 6", NightWorld.Hud.enemiesRemainingText.text);
            // The night cannot end before every enemy is dead.
            Assert.False(GameController.canGoToDay);

            NightWorld.KillAll();
            // The last kill allows the day at once; the day itself comes after the loop runs.
            Assert.True(GameController.canGoToDay);
            Assert.Equal(6, gcb.enemiesKilledThisNight);
            Assert.True(EngineLoop.RunUntil(() => GameController.currentTime == 0, 10));
            // Day 2 follows, with the biome portal closed.
            Assert.Equal(2, GameController.currentDay);
            Assert.False(NightWorld.Biome.portal.activeSelf);
        }

        /// <summary>
        /// A minion whose biome type matches the SouthernBarrens biome Build makes, so it can join
        /// that biome's nights.
        /// </summary>
        static EnemyDatabaseEntry BiomeMinion(int id)
        {
            var minion = NightWorld.Enemy(id);
            minion.biomeMinion = true;
            minion.biomeType = BiomeType.SouthernBarrens;
            return minion;
        }

        // Spawn-math day 4; the pacifist night is the week's last, which brings no boss in that mode.
        [Theory]
        [InlineData(GameMode.Normal, 1, 4, 24)]
        [InlineData(GameMode.Normal, 2, 4, 30)]
        [InlineData(GameMode.Pacifist, 2, 14, 18)]
        [InlineData(GameMode.BossRush, 13, 4, 36)]
        public void TheNightGrowsWithTheDayByAStepThatTheModeAndWeekSet(GameMode mode, int week, int day, int enemies)
        {
            // Each night can spawn one grunt and one biome minion, and the biome has a boss.
            var gcb = NightWorld.Build(mode, NightWorld.Enemy(1), BiomeMinion(2));
            GameController.currentBiome.boss = NightWorld.Enemy(0, Boss.Skully);
            GameController.currentWeek = week;
            GameController.currentDayForSpawnMath = 4;
            // The calendar day is set apart from the spawn-math day. On day 14, with seven-day
            // weeks, the night is the week's last.
            GameController.SetCurrentDay(day);

            // CanStartSpawn fills enemiesForThisNight at once; the counts are read right after it.
            gcb.CanStartSpawn();

            Assert.Equal(enemies, gcb.enemiesForThisNight.Count);
            // In every row, half the night's list is biome minions. In Normal, week 2 brings six
            // more enemies than week 1 on the same spawn day.
            Assert.Equal(enemies / 2, gcb.enemiesForThisNight.Count(e => e.biomeMinion));
        }

        [Fact]
        public void AnAttractingVegetableSwapsItsEnemiesIntoTheNightOfABiomeWithoutItsOwnMinion()
        {
            var attracted = NightWorld.Enemy(3);
            var gcb = NightWorld.Build(GameMode.Normal, NightWorld.Enemy(1), attracted);
            // The vegetable's object stays inactive; being listed in vegetablesPlanted is what
            // makes the night see it.
            var veg = NightWorld.Inactive("Veg").AddComponent<Vegetable.VegetableStateManager>();
            veg.vegetable = veg.gameObject.AddComponent<Vegetable.Vegetable>();
            veg.vegetable.vegetableInformation = ScriptableObject.CreateInstance<VegetableDatabaseEntry>();
            veg.vegetable.vegetableInformation.enemiesThatWillBeAttractedByThisVegetable.Add(attracted);
            // The enemy database here holds no biome minion, which is the case this swap covers.
            veg.vegetable.vegetableInformation.numberOfEnemiesModifiedPerNight = 8;
            GameController.vegetablesPlanted.Add(veg);

            gcb.CanStartSpawn();

            Assert.Equal(8, gcb.enemiesForThisNight.Count); // the 6 normal enemies swapped, 2 more added
            Assert.All(gcb.enemiesForThisNight, e => Assert.Same(attracted, e));
        }

        [Fact]
        public void KillingTheEnemiesWhileTheWaveStillSpawnsDoesNotEndTheNight()
        {
            var gcb = NightWorld.Build(GameMode.Normal, NightWorld.Enemy(1));
            // Spawning starts, and KillAll empties the list while the wave is still coming.
            gcb.CanStartSpawn();
            NightWorld.KillAll();
            // Three more seconds spawn further enemies, which are killed in turn. The wave is not
            // over, so the day is not allowed and the time stays night.
            EngineLoop.Run(3);
            NightWorld.KillAll();

            Assert.Empty(GameController.enemiesSpawned);
            Assert.False(GameController.canGoToDay);
            Assert.Equal(1, GameController.currentTime);
        }

        [Fact]
        public void OnTheLastDayOfTheWeekTheBiomeBossComesAfterItsIntroAtTheStartOfItsPath()
        {
            var boss = NightWorld.Enemy(9, Boss.Matriarch);
            var gcb = NightWorld.Build(GameMode.Normal, NightWorld.Enemy(1), boss);
            GameController.currentBiome.boss = boss;
            // Day 14 is the week's last, so the biome's boss comes.
            GameController.SetCurrentDay(14);
            NightWorld.Biome.bossFakeHolder = new GameObject("BossIntro");
            NightWorld.Biome.bossFakeHolder.SetActive(false);
            gcb.firstBossPathPoints.transform.GetChild(0).position = new Vector3(5, 0, 50);

            // Starting the night shows the intro holder and takes control from the player before
            // any boss exists.
            gcb.CanStartSpawn();
            Assert.True(NightWorld.Biome.bossFakeHolder.activeSelf);
            Assert.True(GameController.playerControlRemoved);
            EngineLoop.Run(3);
            // The intro is skipped after three seconds, and the boss must appear within 1.1 s of
            // the skip.
            gcb.SkipBossAnimation();
            Assert.True(EngineLoop.RunUntil(() => gcb.bossPrefab != null, 1.1f));

            Assert.False(NightWorld.Biome.bossFakeHolder.activeSelf);
            Assert.False(GameController.playerControlRemoved);
            // The boss stands on the path's first point, which was moved above.
            Assert.Equal(new Vector3(5, 0, 50), gcb.bossPrefab.transform.position);
            Assert.Equal(15, gcb.bossAnimationTime);
            Assert.EndsWith(": 7", NightWorld.Hud.enemiesRemainingText.text);
        }
    }
}
