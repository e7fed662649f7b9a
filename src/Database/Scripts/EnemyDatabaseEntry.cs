/*
 * Defines one enemy type as an asset created from the Database/Enemies/Enemy menu, holding its
 * stats, behaviour flags, prefabs and sprites. Game code reads these fields: GluttonSnowball
 * instantiates prefabEnemy for its minions, and House checks boss and bossName to decide whether
 * contact with a boss costs it health. The MyBox ConditionalField attributes only show or hide a
 * field in the inspector, based on another field's value. A hidden field keeps its serialized
 * value.
 */
using System.Collections.Generic;
using Database.Scripts;
using MyBox;
using UnityEngine;
using UnityEngine.Serialization;

namespace Database.Scripts
{
    [CreateAssetMenu(fileName = "New Enemy", menuName = "Database/Enemies/Enemy")]
    public class EnemyDatabaseEntry : ScriptableObject
    {
        [Header("Vital Information"), Space(20)]
        public int id = -1; //-1 = nil, it needs to be set
        public bool boss; //the rest is dependent on this
        public bool campEnemy; 
        public bool debtMinionEnemy;
        public bool bossMinionEnemy;
        public bool spittingEnemy;
        /// <summary>
        /// Shown in the inspector only while campEnemy is ticked.
        /// </summary>
        [ConditionalField("campEnemy", false, true)] public bool runAwayEnemy;
        public bool enemyToAttackHouse;
        public bool attackRandomVeggie;
        public bool spawnSoulscrapAfterDeath;
        public bool explode;
        public bool runsTowardsBoss;
        /// <summary>
        /// An entry of the same type, so explosions can chain into further enemy types. It is shown
        /// only while explode is ticked.
        /// </summary>
        [ConditionalField("explode", false, true)] public EnemyDatabaseEntry enemySpawnAfterExplosion;
        public string enemyName;
        public int baseHealth;
        public int baseDamage;
        public int attackDistance;
        public bool isRanged;
        public bool rotateAroundTheTarget;
        /// <summary>
        /// Fractional rate, so 0.5 means one attack every two seconds.
        /// </summary>
        public float attackPerSecond;
        public int movementSpeed;
        public int worthXpWhenKilled;
        public VegetableDatabaseEntry vegetableThatThisEnemyIsAttracted;
        public GameObject attack;
        public GameObject prefabEnemy;
        
        //BOSS
        [ConditionalField("boss", false, true)] public List<EnemyDatabaseEntry> bossMinions;
        [ConditionalField("boss", false, true)] public Boss bossName;
        /// <summary>
        /// These conditions compare bossName with a single enum value. dashDistance shows only for
        /// Sandrhino, and the four hog fields show only for HogRider.
        /// </summary>
        [ConditionalField("bossName", false, Boss.Sandrhino)] public int dashDistance;
        [ConditionalField("bossName", false, Boss.HogRider)] public string hogName;
        [ConditionalField("bossName", false, Boss.HogRider)] public int hogBaseHealth;
        [ConditionalField("bossName", false, Boss.HogRider)] public float radiusHogrider;
        [ConditionalField("bossName", false, Boss.HogRider)] public float minimumDistance;

        //BIOME MOBS
        [Separator("Biome Mobs")] 
            public bool biomeMinion;
        /// <summary>
        /// Chosen only for biome minions. The fields below each appear for one biome value.
        /// </summary>
        [ConditionalField("biomeMinion", false, true)] public BiomeType biomeType;
        
        //Mobs that Spawn other mobs after death
        [ConditionalField("biomeType", false, BiomeType.SouthernBarrens)] public EnemyDatabaseEntry mobToSpawnAfterDeath;
        //Sprite For After HogRider's death
        [ConditionalField("biomeType", false, BiomeType.HuntingGrounds)] public Sprite hogSpriteAfterDeathBiomeMob;
        /// <summary>
        /// Another entry of the same type, shown only for MonasteryGraveyard mobs.
        /// </summary>
        [ConditionalField("biomeType", false, BiomeType.MonasteryGraveyard)] public EnemyDatabaseEntry skullMobAttackSpawn;
        [ConditionalField("biomeType", false, BiomeType.SilverbaneBay)] public float distanceToBeTargetable;
        [ConditionalField("biomeType", false, BiomeType.GlowbugForest)] public GameObject eggBiomeMob;
        
        [Separator("Visuals"), Space(20)] 
        public Sprite enemySprite;
        /// <summary>
        /// Flag that keeps this enemy out of the veggiepedia listing.
        /// </summary>
        public bool dontShowOnVeggiepedia;
        [Space(20), Separator("Sprites")] 
        public Sprite veggiepediaSprite, veggiepediaFrameSprite;
        public Sprite bossBarSprite;
        
        [Space(20)]
        [Separator("Strings")]
        public string veggiepediaSpecialIdentifier;
    }
}
