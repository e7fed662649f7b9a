/*
 * Keeps one persistent holder for three saved records (the current game slot, the options and the
 * meta progression) and moves data between them, the static GameController state and SaveSystem's
 * JSON files under Application.persistentDataPath. Saving is two steps: an Update method copies
 * live state into the in-memory record, then a Save method writes it. The game slot can be written
 * on the calling thread or on a new Thread. DeserializeGameStateSave and FinishedInstantiateBiome
 * push a loaded record back into the scene and the players. SetSaveStateAfterDeath rebuilds the
 * slot after a death, keeping progress and trimming inventories. Three slot records are cached for
 * menu previews.
 */
using System.Collections;
using System.Linq;
using System.Threading;
using Database.Scripts;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.Rendering.PostProcessing;
using UnityEngine.SceneManagement;
using UnityEngine.Serialization;

/// <summary>
/// Singleton reached through the static instance, so every save and load in the game works on the
/// records held by this one object.
/// </summary>
public class SaveStateBehaviour : MonoBehaviour
{
    /// <summary>
    /// Base file name of the options record; LoadOptions checks for it on disk with the .config
    /// extension.
    /// </summary>
    private string optionsSaveStateName = "options";
    /// <summary>
    /// In-memory records; each is filled by its Load or Create method and written to disk by the
    /// matching Save method.
    /// </summary>
    public GameStateSave gameStateSave;
    public OptionsStateSave optionsStateSave;
    /// <summary>
    /// The attribute lets Unity restore a value serialized under the field name metaProgression
    /// into this field.
    /// </summary>
    [FormerlySerializedAs("metaProgression")] public MetaProgressionSave metaProgressionSave;
    /// <summary>
    /// File name, without folder or extension, of the active game slot. SaveState, the public Load
    /// and the threaded path built in UpdateSaveStateInfo all read it, so it must be set before any
    /// of them run.
    /// </summary>
    public string currentSaveStateName;
    public static  SaveStateBehaviour instance;
    /// <summary>
    /// Cached copies of the three slot files, filled by LoadSaveSlots; null marks a slot with no
    /// file, or one cleared by DeletedSaveStateOne, Two or Three.
    /// </summary>
    private GameStateSave _saveStateOne;
    private GameStateSave _saveStateTwo;
    private GameStateSave _saveStateThree;
    public InputDevice deviceFromMenu;
    /// <summary>
    /// Written only by CalculateExperienceReduction, which stores its level breakdown in these five
    /// fields.
    /// </summary>
    private int _playerLevel;
    private int _experienceToNextLevel;
    private int _experienceCurrentLevel;
    private int _experiencePoints;
    private int _skillPoints;

    private void Awake()
    {
        // The first instance is assigned before LoadOptions runs, because LoadOptions reads
        // optionsSaveStateName through instance.
        if (instance == null)
        {
            instance = this;
            DontDestroyOnLoad(gameObject);
            LoadOptions();
            LoadMetaProgression();
        }
        else if (this != instance)
        {
            // A second copy removes its whole GameObject, so only one holder of the save data
            // remains across scene loads.
            Destroy(gameObject);
        }
    }

    private void Update()
    {
    }

    public void UpdateSaveStateInfo(bool useThread)
    {
        // While the time period is Night the call returns at once: nothing is captured and nothing
        // is written.
        if (GameController.currentTime == (int)TimePeriod.Night) return;
        // Copies the mailbox flags, game state, each player's information and inventory, farm
        // fields and resource areas into the record. The coop fields are only refreshed when a
        // coop player exists; otherwise the coop values already in the record stay as they are.
        if (gameStateSave != null)
        {
            gameStateSave.version = Application.version;
            gameStateSave.newGame = false;
            gameStateSave.canAssignDailyMission = GameController.mailbox.canAssignDailyMission;
            gameStateSave.canAssignWeeklyMission = GameController.mailbox.canAssignWeeklyMission;
            gameStateSave.mailboxWithMessageAboutBiome = GameController.mailbox.messageAboutBiome;
            gameStateSave.mailboxWithMessageAboutBoss = GameController.mailbox.messageAboutBoss;
            gameStateSave.mailboxWithRandomMessageAboutBoss = GameController.mailbox.randomMessageAboutBoss;
            gameStateSave.gameStateSerializable = GameController.GetGameStateSerializable();
            gameStateSave.playerInformation = GameController.player.playerInformation.GetSerializablePlayerInformation();
            if (GameController.coopPlayer != null)
                gameStateSave.coopInformation = GameController.coopPlayer.playerInformation.GetSerializablePlayerInformation();
            gameStateSave.listOfFarmFields = GameController.GetListOfFarmFieldsSerializable();
            gameStateSave.inventory = GameController.player.inventory.GetInventorySerializable();
            if (GameController.coopPlayer != null)
                gameStateSave.coopInventory = GameController.coopPlayer.inventory.GetInventorySerializable();
            gameStateSave.resourceAreasSerializable = GameController.GetListOfResourceAreasSerializable();
        }


        // The threaded path passes the full path (persistentDataPath/name.sav) to
        // SaveStateThreaded as the thread argument, while SaveState passes only
        // currentSaveStateName to SaveSystem. The thread reads the gameStateSave field when it
        // runs, so it writes whatever the record holds at that moment.
        if (useThread)
        {
            var thread = new Thread(SaveStateThreaded);
            thread.Start(Application.persistentDataPath + "/" + currentSaveStateName + ".sav");
        }
        else SaveState();
    }

    public void UpdateOptionsSaveStateInfo()
    {
        // Both the record and GameController.options must be non-null; if either is null, nothing
        // is captured or saved.
        if (optionsStateSave != null && GameController.options != null)
        {
            optionsStateSave.gameOptionsSerializable = GameController.options.GetOptionsControllerSerializable();
            SaveOptionsState();
        }
    }

    public void UpdateMetaProgressionInfo()
    {
        // Only writes the record as it stands. Nothing is copied into it here, and a null record
        // is skipped.
        if (metaProgressionSave != null)
        {
            SaveMetaProgression();
        }
    }

    //Options call this to be updated in game right away
    public void UpdateOptionsInGame()
    {
        // Same capture and save as UpdateOptionsSaveStateInfo, but only the record is checked for
        // null, so GameController.options must exist when this is called.
        if (optionsStateSave != null)
        {
            optionsStateSave.gameOptionsSerializable = GameController.options.GetOptionsControllerSerializable();
            SaveOptionsState();
        }
    }

    public void UpdateCoopState(Player.Player playerInformation, Inventory inventory)
    {
        // Does nothing outside the scene named GameScene. It only changes the in-memory record;
        // the coop data reaches disk with the next SaveState.
        if (!SceneManager.GetActiveScene().name.Equals("GameScene")) return;
        gameStateSave.coopInformation = playerInformation.GetSerializablePlayerInformation();
        gameStateSave.coopInventory = inventory.GetInventorySerializable();
    }

