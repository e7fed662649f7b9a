/*
 * Holds the world state carried inside a save: calendar and time, house and biome, upgrade levels
 * paired with their stat modifiers, currency, customizations, one-off progress flags, missions,
 * biome history, constructions, classes, events and tutorial sections. The field initializers are
 * the values a newly constructed instance starts from, so editing a default changes the starting
 * state of every new game.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class GameStateSerializable
{
    /// <summary>
    /// The day and week counters start at 1, not 0. The day used for spawn math is a separate
    /// field, so it can hold a different value from currentDay.
    /// </summary>
    public int currentDay = 1;
    public int currentDayForSpawnMath = 1;
    public int currentWeek = 1;
    public int currentTime;
    public int currentWeather;
    public int tutorialMissionDone;
    public int lastDialogCompleted = -1;
    public int houseHp = 16;
    public int currentBiomeId = 25;

    /// <summary>
    /// These two modifiers start at 1, while domeHealthModifier and all the later float modifiers
    /// default to 0.
    /// </summary>
    public float xpModifier = 1;
    public float movementSpeedModifier = 1;
    public int domeHealthModifier;

    /// <summary>
    /// Every upgrade level field in this block starts at -1 rather than 0, so a new save differs
    /// from one whose level has been set to 0. Each level sits beside a modifier field of matching
    /// name.
    /// </summary>
    public int currentXpModifierUnlocked = -1;
    public int currentMovementSpeedModifier = -1;
    public int currentDomeHealthModifier = -1;
    public int currentHouseHeartBoonUnlocked = -1;
    public int currentBerryHungerRestoreUnlocked = -1;
    public int currentDroplingSpawnFromPlantUnlocked = -1;
    public int currentCurrencyDroppedUnlocked = -1;
    public int currentGlobalCooldownReductionUnlocked = -1;
    public int currentGlobalPlantHealthUnlocked = -1;
    public int currentReduceHungerPerDayUnlocked = -1;
    public int currentIncreaseInventoryUnlocked = -1;
    public int currentIncreaseDropBaitsUnlocked = -1;
    public int currentIncreaseXpCompostUnlocked = -1;
    public int currentIncreaseDropResourcesUnlocked = -1;
    public int currentIncreaseWaterFromWellUnlocked = -1;
    /// <summary>
    /// This group lists its float modifiers before their matching level fields, the reverse of the
    /// layout above. They still default to 0 and -1 like the rest.
    /// </summary>
    public float increaseMaterialsYieldFromConstructionsModifier;
    public float increaseAttackSpeedEyeOfRausonModifier;
    public float increaseXpStatuesModifier;
    public float reduceHungerCostCompleteConstructionsModifier;
    public float reduceCostCraftingPlanksModifier;
    public float reduceCostCraftingBricksModifier;
    public int currentIncreaseMaterialsYieldFromConstructionsUnlocked = -1;
    public int currentIncreaseAttackSpeedEyeOfRausonUnlocked = -1;
    public int currentIncreaseXpStatuesUnlocked = -1;
    public int currentReduceHungerCostCompleteConstructionsUnlocked = -1;
    public int currentReduceCostCraftingPlanksUnlocked = -1;
    public int currentReduceCostCraftingBricksUnlocked = -1;
    
    public float berryHungerRestoreModifier;
    public float droplingSpawnFromPlantModifier;
    public float currencyDroppedModifier;
    public float globalCooldownReductionModifier;
    public float globalPlantHealthModifier;
    public float reduceHungerAfterNightModifier;
    public float increaseInventoryModifier;
    public float increaseDropBaitsModifier;
    public float increaseDropResourcesModifier;
    public float increaseXPCompostModifier;
    public float increaseAmountWaterFromWellModifier;
    public float adaptiveDifficulty;

    public int currentCurrency;
    public int currentCustomization;
    /// <summary>
    /// The host starts on customization 0 and co-op on 1, and both are in the initial
    /// unlockedCustomizations list.
    /// </summary>
    public int currentCustomizationCoop = 1;
    
    public bool houseHeartUnlocked;
    public bool needToChangeBiome;
    public bool dialogAfterDracula;
    public bool needToChooseAfterDeath;
    public bool waterWellUnlocked;
    public bool secondWaterWellUnlocked;
    public bool thirdWaterWellUnlocked;
    public bool canInteractWithWaterWell;
    public bool canInteractWithSecondWaterWell;
    public bool canInteractWithThirdWaterWell;
    public bool portalIsActive;
    public bool carnivalPortalIsActive;
    public bool hasAlreadyFainted;
    public bool hasAlreadyPlanted;
    public bool hasAlreadyFished;
    public bool hasAlreadyBuildWell;
    public bool alreadySawDraculaFinalCutscene;
    public bool alreadyTalkedWithViktorFirstTime;
    public bool alreadySawMatriarchFinalCutscene;
    public bool gluttonBossThisNight;
    /// <summary>
    /// Active and completed missions are kept in two separate lists of the same type.
    /// </summary>
    public List<MissionSerializable> listMissions = new List<MissionSerializable>();
    public List<MissionSerializable> listMissionsCompleted = new List<MissionSerializable>();
    
    public List<int> biomesPlayed = new List<int>();
    public List<BiomeType> biomeTypePlayed = new List<BiomeType>();
    
    public List<int> unlockedCustomizations = new List<int> { 0, 1 };
    
    public List<WorldConstructionsSerializable> worldConstructions = new List<WorldConstructionsSerializable>();
    public List<ConstructibleSerializable> constructibles = new List<ConstructibleSerializable>();
    /// <summary>
    /// A new game starts with constructible 0 already unlocked, while the other lists in this block
    /// start empty.
    /// </summary>
    public List<int> unlockedConstructibles = new List<int> { 0 };
    public List<ClassUnlockedSerializable> classesUnlocked = new List<ClassUnlockedSerializable>();
    
    public List<EventSerializable> eventsSerializable = new List<EventSerializable>();
    public List<int> tutorialSectionSeen = new List<int>();
}
