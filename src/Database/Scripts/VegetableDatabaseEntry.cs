/*
 * Declares an asset type, created from the Database/Vegetables/Vegetable menu, that only holds one
 * vegetable's data: identity, sprites, combat, growth, nourishment and drop settings. It has no
 * behaviour of its own. InventoryItem reads its itemID, itemName and sprites, and ItemWorld shows
 * vegetableImage for vegetables lying in the world.
 */
using System.Collections.Generic;
using Database.Scripts;
using MyBox;
using UnityEngine;

namespace Database.Scripts
{
    /// <summary>
    /// 
    /// A scriptable object that contain all the information of a vegetable
    ///
    /// </summary>
    
    [CreateAssetMenu(fileName = "New Vegetable", menuName = "Database/Vegetables/Vegetable")]
    public class VegetableDatabaseEntry : ScriptableObject
    {
        [Header("Vital Information")]
        [Space(20)]
        public int                              itemID = - 1; 
        /// <summary>
        /// Serves as the key base for GameStrings lookups. With itemName "Carrot", the keys are
        /// "Carrot", "CarrotDesc", "CarrotSeed" and "CarrotSeedDesc".
        /// </summary>
        public string                           itemName;
        public string                           itemDescription;
        /// <summary>
        /// InventoryItem.GetImage returns inventoryImage for Vegetable items and seedImage for Seed
        /// items. vegetableImage is used only by ItemWorld on world pickups.
        /// </summary>
        public Sprite                           vegetableImage;
        public Sprite                           inventoryImage;
        public Sprite                           seedImage;
        public int                              numberOfHitsToBeDestroyed;
        public int                              numberOfEnemiesModifiedPerNight;
        public int                              numberOfExtraEnemiesAttractedPerNight;
        public List<EnemyDatabaseEntry>         enemiesThatWillBeAttractedByThisVegetable;
        /// <summary>
        /// New assets start with a single Nourishment effect in this list rather than an empty
        /// list.
        /// </summary>
        public List<VegetableConsumeEffect>     consumeEffects = new List<VegetableConsumeEffect> { VegetableConsumeEffect.Nourishment };
        public int                              nourishValue = 10;
        public int                              minimumNourishmentValue;
        public int                              nourishmentDecayStartAfterConsecutiveTimes;
        public int                              nourishmentDecayIfEatenConsecutively;
        public int                              dropNumber = 1;
        public int                              daysToBeAlmostReady;
        public int                              daysToBeReady = 1;
        public int                              waterAmount;
        public int                              daysToSpoil = 2;
        public bool                             defenderPlant;
        public bool                             isATree;
        public bool                             vegetableWithoutSeed;
        public bool                             givesRandomVegetableWhenHarvest;
        public bool                             canBeCraftedInAlchemy = false;
        public int                              alchemyCost;
        /// <summary>
        /// MyBox's ConditionalField ties the Inspector display of these fields to defenderPlant.
        /// The fields exist and keep their values either way.
        /// </summary>
        [ConditionalField("defenderPlant", false, true)] public float           attacksPerSecond;
        [ConditionalField("defenderPlant", false, true)] public float           attackRange;
        [ConditionalField("defenderPlant", false, true)] public GameObject      attackPrefab;
        [ConditionalField("defenderPlant", false, true)] public bool            ranged;
        [ConditionalField("defenderPlant", false, true)] public bool            payback;
        [ConditionalField("defenderPlant", false, true)] public bool            scaresEnemies;
        [ConditionalField("defenderPlant", false, true)] public bool            spawnCritters;
        [ConditionalField("defenderPlant", false, true)] public bool            healAdjacent;
        /// <summary>
        /// Its Inspector display depends on vegetableWithoutSeed.
        /// </summary>
        [ConditionalField("vegetableWithoutSeed", false, true)] public bool     isABerry;
        public bool                             isCurrency;
        public GameObject                       seedPrefab;
        public int                              valueExperience;
        [Header("Visuals")]
        [Space(20)]
        public GameObject                       vegetableGameObject;
        [Header("Sprites")]
        [Space(20)]
        public Sprite                           plantSprite;
        public Sprite                           veggiepediaDropSprite;
        public Sprite                           veggiepediaFrameSprite;
    }
}