    public void DeserializeCoopState(Player.Player playerInformation, Inventory inventory)
    {
        // Reverse of UpdateCoopState and also limited to GameScene. It fills the given player and
        // inventory from the record, then reapplies the coop customization and skills and traps on
        // GameController.coopPlayer, which must therefore be set.
        if (!SceneManager.GetActiveScene().name.Equals("GameScene")) return;
        playerInformation.DeserializePlayer(gameStateSave.coopInformation);
        inventory.DeserializeInventory(gameStateSave.coopInventory);
        GameController.SetCurrentCustomizationCoop(GameController.currentCustomizationCoop);
        GameController.coopPlayer.DeserializeSkillsAndTraps();
    }

    public void CreateNewFile(GameMode gameMode, bool withTutorials = false)
    {
        // Starts a fresh record marked as a new game, stamped with the running version and with
        // every tutorial and mission flag cleared.
        gameStateSave = new GameStateSave
        {
            gameMode = gameMode,
            newGame = true,
            version = Application.version,
            nightIsUnlocked = false,
            startTutorialAfterDeath = false,
            canAssignWeeklyMission = false,
            diedInThisSave = false,
            startedTutorial = false,
            finishedTutorial = false,
            canAssignDailyMission = false,
            finishedTutorialDebt = false,
            finishedTutorialAfterDeath = false
        };
        if (gameMode != GameMode.Normal)
        {
            // Modes other than Normal start in a random biome that excludes the two listed
            // biomes, and begin with a house HP of 32.
            gameStateSave.gameStateSerializable.currentBiomeId = DatabasesController.instance.GetRandomBiomeExcludingCastleGardensAndHellfire();
            gameStateSave.gameStateSerializable.houseHp = 32;
        }

        // Without tutorials the record is marked as if the tutorial were already done: daily
        // missions can be assigned, and the house and veggiepedia start unlocked.
        if (!withTutorials)
        {
            gameStateSave.skipTutorials = true;
            gameStateSave.startedTutorial = true;
            gameStateSave.finishedTutorial = true;
            gameStateSave.canAssignDailyMission = true;
            gameStateSave.finishedTutorialDebt = true;
            gameStateSave.finishedTutorialAfterDeath = true;
            gameStateSave.houseIsUnlocked = true;
            gameStateSave.veggiepediaIsUnlocked = true;
        }

        // Early access skins are added before the first write, so the new file already lists them.
        AddEarlyAccessSkin();
        SaveState();
        // These static boon levels are reset to -1 only after the write, so they change the
        // running session and are not part of the file just saved; domeHealthModifier goes back to
        // 1.
        GameController.currentXpBoonUnlocked = -1;
        GameController.currentMovementSpeedBoonUnlocked = -1;
        GameController.currentDomeHealthBoonUnlocked = -1;
        GameController.domeHealthModifier = 1;
        GameController.currentHouseHeartBoonUnlocked = -1;
        GameController.currentBerryHungerRestoreUnlocked = -1;
        GameController.currentDroplingSpawnFromPlantUnlocked = -1;
        GameController.currentCurrencyDroppedUnlocked = -1;
        GameController.currentGlobalCooldownReductionUnlocked = -1;
        GameController.currentGlobalPlantHealthUnlocked = -1;
        GameController.currentReduceHungerAfterNightUnlocked = -1;
        GameController.currentIncreaseInventoryUnlocked = -1;
        GameController.houseHeartUnlocked = false;
    }

    public void CreateNewOptionsFile()
    {
        optionsStateSave = new OptionsStateSave();
        // A 1280 by 800 screen starts with scaleIndex 2; any other size keeps the default from
        // OptionsStateSave.
        if (Screen.width == 1280 && Screen.height == 800)
            optionsStateSave.gameOptionsSerializable.scaleIndex = 2;
        SaveOptionsState();
    }

    public void CreateNewMetaProgressionFile()
    {
        // Replaces any meta progression record with a new default one and writes it at once.
        metaProgressionSave = new MetaProgressionSave();
        SaveMetaProgression();
    }

    public void LoadSaveSlots()
    {
        // A missing slot file gives null through the private Load overload, not an empty record.
        _saveStateOne = Load("SaveSlotOne");
        _saveStateTwo = Load("SaveSlotTwo");
        _saveStateThree = Load("SaveSlotThree");
    }

    public void SaveState()
    {
        // The timestamp uses DateTime.Now with the current culture's full month name and ends in a
        // trailing space. It is set in the record before the write, so it is stored in the file.
        gameStateSave.timestampLastSave = System.DateTime.Now.ToString("dd MMMM, yyyy - HH:mm ");
        SaveSystem.SaveGameStateWithJson(gameStateSave, currentSaveStateName);
    }

    public void SaveOptionsState()
    {
        SaveSystem.SaveOptionsStateWithJson(optionsStateSave, optionsSaveStateName);
    }

    public void SaveMetaProgression()
    {
        SaveSystem.SaveMetaProgressionWithJson(metaProgressionSave);
    }

    /// <summary>
    /// Runs on the worker thread started by UpdateSaveStateInfo. The argument arrives as object and
    /// is cast back to the full .sav path, not the bare slot name that SaveState uses.
    /// </summary>
    public void SaveStateThreaded(object path)
    {
        gameStateSave.timestampLastSave = System.DateTime.Now.ToString("dd MMMM, yyyy - HH:mm ");
        SaveSystem.SaveGameStateWithJsonThreaded(gameStateSave, (string)path);
    }

    public void Load()
    {
        // Replaces the record with the file named by currentSaveStateName and adds early access
        // skins in memory; the file itself is not rewritten here.
        gameStateSave = SaveSystem.LoadGameStateWithJson(currentSaveStateName);
        AddEarlyAccessSkin();
    }

    public void LoadOptions()
    {
        // When options.config does not exist, the loaded record is replaced by a new default
        // options record, which is also written to disk.
        optionsStateSave = SaveSystem.LoadOptionsStateWithJson(optionsSaveStateName);
        if (!System.IO.File.Exists(Application.persistentDataPath + "/" + instance.optionsSaveStateName + ".config"))
            CreateNewOptionsFile();
    }

    public void LoadMetaProgression()
    {
        metaProgressionSave = SaveSystem.LoadMetaProgressionWithJson();
        // Same pattern with the fixed file metaProgression.sav: a missing file leads to a new
        // default record that is saved at once.
        if (!System.IO.File.Exists(Application.persistentDataPath + "/metaProgression.sav"))
        {
            CreateNewMetaProgressionFile();
        }
    }

    private GameStateSave Load(string saveName)
    {
        // Unlike the public Load, this checks for the file first and returns null for an empty
        // slot, which GetSaveStateOne to Three then return unchanged.
        if (!System.IO.File.Exists(Application.persistentDataPath + "/" + saveName + ".sav"))
        {
            return null;
        }

        return SaveSystem.LoadGameStateWithJson(saveName);
    }

