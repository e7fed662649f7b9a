/*
 * Answers the game's data queries from one scene component. Each method filters a list held by one
 * of the database fields, by id, by type or by a flag, and either returns the first match or hands
 * all matches to GetRandom for a uniform pick. Awake stores the component in two static fields.
 * The mission and biome lookups also read the player level, the current missions list and the
 * current biome from GameController at call time. The random picks draw from UnityEngine.Random,
 * so their results follow its state.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Audio;

namespace Database.Scripts
{
    /// <summary>
    /// Scene component that holds the game's databases and the audio mixer, and answers the
    /// lookups made on their entries. It registers itself in Awake as instance and as
    /// GameController.databasesController.
    /// </summary>
    public class DatabasesController : MonoBehaviour
    {
        /// <summary>
        /// Set by Awake and null until then; a second DatabasesController replaces it when its own
        /// Awake runs.
        /// </summary>
        public static DatabasesController instance;

        public AudioMixer audioMixer;

        /// <summary>
        /// Each lookup reads its database's list with no null check, so a database left unassigned
        /// makes its lookups throw NullReferenceException instead of returning null.
        /// </summary>
        public VegetableDatabase vegetableDatabase;
        public BuffVegetableDatabase buffsVegetableDatabase;
        public ResourceDatabase resourcesDatabase;
        public AttackDatabase attackDatabase;
        public EnemyDatabase enemyDatabase;
        public SkillDatabase skillsDatabase;
        public ClassDatabase classDatabase;
        public CustomizationDatabase customizationDatabase;
        public DialogsDatabase dialogsDatabase;
        public ConstructiblesDatabase constructiblesDatabase;
        public AlchemyDatabase alchemyDatabase;
        public BuffModifiersDatabase buffModifiersDatabase;
        public WeatherDatabase weatherDatabase;
        public BiomeDatabase biomeDatabase;
        public EventDatabase eventDatabase;
        public MissionsDatabase missionsDatabase;

        private void Awake()
        {
            // Both statics point at the same component; before any Awake has run they stay null.
            instance = this;
            GameController.databasesController = this;
        }

        // Every lookup by id or type returns null when no entry matches.

        public BuffModifiersDatabaseEntry GetModifierById(int id)
        {
            // List.Find scans in list order, so when two entries share an id the earlier one is
            // returned, here and in every Find lookup below.
            return buffModifiersDatabase.buffModifiers.Find(x => x.id == id);
        }

        /// <summary>
        /// The first tier of a boon chain: the entry of that type with the lowest level.
        /// </summary>
        public BuffModifiersDatabaseEntry GetFirstModifier(BuffModifierType type)
        {
            // OrderBy is stable, so among entries of the same level the earlier one in the list
            // wins. With levels 3, 1 and 2 the level-1 entry comes back; with no entry of that
            // type FirstOrDefault gives null.
            return buffModifiersDatabase.buffModifiers.Where(x => x.buffModifierType == type).OrderBy(x => x.level)
                .FirstOrDefault();
        }

        public ResourceDatabaseEntry GetResourceByType(InventoryItem.ResourceType resourceType)
        {
            return resourcesDatabase.resources.Find(x => x.resourceType == resourceType);
        }

        public MissionsDatabaseEntry GetMissionById(int id)
        {
            return missionsDatabase.missions.Find(x => x.id == id);
        }

        public MissionsDatabaseEntry GetRandomDailyMissions()
        {
            return GetRandomMission(false);
        }

        public MissionsDatabaseEntry GetRandomWeeklyMissions()
        {
            return GetRandomMission(true);
        }

        /// <summary>
        /// A random non-tutorial mission of the given kind whose level range holds the player's
        /// level and that the players do not hold already; null when there is none.
        /// </summary>
        private MissionsDatabaseEntry GetRandomMission(bool weekly)
        {
            // The player level is read on each call, so the missions offered follow the level at
            // that moment; GameController.player must be set by then.
            int level = GameController.player.playerInformation.playerLevel;
            // Both ends of the range count: at level 5 a mission with range 3 to 7 qualifies and
            // one with 6 to 10 does not. A mission whose id is already in currentMissionsList is
            // skipped, so the same mission is not offered twice.
            var missions = missionsDatabase.missions.FindAll(x => !x.tutorialMission && x.weeklyMission == weekly
                && x.minimumLevel <= level && level <= x.maximumLevel
                && !GameController.currentMissionsList.Exists(m => m.id == x.id));
            return GetRandom(missions);
        }

        public SkillDatabaseEntry GetSkillById(int id)
        {
            return skillsDatabase.skills.Find(x => x.id == id);
        }

        public bool SkillExists(int id)
        {
            return skillsDatabase.skills.Exists(x => x.id == id);
        }

        public SkillDatabase GetSkillDatabaseByClassType(ClassType classType)
        {
            // The class entry is used without a check, so this throws NullReferenceException when
            // no class has that type; both class-skill lookups below go through here and share
            // that precondition.
            return GetClassByType(classType).skillDatabase;
        }

        public SkillDatabaseEntry GetClassSkillById(ClassType classType, int id)
        {
            return GetSkillDatabaseByClassType(classType).skills.Find(x => x.id == id);
        }

        public SkillDatabaseEntry GetClassSkillByLevel(ClassType classType, int level)
        {
            // Returns the first skill in list order with that level, so when a class has two
            // skills at one level only the first is ever returned.
            return GetSkillDatabaseByClassType(classType).skills.Find(x => x.skillLevel == level);
        }

        public ClassDatabaseEntry GetClassByType(ClassType classType)
        {
            return classDatabase.classes.Find(x => x.classType == classType);
        }

        public ClassDatabaseEntry GetClassById(int id)
        {
            return classDatabase.classes.Find(x => x.id == id);
        }

        /// <summary>
        /// 0 when the class's table has no row for that level (the final level).
        /// </summary>
        public int GetClassExperienceToNextLevel(ClassType classType, int level)
        {
            // Only a missing level row becomes 0; a missing class still throws, as in
            // GetSkillDatabaseByClassType. With rows for levels 1 and 2, level 2 returns its
            // stored value and level 3 returns 0.
            var row = GetClassByType(classType).experienceToNextLevels.Find(x => x.level == level);
            return row == null ? 0 : row.experienceToNextLevel;
        }

        public CustomizationDatabaseEntry GetCustomizationById(int id)
        {
            return customizationDatabase.customizations.Find(x => x.id == id);
        }

        public DialogsDatabaseEntry GetDialogById(int id)
        {
            return dialogsDatabase.dialogs.Find(x => x.id == id);
        }

        public DialogsDatabaseEntry GetRandomDialogBeforeQuest()
        {
            return GetRandom(dialogsDatabase.dialogs.FindAll(x => x.isDialogBeforeRandomQuest));
        }

        public DialogsDatabaseEntry GetDialogToReceiveReward()
        {
            return GetRandom(dialogsDatabase.dialogs.FindAll(x => x.isDialogToReceiveReward));
        }

        public DialogsDatabaseEntry GetRandomDialogToChangeBiome()
        {
            return GetRandom(dialogsDatabase.dialogs.FindAll(x => x.isDialogToChangeBiome));
        }

        public DialogsDatabaseEntry GetDialogAfterFirstBoss()
        {
            // These single-dialog lookups take the first flagged dialog, so each returns the same
            // entry on every call, unlike the random picks above.
            return dialogsDatabase.dialogs.Find(x => x.isDialogAfterFirstBoss);
        }

        public DialogsDatabaseEntry GetDialogAfterDracula()
        {
            return dialogsDatabase.dialogs.Find(x => x.isDialogAfterBoss && x.boss == Boss.Dracula);
        }

        public DialogsDatabaseEntry GetBossRushStartDialog()
        {
            return dialogsDatabase.dialogs.Find(x => x.isDialogStartBossRush);
        }

        public DialogsDatabaseEntry GetPacifistStartDialog()
        {
            return dialogsDatabase.dialogs.Find(x => x.isDialogStartPacifist);
        }

        public ConstructiblesDatabaseEntry GetConstructibleById(int id)
        {
            return constructiblesDatabase.constructions.Find(x => x.id == id);
        }

        public ConstructiblesDatabaseEntry GetConstructibleByType(ConstructibleType constructibleType)
        {
            return constructiblesDatabase.constructions.Find(x => x.constructibleType == constructibleType);
        }

        public WeatherDatabaseEntry GetWeatherById(int id)
        {
            return weatherDatabase.weather.Find(x => x.id == id);
        }

        public WeatherDatabaseEntry GetWeatherByType(WeatherType weatherType)
        {
            return weatherDatabase.weather.Find(x => x.type == weatherType);
        }

        public VegetableDatabaseEntry GetVegetableById(int id)
        {
            return vegetableDatabase.items.Find(x => x.itemID == id);
        }

        public VegetableDatabaseEntry GetRandomVegetable()
        {
            return GetRandom(vegetableDatabase.items);
        }

        /// <summary>
        /// A random vegetable that has something to give when eaten.
        /// </summary>
        public VegetableDatabaseEntry GetRandomConsumableVegetable()
        {
            // Only vegetables with at least one consume effect are candidates; consumeEffects is
            // read on every entry, so each entry needs that list set.
            return GetRandom(vegetableDatabase.items.FindAll(x => x.consumeEffects.Count > 0));
        }

        public BuffVegetableDatabaseEntry GetBuffVegetableByVegetableAndCloseVegetable(VegetableDatabaseEntry vegetable,
            VegetableDatabaseEntry closeVegetable)
        {
            // The pair is ordered: (a, b) and (b, a) match different entries.
            return buffsVegetableDatabase.buffVegetables.Find(x => x.vegetable == vegetable && x.CloseVegetable == closeVegetable);
        }

        public EnemyDatabaseEntry GetEnemyById(int id)
        {
            return enemyDatabase.enemies.Find(x => x.id == id);
        }

        public EnemyDatabaseEntry GetSpittingEnemy()
        {
            return enemyDatabase.enemies.Find(x => x.spittingEnemy);
        }

        /// <summary>
        /// Every boss but the biome's own, in a random order.
        /// </summary>
        public List<EnemyDatabaseEntry> GetRandomBoss(EnemyDatabaseEntry biomeBoss)
        {
            // Random.value is drawn once per entry as its sort key, so the result is a shuffled
            // list. With no other boss it is an empty list, not null.
            return enemyDatabase.enemies.Where(x => x.boss && x != biomeBoss).OrderBy(x => Random.value).ToList();
        }

        /// <summary>
        /// The bat is the Castle Gardens biome minion.
        /// </summary>
        public int GetBatId()
        {
            // Unlike the Find lookups, First throws InvalidOperationException when no enemy
            // matches, so the database must hold such a minion.
            return enemyDatabase.enemies.First(x => x.biomeMinion && x.biomeType == BiomeType.CastleGardens).id;
        }

        public BiomeDatabaseEntry GetBiomeById(int id)
        {
            return biomeDatabase.biomes.Find(x => x.id == id);
        }

        /// <summary>
        /// Up to number different biomes other than the current one, picked at random.
        /// </summary>
        public List<BiomeDatabaseEntry> GetXNumberOfRandomBiomes(int number)
        {
            // Each pick is removed from this candidate copy, so the result has no repeats. With 5
            // biomes including the current one, 4 candidates remain: number 6 returns 4 biomes,
            // and number 0 or less returns an empty list.
            var biomes = biomeDatabase.biomes.FindAll(x => x != GameController.currentBiome);
            var randomBiomes = new List<BiomeDatabaseEntry>();
            while (randomBiomes.Count < number && biomes.Count > 0)
            {
                var biome = GetRandom(biomes);
                biomes.Remove(biome);
                randomBiomes.Add(biome);
            }

            return randomBiomes;
        }

        public int GetRandomBiomeExcludingCastleGardensAndHellfire()
        {
            // Expects at least one biome of another type: with none, GetRandom gives null and
            // reading its id throws NullReferenceException.
            return GetRandom(biomeDatabase.biomes.FindAll(x =>
                x.type != BiomeType.CastleGardens && x.type != BiomeType.HellfirePlains)).id;
        }

        public EventDatabaseEntry GetEventById(int id)
        {
            return eventDatabase.events.Find(x => x.id == id);
        }

        public EventDatabaseEntry GetEventByType(RandomEventType type)
        {
            return eventDatabase.events.Find(x => x.type == type);
        }

        /// <summary>
        /// A random event whose visit ends by the end of the week: it stays daysToVisit days from
        /// today, so it fits when daysToVisit is at most daysToEndWeek + 1. Pacifist deliveries are
        /// left out: only the pacifist slots make them, by type.
        /// </summary>
        public EventDatabaseEntry GetEventByDaysToEndWeek(int daysToEndWeek)
        {
            // With daysToEndWeek 2, events of up to 3 days are kept; when none qualifies the
            // result is null.
            return GetRandom(eventDatabase.events.FindAll(x =>
                x.type != RandomEventType.PacifistDelivery && x.daysToVisit <= daysToEndWeek + 1));
        }

        public BulkRequestOption GetBulkRequest(int id)
        {
            // The requests of every item-delivery event are flattened in list order, so when two
            // events hold a request with the same id, the one in the earlier event is returned.
            // The action and merchant lookups below work the same way.
            return eventDatabase.events.Where(x => x.type == RandomEventType.ItemDelivery)
                .SelectMany(x => x.bulkRequests.bulkRequests).FirstOrDefault(x => x.id == id);
        }

        public ActionRequestOption GetActionRequest(int id)
        {
            return eventDatabase.events.Where(x => x.type == RandomEventType.Action)
                .SelectMany(x => x.actionRequests.actionRequests).FirstOrDefault(x => x.id == id);
        }

        public MerchantRequestOption GetMerchantRequest(int id)
        {
            return eventDatabase.events.Where(x => x.type == RandomEventType.ItemSeller)
                .SelectMany(x => x.merchantRequests.merchantRequests).FirstOrDefault(x => x.id == id);
        }

        /// <summary>
        /// The pacifist delivery request for a biome, as the event controller picks it.
        /// </summary>
        public PacifistRequestOption GetPacifistRequest(BiomeType biomeType)
        {
            // This matches on biome rather than id; when a biome has several pacifist requests,
            // the first in event order is returned.
            return eventDatabase.events.Where(x => x.type == RandomEventType.PacifistDelivery)
                .SelectMany(x => x.pacifistRequests.pacifistRequest).FirstOrDefault(x => x.biome == biomeType);
        }

        private static T GetRandom<T>(List<T> list)
        {
            // Random.Range with int bounds excludes the upper one, so a list of 3 gives index 0, 1
            // or 2 with equal odds. An empty list gives default, which is null for a reference
            // type.
            return list.Count == 0 ? default : list[Random.Range(0, list.Count)];
        }
    }
}
