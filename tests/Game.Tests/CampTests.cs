/*
 * Tests enemy camps during a normal night: spawning at nightfall, clearing a camp, the locked
 * chest it guards, the HUD indicator pointing at that chest, mission progress, and the scent that
 * walks to a living camp. Each test calls NightWorld.Build first, because Camp reads and extends
 * the world it makes: databases, the player's camp scent, the HUD's treasure indicator and the
 * biome's camp list. Camp's two spawn points and three-stone chest give the numbers the assertions
 * check.
 */
using System.Collections.Generic;
using System.Linq;
using Database.Scripts;
using Enemies;
using Player;
using UnityEngine;
using UnityEngine.AI;
using Xunit;
using IT = InventoryItem.ItemType;
using RT = InventoryItem.ResourceType;

namespace Game.Tests
{
    public class CampTests : EngineTest, System.IDisposable
    {
        // The missions held are the game's statics: they are not left to the tests after these.
        void System.IDisposable.Dispose()
        {
            // xUnit disposes through IDisposable, so this re-implementation runs in place of the
            // inherited one; it empties the mission lists and then calls the inherited Dispose.
            GameController.currentMissionsList.Clear();
            GameController.missionsCompletedList.Clear();
            Dispose();
        }

        /// <summary>The night's world with a camp of two spawn points in the biome, its chest and a vegetable for the mobs' drops.</summary>
        static EnemyCamp Camp(EnemyDatabaseEntry mob)
        {
            // Reads the databases controller that NightWorld.Build set up, so Build must come
            // before Camp.
            var db = GameController.databasesController;
            db.vegetableDatabase = ScriptableObject.CreateInstance<VegetableDatabase>();
            var veg = ScriptableObject.CreateInstance<VegetableDatabaseEntry>();
            veg.seedPrefab = FarmWorld.DropPrefab(IT.Seed);
            veg.defenderPlant = true; // always drops as a seed
            db.vegetableDatabase.items = new List<VegetableDatabaseEntry> { veg };
            mob.campEnemy = true;
            db.missionsDatabase = ScriptableObject.CreateInstance<MissionsDatabase>();
            GameController.currentMissionsList.Clear();

            var camp = NightWorld.Inactive("Camp").AddComponent<EnemyCamp>();
            camp.listOfEnemies = new List<EnemyDatabaseEntry> { mob };
            camp.enemyPrefab = mob.prefabEnemy;
            // One spawn point at the origin and one at (10, 0, 0); the first test expects one camp
            // mob on each, in that order.
            camp.spawnPoints = new List<GameObject> { new GameObject("A"), new GameObject("B") };
            camp.spawnPoints[1].transform.position = new Vector3(10, 0, 0);
            var chest = camp.campTreasure = DigWorld.Slot<TreasureEnemyCamp>();
            chest.enemyCamp = camp;
            // Three drops from a table of one stone reward, so each opening adds three stones.
            chest.numberOfDrops = 3;
            chest.spawnableObjects = new List<GameObject> { FarmWorld.DropPrefab(IT.Resource, RT.Stone) };
            DigWorld.SetPrivate(chest, "items", DigWorld.Table(DigWorld.Reward("Stone", RT.Stone, 1)));
            chest.gameObject.SetActive(true);
            NightWorld.Hud.treasureIndicator = NightWorld.Inactive("Indicator").AddComponent<TreasureIndicator>();
            // The scent object carries the particle system and NavMeshAgent that the tests read:
            // whether the agent is enabled and whether emission runs.
            GameController.player.campScent = new GameObject("Scent", typeof(ParticleSystem), typeof(NavMeshAgent));
            GameController.player.campScent.AddComponent<CampScent>();
            NightWorld.Biome.enemyCamps = new List<EnemyCamp> { camp };
            return camp;
        }

        [Fact]
        public void AtNightfallACampFillsItsSpawnPointsAndClearingItUnlocksItsChestForTheIndicatorCountsForMissionsAndDayPutsItAway()
        {
            var mob = NightWorld.Enemy(2);
            var gcb = NightWorld.Build(GameMode.Normal, NightWorld.Enemy(1));
            EnemyCamp camp = Camp(mob);
            // A camp-defeat mission is assigned before nightfall, so clearing the camp shows up in
            // its countAction.
            MissionWorld.Mission(1, MissionActionType.DefeatCamp, 2);
            GameController.AssignMission(1, false);
            EngineLoop.Run(1f);
            Assert.False(GameController.player.campScent.GetComponent<NavMeshAgent>().enabled); // no living camp by day

            gcb.CanStartSpawn();
            // Only mobs of the camp's entry, leaving out the night's ordinary enemy.
            var mobs = Object.FindObjectsOfType<Enemy>().Where(e => e.enemyInformation == mob).ToList();
            Assert.Equal(new[] { Vector3.zero, new Vector3(10, 0, 0) }, mobs.Select(e => e.transform.position));
            Assert.True(camp.campTreasure.IsLocked());
            GameController.player.campScent.GetComponent<CampScent>().SelectCamp();
            Assert.Equal(camp.gameObject, GameController.player.campScent.GetComponent<CampScent>().camp);

            mobs[0].TakeDamage(1000);
            EngineLoop.Step();
            // One of two killed: the chest stays locked until all are dead.
            Assert.Equal(1, camp.NumberOfEnemiesKilled());
            Assert.True(camp.campTreasure.IsLocked());
            mobs[1].TakeDamage(1000);
            EngineLoop.Step();
            EngineLoop.Step();

            // Clearing the camp adds one to the mission's first action count, unlocks the chest
            // and points the indicator at it through the player's camera.
            Assert.True(camp.allDead);
            Assert.Equal(1, MissionWorld.Held(1).countAction[0]);
            Assert.False(camp.campTreasure.IsLocked());
            var indicator = NightWorld.Hud.treasureIndicator;
            Assert.True(indicator.gameObject.activeSelf);
            Assert.Equal(camp.campTreasure, indicator.treasure);
            Assert.Equal(GameController.player.playerCamera, indicator.camera);
            Assert.False(GameController.player.campScent.GetComponent<NavMeshAgent>().enabled); // no living camp left

            // The day change is allowed first; after it the camp object is expected to be
            // inactive.
            GameController.canGoToDay = true;
            gcb.ChangeDay(); // the return to day puts the camps away
            Assert.False(camp.gameObject.activeSelf);
        }