    public GameStateSave GetSaveStateOne()
    {
        return _saveStateOne;
    }

    public GameStateSave GetSaveStateTwo()
    {
        return _saveStateTwo;
    }

    public GameStateSave GetSaveStateThree()
    {
        return _saveStateThree;
    }

    public void DeletedSaveState(string saveName)
    {
        // Removes the slot file if it exists. The cached record for that slot stays until
        // DeletedSaveStateOne, Two or Three clears it.
        string path = Application.persistentDataPath + "/" + saveName + ".sav";
        if (System.IO.File.Exists(path))
        {
            System.IO.File.Delete(path);
        }
    }

    public void DeletedSaveStateOne()
    {
        // Only clears the cached record; the file on disk is handled by DeletedSaveState.
        _saveStateOne = null;
    }

    public void DeletedSaveStateTwo()
    {
        _saveStateTwo = null;
    }

    public void DeletedSaveStateThree()
    {
        _saveStateThree = null;
    }

    /// <summary>
    /// Rebuilds the active slot after a death and writes it. Every value to keep is read first,
    /// because gameStateSerializable, playerInformation and coopInformation are replaced with new
    /// objects further down. A read moved below its replacement would pick up default values. The
    /// biome layout is taken fresh from the current biome prefab.
    /// </summary>
    public void SetSaveStateAfterDeath(bool resetSkillTree)
    {
        GameMode gameMode = gameStateSave.gameMode;
        // The tutorial counts as finished when mission id 3 is in the completed or the current
        // mission list, or when the record already says so.
        var finishedTutorial = GameController.missionsCompletedList.Find(x => x.id == 3) != null ||
                               GameController.currentMissionsList.Find(x => x.id == 3) != null ||
                               gameStateSave.finishedTutorial;
        var finishedTutorialAfterDeath = gameStateSave.finishedTutorialAfterDeath;
        var lastDialogCompleted = gameStateSave.gameStateSerializable.lastDialogCompleted;
        var currentCurrency = gameStateSave.gameStateSerializable.currentCurrency;
        var currentBiome = GameController.currentBiome;
        var currentWeek = GameController.currentWeek;
        var currentDay = GameController.currentDay;
        var currentDayForSpawnMath = GameController.currentDayForSpawnMath;
        // Customization id -2 is dropped; every other unlocked id is carried over.
        var unlockedCustomizations =
            GameController.unlockedCustomizationsList.FindAll(x =>
                x != -2).ToList();
        // These lists are copied with ToList, so the kept values stay intact when the old
        // serializable object is replaced.
        var unlockedConstructibles = gameStateSave.gameStateSerializable.unlockedConstructibles.ToList();
        var tutorialSectionSeen = gameStateSave.gameStateSerializable.tutorialSectionSeen.ToList();
        var currentCustomization = GameController.currentCustomization;
        var currentCustomizationCoop = GameController.currentCustomizationCoop;
        var classesUnlocked = GameController.classesUnlocked.ToList();
        var adaptiveDifficulty = GameController.gameControllerBehaviour.adaptiveDifficulty;
        var hasAlreadyFainted = GameController.gameControllerBehaviour.hasAlreadyFainted;
        var hasAlreadyPlanted = GameController.gameControllerBehaviour.hasAlreadyPlanted;
        var hasAlreadyFished = GameController.gameControllerBehaviour.hasAlreadyFished;
        var hasAlreadyBuildWell = GameController.gameControllerBehaviour.hasAlreadyBuildWell;

        var alreadySawDraculaFinalCutscene = gameStateSave.gameStateSerializable.alreadySawDraculaFinalCutscene;
        var alreadyTalkedWithViktorFirstTime = gameStateSave.gameStateSerializable.alreadyTalkedWithViktorFirstTime;
        var gluttonBossThisNight = GameController.gameControllerBehaviour.gluttonBossThisNight;

        var biomesPlayed = gameStateSave.gameStateSerializable.biomesPlayed.ToList();
        var biomeTypePlayed = gameStateSave.gameStateSerializable.biomeTypePlayed.ToList();


        var currentXpModifierUnlocked =
            gameStateSave.gameStateSerializable.currentXpModifierUnlocked;
        var currentMovementSpeedModifier =
            gameStateSave.gameStateSerializable.currentMovementSpeedModifier;
        var currentDomeHealthModifier =
            gameStateSave.gameStateSerializable.currentDomeHealthModifier;
        var currentHouseHeartBoonUnlocked =
            gameStateSave.gameStateSerializable.currentHouseHeartBoonUnlocked;
        var currentBerryHungerRestoreUnlocked =
            gameStateSave.gameStateSerializable.currentBerryHungerRestoreUnlocked;
        var currentDroplingSpawnFromPlantUnlocked =
            gameStateSave.gameStateSerializable.currentDroplingSpawnFromPlantUnlocked;
        var currentCurrencyDroppedUnlocked =
            gameStateSave.gameStateSerializable.currentCurrencyDroppedUnlocked;
        var currentGlobalCooldownReductionUnlocked =
            gameStateSave.gameStateSerializable.currentGlobalCooldownReductionUnlocked;
        var currentGlobalPlantHealthUnlocked =
            gameStateSave.gameStateSerializable.currentGlobalPlantHealthUnlocked;
        var currentReduceHungerPerDayUnlocked =
            gameStateSave.gameStateSerializable.currentReduceHungerPerDayUnlocked;
        var currentIncreaseInventoryUnlocked =
            gameStateSave.gameStateSerializable.currentIncreaseInventoryUnlocked;
        var currentIncreaseMaterialsYieldFromConstructionsUnlocked =
            gameStateSave.gameStateSerializable
                .currentIncreaseMaterialsYieldFromConstructionsUnlocked;
        var currentIncreaseAttackSpeedEyeOfRausonUnlocked =
            gameStateSave.gameStateSerializable
                .currentIncreaseAttackSpeedEyeOfRausonUnlocked;
        var currentIncreaseXpStatuesUnlocked =
            gameStateSave.gameStateSerializable
                .currentIncreaseXpStatuesUnlocked;
        var currentReduceHungerCostCompleteConstructionsUnlocked =
            gameStateSave.gameStateSerializable
                .currentReduceHungerCostCompleteConstructionsUnlocked;
        var currentReduceCostCraftingPlanksUnlocked =
            gameStateSave.gameStateSerializable
                .currentReduceCostCraftingPlanksUnlocked;
        var currentReduceCostCraftingBricksUnlocked =
            gameStateSave.gameStateSerializable
                .currentReduceCostCraftingBricksUnlocked;
        var currentIncreaseDropBaitsUnlocked =
            gameStateSave.gameStateSerializable
                .currentIncreaseDropBaitsUnlocked;
        var currentIncreaseXpCompostUnlocked =
            gameStateSave.gameStateSerializable
                .currentIncreaseXpCompostUnlocked;
        var currentIncreaseDropResourcesUnlocked =
            gameStateSave.gameStateSerializable
                .currentIncreaseDropResourcesUnlocked;
        var currentIncreaseWaterFromWellUnlocked =
            gameStateSave.gameStateSerializable
                .currentIncreaseWaterFromWellUnlocked;
        // Every death raises adaptiveDifficulty by 0.5, so 1.0 becomes 1.5. Both portals are
        // switched off. The unlocked modifier levels come from the old record, while the modifier
        // values come from the static fields on GameController.
        gameStateSave.gameStateSerializable = new GameStateSerializable
        {
            lastDialogCompleted = lastDialogCompleted,
            currentWeek = currentWeek,
            currentDay = currentDay,
            currentDayForSpawnMath = currentDayForSpawnMath,
            currentCustomization = currentCustomization,
            currentCustomizationCoop = currentCustomizationCoop,
            adaptiveDifficulty = adaptiveDifficulty + 0.5f,
            portalIsActive = false,
            carnivalPortalIsActive = false,
            worldConstructions = GameController.currentBiomePrefab.GetWorldConstructionSerializable(),
            constructibles = GameController.currentBiomePrefab.GetConstructiblesSerializable(),
            eventsSerializable = GameController.currentBiomePrefab.GetEventsSerializable(),
            biomesPlayed = biomesPlayed.ToList(),
            biomeTypePlayed = biomeTypePlayed.ToList(),
            currentXpModifierUnlocked = currentXpModifierUnlocked,
            currentMovementSpeedModifier =
                currentMovementSpeedModifier,
            currentDomeHealthModifier =
                currentDomeHealthModifier,
            currentHouseHeartBoonUnlocked =
                currentHouseHeartBoonUnlocked,
            currentBerryHungerRestoreUnlocked =
                currentBerryHungerRestoreUnlocked,
            currentDroplingSpawnFromPlantUnlocked =
                currentDroplingSpawnFromPlantUnlocked,
            currentCurrencyDroppedUnlocked =
                currentCurrencyDroppedUnlocked,
            currentGlobalCooldownReductionUnlocked =
                currentGlobalCooldownReductionUnlocked,
            currentGlobalPlantHealthUnlocked =
                currentGlobalPlantHealthUnlocked,
            currentReduceHungerPerDayUnlocked =
                currentReduceHungerPerDayUnlocked,
            currentIncreaseInventoryUnlocked =
                currentIncreaseInventoryUnlocked,
            currentIncreaseDropBaitsUnlocked =
                currentIncreaseDropBaitsUnlocked,
            currentIncreaseXpCompostUnlocked =
                currentIncreaseXpCompostUnlocked,
            currentIncreaseDropResourcesUnlocked =
                currentIncreaseDropResourcesUnlocked,
            currentIncreaseWaterFromWellUnlocked =
                currentIncreaseWaterFromWellUnlocked,
            currentIncreaseMaterialsYieldFromConstructionsUnlocked =
                currentIncreaseMaterialsYieldFromConstructionsUnlocked,
            currentIncreaseAttackSpeedEyeOfRausonUnlocked =
                currentIncreaseAttackSpeedEyeOfRausonUnlocked,
            currentIncreaseXpStatuesUnlocked =
                currentIncreaseXpStatuesUnlocked,
            currentReduceHungerCostCompleteConstructionsUnlocked =
                currentReduceHungerCostCompleteConstructionsUnlocked,
            currentReduceCostCraftingPlanksUnlocked =
                currentReduceCostCraftingPlanksUnlocked,
            currentReduceCostCraftingBricksUnlocked =
                currentReduceCostCraftingBricksUnlocked,
            hasAlreadyFainted = hasAlreadyFainted,
            hasAlreadyPlanted = hasAlreadyPlanted,
            hasAlreadyFished = hasAlreadyFished,
            hasAlreadyBuildWell = hasAlreadyBuildWell,
            alreadySawDraculaFinalCutscene = alreadySawDraculaFinalCutscene,
            alreadyTalkedWithViktorFirstTime = alreadyTalkedWithViktorFirstTime,
            gluttonBossThisNight = gluttonBossThisNight,
            houseHeartUnlocked = GameController.houseHeartUnlocked,
            domeHealthModifier = GameController.domeHealthModifier,
            xpModifier = GameController.xpModifier,
            movementSpeedModifier = GameController.movementSpeedModifier,
            berryHungerRestoreModifier = GameController.berryHungerRestoreModifier,
            droplingSpawnFromPlantModifier =
                GameController.droplingSpawnFromPlantModifier,
            currencyDroppedModifier = GameController.currencyDroppedModifier,
            globalCooldownReductionModifier =
                GameController.globalCooldownReductionModifier,
            globalPlantHealthModifier = GameController.globalPlantHealthModifier,
            reduceHungerAfterNightModifier =
                GameController.reduceHungerAfterNightModifier,
            increaseInventoryModifier = GameController.increaseInventoryModifier,
            increaseDropBaitsModifier = GameController.increaseDropBaitsModifier,
            increaseDropResourcesModifier = GameController.increaseDropResourcesModifier,
            increaseXPCompostModifier = GameController.increaseXPCompostModifier,
            increaseAmountWaterFromWellModifier = GameController.increaseAmountWaterFromWellModifier,
            increaseMaterialsYieldFromConstructionsModifier =
                GameController.increaseMaterialsYieldFromConstructionsModifier,
            increaseAttackSpeedEyeOfRausonModifier =
                GameController.increaseAttackSpeedEyeOfRausonModifier,
            increaseXpStatuesModifier = GameController.increaseXpStatuesModifier,
            reduceHungerCostCompleteConstructionsModifier =
                GameController.reduceHungerCostCompleteConstructionsModifier,
            reduceCostCraftingPlanksModifier = GameController.reduceCostCraftingPlanksModifier,
            reduceCostCraftingBricksModifier = GameController.reduceCostCraftingBricksModifier,
            listMissionsCompleted = GameController.missionsCompletedList.ToList()
        };
        // classesUnlocked starts empty, and each unlocked class is added once, skipping any
        // serialized class the list already contains.
        gameStateSave.gameStateSerializable.classesUnlocked = new System.Collections.Generic.List<ClassUnlockedSerializable>();
        foreach (var classUnlocked in classesUnlocked.Where(classUnlocked =>
            !gameStateSave.gameStateSerializable.classesUnlocked.Contains(classUnlocked.GetSerializableClass())))
        {
            gameStateSave.gameStateSerializable.classesUnlocked.Add(classUnlocked.GetSerializableClass());
        }

        // Each current mission is copied field by field into new lists, so the saved mission does
        // not share its count and request lists with the live mission object.
        foreach (MissionSerializable missionSerializeble in GameController.currentMissionsList)
        {
            MissionSerializable a = new MissionSerializable()
            {
                id = missionSerializeble.id,
                tutorialMission = missionSerializeble.tutorialMission,
                countId = new System.Collections.Generic.List<int>(),
                countAction = new System.Collections.Generic.List<int>(),
                requestId = new System.Collections.Generic.List<int>(),
                requestComplete = new System.Collections.Generic.List<bool>()
            };
            foreach (int counts in missionSerializeble.countId)
            {
                a.countId.Add(counts);
            }

            foreach (int counts in missionSerializeble.countAction)
            {
                a.countAction.Add(counts);
            }

            foreach (int counts in missionSerializeble.requestId)
            {
                a.requestId.Add(counts);
            }

            foreach (bool counts in missionSerializeble.requestComplete)
            {
                a.requestComplete.Add(counts);
            }

            gameStateSave.gameStateSerializable.listMissions.Add(a);
        }

        // These lists are appended to whatever the new GameStateSerializable starts with.
        gameStateSave.gameStateSerializable.unlockedCustomizations.AddRange(unlockedCustomizations);
        gameStateSave.gameStateSerializable.unlockedConstructibles.AddRange(unlockedConstructibles);
        gameStateSave.gameStateSerializable.tutorialSectionSeen.AddRange(tutorialSectionSeen);

        // Without a live coop player the coop class is Default. The coop level, experience, skills
        // and thirst below fall back to the values already in the old coopInformation.
        ClassType coopClassType = ClassType.Default;
        ClassType playerClassType = GameController.player.playerInformation.currentClassType;
        // if (GameController.coopPlayer) uses Unity's object bool check, which is false both for
        // null and for a destroyed object.
        if (GameController.coopPlayer) coopClassType = GameController.coopPlayer.playerInformation.currentClassType;

        int playerPlayerLevel = GameController.player.playerInformation.playerLevel;
        int coopPlayerLevel;
        if (GameController.coopPlayer)
            coopPlayerLevel = GameController.coopPlayer.playerInformation.playerLevel;
        else coopPlayerLevel = gameStateSave.coopInformation.playerLevel;


        int playerExperienceCurrentLevel = GameController.player.playerInformation.experienceCurrentLevel;
        int coopExperienceCurrentLevel;
        if (GameController.coopPlayer)
            coopExperienceCurrentLevel = GameController.coopPlayer.playerInformation.experienceCurrentLevel;
        else coopExperienceCurrentLevel = gameStateSave.coopInformation.experienceCurrentLevel;

        int playerExperienceToNextLevel = GameController.player.playerInformation.experienceToNextLevel;
        int coopExperienceToNextLevel;
        if (GameController.coopPlayer)
            coopExperienceToNextLevel = GameController.coopPlayer.playerInformation.experienceToNextLevel;
        else coopExperienceToNextLevel = gameStateSave.coopInformation.experienceToNextLevel;

        int playerExperiencePoints = GameController.player.playerInformation.experiencePoints;
        int coopExperiencePoints;
        if (GameController.coopPlayer)
            coopExperiencePoints = GameController.coopPlayer.playerInformation.experiencePoints;
        else coopExperiencePoints = gameStateSave.coopInformation.experiencePoints;

        var playerSkillIds = GameController.player.playerInformation.idSkills.ToList();
        // Read from the old coopInformation before it is replaced below, then overwritten with the
        // live list when a coop player exists.
        var coopSkillIds = gameStateSave.coopInformation.idSkills.ToList();
        if (GameController.coopPlayer)
            coopSkillIds = GameController.coopPlayer.playerInformation.idSkills.ToList();

        int playerCurrentThirstForBlood = GameController.player.playerInformation.currentThirstForBlood;
        int coopCurrentThirstForBlood;
        if (GameController.coopPlayer)
            coopCurrentThirstForBlood = GameController.coopPlayer.playerInformation.currentThirstForBlood;
        else coopCurrentThirstForBlood = gameStateSave.coopInformation.currentThirstForBlood;

        // Thirst for blood is capped at 50 for both players, so 73 is saved as 50; lower values
        // pass unchanged.
        if (playerCurrentThirstForBlood > 50) playerCurrentThirstForBlood = 50;
        if (coopCurrentThirstForBlood > 50) coopCurrentThirstForBlood = 50;

        // From here both player records are new objects, so only the values captured above
        // survive.
        gameStateSave.playerInformation = new PlayerInformationSerializable();
        gameStateSave.coopInformation = new PlayerInformationSerializable();

        // Keeping the skill tree costs 25% of items and leaves min(level, 20) minus the learned
        // skills as points: level 25 with 12 skills gets 8, level 7 with 5 skills gets 2.
        // Resetting costs 50% of items, leaves idSkills at the new record's default and gives
        // points equal to the uncapped level, so level 25 gets 25.
        if (!resetSkillTree)
        {
            gameStateSave.playerInformation.idSkills = playerSkillIds.ToList();
            gameStateSave.coopInformation.idSkills = coopSkillIds.ToList();
            LoseItems(0.25f);
            var playerSkillPoints =
                (playerPlayerLevel > 20 ? 20 : playerPlayerLevel) - playerSkillIds.ToList().Count;
            gameStateSave.playerInformation.skillPoints = playerSkillPoints;
            var coopSkillPoints =
                (coopPlayerLevel > 20 ? 20 : coopPlayerLevel) - coopSkillIds.ToList().Count;
            gameStateSave.coopInformation.skillPoints = coopSkillPoints;
        }
        else
        {
            LoseItems(0.5f);
            gameStateSave.playerInformation.skillPoints = playerPlayerLevel;
            gameStateSave.coopInformation.skillPoints = coopPlayerLevel;
        }

        gameStateSave.playerInformation.playerLevel =
            playerPlayerLevel;
        gameStateSave.playerInformation.experienceCurrentLevel =
            playerExperienceCurrentLevel;
        gameStateSave.playerInformation.experienceToNextLevel =
            playerExperienceToNextLevel;
        gameStateSave.playerInformation.experiencePoints =
            playerExperiencePoints;
        gameStateSave.playerInformation.currentThirstForBlood =
            playerCurrentThirstForBlood;
        gameStateSave.playerInformation.currentClass =
            playerClassType;

        gameStateSave.coopInformation.playerLevel = coopPlayerLevel;
        gameStateSave.coopInformation.experienceCurrentLevel =
            coopExperienceCurrentLevel;
        gameStateSave.coopInformation.experienceToNextLevel =
            coopExperienceToNextLevel;
        gameStateSave.coopInformation.experiencePoints =
            coopExperiencePoints;
        gameStateSave.coopInformation.currentThirstForBlood =
            coopCurrentThirstForBlood;
        gameStateSave.coopInformation.currentClass =
            coopClassType;

        // Static session flags for pending level-up popups, the two boss-alive markers and the
        // three world effects are cleared, so they start off after the death.
        GameController.playerIsWatingToShowLevelUpPopup = false;
        GameController.coopIsWatingToShowLevelUpPopup = false;

        GameController.sandrhinoIsAlive = false;
        GameController.matriarchIsAlive = false;

        GameController.bloodySoil = false;
        GameController.overgrowth = false;
        GameController.hellfireTrail = false;

        // A finished tutorial allows daily missions and turns weekly assignment off in the saved
        // record.
        gameStateSave.finishedTutorial = finishedTutorial;
        if (finishedTutorial)
        {
            gameStateSave.canAssignDailyMission = true;
            gameStateSave.canAssignWeeklyMission = false;
        }

        gameStateSave.finishedTutorialAfterDeath = finishedTutorialAfterDeath;
        // The after-death tutorial is queued exactly when it has not been finished yet.
        gameStateSave.startTutorialAfterDeath = !finishedTutorialAfterDeath;

        gameStateSave.gameStateSerializable.currentCurrency = currentCurrency;
        // The biome is the one currently running, taken from GameController rather than the old
        // record; the currency comes from the old record.
        gameStateSave.gameStateSerializable.currentBiomeId = currentBiome.id;
        gameStateSave.gameMode = gameMode;


        // Writes synchronously to the file named by currentSaveStateName.
        SaveState();
    }

