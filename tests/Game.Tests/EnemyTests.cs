/*
 * Runs spawned enemies through the engine loop on a NightWorld and checks where they go and what
 * they attack. Enemies come from CanStartSpawn, with the test waiting for the first one, or
 * straight from SpawnBiomeMobMinion. Bonk deals a plant hit by sending a trigger message with a
 * collider tagged PlayerAttack. ShieldedCrop plants a crop behind an active force field. The tests
 * cover the way to the house, knockback, taunts by a scarecrow or a plant, a force field breaking
 * during a taunt, re-enabling, and the Matriarch's split and snowball.
 */
using System.Linq;
using Database.Scripts;
using Enemies;
using Fields;
using Vegetable;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class EnemyTests : EngineTest
    {
        static void Bonk(EnemyBehaviour enemy)
        {
            // The attack object stays inactive; the tag and the VegetableAttackBehaviour are what
            // the enemy's trigger reacts to.
            var hit = NightWorld.Inactive("Bonk", typeof(VegetableAttackBehaviour));
            hit.tag = "PlayerAttack";
            enemy.SendMessage("OnTriggerEnter", hit.AddComponent<BoxCollider>());
        }

        /// <summary>A crop (asleep) on a field whose force field is turned on; the force field is returned.</summary>
        static ForceField ShieldedCrop(Vector3 at)
        {
            // The field, square and crop are inactive, and the force field is switched on by its
            // own call. The crop has 3 hit points and is linked to the field through its square.
            // Listing it in vegetablesPlanted lets enemies choose it as a target.
            var field = NightWorld.Inactive("Field").AddComponent<FarmField>();
            field.forceField = NightWorld.Inactive("ForceField", typeof(ForceField));
            field.forceField.transform.position = at;
            var forceField = field.forceField.GetComponent<ForceField>();
            NightWorld.Fill(forceField);
            forceField.farmField = field;
            forceField.hp_Canvas = new GameObject("HP").AddComponent<HP_Canvas>();
            NightWorld.Fill(forceField.hp_Canvas);
            forceField.ActivateThisForceField();
            var square = NightWorld.Inactive("Square").AddComponent<FarmSquare>();
            square.farmField = field;
            var crop = NightWorld.Inactive("Crop");
            var vegetable = crop.AddComponent<Vegetable.Vegetable>();
            vegetable.vegetableInformation = ScriptableObject.CreateInstance<VegetableDatabaseEntry>();
            vegetable._currentHitPoints = 3;
            vegetable.plantSprite = new GameObject("Sprite");
            vegetable.plantSprite.transform.SetParent(crop.transform);
            vegetable.CurrentSquare = square;
            var manager = crop.AddComponent<VegetableStateManager>();
            manager.vegetable = vegetable;
            GameController.vegetablesPlanted.Add(manager);
            return forceField;
        }

        [Fact]
        public void AnEnemyWalksToTheHouseAttacksItThenDiesFromThePlantsHits()
        {
            // One grunt, no vegetables: the house is the only target.
            NightWorld.Build(GameMode.Normal, NightWorld.Enemy(1)).CanStartSpawn();
            EngineLoop.RunUntil(() => GameController.enemiesSpawned.Count == 1, 1);
            var enemy = GameController.enemiesSpawned[0];
            var house = GameController.houseTarget.transform.position;

            Assert.True(EngineLoop.RunUntil(() => enemy.GetCurrentState() == EnemyState.Attacking, 10));
            Assert.InRange(Vector3.Distance(enemy.transform.position, house), 6.85f, 7.15f); // attackDistance + 5 from the house
            var attack = Object.FindObjectOfType<EnemyAttack>();
            Assert.True(attack.targetIsHouse);
            // The spawned attack is placed at the house target.
            Assert.True(EngineLoop.RunUntil(() => attack.transform.position == house, 1));

            // With base health 4, three bonks leave the bar at 1 and a fourth kills, so each bonk
            // costs one hit point here.
            for (int i = 0; i < 3; i++) Bonk(enemy);
            Assert.Equal(1f, enemy.hpCanvas.sliderHP.value);
            Bonk(enemy);
            // Destroy takes effect at the frame's end, so one step is needed before Unity's null
            // comparison is true.
            EngineLoop.Step();
            Assert.True(enemy == null);
            Assert.Equal(1, GameController.gameControllerBehaviour.enemiesKilledThisNight);
        }

        [Fact]
        public void AnEnemyDrawnToNoVegetableHitsTheHouseBeforeAndAfterAKnockback()
        {
            var entry = NightWorld.Enemy(1);
            entry.attackRandomVeggie = false; // and no vegetable it is drawn to
            var gcb = NightWorld.Build(GameMode.Normal, entry);
            // The minion is spawned directly at the spawn point, outside the wave.
            gcb.SpawnBiomeMobMinion(gcb.spawnPoints[0].transform.position, entry);
            var enemy = GameController.enemiesSpawned.Single();
            Assert.True(EngineLoop.RunUntil(() => enemy.GetCurrentState() == EnemyState.Attacking, 10));
            Assert.True(Object.FindObjectOfType<EnemyAttack>().targetIsHouse);
            // The first attacks are destroyed, so that the FindObjectOfType after the knockback
            // can only find a new attack.
            foreach (var a in Object.FindObjectsOfType<EnemyAttack>()) Object.Destroy(a.gameObject);

            // The knockback is taken from the house position with a force of 10.
            enemy.GetKnockedBack(GameController.houseTarget.transform.position, 10);
            Assert.True(EngineLoop.RunUntil(() => enemy.GetCurrentState() == EnemyState.Moving, 2)); // retargeted
            Assert.True(EngineLoop.RunUntil(() => enemy.GetCurrentState() == EnemyState.Attacking, 10));
            Assert.True(Object.FindObjectOfType<EnemyAttack>().targetIsHouse);
        }

        [Fact]
        public void AnEnemyOnItsWayToAForceFieldTauntedByAScarecrowAttacksTheScarecrow()
        {
            NightWorld.Build(GameMode.Normal, NightWorld.Enemy(1));
            var forceField = ShieldedCrop(new Vector3(60, 0, 0));
            GameController.gameControllerBehaviour.CanStartSpawn();
            EngineLoop.RunUntil(() => GameController.enemiesSpawned.Count == 1, 1);
            var enemy = GameController.enemiesSpawned[0];
            EngineLoop.Run(1); // past the first choice of a target
            // While the force field is active, the enemy targets the field rather than the crop
            // behind it.
            Assert.Equal(forceField.gameObject, enemy.target);
            Assert.Equal(EnemyState.Moving, enemy.GetCurrentState());

            var scarecrow = NightWorld.Inactive("Scarecrow").AddComponent<Scarecrow>();
            scarecrow.transform.position = new Vector3(0, 0, -20);
            // The scarecrow taunt is given no duration. The attack must be flagged for the
            // scarecrow and not for the force field it was heading to.
            enemy.TauntThisEnemy(scarecrow);
            Assert.True(EngineLoop.RunUntil(() => enemy.GetCurrentState() == EnemyState.Attacking, 10));
            var attack = Object.FindObjectOfType<EnemyAttack>();
            Assert.True(attack.targetIsScarecrow);
            Assert.False(attack.targetIsForceField);
        }

        [Fact]
        public void AnEnemyGoesBackToTheHouseWhenAThornmawsTauntEnds()
        {
            NightWorld.Build(GameMode.Normal, NightWorld.Enemy(1)).CanStartSpawn();
            EngineLoop.RunUntil(() => GameController.enemiesSpawned.Count == 1, 1);
            var enemy = GameController.enemiesSpawned[0];
            var house = GameController.houseTarget.transform.position;
            EngineLoop.Run(0.6f); // past the first choice of a target
            Assert.Equal(GameController.houseTarget, enemy.target);
            Assert.Equal(EnemyState.Moving, enemy.GetCurrentState());

            var plant = NightWorld.Inactive("Thornmaw");
            plant.transform.position = new Vector3(-30, 0, 0);
            // The plant taunt lasts two seconds; within them the enemy attacks at about its attack
            // distance of 2 from the plant.
            enemy.TauntThisEnemy(plant, 2f);
            Assert.True(EngineLoop.RunUntil(() => enemy.GetCurrentState() == EnemyState.Attacking, 2));
            Assert.InRange(Vector3.Distance(enemy.transform.position, plant.transform.position), 1.85f, 2.15f);
            EngineLoop.Run(2); // the taunt ends

            // The predicate filters by attacker, so leftover attack objects from the taunt count
            // for nothing.
            Assert.True(EngineLoop.RunUntil(() => Object.FindObjectsOfType<EnemyAttack>().Any(a => a.enemyThatAttacks == enemy && a.targetIsHouse), 5));
            Assert.InRange(Vector3.Distance(enemy.transform.position, house), 6.85f, 7.15f);
        }

        [Fact]
        public void AnEnemyBackFromATauntAtAForceFieldThatBrokeMeanwhileGoesForTheCrop()
        {
            NightWorld.Build(GameMode.Normal, NightWorld.Enemy(1));
            var forceField = ShieldedCrop(new Vector3(60, 0, 0));
            var crop = GameController.vegetablesPlanted[0].gameObject;
            GameController.gameControllerBehaviour.CanStartSpawn();
            EngineLoop.RunUntil(() => GameController.enemiesSpawned.Count == 1, 1);
            var enemy = GameController.enemiesSpawned[0];
            EngineLoop.Run(1); // past the first choice of a target
            Assert.Equal(forceField.gameObject, enemy.target);

            var plant = NightWorld.Inactive("Thornmaw");
            plant.transform.position = new Vector3(0, 0, -60);
            // The taunt lasts half a second, which ends before the plant, 60 units off, is
            // reached.
            enemy.TauntThisEnemy(plant, 0.5f);
            // TakeDamage is called once per remaining hit point of the force field.
            for (int i = forceField._currentHitPoints; i > 0; i--) forceField.TakeDamage(); // broken by other enemies' hits
            Assert.False(forceField.isActive);
            EngineLoop.Run(0.5f); // the taunt ends before the enemy reaches the plant
            // The broken field stays the target right after the taunt; the crop replaces it within
            // the next five seconds.
            Assert.Equal(forceField.gameObject, enemy.target);

            Assert.True(EngineLoop.RunUntil(() => enemy.target == crop, 5));
        }

        [Fact]
        public void AnEnemyDisabledAndEnabledAgainAttacksOnceAtATime()
        {
            NightWorld.Build(GameMode.Normal, NightWorld.Enemy(1)).CanStartSpawn();
            EngineLoop.RunUntil(() => GameController.enemiesSpawned.Count == 1, 1);
            var enemy = GameController.enemiesSpawned[0];
            EngineLoop.Run(0.6f);
            Assert.Equal(EnemyState.Moving, enemy.GetCurrentState());

            // Disabling and enabling the enemy mid-walk must not leave two attacks running for it.
            enemy.gameObject.SetActive(false);
            enemy.gameObject.SetActive(true);
            Assert.True(EngineLoop.RunUntil(() => enemy.GetCurrentState() == EnemyState.Attacking, 10));
            Assert.Single(Object.FindObjectsOfType<EnemyAttack>(), a => a.enemyThatAttacks == enemy);
        }

        [Fact]
        public void TheMatriarchSplitsIntoTwoQuarterHalvesAtHerOwnPosition()
        {
            var matriarch = NightWorld.Enemy(5, Boss.Matriarch);
            var gcb = NightWorld.Build(GameMode.Normal, NightWorld.Enemy(1), matriarch);
            GameController.currentBiome.boss = matriarch;
            // Day 7 is the last of a seven-day week, so the Matriarch spawns at the moved path
            // point.
            GameController.SetCurrentDay(7);
            gcb.firstBossPathPoints.transform.GetChild(0).position = new Vector3(60, 0, 60);

            gcb.CanStartSpawn();
            EngineLoop.Run(0.5f);
            var boss = GameController.enemiesSpawned.First(e => e.enemyInformation.boss);
            // Her base hit points are recorded from her 40 base health.
            Assert.Equal(40, GameController.matriarchBaseHp);
            var at = boss.transform.position;
            // Twenty damage splits her. Right after the hit, one half stands at her position; the
            // second appears within two seconds, offset by (-10, 0, -10).
            boss.TakeDamage(20);

            var halves = GameController.enemiesSpawned.Where(e => e.enemyInformation.boss).ToList();
            Assert.Single(halves);
            Assert.Equal(at, halves[0].transform.position);
            Assert.True(EngineLoop.RunUntil(() => GameController.enemiesSpawned.Count(e => e.enemyInformation.boss) == 2, 2));
            var second = GameController.enemiesSpawned.Last(e => e.enemyInformation.boss);
            Assert.Equal(at + new Vector3(-10, 0, -10), second.transform.position);
            Assert.All(new[] { halves[0], second }, h =>
            {
                Assert.Equal(10 / 4, h.hpCanvas.maxHP); // a boss's bar shows a quarter of its hit points: a quarter of 40
                Assert.False(h.matriarchCanSpawnTwoMore);
                Assert.True(h.matriarch_RageMode);
            });
        }

        [Fact]
        public void TheMatriarchInRageThrowsHerSnowballAtTheHouse()
        {
            var matriarch = NightWorld.Enemy(5, Boss.Matriarch);
            var prefab = matriarch.prefabEnemy.GetComponent<Enemy>();
            // The sprite holder and snowball are set on the prefab before the night starts, so the
            // boss spawned from it has them.
            prefab.bossSpriteHolder = new GameObject("BossSprite");
            prefab.bossSpriteHolder.transform.SetParent(prefab.transform);
            prefab.matriarch_yeetusSnowball = EngineLoop.MakePrefab(new GameObject("Snowball", typeof(Rigidbody)));
            prefab.matriarch_yeetusSnowball.AddComponent<YeetusSnowball>();
            var gcb = NightWorld.Build(GameMode.Normal, NightWorld.Enemy(1), matriarch);
            GameController.currentBiome.boss = matriarch;
            GameController.SetCurrentDay(7);
            gcb.firstBossPathPoints.transform.GetChild(0).position = new Vector3(60, 0, 60);
            gcb.CanStartSpawn();
            EngineLoop.Run(0.5f);
            GameController.enemiesSpawned.First(e => e.enemyInformation.boss).TakeDamage(20); // she splits in rage
            var half = GameController.enemiesSpawned.Single(e => e.enemyInformation.boss);
            Assert.True(half.matriarch_RageMode);

            // SendMessage calls the throw by its name, whatever its access; the snowball must
            // appear within 1.5 s and aim at the house.
            half.SendMessage("Matriarch_ThrowSnowball");
            Assert.True(EngineLoop.RunUntil(() => Object.FindObjectOfType<YeetusSnowball>() != null, 1.5f));
            Assert.True(Object.FindObjectOfType<YeetusSnowball>().TargetIsHouse());
        }
    }
}