        [Fact]
        public void TheCampChestStaysShutUntilUnlockedThenOpensOnceWhileTheHudPointsAtItAndDawnRelocksIt()
        {
            NightWorld.Build(GameMode.Normal, NightWorld.Enemy(1));
            GameController.showUI = true;
            TreasureEnemyCamp chest = Camp(NightWorld.Enemy(2)).campTreasure;
            chest.gameObject.AddComponent<SpriteRenderer>();
            chest.transform.position = new Vector3(500, 0, 20); // off the player's screen
            var player = GameController.player;
            player.playerCanvas.gameObject.AddComponent<RectTransform>();
            var indicator = NightWorld.Hud.treasureIndicator;
            GameController.playerControlRemoved = false;
            player.playerCamera.orthographic = true; // the night view
            indicator.gameObject.AddComponent<RectTransform>();
            indicator.treasureImage = indicator.gameObject.AddComponent<UnityEngine.UI.Image>();
            indicator.arrow = new GameObject("Arrow", typeof(RectTransform));
            EngineLoop.Step();

            // While locked, interacting shows the HUD's locked text and drops nothing.
            chest.InteractAction(player);
            Assert.True(NightWorld.Hud.lockedText.activeSelf);
            Assert.Empty(Object.FindObjectsOfType<ItemWorld>());

            chest.SetTreasureNotLocked(); // as its camp does once cleared
            EngineLoop.Step();
            Assert.True(indicator.treasureImage.enabled && indicator.arrow.activeSelf);
            // The chest lies far to the right of the view, so the indicator sits at a positive x.
            Assert.True(indicator.GetComponent<RectTransform>().anchoredPosition.x > 0);

            chest.InteractAction(player); // what the hold on its prompt calls
            // A second call right after opening finds the chest locked again, so only three stones
            // appear.
            chest.InteractAction(player);
            EngineLoop.Step();
            Assert.Equal(3, Object.FindObjectsOfType<ItemWorld>().Count(i => i.resourceType == RT.Stone));
            Assert.True(chest.IsLocked());
            Assert.False(indicator.treasureImage.enabled);

            // Sets the time to 0 and raises the daytime change with it; the indicator then hides
            // and the chest shows its locked sprite.
            GameController.OnOnDaytimeChanged(GameController.currentTime = 0);
            Assert.False(indicator.gameObject.activeSelf);
            Assert.Equal(chest.lockedChest, chest.treasureImage.sprite);
            chest.SetTreasureNotLocked();
            chest.InteractAction(player);
            // Unlocked again, one more opening adds three stones, making six.
            Assert.Equal(6, Object.FindObjectsOfType<ItemWorld>().Count(i => i.resourceType == RT.Stone));
        }

        [Fact]
        public void TheCampScentWalksToALivingCampAndItsDustStopsOnArrival()
        {
            var gcb = NightWorld.Build(GameMode.Normal, NightWorld.Enemy(1));
            EnemyCamp camp = Camp(NightWorld.Enemy(2));
            // (30, 0, 40) is 50 units from the origin, a 3-4-5 triangle scaled by 10.
            camp.transform.position = new Vector3(30, 0, 40);
            gcb.CanStartSpawn();
            var scent = GameController.player.campScent;
            scent.transform.SetParent(GameController.player.transform);
            // Parented to the player, then turned off and on; after 0.6 s it is expected to have
            // left the player and to be emitting.
            scent.SetActive(false);
            scent.SetActive(true);

            EngineLoop.Run(0.6f);
            Assert.Null(scent.transform.parent);
            Assert.True(scent.GetComponent<ParticleSystem>().emission.enabled);
            Assert.True(EngineLoop.RunUntil(() => !scent.GetComponent<ParticleSystem>().emission.enabled, 20)); // 50 units at the agent's own speed
            // It must stop within 1 unit of the camp's position.
            Assert.InRange(Vector3.Distance(scent.transform.position, new Vector3(30, 0, 40)), 0, 1);
        }
    }
}