    /// <summary>
    /// Trims inventories by a fraction and stores the results in the record. For the main player
    /// only non-currency stacks of 4 or more are touched: ceil(amount × fraction) is removed, or 1
    /// if that would leave less than 1. At 0.25, 10 loses 3; at 0.5, 4 loses 2. Smaller stacks are
    /// kept whole.
    /// </summary>
    private void LoseItems(float percentageItems)
    {
        System.Collections.Generic.List<InventoryItem> a = new System.Collections.Generic.List<InventoryItem>();
        foreach (InventoryItem inventoryItem in GameController.player.inventory.itemList)
        {
            if (inventoryItem.itemType != InventoryItem.ItemType.Currency && inventoryItem.amount >= 4)
            {
                int value = Mathf.CeilToInt(inventoryItem.amount * percentageItems);
                if (inventoryItem.amount - value < 1)
                {
                    GameController.player.inventory.RemoveItemAmount(inventoryItem, 1);
                }
                else
                {
                    GameController.player.inventory.RemoveItemAmount(inventoryItem, value);
                }
            }
        }

        foreach (InventoryItem inventoryItem in a)
        {
            GameController.player.inventory.RemoveItem(inventoryItem);
        }

        gameStateSave.inventory = GameController.player.inventory.GetInventorySerializable();

        // Coop items of any stack size are trimmed. An entry goes whole into a when less than 1
        // would remain or it is not stackable; at 0.25 a stack of 1 gives ceil(0.25) = 1 and is
        // removed entirely. Entries in a are removed after the loop rather than during the
        // enumeration.
        if (GameController.coopPlayer != null)
        {
            foreach (InventoryItem inventoryItem in GameController.coopPlayer.inventory.itemList)
            {
                if (inventoryItem.itemType != InventoryItem.ItemType.Currency)
                {
                    int value = Mathf.CeilToInt(inventoryItem.amount * percentageItems);
                    if (inventoryItem.amount - value < 1 || !inventoryItem.IsStackable())
                    {
                        a.Add(inventoryItem);
                    }
                    else
                    {
                        GameController.coopPlayer.inventory.RemoveItemAmount(inventoryItem, value);
                    }
                }
            }

            foreach (InventoryItem inventoryItem in a)
            {
                GameController.coopPlayer.inventory.RemoveItem(inventoryItem);
            }

            gameStateSave.coopInventory = GameController.coopPlayer.inventory.GetInventorySerializable();
        }
    }

    /// <summary>
    /// Same trimming as the coop part of LoseItems, with a fixed 25% applied to both players: 10
    /// loses 3 and keeps 7, while a stack of 1 or any non-stackable item is removed whole. a is
    /// reset between the players, so each removal loop sees only that player's entries.
    /// </summary>
    private void ReloadSceneOnDayOne()
    {
        float percentageItems = 0.25f;

        System.Collections.Generic.List<InventoryItem> a = new System.Collections.Generic.List<InventoryItem>();
        foreach (InventoryItem inventoryItem in GameController.player.inventory.itemList)
        {
            if (inventoryItem.itemType != InventoryItem.ItemType.Currency)
            {
                int value = Mathf.CeilToInt(inventoryItem.amount * percentageItems);
                if (inventoryItem.amount - value < 1 || !inventoryItem.IsStackable())
                {
                    a.Add(inventoryItem);
                }
                else
                {
                    GameController.player.inventory.RemoveItemAmount(inventoryItem, value);
                }
            }
        }

        foreach (InventoryItem inventoryItem in a)
        {
            GameController.player.inventory.RemoveItem(inventoryItem);
        }

        gameStateSave.inventory = GameController.player.inventory.GetInventorySerializable();

        a = new System.Collections.Generic.List<InventoryItem>();
        if (GameController.coopPlayer != null)
        {
            foreach (InventoryItem inventoryItem in GameController.coopPlayer.inventory.itemList)
            {
                if (inventoryItem.itemType != InventoryItem.ItemType.Currency)
                {
                    int value = Mathf.CeilToInt(inventoryItem.amount * percentageItems);
                    if (inventoryItem.amount - value < 1 || !inventoryItem.IsStackable())
                    {
                        a.Add(inventoryItem);
                    }
                    else
                    {
                        GameController.coopPlayer.inventory.RemoveItemAmount(inventoryItem, value);
                    }
                }
            }

            foreach (InventoryItem inventoryItem in a)
            {
                GameController.coopPlayer.inventory.RemoveItem(inventoryItem);
            }

            gameStateSave.coopInventory = GameController.coopPlayer.inventory.GetInventorySerializable();
        }
    }

    /// <summary>
    /// Same procedure at 75%: 4 loses 3 and keeps 1; 3 needs ceil(2.25) = 3 and is removed whole;
    /// 10 loses 8 and keeps 2.
    /// </summary>
    private void ReloadSceneOnDayThatPlayerLost()
    {
        float percentageItems = 0.75f;

        System.Collections.Generic.List<InventoryItem> a = new System.Collections.Generic.List<InventoryItem>();
        foreach (InventoryItem inventoryItem in GameController.player.inventory.itemList)
        {
            if (inventoryItem.itemType != InventoryItem.ItemType.Currency)
            {
                int value = Mathf.CeilToInt(inventoryItem.amount * percentageItems);
                if (inventoryItem.amount - value < 1 || !inventoryItem.IsStackable())
                {
                    a.Add(inventoryItem);
                }
                else
                {
                    GameController.player.inventory.RemoveItemAmount(inventoryItem, value);
                }
            }
        }

        foreach (InventoryItem inventoryItem in a)
        {
            GameController.player.inventory.RemoveItem(inventoryItem);
        }

        gameStateSave.inventory = GameController.player.inventory.GetInventorySerializable();

        //Second player
        a = new System.Collections.Generic.List<InventoryItem>();
        if (GameController.coopPlayer != null)
        {
            foreach (InventoryItem inventoryItem in GameController.coopPlayer.inventory.itemList)
            {
                if (inventoryItem.itemType != InventoryItem.ItemType.Currency)
                {
                    int value = Mathf.CeilToInt(inventoryItem.amount * percentageItems);
                    if (inventoryItem.amount - value < 1 || !inventoryItem.IsStackable())
                    {
                        a.Add(inventoryItem);
                    }
                    else
                    {
                        GameController.coopPlayer.inventory.RemoveItemAmount(inventoryItem, value);
                    }
                }
            }

            foreach (InventoryItem inventoryItem in a)
            {
                GameController.coopPlayer.inventory.RemoveItem(inventoryItem);
            }

            gameStateSave.coopInventory = GameController.coopPlayer.inventory.GetInventorySerializable();
        }
    }

    /// <summary>
    /// Turns a total experience value into level, experience and skill point fields. It starts at
    /// level 0 with 200 needed for level 1; after reaching level L the next level costs 200 × (L +
    /// 1), so levels cost 200, 400, 600 and so on, and each level adds one skill point.
    /// </summary>
    public void CalculateExperienceReduction(int value)
    {
        _playerLevel = 0;
        _experienceToNextLevel = 200;
        _experienceCurrentLevel = 0;
        _experiencePoints = 0;
        _skillPoints = 0;
        while (true)
        {
            if (value < _experienceToNextLevel)
                break;

            int newValue = value - _experienceToNextLevel;
            _experiencePoints += _experienceToNextLevel;
            _playerLevel++;
            _skillPoints++;
            _experienceToNextLevel = 200 * (_playerLevel + 1);
            _experienceCurrentLevel = 0;
            value = newValue;
        }

        // Example: 700 pays 200 for level 1 and 400 for level 2, leaving 100. The fields end as
        // level 2, 2 skill points, 100 into the level, 500 to the next and 700 points. A value
        // below 200, including 0, stays at level 0 with that value as current experience.
        _experienceCurrentLevel += value;
        _experienceToNextLevel -= value;
        _experiencePoints += value;
    }

    /// <summary>
    /// Pushes the loaded records into whichever scene is active: options and menu state in
    /// MainMenu, the game record in GameScene, and nothing in any other scene. All work runs before
    /// the single yield, so it completes on the first step of the coroutine.
    /// </summary>
    public IEnumerator DeserializeGameStateSave()
    {
        if (SceneManager.GetActiveScene().name.Equals("MainMenu"))
        {
            GameController.options.DeserializeOptions(optionsStateSave.gameOptionsSerializable);
            // Mathf.Log is the natural logarithm, so the mixer gets 20 × ln(volume): muted gives
            // about -138.2, a volume of 0.5 about -13.9 and 1 exactly 0.
            if (optionsStateSave.gameOptionsSerializable.muted)
            {
                AudioListener.volume = 0.001f;
                DatabasesController.instance.audioMixer.SetFloat("Music", Mathf.Log(0.001f) * 20);
            }
            else
            {
                AudioListener.volume = optionsStateSave.gameOptionsSerializable.volumeMaster;
                // Once, while the NewEarlyAccessPlayer pref is 0 or missing, music is forced to full
                // volume (log 1 = 0 dB) and saved; the pref is then set, so later starts keep the volume.
                if (PlayerPrefs.GetInt("NewEarlyAccessPlayer") == 0)
                {
                    DatabasesController.instance.audioMixer.SetFloat("Music", Mathf.Log(1f) * 20);
                    optionsStateSave.gameOptionsSerializable.volumeMusic = 1;
                    SaveOptionsState();
                    PlayerPrefs.SetInt("NewEarlyAccessPlayer", 1);
                }
                else
                {
                    DatabasesController.instance.audioMixer.SetFloat("Music",
                        Mathf.Log(optionsStateSave.gameOptionsSerializable.volumeMusic) * 20);
                }
            }

            // Needs a main camera with a PostProcessVolume whose profile holds
            // ChromaticAberration. The effect is on unless disableAberration is set.
            Camera.main.GetComponent<PostProcessVolume>()
                .profile.TryGetSettings(out ChromaticAberration chromaticAberration);
            chromaticAberration.enabled.value = !optionsStateSave.gameOptionsSerializable.disableAberration;

            // Only the second dot-separated part of Application.version is compared (a.b.c gives
            // b), so a change in only the first or third part shows no patch popup.
            string calculatedVersion = Application.version.Split('.')[1];
            if (!optionsStateSave.gameOptionsSerializable.lastVersion.Equals(calculatedVersion))
            {
                // The new part is saved before the popup is shown, so the popup appears once per
                // change.
                optionsStateSave.gameOptionsSerializable.lastVersion = calculatedVersion;
                SaveOptionsState();
                MainMenuController.instance.StartWithPatchPopup();
            }

            if (!optionsStateSave.gameOptionsSerializable.gameModesUnlocked)
            {
                MainMenuController.instance.GameModesLocked();
            }
            else
            {
                MainMenuController.instance.GameModesUnlocked();
            }
        }
        else if (SceneManager.GetActiveScene().name.Equals("GameScene"))
        {
            // currentTime is reset to 0 before the game record is applied; OnApplicationQuit only
            // saves the game while it is 0.
            GameController.currentTime = 0;
            GameController.GameMode = gameStateSave.gameMode;
            GameController.DeserializeGameState(gameStateSave.gameStateSerializable);

            GameController.player.playerInformation.DeserializePlayer(gameStateSave.playerInformation);
            GameController.player.playerInformation.SetSpritesCustomization(GameController.GetPlayerCurrentCustomization(),
                false);
            if (GameController.coopPlayer != null)
            {
                GameController.coopPlayer.playerInformation.DeserializePlayer(gameStateSave.coopInformation);
                GameController.coopPlayer.playerInformation.SetSpritesCustomization(GameController.GetCoopCurrentCustomization(),
                    true);
            }

            // Each inventory is refreshed through UpdateInventory before its saved contents are
            // deserialized into it.
            GameController.player.UpdateInventory();
            GameController.player.inventory.DeserializeInventory(gameStateSave.inventory);
            if (GameController.coopPlayer != null)
            {
                GameController.coopPlayer.UpdateInventory();
                GameController.coopPlayer.inventory.DeserializeInventory(gameStateSave.coopInventory);
            }

            GameController.player.playerCameraFollow.SetBlurryAndSmooth();

            //Steam ACHIEVEMENTS
            if (gameStateSave.gameStateSerializable.unlockedCustomizations != null &&
                gameStateSave.gameStateSerializable.unlockedCustomizations.Count >= 6)
            {
                SteamScript.instanceSteamScript.UnlockAchievement(SteamScript.Achievement.COSMETICS);
            }

            // The levels are compared with float literals: an int level of 10 passes this check,
            // and 20 passes both.
            if (gameStateSave.playerInformation.playerLevel >= 10f)
            {
                SteamScript.instanceSteamScript.UnlockAchievement(SteamScript.Achievement.REACH_10);
            }

            if (gameStateSave.playerInformation.playerLevel >= 20f)
            {
                SteamScript.instanceSteamScript.UnlockAchievement(SteamScript.Achievement.REACH_20);
            }

            if (gameStateSave.finishedTutorial)
            {
                SteamScript.instanceSteamScript.UnlockAchievement(SteamScript.Achievement.TUTORIAL);
                SteamScript.instanceSteamScript.UnlockAchievement(SteamScript.Achievement.GAMEMODES);
            }

            // Having played CastleGardens adds the bat id to listEnemiesUnlocked, in memory only.
            // ALL_ENEMIES is granted when every enemy that is not a boss, not a boss minion and
            // not hidden from the veggiepedia is in that list.
            if (gameStateSave.gameStateSerializable.biomeTypePlayed.Contains(BiomeType.CastleGardens))
            {
                if (!gameStateSave.listEnemiesUnlocked.Contains(GameController.databasesController.GetBatId()))
                    gameStateSave.listEnemiesUnlocked.Add(GameController.databasesController.GetBatId());

                System.Collections.Generic.List<EnemyDatabaseEntry> enemiesUnlocked =
                    GameController.databasesController.enemyDatabase.enemies.FindAll(x =>
                        x.boss == false && x.bossMinionEnemy == false && !x.dontShowOnVeggiepedia);
                var hasAllIgnisEnemies = true;
                foreach (var enemy in enemiesUnlocked)
                {
                    if (!gameStateSave.listEnemiesUnlocked.Contains(enemy.id)) hasAllIgnisEnemies = false;
                }

                if (hasAllIgnisEnemies) SteamScript.instanceSteamScript.UnlockAchievement(SteamScript.Achievement.ALL_ENEMIES);
            }

            if (gameStateSave.finishedTutorial)
            {
                SteamScript.instanceSteamScript.UnlockAchievement(SteamScript.Achievement.GAMEMODES);
            }

            if (gameStateSave.gameStateSerializable.classesUnlocked.Count > 0)
            {
                SteamScript.instanceSteamScript.UnlockAchievement(SteamScript.Achievement.UNLOCK_CLASS);
            }

            if (gameStateSave.gameMode == GameMode.BossRush)
            {
                SteamScript.instanceSteamScript.UnlockAchievement(SteamScript.Achievement.BOSSRUSH);
            }
            else if (gameStateSave.gameMode == GameMode.Pacifist)
            {
                SteamScript.instanceSteamScript.UnlockAchievement(SteamScript.Achievement.PACIFIST);
            }

            // The constructible definition is looked up before the stage test. Only Built entries
            // count, and only the Mine and LumberMill types grant an achievement.
            foreach (var construct in gameStateSave.gameStateSerializable.constructibles)
            {
                var constructSo = DatabasesController.instance.GetConstructibleById(construct.constructibleId);
                if (construct.stage != ConstructibleStage.Built) continue;
                if (constructSo.constructibleType == ConstructibleType.Mine)
                {
                    SteamScript.instanceSteamScript.UnlockAchievement(SteamScript.Achievement.MINE);
                }
                else if (constructSo.constructibleType == ConstructibleType.LumberMill)
                {
                    SteamScript.instanceSteamScript.UnlockAchievement(SteamScript.Achievement.LUMBERMILL);
                }
            }
        }

        yield return null;
    }

    /// <summary>
    /// Applies the parts of the record that DeserializeGameStateSave leaves out: farm fields,
    /// resource areas and the mailbox flags stored by UpdateSaveStateInfo. It then initializes the
    /// HUD.
    /// </summary>
    public void FinishedInstantiateBiome()
    {
        GameController.DeserializeListFarmFields(gameStateSave.listOfFarmFields);
        GameController.DeserializeListResourceAreas(gameStateSave.resourceAreasSerializable);

        GameController.mailbox.canAssignDailyMission = gameStateSave.canAssignDailyMission;
        GameController.mailbox.canAssignWeeklyMission = gameStateSave.canAssignWeeklyMission;
        GameController.mailbox.messageAboutBiome = gameStateSave.mailboxWithMessageAboutBiome;
        GameController.mailbox.messageAboutBoss = gameStateSave.mailboxWithMessageAboutBoss;
        GameController.mailbox.randomMessageAboutBoss = gameStateSave.mailboxWithRandomMessageAboutBoss;

        GameController.InitializeHUD();
    }

    /// <summary>
    /// Only when GameController.earlyAccessPlayer is set, adds the id of every customization
    /// flagged earlyAccessSkin to the record's unlocked list, skipping ids already there, so
    /// repeated calls add nothing. Only memory changes: CreateNewFile saves right after, and Load
    /// does not.
    /// </summary>
    public void AddEarlyAccessSkin()
    {
        if (GameController.earlyAccessPlayer)
        {
            var earlyAccessCustomizations =
                DatabasesController.instance.customizationDatabase.customizations.FindAll(x => x.earlyAccessSkin);
            foreach (var customization in earlyAccessCustomizations)
            {
                if (!gameStateSave.gameStateSerializable.unlockedCustomizations.Contains(customization.id))
                {
                    gameStateSave.gameStateSerializable.unlockedCustomizations.Add(customization.id);
                }
            }
        }
    }

    /// <summary>
    /// True when the options flag is set or any cached slot has finished its tutorial. The slots
    /// are only filled by LoadSaveSlots, so before that call only the flag counts.
    /// </summary>
    public bool GameModesUnlocked()
    {
        if (optionsStateSave.gameOptionsSerializable.gameModesUnlocked)
        {
            return true;
        }

        if ((_saveStateOne != null && _saveStateOne.finishedTutorial) ||
            (_saveStateTwo != null && _saveStateTwo.finishedTutorial) ||
            (_saveStateThree != null && _saveStateThree.finishedTutorial))
        {
            return true;
        }

        return false;
    }

    private void OnApplicationQuit()
    {
        // Quitting from MainMenu saves the options and meta progression. Elsewhere the game slot
        // is saved only while currentTime is 0, synchronously so the write ends before the handler
        // returns, and meta progression is saved either way.
        if (SceneManager.GetActiveScene().name.Equals("MainMenu"))
        {
            UpdateOptionsSaveStateInfo();
            UpdateMetaProgressionInfo();
        }
        else
        {
            if (GameController.currentTime == 0)
                UpdateSaveStateInfo(false);
            UpdateMetaProgressionInfo();
        }
    }
}
