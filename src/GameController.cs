/*
 * Keeps the run's shared state in static fields and passes game events between the scene objects
 * registered here: the players, their HUDs, the mailbox, the databases and the
 * GameControllerBehaviour. The day and night cycle goes through ChangeCurrentTime and
 * ChangeCurrentDay. Each kill goes through EnemyDied and RemoveEnemy, which end the night once
 * every enemy has spawned and the list is empty. Missions are stored as parallel per-request lists
 * that the PlayerDidAnAction overloads advance, and boons add their values to modifier fields
 * keyed by tier ids. GetGameStateSerializable writes this state out, while DeserializeGameState
 * followed by FinishedBiomeInstantiate reads it back around the biome's instantiation.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Enemies;
using Fields;
using Player;
using TMPro;
using UnityEngine;
using UnityEngine.Rendering.PostProcessing;
using UnityEngine.InputSystem;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Serialization;
using Database.Scripts;
using Vegetable;
using Boss = Database.Scripts.Boss;
using Random = UnityEngine.Random;

/// <summary>
/// Static, so every field lives for the whole process and keeps its value across scene loads;
/// values only reset where a method here assigns them, as in ReloadScene, ChangedBiome and
/// DeserializeGameState.
/// </summary>
public static class GameController
{
    /// <summary>
    /// Shared flag written by PlayerIsPlayingWithGamepad; IsThisPlayerPlayingWithGamepad reads it
    /// only for the main player, because the coop player is always treated as a gamepad user.
    /// </summary>
    public static bool playerIsPlayingWithGamepad;

    /// <summary>
    /// Input gates, one per player: RemoveControl and the RemovePlayerControl variants set them,
    /// RegainControl clears them only when no HUD window, inventory or skill tree is open, and
    /// PlayerHasControlRemoved picks the right one for a controller.
    /// </summary>
    public static bool playerControlRemoved;
    public static bool coopControlRemoved;

    /// <summary>
    /// Deferred level-up popups set by SetWaitForOpenLevelUpPopup; they are flushed when the
    /// night's last enemy is removed or in RegainControl, each cleared just before its popup opens
    /// so it opens once.
    /// </summary>
    public static bool playerIsWatingToShowLevelUpPopup;
    public static bool coopIsWatingToShowLevelUpPopup;

    /// <summary>
    /// While true, RegainControl and RegainPlayerControl return early and leave input removed.
    /// </summary>
    public static bool dialogIsActive;

    /// <summary>
    /// Raised by CanAdvanceToDay once the night's enemies are gone; no method in this class sets it
    /// back to false.
    /// </summary>
    public static bool canGoToDay;

    /// <summary>
    /// RemoveEnemy treats an empty enemiesSpawned list as the end of the night only while this is
    /// true, so an empty list between waves does not end it.
    /// </summary>
    public static bool allEnemiesWereSpawned;

    public static bool needToChangeBiome;

    public static bool dialogAfterDracula;

    /// <summary>
    /// Set on house death and, outside BossRush, mirrored into the save before it is written; also
    /// saved and restored with the game state.
    /// </summary>
    public static bool needToChooseAfterDeath;

    /// <summary>
    /// Set on house death when the night's bossPrefab carries an Enemy whose bossName is
    /// Boss.Glutton and the mode is not BossRush.
    /// </summary>
    public static bool showGluttonEscaped;

    public static GameMode GameMode = GameMode.Normal;

    /// <summary>
    /// Not a constant: SetUpBossRushMode sets it to 3 and the other two modes set 7, and
    /// ChangeCurrentDay uses it to find week boundaries.
    /// </summary>
    public static int DAYS_OF_THE_WEEK = 7;

    /// <summary>
    /// Advanced by ChangeCurrentDay and restored by DeserializeGameState; it also prefixes every id
    /// made by GetEnemyInstanceID and GetVegetableInstanceID.
    /// </summary>
    public static int currentDay;
    /// <summary>
    /// Incremented in step with currentDay, but saved and restored as its own field, so the two
    /// values are kept apart in the save.
    /// </summary>
    public static int currentDayForSpawnMath;
    public static int currentWeek;
    /// <summary>
    /// Id of the active weather entry; both ChangeCurrentWeather methods skip the change when the
    /// new id already matches.
    /// </summary>
    public static int currentWeather;
    /// <summary>
    /// Counts tutorial missions closed by MissionAccomplished.
    /// </summary>
    public static int tutorialMissionDone;
    /// <summary>
    /// Gamepad count kept by DeviceAdded and DeviceRemoved, which ignore every device that is not a
    /// Gamepad.
    /// </summary>
    public static int numberOfGamepads;
    public static bool showUI=true;
    public static bool showUICam = true;
    /// <summary>
    /// Main player; many methods here use it without a null check, so it must be assigned before
    /// gameplay calls arrive.
    /// </summary>
    public static PlayerController player;
    /// <summary>
    /// Null outside coop; every coop HUD or player call in this class is guarded by a check on it.
    /// </summary>
    public static PlayerController coopPlayer;
    /// <summary>
    /// Gamepad bound to each player, compared by reference in DeviceRemoved,
    /// AssignControllerToPlayer and DeviceIsBeingUsed; null means no gamepad is bound.
    /// </summary>
    public static InputDevice playerGamepadDevice;
    public static InputDevice coopPlayerGamepadDevice;
    
    /// <summary>
    /// Per-day counters behind the instance id helpers; ChangeCurrentDay sets both to 0, so
    /// numbering restarts each day while the day prefix keeps the ids apart.
    /// </summary>
    private static int _enemyDayID, _vegetableDayID;
    /// <summary>
    /// Starts at -1 and is saved and restored unchanged.
    /// </summary>
    public static int lastDialogCompleted = -1;
    
    /// <summary>
    /// Coop customization id, starting at 1 while the main player's currentCustomization starts at
    /// the int default of 0.
    /// </summary>
    public static int currentCustomizationCoop = 1;

    public static float holdTimeInteract = 0.75f;
    public static float holdTimeChangeTime = 0.6f;

    /// <summary>
    /// ChangeCurrentTime toggles it, while GetGameStateSerializable always writes 0 for it.
    /// </summary>
    public static int currentTime; // 0 == Day, 1 == Night

    /// <summary>
    /// Live plants: ChangeCurrentDay ages each one, the GetRandomVegetable helpers sample the
    /// living ones, and ChangedBiome swaps in a new empty list.
    /// </summary>
    public static List<Vegetable.VegetableStateManager> vegetablesPlanted = new();

    /// <summary>
    /// Enemies alive tonight; AddEnemy appends to it, and RemoveEnemy removes by instanceID and
    /// ends the night when the list empties after all spawns.
    /// </summary>
    public static List<Enemy> enemiesSpawned = new();

    /// <summary>
    /// Farm fields of the current biome, serialized by GetListOfFarmFieldsSerializable and matched
    /// by id in DeserializeListFarmFields.
    /// </summary>
    public static List<FarmField> listOfFarmFields = new();

    /// <summary>
    /// Copied from the argument of ChangeCurrentTime at each day or night switch.
    /// </summary>
    public static bool isOnDebt;

    /// <summary>
    /// Centre for GetRandomPointAroundHouse; the House component on its parent holds the hp that is
    /// saved and restored.
    /// </summary>
    public static GameObject houseTarget;

    public static GameControllerBehaviour gameControllerBehaviour; //referencia pra pegar variveis e coisas do game controller

    public static DatabasesController databasesController;

    /// <summary>
    /// Capped at MAX_QUESTS by AssignMission and AssignDailyMission, and filled from the save by
    /// FinishedBiomeInstantiate.
    /// </summary>
    public static List<MissionSerializable> currentMissionsList = new(); //armazena as misses q o jogador est/

    public static List<MissionSerializable> missionsCompletedList = new(); //armazena todas as misses que o jogador completou

    public static List<int> unlockedCustomizationsList = new(); //armazena todas as customizaes que o jogador completou

    public static int currentCustomization;

    public static float CAMERA_ANGLE = 45f;

    /// <summary>
    /// Starts at 1 and UnlockBoon adds each Experience tier's value; tiers worth 0.1 and 0.15 leave
    /// it at 1.25.
    /// </summary>
    public static float xpModifier = 1;
    
    public static float movementSpeedModifier = 1;

    /// <summary>
    /// Tier ids, one field per boon type: each holds the id of the last tier unlocked, or -1 for
    /// none, and GetNextBoonByType follows nextBuff from that entry.
    /// </summary>
    public static int currentXpBoonUnlocked = -1;
    public static int currentMovementSpeedBoonUnlocked = -1;
    public static int currentDomeHealthBoonUnlocked = -1;

    /// <summary>
    /// Integer, so UnlockBoon truncates each tier's float value before adding it: 0.9 adds nothing
    /// and 1.5 adds 1.
    /// </summary>
    public static int domeHealthModifier = 1;
    public static int currentHouseHeartBoonUnlocked = -1;
    public static int currentBerryHungerRestoreUnlocked = -1;
    public static int currentDroplingSpawnFromPlantUnlocked = -1;
    public static int currentCurrencyDroppedUnlocked = -1;
    public static int currentGlobalCooldownReductionUnlocked = -1;
    public static int currentGlobalPlantHealthUnlocked = -1;
    public static int currentReduceHungerAfterNightUnlocked = -1;
    public static int currentIncreaseInventoryUnlocked = -1;
    public static int currentIncreaseDropBaits = -1;
    public static int currentIncreaseDropResources = -1;
    public static int currentIncreaseXPCompost = -1;
    public static int currentIncreaseAmountWaterFromWell = -1;
    public static int currentIncreaseMaterialsYieldFromConstructions = -1;
    public static int currentIncreaseAttackSpeedEyeOfRauson = -1;
    public static int currentIncreaseXpStatues = -1;

    public static int currentReduceHungerCostCompleteConstructions = -1;

    public static int currentReduceCostCraftingPlanks = -1;

    public static int currentReduceCostCraftingBricks = -1;

    /// <summary>
    /// HUD for each player; the coop one stays null outside coop and is checked before the optional
    /// calls.
    /// </summary>
    public static HUD_Controller HUD_Controller_Player;
    public static HUD_Controller HUD_Controller_Coop;

    public static OptionsController options;

    public static List<UIWindow> currentUIWindowOpen = new();

    public static BiomeDatabaseEntry currentBiome;
    public static Biome currentBiomePrefab;

    public static DialogController dialogController;

    public static Mailbox mailbox;

    public static House house;

    /// <summary>
    /// Effect flags; bloodySoil alone makes IsRainingOrBloodySoil return true, whatever the
    /// weather.
    /// </summary>
    public static bool bloodySoil;
    public static bool overgrowth;
    public static bool hellfireTrail;

    public static float berryHungerRestoreModifier = 1;
    public static float droplingSpawnFromPlantModifier = 1;
    public static float currencyDroppedModifier = 1;
    /// <summary>
    /// Starts at 0 and is subtracted from the cooldown given to UsedSecondaryAttack and UsedDash; a
    /// cooldown of 5 with 0.5 here becomes 4.5.
    /// </summary>
    public static float globalCooldownReductionModifier = 0;
    public static float globalPlantHealthModifier = 1;
    public static float reduceHungerAfterNightModifier = 0;
    
    public static float increaseInventoryModifier = 1;

    public static float increaseDropBaitsModifier = 1;

    public static float increaseDropResourcesModifier = 1;

    public static float increaseXPCompostModifier = 1;

    public static float increaseAmountWaterFromWellModifier = 1;

    public static float increaseMaterialsYieldFromConstructionsModifier = 1;

    public static float increaseAttackSpeedEyeOfRausonModifier = 1;

    public static float increaseXpStatuesModifier = 0;

    public static float reduceHungerCostCompleteConstructionsModifier = 0;

    public static float reduceCostCraftingPlanksModifier = 0;

    public static float reduceCostCraftingBricksModifier = 0;

    /// <summary>
    /// Set by the HouseHeart boon and carried through the save.
    /// </summary>
    public static bool houseHeartUnlocked = false;

    /// <summary>
    /// Run currency: AddCurrency and UseCurrency change it and raise OnCurrencyChanged, while
    /// SetCurrencyAmount assigns it without raising the event.
    /// </summary>
    public static int currentCurrency;

    /// <summary>
    /// Sandrhino hit points are one pool set by InitializeSandrhino and drained by
    /// SandrhinoTookDamage; the CanSpawnCurrency flag makes the currency drop happen once per
    /// fight.
    /// </summary>
    public static bool sandrhinoIsAlive;
    public static bool sandrhinoCanSpawnCurrency = true;
    public static int sandrhinoBaseHp;
    public static int sandrhinoCurrentHp;

    /// <summary>
    /// Matriarch pool, kept the same way as the Sandrhino one by InitializeMatriarch and
    /// MatriarchTookDamage.
    /// </summary>
    public static bool matriarchIsAlive;
    public static bool matriarchCanSpawnCurrency = true;
    public static int matriarchBaseHp;
    public static int matriarchCurrentHp;

    /// <summary>
    /// Classes unlocked this run, each with its level and experience; UnlockClass looks them up by
    /// id and the class helpers look them up by classType.
    /// </summary>
    public static List<ClassUnlocked> classesUnlocked = new();

    public static Sprite currencysprite;

    /// <summary>
    /// Cap on active missions, enforced by AssignMission and AssignDailyMission.
    /// </summary>
    public const int MAX_QUESTS = 4;
    public const int SOULSTONES_COST_USE_PORTAL = 5;

    /// <summary>
    /// When earlyAccessPlayer is true, GetGameStateSerializable adds every early-access skin to the
    /// saved customizations.
    /// </summary>
    public static bool earlyAccessPlayer;
    public static bool newEarlyAccessPlayer;

    public delegate void CurrencyChangedHandler();

    /// <summary>
    /// Raised by AddCurrency, AddDarkCrystals, UseCurrency, UseCrystals and
    /// CallOnCurrencyChangedEvent, but not by SetCurrencyAmount.
    /// </summary>
    public static event CurrencyChangedHandler OnCurrencyChanged;

    public delegate void ListOfCostumesChangedHandler();

    /// <summary>
    /// Raised only when UnlockCustomization adds an id that was not yet in the list.
    /// </summary>
    public static event ListOfCostumesChangedHandler OnCostumeChanged;

    public delegate void ListOfBoonsChangedHandler();

    /// <summary>
    /// Raised by UnlockBoon only when the boon type matched one of its cases.
    /// </summary>
    public static event ListOfBoonsChangedHandler OnBoonsChanged;
    
    public delegate void EnemyDiedHandler();

    /// <summary>
    /// Raised by EnemyDied after the enemy has left enemiesSpawned, and by CastleGardensBatDied.
    /// </summary>
    public static event EnemyDiedHandler OnEnemyDied;

    public delegate void DaytimeChangedHandler(int time);

    /// <summary>
    /// Receives the new currentTime, 0 or 1, from ChangeCurrentTime through OnOnDaytimeChanged.
    /// </summary>
    public static event DaytimeChangedHandler OnDaytimeChanged;

    public delegate void BiomeChangedHandler();

    /// <summary>
    /// Raised by ChangedBiome after the plant and farm field lists have been replaced.
    /// </summary>
    public static event BiomeChangedHandler OnBiomeChanged;

    public delegate void ClassChangedHandler(bool unlockedClass);

    /// <summary>
    /// The argument tells listeners whether the change came from a fresh unlock through
    /// UnlockClass.
    /// </summary>
    public static event ClassChangedHandler OnClassChanged;

    public delegate void StatuesXpBoonUnlockedHandler(float value);

    /// <summary>
    /// Receives the value of the tier just unlocked, not the running total kept in
    /// increaseXpStatuesModifier.
    /// </summary>
    public static event StatuesXpBoonUnlockedHandler OnStatuesXpBoonUnlocked;

    public delegate void LanguageChangedHandler();

    public static event LanguageChangedHandler OnLanguageChangedHandler;

    public static int GetCurrentDay()
    {
        return currentDay;
    }
    
    /// <summary>
    /// Changes only the stored day; currentDayForSpawnMath and the per-day id counters stay as they
    /// are.
    /// </summary>
    public static void SetCurrentDay(int day)
    {
        currentDay = day;
    }
    
    public static int GetCurrentWeek()
    {
        return currentWeek;
    }
    
    public static void SetCurrentWeek(int week)
    {
        currentWeek = week;
    }

    /// <summary>
    /// Switches between day and night and records the debt flag; advancing the day counter is left
    /// to ChangeCurrentDay.
    /// </summary>
    public static void ChangeCurrentTime(bool playerIsOnDebt = false)
    {
        isOnDebt = playerIsOnDebt;

        // 0 becomes 1 and any other value becomes 0, so a bad value settles back to day.
        currentTime = currentTime == 0 ? 1 : 0;

        // Listeners hear the new time before the HUD day labels refresh.
        OnOnDaytimeChanged(currentTime);

        // The main HUD is refreshed without a null check, so HUD_Controller_Player must already be
        // assigned.
        HUD_Controller_Player.UpdateDayWeek();
        
        if(coopPlayer)
            HUD_Controller_Coop.UpdateDayWeek();
    }

    /// <summary>
    /// Advances the day, runs the week-boundary logic, ages every plant and clears the night's
    /// enemy counters, in that order.
    /// </summary>
    public static void ChangeCurrentDay()
    {
        // Both counters move together here; only currentDay drives the week maths below.
        currentDay++;
        currentDayForSpawnMath++;
        // With 7 days a week, days 8, 15 and 22 open a new week because each leaves a remainder of
        // 1; day 1 is excluded so the first day does not count. In BossRush, with 3, days 4, 7 and
        // 10 do.
        if (currentDay != 1 && (currentDay) % DAYS_OF_THE_WEEK == 1)
        {
            // On a week boundary the weekly mailbox refresh takes the place of the daily one,
            // except in Pacifist mode, where NewDay also runs below.
            mailbox.NewWeek();
            currentWeek++;
            // The branches exclude each other: in week 2 outside Pacifist only the post-Skully
            // dialog is queued, so that week's biome follow-ups are skipped.
            if (currentWeek == 2 && GameMode != GameMode.Pacifist)
            {
                gameControllerBehaviour.startDialogAfterSkully = true;
            }
            else if (currentBiome.type != BiomeType.CastleGardens && currentBiome.type != BiomeType.HellfirePlains && GameMode != GameMode.Pacifist)
            {
                // Dialog and mailbox notice run only for biome types not yet recorded in the
                // save's biomeTypePlayed list; a replayed biome only clears messageAboutBiome.
                if (!SaveStateBehaviour.instance.gameStateSave.gameStateSerializable.biomeTypePlayed.Contains(currentBiome.type))
                {
                    gameControllerBehaviour.startDialogAfterBoss = true;
                    mailbox.messageAboutBiome = false;
                    mailbox.biomeType = currentBiome.type;
                    mailbox.ShowNotificationOnMailbox();
                }
                else
                {
                    mailbox.messageAboutBiome = false;
                }
            }
            else if (currentBiome.type == BiomeType.CastleGardens && GameMode != GameMode.Pacifist)
            {
                // The post-Dracula dialog is queued only on the first play of Castle Gardens.
                if (!SaveStateBehaviour.instance.gameStateSave.gameStateSerializable.biomeTypePlayed.Contains(currentBiome.type))
                {
                    gameControllerBehaviour.startDialogAfterDracula = true;
                }
                // The thunderstorm is turned off at every Castle Gardens week boundary outside
                // Pacifist, whether or not the biome was played before.
                WeatherController.instance.DisableThunderstorm();
            }
            else if(currentBiome.type == BiomeType.HellfirePlains && GameMode != GameMode.Pacifist)
            {
                // The Matriarch animation is queued only on the first play of Hellfire Plains.
                if (!SaveStateBehaviour.instance.gameStateSave.gameStateSerializable.biomeTypePlayed.Contains(currentBiome.type))
                {
                    gameControllerBehaviour.startAfterMatriarchAnimation = true;
                }
            }


            // In Pacifist mode every branch above is skipped and the mailbox gets both the weekly
            // and the daily refresh.
            if (GameMode == GameMode.Pacifist)
            {
                mailbox.NewDay();
            }
        }
        else
        {
            mailbox.NewDay();
        }

        // Each plant receives the new day number to advance its own state.
        foreach (VegetableStateManager vegetableStateManager in vegetablesPlanted)
        {
            vegetableStateManager.NewDay(currentDay);
        }

        // Fresh per-day numbering; the day prefix keeps the ids unique across days.
        _enemyDayID = 0;
        _vegetableDayID = 0;
        
        // Also zeroes the behaviour's enemy totals and kill count before the next night.
        HideEnemiesRemaining();
    }

    /*Vegetables*/
    public static void AddVegetable(Vegetable.VegetableStateManager vegetable)
    {
        vegetablesPlanted.Add(vegetable);
    }

    public static void RemoveVegetable(Vegetable.VegetableStateManager vegetable)
    {
        // Removes by reference; a plant that is not in the list is ignored.
        vegetablesPlanted.Remove(vegetable);
    }

    /// <summary>
    /// Picks a random living plant with this item id, or returns null when none matches.
    /// </summary>
    public static Vegetable.Vegetable GetRandomVegetableById(int id)
    {
        List<VegetableStateManager> vegetableStateManagers = vegetablesPlanted.FindAll(delegate(VegetableStateManager x)
        {
            return x.vegetable.vegetableInformation.itemID == id && x.vegetable.IsAlive();
        } );
        
        if (vegetableStateManagers.Count == 0) return null;

        // The integer Random.Range leaves out its upper bound, so the index runs from 0 to Count
        // minus 1.
        return vegetableStateManagers[Random.Range(0, vegetableStateManagers.Count)].vegetable;
    }

    /// <summary>
    /// Like GetRandomVegetableById but over every living plant; returns null when none is alive.
    /// </summary>
    public static Vegetable.Vegetable GetRandomVegetable()
    {
        List<VegetableStateManager> vegetableStateManagers = vegetablesPlanted.FindAll(delegate(VegetableStateManager x)
        {
            return x.vegetable.IsAlive();
        } );
        
        if (vegetableStateManagers.Count == 0) return null;

        return vegetableStateManagers[Random.Range(0, vegetableStateManagers.Count)].vegetable;
    }

    /// <summary>
    /// True when at least one planted vegetable reports IsAlive.
    /// </summary>
    public static bool HasVegetablesAlive()
    {
        return vegetablesPlanted.FindAll(delegate(VegetableStateManager x) { return x.vegetable.IsAlive(); }).Count !=
               0;
    }
    /*Vegetables*/
    
    /*Enemies*/
    public static void AddEnemy(Enemy enemy)
    {
        // The null-conditional call skips the add when the list is null.
        enemiesSpawned?.Add(enemy);
    }

    /// <summary>
    /// Removes a dead enemy and decides what happens next: the night ends once the list is empty
    /// and spawning has finished, and otherwise a remaining boss may become enraged.
    /// </summary>
    private static void RemoveEnemy(Enemy enemy)
    {
        if(enemiesSpawned == null)
            return;
        // Matched by the instanceID string, such as "4_E_3", rather than by reference.
        Enemy enemyToRemove = enemiesSpawned.FirstOrDefault(x => x.instanceID == enemy.instanceID);

        // An enemy that is not in the list leaves everything unchanged, so a second removal of the
        // same enemy does nothing.
        if (enemyToRemove == null) return;

        enemiesSpawned.Remove(enemyToRemove);

        // End-of-night path, taken only when spawning has finished; an empty list between waves
        // falls through to the boss check, which finds no boss.
        if (enemiesSpawned.Count == 0 && allEnemiesWereSpawned)
        {
            // In Glowbug Forest, any BugBugEgg still on the map is hit with 1000 damage before the
            // return to day; null entries are skipped.
            if (currentBiome.type == BiomeType.GlowbugForest && gameControllerBehaviour.enemiesOnMap.Count > 0)
            {
                foreach (var enemyOnMap in gameControllerBehaviour.enemiesOnMap)
                {
                    if (enemyOnMap == null) continue;
                        
                    BugBugEgg bugBugEgg = enemyOnMap.GetComponent<BugBugEgg>();

                    if (bugBugEgg != null)
                    {
                        bugBugEgg.TakeDamage(1000, false);
                    }
                }
            }

            // Schedules the return to day, plays the no-more-enemies cue and fades the music out.
            gameControllerBehaviour.InvokeGetBackToDay();
            gameControllerBehaviour.soundController.PlayNoMoreEnemies();
            gameControllerBehaviour.MusicOBJ.GetComponent<PlayRandomClip>().FadeMusicOut();
            
            // Swaps the enemy counter for the go-to-day prompt on each HUD present.
            HUD_Controller_Player.HideEnemiesRemainingAndShowGoToDay();

            if (coopPlayer != null)
            {
                HUD_Controller_Coop.HideEnemiesRemainingAndShowGoToDay();
            }

            // Sets canGoToDay before the deferred popups open.
            CanAdvanceToDay();
            // Deferred level-up popups open now, once the night is over; each flag is cleared
            // first so the popup opens once.
            if (playerIsWatingToShowLevelUpPopup)
            {
                playerIsWatingToShowLevelUpPopup = false;
                gameControllerBehaviour.CanOpenLevelUpPopup(player.playerInformation);
            }

            if (coopIsWatingToShowLevelUpPopup && coopPlayer != null)
            {
                coopIsWatingToShowLevelUpPopup = false;
                gameControllerBehaviour.CanOpenLevelUpPopup(coopPlayer.playerInformation);
            }
        }
        else
        {
            // While the night goes on, the boss becomes enraged when it is the last enemy, or when
            // every other enemy left is one of its minions.
            Enemy boss = enemiesSpawned.Find(delegate(Enemy x) { return x.enemyInformation.boss; });
        
            if (boss != null)
            {
                // Example: a boss and two minions left enrages it; a boss, one minion and one
                // ordinary enemy does not.
                if (enemiesSpawned.Count == 1)
                {
                    boss.enemyInstance.SetEnragedBoss();
                }
                else
                {
                    if (enemiesSpawned.Find(delegate(Enemy x)
                        {
                            return x.enemyInformation.bossMinionEnemy == false && x.enemyInformation.boss == false;
                        }) == null)
                    {
                        boss.enemyInstance.SetEnragedBoss();
                    }
                }
            }
        }
    }

    /// <summary>
    /// Handles a kill: grants XP, drops soulscrap if flagged, removes the enemy (which may end the
    /// night), notifies listeners, then counts the kill and heals nearby plants for non-camp
    /// enemies.
    /// </summary>
    public static void EnemyDied(Enemies.Enemy enemy)
    {
        // Each player gets the full worthXpWhenKilled; the value is not split.
        player.playerInformation.AddExperience(enemy.enemyInformation.worthXpWhenKilled);

        if (coopPlayer != null)
        {
            coopPlayer.playerInformation.AddExperience(enemy.enemyInformation.worthXpWhenKilled);
        }

        // Enemies flagged this way drop 5 soulscrap.
        if (enemy.enemyInformation.spawnSoulscrapAfterDeath)
        {
            enemy.InstantiateSoulscrap(5);
        }
        
        // Runs before OnEnemyDied, so listeners already see the enemy gone from enemiesSpawned.
        RemoveEnemy(enemy);
        
        OnEnemyDied?.Invoke();

        // Camp enemies add nothing to the night's kill tally and trigger no plant healing.
        if (!enemy.enemyInformation.campEnemy)
        {
            // The kill tally feeds the killed-of-total counter that UpdateHUDEnemies pushes to the
            // HUDs.
            gameControllerBehaviour.enemiesKilledThisNight++;
            UpdateHUDEnemies();

            // Plants flagged healAdjacent heal once for each enemy that dies within their range.
            List<VegetableStateManager> bloodMaws =
                vegetablesPlanted.FindAll(delegate(VegetableStateManager x)
                {
                    return x.vegetable.vegetableInformation.healAdjacent;
                });
            if (bloodMaws.Count != 0)
            {
                foreach (var bloodMaw in bloodMaws.Where(bloodMaw => bloodMaw.vegetable.EnemyInRange(enemy.gameObject)))
                {
                    bloodMaw.vegetable.DoHeal();
                }
            }
        }
    }

    /// <summary>
    /// Does not call RemoveEnemy or change the night's kill tally; it only raises OnEnemyDied and
    /// gives each player a flat 10 XP.
    /// </summary>
    public static void CastleGardensBatDied()
    {
        OnEnemyDied?.Invoke();
        player.playerInformation.AddExperience(10);
        if (coopPlayer != null)
        {
            coopPlayer.playerInformation.AddExperience(10);
        }
    }

    /// <summary>
    /// Total is enemies per wave times waves plus boss minions; 5 per wave over 3 waves with 2
    /// minions gives 17.
    /// </summary>
    public static void UpdateHUDEnemies()
    {   
        int enemiesTotal = gameControllerBehaviour.totalNumberOfEnemies *
                           gameControllerBehaviour.totalNumberWavesThisNight + gameControllerBehaviour.numberBossMinions;

        // When the sum is 0 while Sandrhino or Matriarch lives, the total is forced to 1, so the
        // HUD never gets a zero total during those fights.
        if (sandrhinoIsAlive && enemiesTotal == 0)
            enemiesTotal = 1;

        if (matriarchIsAlive && enemiesTotal == 0)
            enemiesTotal = 1;
        
        // The third argument tells the HUD that one of the pooled bosses is alive.
        HUD_Controller_Player.UpdateEnemiesRemaining(gameControllerBehaviour.enemiesKilledThisNight, enemiesTotal, sandrhinoIsAlive || matriarchIsAlive);

        if (coopPlayer != null)
        {
            HUD_Controller_Coop.UpdateEnemiesRemaining(gameControllerBehaviour.enemiesKilledThisNight, enemiesTotal, sandrhinoIsAlive || matriarchIsAlive);
        }
    }

    /// <summary>
    /// Shows the enemy counter at the start of a night with the same total as UpdateHUDEnemies, but
    /// without the forced minimum for pooled bosses.
    /// </summary>
    public static void EnableAndPopulateEnemiesRemaining()
    {
        int enemiesTotal = gameControllerBehaviour.totalNumberOfEnemies * gameControllerBehaviour.totalNumberWavesThisNight + gameControllerBehaviour.numberBossMinions;

        HUD_Controller_Player.EnableAndPopulateEnemiesRemaining(enemiesTotal);
        
        if (coopPlayer != null)
        {
            HUD_Controller_Coop.EnableAndPopulateEnemiesRemaining(enemiesTotal);
        }
    }

    /// <summary>
    /// Clears the behaviour's per-night counters before hiding the HUD counter, so the next night's
    /// totals start from zero.
    /// </summary>
    public static void HideEnemiesRemaining()
    {
        gameControllerBehaviour.totalNumberOfEnemies = 0;
        gameControllerBehaviour.numberBossMinions = 0;
        gameControllerBehaviour.enemiesKilledThisNight = 0;
        
        // The main HUD is reset unconditionally and the coop one only when a coop player exists.
        HUD_Controller_Player.TurnOffAndResetEnemiesRemaining();
        
        if (coopPlayer != null)
        {
            HUD_Controller_Coop.TurnOffAndResetEnemiesRemaining();
        }
    }

    /// <summary>
    /// The counter is incremented first, so numbering starts at 1: the third enemy on day 4 gets
    /// "4_E_3".
    /// </summary>
    public static string GetEnemyInstanceID()
    {
        _enemyDayID++;

        string instanceId = currentDay.ToString() + "_E_" + _enemyDayID;
        
        return instanceId;
    }
    
    /// <summary>
    /// Same scheme with a "_V_" infix, for example "4_V_1", using its own counter.
    /// </summary>
    public static string GetVegetableInstanceID()
    {
        _vegetableDayID++;

        string instanceId = currentDay.ToString() + "_V_" + _vegetableDayID;
        
        return instanceId;
    }

    /// <summary>
    /// Retargets the enemies after this plant changes: an enemy with no target picks one, and an
    /// enemy aimed at this plant (compared by instanceID) picks again.
    /// </summary>
    public static void EnemiesChangeTarget(Vegetable.Vegetable vegetable)
    {
        foreach (Enemy enemy in enemiesSpawned)
        {
            // Destroyed or null entries in the list are skipped.
            if (enemy == null) continue;
            EnemyBehaviour enemyBehaviour = enemy.GetComponent<EnemyBehaviour>();
            if (enemyBehaviour.target == null)
            {
                enemyBehaviour.GetANewTarget();
            }
            // The target is checked again after the first retarget, so a new pick that landed on
            // this same plant triggers one more pick.
            if (enemyBehaviour.target != null && enemyBehaviour.target.GetComponent<Vegetable.Vegetable>() && enemyBehaviour.target.GetComponent<Vegetable.Vegetable>().instanceID.Equals(vegetable.instanceID))
            {
                enemyBehaviour.GetANewTarget();
            }
        }    
    }
    
    /// <summary>
    /// Same retarget rule for a scarecrow, with targets compared by GameObject reference.
    /// </summary>
    public static void EnemiesChangeTarget(Scarecrow scarecrow)
    {
        foreach (Enemy enemy in enemiesSpawned)
        {
            if (enemy == null) continue;

            EnemyBehaviour enemyBehaviour = enemy.GetComponent<EnemyBehaviour>();
            if (enemyBehaviour.target == null)
            {
                enemyBehaviour.GetANewTarget();
            }
            if (enemyBehaviour.target != null && enemyBehaviour.target == scarecrow.gameObject)
            {
                enemyBehaviour.GetANewTarget();
            }
        }
    }
    
    /// <summary>
    /// Same retarget rule for a force field, comparing the target's ForceField component with
    /// Equals.
    /// </summary>
    public static void EnemiesChangeTarget(ForceField forceField)
    {
        foreach (Enemy enemy in enemiesSpawned)
        {
            if (enemy == null) continue;

            EnemyBehaviour enemyBehaviour = enemy.GetComponent<EnemyBehaviour>();
            if (enemyBehaviour.target == null)
            {
                enemyBehaviour.GetANewTarget();
            }
            if (enemyBehaviour.target != null && enemyBehaviour.target.GetComponent<ForceField>() && enemyBehaviour.target.GetComponent<ForceField>().Equals(forceField))
            {
                enemyBehaviour.GetANewTarget();
            }
        }
    }
    /*Enemies*/

    /*OnDaytimeChanged*/
    public static void OnOnDaytimeChanged(int time)
    {
        // A C# event can only be invoked inside its own type, so this public wrapper lets code
        // outside the class raise OnDaytimeChanged.
        OnDaytimeChanged?.Invoke(time);
    }

    /// <summary>
    /// The only place in this class that sets canGoToDay.
    /// </summary>
    public static void CanAdvanceToDay()
    {
        canGoToDay = true;
    }
    /*OnDaytimeChanged*/

    /*House*/
    public static void HouseDamaged(int currentHp)
    {
        // Once the house is marked dead, later damage returns here, so the game-over sequence runs
        // once.
        if(gameControllerBehaviour.houseIsDead)
            return;
        
        // The bar refresh runs before the death check, so the final hit still shows on both HUDs.
        HUD_Controller_Player.UpdateHouseBar(currentHp, false, 0);
        
        if (coopPlayer)
            HUD_Controller_Coop.UpdateHouseBar(currentHp, false, 0);

        // Death path: plays the Lose animation on each vampire, flags a Glutton escape, shows game
        // over, tells the behaviour, and saves the need-to-choose state outside BossRush.
        if (currentHp <= 0)
        {
            gameControllerBehaviour.houseIsDead = true;
            player.vampireAnimator.SetBool("Lose",true);
            player.HouseIsDead();
            if (coopPlayer != null)
            {
                coopPlayer.vampireAnimator.SetBool("Lose",true);
                coopPlayer.HouseIsDead();
            }
            // The boss check reads the prefab queued for the night, not a live enemy.
            if(gameControllerBehaviour.bossPrefab != null && GameMode != GameMode.BossRush && gameControllerBehaviour.bossPrefab.GetComponent<Enemy>() != null && gameControllerBehaviour.bossPrefab.GetComponent<Enemy>().enemyInformation.bossName == Boss.Glutton)
            {
                showGluttonEscaped = true;
            }
            gameControllerBehaviour.gameOver.SetActive(true);
            gameControllerBehaviour.HouseDied();
            needToChooseAfterDeath = true;
            // BossRush deaths leave the save untouched; other modes write the death flags and save
            // at once.
            if (GameMode != GameMode.BossRush)
            {
                SaveStateBehaviour.instance.gameStateSave.gameStateSerializable.needToChooseAfterDeath = true;
                SaveStateBehaviour.instance.gameStateSave.diedInThisSave = true;
                SaveStateBehaviour.instance.SaveState();
            }
        }
    }
    
    /// <summary>
    /// Unlike HouseDamaged there is no dead-house check, so a heal still updates the bars after
    /// death.
    /// </summary>
    public static void HouseHealed(int currentHp)
    {
        HUD_Controller_Player.UpdateHouseBar(currentHp, true, 1);
        if (coopPlayer)
            HUD_Controller_Coop.UpdateHouseBar(currentHp, true, 1);
    }
    /*House*/
    
    /*For Player Logic*/
    internal static void PlayerHasSkillPointToUse(bool hasSkillPointsToUse, Player.Player playerInformation)
    {
        // The decision comes from playerInformation.skillPoints: 0 or less turns the notification
        // and level animation off, more turns them on, on the HUD whose player owns that Player
        // object.
        if (playerInformation.skillPoints <= 0)
        {
            if (coopPlayer != null && coopPlayer.playerInformation == playerInformation)
            {
                HUD_Controller_Coop.NotificationSkillPoint(false);
                HUD_Controller_Coop.AnimationSkillPointOnLevel(false);
            }

            // Both checks run independently, so a Player object shared by both controllers would
            // update both HUDs.
            if (player.playerInformation == playerInformation)
            {
                HUD_Controller_Player.NotificationSkillPoint(false);
                HUD_Controller_Player.AnimationSkillPointOnLevel(false);
            }
        }
        else
        {
            if (coopPlayer != null && coopPlayer.playerInformation == playerInformation)
            {
                HUD_Controller_Coop.NotificationSkillPoint(true);
                HUD_Controller_Coop.AnimationSkillPointOnLevel(true);
            }

            if (player.playerInformation == playerInformation)
            {
                HUD_Controller_Player.NotificationSkillPoint(true);
                HUD_Controller_Player.AnimationSkillPointOnLevel(true);
            }
        }
    }

    /// <summary>
    /// Static fields keep their values across scene loads, so the boon ids and the dome modifier
    /// are reset by hand; the other statics keep their values.
    /// </summary>
    public static void ReloadScene()
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex); //Reiniciar a cena

        // LoadScene finishes on a later frame, so these resets are in place before the new scene's
        // objects start.
        currentXpBoonUnlocked = -1;
        currentHouseHeartBoonUnlocked = -1;
        currentMovementSpeedBoonUnlocked = -1;
        currentDomeHealthBoonUnlocked = -1;
        domeHealthModifier = 1;
    }

    /// <summary>
    /// Puts the BlackOut overlay into its idle state through Animator bools; a missing overlay on
    /// the main canvas is skipped.
    /// </summary>
    public static void BlackOutStartIdle()
    {
        Transform blackOut = player.playerCanvas.transform.Find("BlackOut");
        if (blackOut != null)
        {
            blackOut.GetComponent<Animator>().SetBool("Open", false);
            blackOut.GetComponent<Animator>().SetBool("Idle", true);
        }

        if (coopPlayer)
        {
            GameObject blackOutCoop = coopPlayer.playerCanvas.transform.Find("BlackOut").gameObject;
            if (blackOutCoop != null)
            {
                blackOutCoop.GetComponent<Animator>().SetBool("Open", false);
                blackOutCoop.GetComponent<Animator>().SetBool("Idle", true);
            }
        }
    }

    /// <summary>
    /// Opens the BlackOut overlay on each canvas and clears Idle and Close, so the animator leaves
    /// the idle state.
    /// </summary>
    public static void BlackOutOpenIdle()
    {
        Transform blackOut = player.playerCanvas.transform.Find("BlackOut");
        if (blackOut != null)
        {
            blackOut.GetComponent<Animator>().SetBool("Open", true);
            blackOut.GetComponent<Animator>().SetBool("Idle", false);
            blackOut.GetComponent<Animator>().SetBool("Close", false);
        }

        if (coopPlayer)
        {
            GameObject blackOutCoop = coopPlayer.playerCanvas.transform.Find("BlackOut").gameObject;
            if (blackOutCoop != null)
            {
                blackOutCoop.GetComponent<Animator>().SetBool("Open", true);
                blackOutCoop.GetComponent<Animator>().SetBool("Idle", false);
                blackOutCoop.GetComponent<Animator>().SetBool("Close", false);
            }
        }
    }

    /// <summary>
    /// Does nothing until the behaviour reports the biome as loaded.
    /// </summary>
    public static void BlackOutOpenIdleForCoopOnly()
    {
        if (!gameControllerBehaviour.biomeLoaded)
        {
            return;
        }
        
        if (coopPlayer)
        {
            GameObject blackOutCoop = coopPlayer.playerCanvas.transform.Find("BlackOut").gameObject;
            if (blackOutCoop != null)
            {
                blackOutCoop.GetComponent<Animator>().SetBool("Open", true);
                blackOutCoop.GetComponent<Animator>().SetBool("Idle", false);
                blackOutCoop.GetComponent<Animator>().SetBool("Close", false);
            }
            
            // While any of these HUD minigame panels is active, the main canvas scales to width
            // (0); otherwise it blends width and height evenly (0.5).
            if (HUD_Controller_Player.wackOmole.gameObject.activeInHierarchy ||
                HUD_Controller_Player.alpinista.gameObject.activeInHierarchy ||
                HUD_Controller_Player.cupMixer.gameObject.activeInHierarchy ||
                HUD_Controller_Player.plinko.gameObject.activeInHierarchy ||
                HUD_Controller_Player.wheelOfFortune.gameObject.activeInHierarchy ||
                HUD_Controller_Player.broomRace.gameObject.activeInHierarchy)
            {
                player.playerCanvas.GetComponent<CanvasScaler>().matchWidthOrHeight = 0f;
            }
            else
            {
                player.playerCanvas.GetComponent<CanvasScaler>().matchWidthOrHeight = 0.5f;
            }
        }
    }

    /// <summary>
    /// Sets Close on each overlay; the coop one also clears Open, while the main one keeps whatever
    /// Open value it had.
    /// </summary>
    public static void BlackOutClose()
    {
        Transform blackOut = player.playerCanvas.transform.Find("BlackOut");
        if (blackOut != null)
        {
            blackOut.GetComponent<Animator>().SetBool("Close", true);
            blackOut.GetComponent<Animator>().SetBool("Idle", false);
        }
        
        if (coopPlayer != null)
        {
            GameObject blackOutCoop = coopPlayer.playerCanvas.transform.Find("BlackOut").gameObject;
            if (blackOutCoop != null)
            {
                blackOutCoop.GetComponent<Animator>().SetBool("Open", false);
                blackOutCoop.GetComponent<Animator>().SetBool("Close", true);
                blackOutCoop.GetComponent<Animator>().SetBool("Idle", false);
            }
        }
    }

    /// <summary>
    /// Clears only Close; Open and Idle are left as they are.
    /// </summary>
    public static void BlackOutOpen()
    {
        Transform blackOut = player.playerCanvas.transform.Find("BlackOut");
        if (blackOut != null)
        {
            blackOut.GetComponent<Animator>().SetBool("Close", false);
        }

        if (coopPlayer)
        {
            GameObject blackOutCoop = coopPlayer.playerCanvas.transform.Find("BlackOut").gameObject;
            if (blackOutCoop != null)
            {
                blackOutCoop.GetComponent<Animator>().SetBool("Close", false);
            }
        }
    }
    
    /*Mission*/
    public static bool PlayersHaveCompletedMissions()
    {
        // Counts only missionsCompletedList, not finished missions still held in
        // currentMissionsList.
        return missionsCompletedList.Count != 0;
    }

    /// <summary>
    /// Adds the mission with database id 32 and opens the quest window; this path does not apply
    /// the MAX_QUESTS cap.
    /// </summary>
    public static void AddFirstMissionSurvive7Nights()
    {
        // An id missing from the database is a silent no-op.
        MissionsDatabaseEntry missionToAdd = databasesController.GetMissionById(32);
        if (missionToAdd == null)
        {
            return;
        }

        MissionSerializable missionSerializable = GetSerializableMission(missionToAdd);

        if (currentMissionsList == null)
            currentMissionsList = new List<MissionSerializable>();

        // Contains relies on MissionSerializable's equality against a freshly built object.
        if (currentMissionsList.Contains(missionSerializable))
        {
            return;
        }

        currentMissionsList.Add(missionSerializable);
        UpdateQuestsWindow();
        OpenQuestWindow();
    }

    /// <summary>
    /// Adds a mission by id, then optionally opens the quest window, starts a random pre-quest
    /// dialog, and credits items the players already hold for requests flagged
    /// verifyInventoryFirst.
    /// </summary>
    public static void AssignMission(int id, bool showQuestWindow = true)
    {
        // An unknown id returns before anything changes.
        MissionsDatabaseEntry missionToAdd = databasesController.GetMissionById(id);
        if (missionToAdd == null)
        {
            return;
        }

        MissionSerializable missionSerializable = GetSerializableMission(missionToAdd);

        if (currentMissionsList == null)
            currentMissionsList = new List<MissionSerializable>();

        // Duplicate and full-list checks both come before the add, so a rejected mission leaves
        // the list and UI untouched.
        if (currentMissionsList.Contains(missionSerializable))
        {
            return;
        }

        // With 4 missions active, the fifth request is dropped without notice.
        if (currentMissionsList.Count >= MAX_QUESTS)
        {
            return;
        }

        currentMissionsList.Add(missionSerializable);
        UpdateQuestsWindow();
        // Passing false adds the mission quietly without opening the quest window.
        if (showQuestWindow)
            OpenQuestWindow();

        // The dialog starts after the mission is listed.
        if (missionToAdd.hasRandomDialogBefore)
        {
            dialogController.StartDialog(databasesController.GetRandomDialogBeforeQuest());
        }

        // Each inventory stack matching a verifyInventoryFirst request's item type and resource
        // type is reported as a Collect action with the stack's amount, as though just picked up.
        foreach (var request in missionToAdd.missionRequest)
        {
            if (request.verifyInventoryFirst)
            {
                InventoryItem item = request.item;
                foreach (var playerItem in player.inventory.itemList)
                {
                    if (playerItem.itemType == item.itemType && playerItem.resourceType == item.resourceType)
                    {
                        PlayerDidAnAction(MissionActionType.Collect, player, playerItem);
                    }
                }

                // The coop inventory is checked too when a coop player exists.
                if (coopPlayer != null)
                {
                    foreach (var playerItem in coopPlayer.inventory.itemList)
                    {
                        if (playerItem.itemType == item.itemType && playerItem.resourceType == item.resourceType)
                        {
                            PlayerDidAnAction(MissionActionType.Collect, player, playerItem);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Closes a mission: returns false if it is unknown or not active; otherwise removes it from
    /// currentMissionsList, hands out every reward and returns true.
    /// </summary>
    public static bool MissionAccomplished(int id, PlayerController playerController)
    {
        MissionsDatabaseEntry mission = databasesController.GetMissionById(id);

        if (mission == null)
            return false;

        // Matched by id, so whichever entry with that id comes first is the one removed.
        MissionSerializable missionOnCurrentList =
            currentMissionsList.FirstOrDefault(x => x.id == mission.id);

        if (missionOnCurrentList == null)
        {
            return false;
        }

        if (missionsCompletedList == null)
            missionsCompletedList = new List<MissionSerializable>();

        // Removal comes before the rewards, so nothing the rewards trigger finds this mission
        // still active.
        currentMissionsList.Remove(missionOnCurrentList);

        // Missions with a dialog after completion, or a random dialog before the reward, hand out
        // XP with canOpenLevelUpPopup false, so no level-up popup opens during the dialog.
        foreach (var reward in mission.rewards)
        {
            if(mission.hasDialogAftherThisMissionIsCompleted)
                GiveReward(reward, playerController, false);
            else if (mission.hasRandomDialogBeforeReceiveReward)
                GiveReward(reward, playerController, false);
            else
                GiveReward(reward, playerController);
        }

        // Only missions flagged as tutorial raise tutorialMissionDone.
        if (mission.tutorialMission)
        {
            tutorialMissionDone++;
        }

        // The quest window is refreshed to drop the finished mission.
        UpdateQuestsWindow();
        return true;
    }

    /// <summary>
    /// Picks a random weekly mission and adds it, with no duplicate check and no MAX_QUESTS cap,
    /// then opens the quest windows and adds a notification to the main HUD.
    /// </summary>
    public static void AssignWeeklyMission()
    {
        // A null pick, meaning the database returned nothing, leaves the game unchanged.
        MissionsDatabaseEntry missionToAdd = databasesController.GetRandomWeeklyMissions();
        if (missionToAdd == null)
        {
            return;
        }

        MissionSerializable missionSerializable = GetSerializableMission(missionToAdd);

        if (currentMissionsList == null)
            currentMissionsList = new List<MissionSerializable>();

        currentMissionsList.Add(missionSerializable);

        UpdateQuestsWindow();
        // The window is toggled only when closed, so an open window stays open.
        if (!HUD_Controller_Player.questWindowisOpen) HUD_Controller_Player.ToggleQuestWindow();
        if (coopPlayer != null)
        {
            if (!HUD_Controller_Coop.questWindowisOpen) HUD_Controller_Coop.ToggleQuestWindow();
        }

        if (missionToAdd.hasRandomDialogBefore)
        {
            dialogController.StartDialog(databasesController.GetRandomDialogBeforeQuest());
        }

        // The main HUD gets notification code 1 for the new mission.
        HUD_Controller_Player.AddQuestNotification(missionSerializable.id, 1);
    }

    /// <summary>
    /// Like AssignWeeklyMission but capped at MAX_QUESTS; returns false when no mission was picked
    /// or the list is full, and true once the mission is added.
    /// </summary>
    public static bool AssignDailyMission()
    {
        // The random pick happens before the cap check, so a full list still draws a mission and
        // then discards it.
        MissionsDatabaseEntry missionToAdd = databasesController.GetRandomDailyMissions();
        if (missionToAdd == null)
        {
            return false;
        }

        MissionSerializable missionSerializable = GetSerializableMission(missionToAdd);

        if (currentMissionsList == null)
            currentMissionsList = new List<MissionSerializable>();

        // With 4 active missions the daily mission is not added and false is returned.
        if (currentMissionsList.Count >= MAX_QUESTS)
        {
            return false;
        }
        
        currentMissionsList.Add(missionSerializable);

        UpdateQuestsWindow();
        if (!HUD_Controller_Player.questWindowisOpen) HUD_Controller_Player.ToggleQuestWindow();
        if (coopPlayer != null)
        {
            if (!HUD_Controller_Coop.questWindowisOpen) HUD_Controller_Coop.ToggleQuestWindow();
        }

        if (missionToAdd.hasRandomDialogBefore)
        {
            dialogController.StartDialog(databasesController.GetRandomDialogBeforeQuest());
        }

        // Same code 1 notification on the main HUD as in AssignWeeklyMission.
        HUD_Controller_Player.AddQuestNotification(missionSerializable.id, 1);
        return true;
    }

    /// <summary>
    /// Forces the quest window shut on each HUD present, whatever its state.
    /// </summary>
    public static void CloseQuestWindow()
    {
        HUD_Controller_Player.ForceCloseQuestWindow();
        if (coopPlayer != null)
        {
            HUD_Controller_Coop.ForceCloseQuestWindow();
        }
    }

    /// <summary>
    /// Opens only windows that are closed, since ToggleQuestWindow on an open window would close
    /// it.
    /// </summary>
    public static void OpenQuestWindow()
    {
        if (!HUD_Controller_Player.questWindowisOpen) HUD_Controller_Player.ToggleQuestWindow();
        if (coopPlayer != null)
        {
            if (!HUD_Controller_Coop.questWindowisOpen) HUD_Controller_Coop.ToggleQuestWindow();
        }
    }

    /// <summary>
    /// Builds the saved progress for a mission: four lists, each with one slot per request, where
    /// index i belongs to missionRequest[i].
    /// </summary>
    public static MissionSerializable GetSerializableMission(MissionsDatabaseEntry mission)
    {
        MissionSerializable missionSerializable = new MissionSerializable
        {
            id = mission.id,
            countId = new List<int>(),
            countAction = new List<int>(),
            requestId = new List<int>(),
            requestComplete = new List<bool>(),
            tutorialMission = mission.tutorialMission
        };

        // With three requests, requestId becomes [0,1,2] and requestComplete becomes
        // [false,false,false].
        for (var index = 0; index < mission.missionRequest.Count; index++)
        {
            missionSerializable.requestId.Add(index);
            missionSerializable.requestComplete.Add(false);
        }

        // countId becomes [0,1,2] and countAction becomes [0,0,0]; the PlayerDidAnAction overloads
        // then index countAction by request position.
        for (var index = 0; index < mission.missionRequest.Count; index++)
        {
            missionSerializable.countId.Add(index);
            missionSerializable.countAction.Add(0);
        }

        return missionSerializable;
    }

    /// <summary>
    /// Hands one reward to the players: XP goes to both players, currency goes to the run total,
    /// and other items go to the given controller's inventory or, when it is full, to the mailbox
    /// or the ground.
    /// </summary>
    public static void GiveReward(Reward reward, PlayerController playerController, bool canOpenLevelUpPopup = true, int randomAmount = -1, bool isOnMailbox = true)
    {
        switch (reward.rewardType)
        {
            case RewardType.Experience:
                // playerController is not used for XP; both players always receive the full
                // amount.
                player.playerInformation.AddExperience(reward.amount, canOpenLevelUpPopup);

                if (coopPlayer != null)
                {
                    coopPlayer.playerInformation.AddExperience(reward.amount, canOpenLevelUpPopup);
                }
                
                break;
            case RewardType.InventoryItem:
                InventoryItem newInventoryItem = new InventoryItem() {itemType = InventoryItem.ItemType.None};

                // randomAmount -1 means none was given, so the amount comes from the reward; any
                // other value is used as is.
                int randomizedAmount = randomAmount;
                if (randomAmount == -1)
                {
                    randomizedAmount = reward.amount;
                    if (reward.amountIsMaxForRandom)
                    {
                        // The integer Random.Range leaves out its maximum, hence the +1: MinAmount
                        // 2 with amount 5 yields 2, 3, 4 or 5.
                        randomizedAmount = UnityEngine.Random.Range(reward.MinAmount, reward.amount + 1);
                    }
                }

                // Item types without a case stay None and are skipped by the check below, so such
                // a reward gives nothing.
                switch (reward.inventoryType)
                {
                    case InventoryItem.ItemType.Seed:
                        newInventoryItem = GetSeedInventoryItem(reward.vegetable, randomizedAmount);
                        break;
                    case InventoryItem.ItemType.Vegetable:
                        newInventoryItem = GetVegetableInventoryItem(reward.vegetable, randomizedAmount);
                        break;
                    case InventoryItem.ItemType.Resource:
                        newInventoryItem = GetResourceInventoryItem(reward.resourceType, randomizedAmount);
                        break;
                    case InventoryItem.ItemType.Bait:
                        newInventoryItem = GetBaitInventoryItem(reward.resourceType, randomizedAmount);
                        break;
                    // Currency goes straight into currentCurrency rather than the inventory, and
                    // its notification is shown here because the inventory step below skips it.
                    case InventoryItem.ItemType.Currency:
                        AddCurrency(randomizedAmount);
                        newInventoryItem = new InventoryItem()
                            {itemType = InventoryItem.ItemType.Currency, amount = randomizedAmount};
                        if (playerController == player)
                        {
                            HUD_Controller_Player.AddItemNotification(newInventoryItem);
                        }
                        else if (playerController == coopPlayer)
                        {
                            HUD_Controller_Coop.AddItemNotification(newInventoryItem);
                        }

                        break;
                    case InventoryItem.ItemType.LootBox:
                        newInventoryItem = GetBoxInventoryItem(reward.resourceType, randomizedAmount);
                        break;
                    case InventoryItem.ItemType.CarnivalInvitation:
                        newInventoryItem = GetCarnivalInvitationItem(randomizedAmount);
                        break;
                    case InventoryItem.ItemType.CarnivalBox:
                        newInventoryItem = GetCarnivalBoxInventoryItem(reward.resourceType);
                        break;
                    case InventoryItem.ItemType.CarnivalTicket:
                        newInventoryItem = GetCarnivalTicketItem(randomizedAmount);
                        break;
                }

                // Only real, non-currency items go through the inventory.
                if (newInventoryItem.itemType != InventoryItem.ItemType.None &&
                    newInventoryItem.itemType != InventoryItem.ItemType.Currency)
                {
                    // AddItem returning false means the item did not fit; the item then goes to
                    // the mailbox or is dropped at the player.
                    if (playerController.inventory.AddItem(newInventoryItem, false))
                    {
                        if (playerController == player)
                        {
                            HUD_Controller_Player.AddItemNotification(newInventoryItem);
                        }
                        else if (playerController == coopPlayer)
                        {
                            HUD_Controller_Coop.AddItemNotification(newInventoryItem);
                        }
                    }
                    else
                    {
                        // isOnMailbox passes the original reward to the mailbox rather than the
                        // built item.
                        if (isOnMailbox)
                        {
                            mailbox.InstantiateInventoryItem(reward);
                        }
                        else
                        {
                            playerController.InstantiateInventoryItem(newInventoryItem);
                        }
                    }
                }

                break;
        }
    }

    /// <summary>
    /// Advances the first matching plain Action request in each active mission by one; several
    /// missions can advance from one action, but each mission advances at most one request per
    /// call.
    /// </summary>
    public static void PlayerDidAnAction(MissionActionType missionAction, PlayerController playerController)
    {
        foreach (var mission in currentMissionsList)
        {
            MissionsDatabaseEntry missionOnDatabase = databasesController.GetMissionById(mission.id);
            if (missionOnDatabase == null) continue;
            
            foreach (var request in missionOnDatabase.missionRequest)
            {
                // Only Action requests are considered; other request types are skipped.
                if (request.missionRequestType != MissionRequestType.Action)
                    continue;

                if (request.missionActionType == missionAction)
                {
                    // The request's position is the index into the mission's count lists built by
                    // GetSerializableMission.
                    var index = missionOnDatabase.missionRequest.IndexOf(request);

                    if (mission.countId == null) continue;

                    // A request whose count already equals amountRequested is skipped, and the
                    // search moves on to the mission's next matching request.
                    if (mission.countAction[missionOnDatabase.missionRequest.IndexOf(request)] == request.amountRequested) continue;

                    MissionActionCompleted(playerController, missionOnDatabase, request, mission, index);

                    // Stops after the first request advanced in this mission.
                    break;
                }
            }
        }

        // Refreshes the quest window once per call, even when nothing matched.
        UpdateQuestsWindow();
    }

    /// <summary>
    /// Vegetable variant: a request naming a vegetable needs the same itemID, a request with none
    /// accepts any vegetable, and resource item requests are excluded.
    /// </summary>
    public static void PlayerDidAnAction(MissionActionType missionAction, PlayerController playerController, VegetableDatabaseEntry vegetable)
    {
        foreach (var mission in currentMissionsList)
        {
            MissionsDatabaseEntry missionOnDatabase = databasesController.GetMissionById(mission.id);
            if (missionOnDatabase == null) continue;
            
            foreach (var request in missionOnDatabase.missionRequest)
            {
                if (request.missionRequestType != MissionRequestType.Action)
                    continue;

                // The resource exclusion reads request.item.itemType, so a request without an item
                // would throw here.
                if (request.missionActionType == missionAction && request.item.itemType != InventoryItem.ItemType.Resource)
                {
                    if(request.vegetablesRequested != null && request.vegetablesRequested.itemID != vegetable.itemID)
                        continue;
                    
                    var index = missionOnDatabase.missionRequest.IndexOf(request);

                    if (mission.countId == null) continue;

                    if (mission.countAction[missionOnDatabase.missionRequest.IndexOf(request)] ==
                        request.amountRequested) continue;
                    
                    MissionActionCompleted(playerController, missionOnDatabase, request, mission, index);

                    break;
                }
            }
        }

        UpdateQuestsWindow();
    }

    /// <summary>
    /// Item variant: advances by the item's amount instead of 1, so picking up a stack of 4 counts
    /// as 4.
    /// </summary>
    public static void PlayerDidAnAction(MissionActionType missionAction, PlayerController playerController, InventoryItem item)
    {
        foreach (var mission in currentMissionsList)
        {
            MissionsDatabaseEntry missionOnDatabase = databasesController.GetMissionById(mission.id);
            if (missionOnDatabase == null) continue;
            
            foreach (var request in missionOnDatabase.missionRequest)
            {
                if (request.missionRequestType != MissionRequestType.Action)
                    continue;
                
                if (request.missionActionType == missionAction)
                {
                    // Matches when the request has no item, or when the item types match and, for
                    // Seed or Vegetable, the vegetable ids match and, for Resource or Bait, the
                    // resource types match; a Seed request for carrots matches only carrot seeds.
                    if (request.item == null || (request.item.itemType == item.itemType &&
                                                 (request.item.itemType != InventoryItem.ItemType.Seed &&
                                                  request.item.itemType != InventoryItem.ItemType.Vegetable ||
                                                  request.item.vegetable.itemID ==
                                                  item.vegetable.itemID)
                                                 && (request.item.itemType != InventoryItem.ItemType.Resource &&
                                                     request.item.itemType != InventoryItem.ItemType.Bait ||
                                                     request.item.resourceType ==
                                                     item.resourceType)))
                    {
                        var index = missionOnDatabase.missionRequest.IndexOf(request);

                        if (mission.countId != null)
                        {
                            if (mission.countAction[missionOnDatabase.missionRequest.IndexOf(request)] !=
                                request.amountRequested)
                            {
                                // The full stack amount is added, so a count can pass
                                // amountRequested in one step; later calls then skip it only if it
                                // equals the target exactly.
                                MissionActionCompleted(playerController, missionOnDatabase, request, mission, index, item.amount);
                                break;
                            }
                        }
                    }
                }
            }
        }

        UpdateQuestsWindow();
    }

    /// <summary>
    /// Resource variant: adds one to the first request in each mission whose resource matches, with
    /// the counting done inline rather than through MissionActionCompleted.
    /// </summary>
    public static void PlayerDidAnAction(MissionActionType missionAction, PlayerController playerController, InventoryItem.ResourceType resourceType)
    {
        foreach (var mission in currentMissionsList)
        {
            MissionsDatabaseEntry missionOnDatabase = databasesController.GetMissionById(mission.id);
            if (missionOnDatabase == null) continue;
            
            foreach (var request in missionOnDatabase.missionRequest)
            {
                if (request.missionRequestType != MissionRequestType.Action)
                    continue;

                if (request.missionActionType == missionAction && request.resource == resourceType)
                {
                    var index = missionOnDatabase.missionRequest.IndexOf(request);
                    
                    if (mission.countId == null) continue;

                    // A count already at amountRequested is left alone.
                    if (mission.countAction[index] == request.amountRequested) continue;

                    mission.countAction[index]++;

                    // Completing the request here checks the whole mission but posts no HUD quest
                    // notification, unlike MissionActionCompleted.
                    if (mission.countAction[index] >= request.amountRequested && !mission.requestComplete[index])
                    {
                        mission.requestComplete[index] = true;

                        VerifyIfMissionIsCompleted(mission, playerController);
                    }

                    break;
                }
            }
        }

        UpdateQuestsWindow();
    }
    
    /// <summary>
    /// Reward item variant: requests are matched to the database entry by reference.
    /// </summary>
    public static void PlayerDidAnAction(MissionActionType missionAction, PlayerController playerController, RewardItemDatabaseEntry rewardItem)
    {
        foreach (var mission in currentMissionsList)
        {
            MissionsDatabaseEntry missionOnDatabase = databasesController.GetMissionById(mission.id);
            if (missionOnDatabase == null) continue;
            
            foreach (var request in missionOnDatabase.missionRequest)
            {
                if (request.missionRequestType != MissionRequestType.Action)
                    continue;

                if (request.missionActionType == missionAction && request.rewardItem == rewardItem)
                {
                    var index = missionOnDatabase.missionRequest.IndexOf(request);

                    if (mission.countId == null) continue;

                    if (mission.countAction[missionOnDatabase.missionRequest.IndexOf(request)] == request.amountRequested) continue;

                    MissionActionCompleted(playerController, missionOnDatabase, request, mission, index);

                    break;
                }
            }
        }

        UpdateQuestsWindow();
    }

    /// <summary>
    /// Enemy variant: requests are matched to the EnemyDatabaseEntry by reference, and each kill
    /// adds one.
    /// </summary>
    public static void PlayerDidAnAction(MissionActionType missionAction, PlayerController playerController, EnemyDatabaseEntry enemy)
    {
        foreach (var mission in currentMissionsList)
        {
            MissionsDatabaseEntry missionOnDatabase = databasesController.GetMissionById(mission.id);
            if (missionOnDatabase == null) continue;
            
            foreach (var request in missionOnDatabase.missionRequest)
            {
                if (request.missionRequestType != MissionRequestType.Action)
                    continue;

                if (request.missionActionType == missionAction && request.enemyDatabaseEntry == enemy)
                {
                    var index = missionOnDatabase.missionRequest.IndexOf(request);

                    if (mission.countId == null) continue;
                    
                    if (mission.countAction[missionOnDatabase.missionRequest.IndexOf(request)] ==
                        request.amountRequested) continue;
                    
                    MissionActionCompleted(playerController, missionOnDatabase, request, mission, index);

                    break;
                }
            }
        }

        UpdateQuestsWindow();
    }
    
    /*Mission*/

    private static void MissionActionCompleted(PlayerController playerController, MissionsDatabaseEntry databaseMission,
        Request request, MissionSerializable missionSerializable, int index, int amount = 1)
    {
        // Adds the amount, and marks the request complete once the count reaches its target for
        // the first time.
        missionSerializable.countAction[index] += amount;

        // Example: target 10, count 8, adding 4 gives 12, which completes the request; the
        // completion flag keeps this from running again.
        if (missionSerializable.countAction[index] >= request.amountRequested &&
            !missionSerializable.requestComplete[index])
        {
            missionSerializable.requestComplete[index] = true;

            // The main HUD gets code 3 when the whole mission is now done and code 2 when only
            // this request is.
            if (VerifyIfMissionIsCompleted(missionSerializable, playerController))
            {
                HUD_Controller_Player.AddQuestNotification(missionSerializable.id, 3);
            }
            else
            {
                HUD_Controller_Player.AddQuestNotification(missionSerializable.id, 2);
            }
        }
    }

    /// <summary>
    /// Null-safe check that every request is complete; a null mission or a null requestComplete
    /// list counts as not completed.
    /// </summary>
    public static bool IsMissionCompleted(MissionSerializable missionOnCurrentList)
    {
        if (missionOnCurrentList?.requestComplete == null)
            return false;
        
        // A mission with no requests has an empty list and counts as completed.
        if (missionOnCurrentList.requestComplete.Any(request => !request))
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// When every request is complete, hands the mission to the mailbox and flags its notification;
    /// the mission stays in currentMissionsList until MissionAccomplished removes it.
    /// </summary>
    public static bool VerifyIfMissionIsCompleted(MissionSerializable missionOnCurrentList, PlayerController playerController)
    {
        if (missionOnCurrentList.requestComplete.Any(request => !request))
        {
            return false;
        }

        // The controller is passed so the mailbox knows which player finished the mission.
        mailbox.AddMissionToList(missionOnCurrentList, playerController);
        mailbox.ShowNotificationOnMailbox();

        return true;
    }

    /// <summary>
    /// Returns unfinished missions newest first, with every non-weekly mission before every weekly
    /// one.
    /// </summary>
    public static List<MissionSerializable> GetMissionsNotCompleted()
    {
        var missions = currentMissionsList
            .Where(mission => !IsMissionCompleted(mission))
            .ToList();

        List<MissionSerializable> allMissions = new List<MissionSerializable>();
        
        // Active [A daily, B weekly, C daily] becomes [C, B, A] after the reverse, and the two
        // passes below give [C, A, B].
        missions.Reverse();
        // Assumes every id still resolves in the database; a missing entry would throw on the
        // weeklyMission read.
        foreach (var mission in missions)
        {
            var m = databasesController.GetMissionById(mission.id);
            if (!m.weeklyMission)
            {
                allMissions.Add(mission);
            }
        }
        foreach (var mission in missions)
        {
            var m = databasesController.GetMissionById(mission.id);
            if (m.weeklyMission)
            {
                allMissions.Add(mission);
            }
        }

        return allMissions;
    }

    /// <summary>
    /// Refreshes the quest window on each HUD present.
    /// </summary>
    public static void UpdateQuestsWindow()
    {
        HUD_Controller_Player.UpdateQuestWindow();
        if (coopPlayer != null)
        {
            HUD_Controller_Coop.UpdateQuestWindow();
        }
    }

    /// <summary>
    /// Hides the health canvas of every plant whose square belongs to the field with this id.
    /// </summary>
    public static void HidePlantsHP(FarmField currentSquareFarmField)
    {
        foreach (VegetableStateManager vegetableStateManager in vegetablesPlanted)
        {
            if (vegetableStateManager.vegetable.CurrentSquare.farmField.id == currentSquareFarmField.id)
            {
                vegetableStateManager.vegetable.hp_Canvas.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Shows the health canvas again for plants on the field with this id.
    /// </summary>
    public static void ShowPlantsHP(FarmField currentSquareFarmField)
    {
        foreach (VegetableStateManager vegetableStateManager in vegetablesPlanted)
        {
            if (vegetableStateManager.vegetable.CurrentSquare.farmField.id == currentSquareFarmField.id)
            {
                vegetableStateManager.vegetable.hp_Canvas.gameObject.SetActive(true);
            }
        }
    }

    public static void ShowPlantsHP()
    {
        foreach (VegetableStateManager vegetableStateManager in vegetablesPlanted)
        {
            if (vegetableStateManager.vegetable.CurrentSquare.farmField.hasForceFieldActivated)
            {
            }
        }
    }

    /// <summary>
    /// Refreshes the XP bar on each HUD present; a value of 0 refreshes the bar without the
    /// increase popup.
    /// </summary>
    public static void UpdateXpBar(int value)
    {
        if (HUD_Controller_Player != null)
        {
            HUD_Controller_Player.UpdateXPbar();
            if (value != 0)
            {
                HUD_Controller_Player.PopupXPIncrease(value);
            }
        }

        if (HUD_Controller_Coop != null)
        {
            HUD_Controller_Coop.UpdateXPbar();
            if (value != 0)
            {
                HUD_Controller_Coop.PopupXPIncrease(value);
            }
        }
    }

    /// <summary>
    /// The controller argument picks the HUD, so a coop player's thirst never shows on the main
    /// HUD.
    /// </summary>
    public static void UpdateThirstBar(int value, bool isIncreasing, Player.PlayerController player)
    {
       
        if (player.isCoopPlayer)
        {
            HUD_Controller_Coop.UpdateThirstBar(value, isIncreasing);
        }
        else
        {
            HUD_Controller_Player.UpdateThirstBar(value, isIncreasing);
        }

    }

    /// <summary>
    /// Runs each present HUD's own initialization; the main HUD must be assigned.
    /// </summary>
    public static void InitializeHUD()
    {
        HUD_Controller_Player.InitializeHUD();
        
        if (HUD_Controller_Coop != null)
        {
            HUD_Controller_Coop.InitializeHUD();
        }
    }

    /// <summary>
    /// Same as the day label refresh in ChangeCurrentTime, but the coop HUD is checked for null
    /// itself rather than coopPlayer.
    /// </summary>
    public static void UpdateDayWeek()
    {
        HUD_Controller_Player.UpdateDayWeek();
        
        if (HUD_Controller_Coop != null)
        {
            HUD_Controller_Coop.UpdateDayWeek();
        }
    }

    /// <summary>
    /// Sends the attack cue to the HUD of whichever player attacked.
    /// </summary>
    public static void UsedAttack(Player.PlayerController playerController)
    {
        if (playerController.isCoopPlayer)
            HUD_Controller_Coop.UsedAttack();
        else
            HUD_Controller_Player.UsedAttack();
    }

    /// <summary>
    /// The global cooldown reduction is taken off before the HUD sees the value; the result is not
    /// clamped, so a large reduction can go below zero.
    /// </summary>
    public static void UsedSecondaryAttack(Player.PlayerController playerController, float cooldown)
    {
        cooldown -= globalCooldownReductionModifier;
        if (playerController.isCoopPlayer)
            HUD_Controller_Coop.UsedSecondaryAttack(cooldown);
        else
            HUD_Controller_Player.UsedSecondaryAttack(cooldown);
    }

    /// <summary>
    /// Same reduction as UsedSecondaryAttack, applied to dash cooldowns.
    /// </summary>
    public static void UsedDash(Player.PlayerController playerController, float cooldown)
    {
        cooldown -= globalCooldownReductionModifier;
        if (playerController.isCoopPlayer)
            HUD_Controller_Coop.UsedDash(cooldown);
        else
            HUD_Controller_Player.UsedDash(cooldown);
    }
    
    /// <summary>
    /// Switches cursor and pointer visuals between gamepad and mouse for the player behind this
    /// PlayerInput, and records the shared flag.
    /// </summary>
    public static void PlayerIsPlayingWithGamepad(bool isPlayingWithGamepad, PlayerInput playerInput)
    {
        // Recorded before the null checks below, so the flag is updated even when the behaviour is
        // missing.
        playerIsPlayingWithGamepad = isPlayingWithGamepad;
        
        PlayerController playerController = playerInput.gameObject.GetComponent<PlayerController>();
        
        if (isPlayingWithGamepad)
        {
            // Gamepad: hides the OS cursor and shows the on-screen gamepad cursor and the player's
            // arrow pointer, if the behaviour and cursor exist.
            Cursor.visible = false;
            if(gameControllerBehaviour == null) return;
            
            if(gameControllerBehaviour.gamepadCursor == null)
                return;
            
            gameControllerBehaviour.gamepadCursor.SetActive(true);

            if (playerController)
            {
                playerController.gamepadArrowPointer.SetActive(true);
                
                if (gameControllerBehaviour.lockAimWithGamepad)
                    return;
            }
        }
        else
        {
            // Mouse: shows the OS cursor, hides the gamepad visuals and unlocks aim so the mouse
            // steers again.
            Cursor.visible = true;
            if (gameControllerBehaviour == null) return;
            
            gameControllerBehaviour.gamepadCursor.SetActive(false);

            if (playerController)
            {
                playerController.gamepadArrowPointer.SetActive(false);
                playerController.SetLocked(false);
            }
        }
    }

    /// <summary>
    /// The coop player always counts as using a gamepad; only the main player reads the shared
    /// flag.
    /// </summary>
    public static bool IsThisPlayerPlayingWithGamepad(Player.PlayerController playerController)
    {
        if (playerController.isCoopPlayer)
            return true;
        else
            return playerIsPlayingWithGamepad;
    }

    /// <summary>
    /// Converts the world position of the cursor object to screen space; z is zeroed so only x and
    /// y go into the returned Vector2.
    /// </summary>
    public static Vector2 GetCursorPosition(GameObject playerCursor, Camera playerCamera)
    {
        var cursor = playerCamera.WorldToScreenPoint(playerCursor.transform.position);
        cursor.z = 0;

        return cursor;
    }

    /// <summary>
    /// Overlay canvases need a null camera for this conversion, while the other render modes use
    /// the player camera.
    /// </summary>
    public static void SetCursorPosition(GameObject playerCursor, Vector2 newPosition, Canvas canvas, Camera playerCamera)
    {
        RectTransformUtility.ScreenPointToLocalPointInRectangle(canvas.GetComponent<RectTransform>(), newPosition, canvas.renderMode == RenderMode.ScreenSpaceOverlay? null: playerCamera, out var point);
        playerCursor.GetComponent<RectTransform>().anchoredPosition = point;
    }

    /// <summary>
    /// Returns input after a window or dialog: nothing happens during a dialog, deferred level-up
    /// popups open after 0.5, and each player regains control only with no window, inventory or
    /// skill tree open.
    /// </summary>
    public static void RegainControl()
    {
        if (dialogIsActive)
            return;

        // Pending popups are opened before control is restored, so a popup that opens a window
        // keeps control removed at the next call.
        if (playerIsWatingToShowLevelUpPopup)
        {
            playerIsWatingToShowLevelUpPopup = false;
            gameControllerBehaviour.CanOpenLevelUpPopup(player.playerInformation, 0.5f);
        }
        if (coopIsWatingToShowLevelUpPopup && coopPlayer != null)
        {
            coopIsWatingToShowLevelUpPopup = false;
            gameControllerBehaviour.CanOpenLevelUpPopup(coopPlayer.playerInformation, 0.5f);
        }
        
        // Any of these three open keeps the main player's control removed.
        if (!HUD_Controller_Player.HudWithActiveWindow() && !player.inventoryUI.gameObject.activeInHierarchy && !player.skillTreeUI.gameObject.activeInHierarchy)
        {
            playerControlRemoved = false;
        }

        if (coopPlayer != null)
        {
            if (!HUD_Controller_Coop.HudWithActiveWindow() && !coopPlayer.inventoryUI.gameObject.activeInHierarchy && !coopPlayer.skillTreeUI.gameObject.activeInHierarchy)
            {
                coopControlRemoved = false;
            }
        }
    }

    /// <summary>
    /// Removes control from both players at once; RegainControl is the counterpart.
    /// </summary>
    public static void RemoveControl()
    {
        playerControlRemoved = true;
        coopControlRemoved = true;
    }

    /// <summary>
    /// Removes control only from the given controller.
    /// </summary>
    public static void RemovePlayerControl(PlayerController playerController)
    {
        if (playerController.isCoopPlayer)
            coopControlRemoved = true;
        else
            playerControlRemoved = true;
    }

    /// <summary>
    /// Restores one player unless a dialog is active; unlike RegainControl it does not check open
    /// windows.
    /// </summary>
    public static void RegainPlayerControl(PlayerController playerController)
    {
        if (dialogIsActive)
            return;

        if (playerController.isCoopPlayer)
            coopControlRemoved = false;
        else
            playerControlRemoved = false;
    }
    
    /// <summary>
    /// Removes control, starts the stun animation and asks the behaviour to time the restore.
    /// </summary>
    public static void RemovePlayerControlFor1Sec(PlayerController playerController)
    {
        if (playerController.isCoopPlayer)
            coopControlRemoved = true;
        else
            playerControlRemoved = true;

        playerController.vampireAnimator.SetBool("Stun", true);
        gameControllerBehaviour.RemovePlayerControlFor1Sec(playerController);
    }

    /// <summary>
    /// Restores control with no dialog or window check, ends the stun animation and resets the idle
    /// sprite for the current time of day.
    /// </summary>
    public static void RegainPlayerControlAfter1Sec(PlayerController playerController)
    {
        if (playerController.isCoopPlayer)
            coopControlRemoved = false;
        else
            playerControlRemoved = false;

        playerController.vampireAnimator.SetBool("Stun", false);
        // The idle sprite is chosen by currentTime: idleDay for 0 and idleNight for 1.
        playerController.vampireSprite.sprite = currentTime == 0
            ? playerController.playerInformation.idleDay
            : playerController.playerInformation.idleNight;
        // Clears the controller's stun flag together with the animation.
        playerController._stunned = false;
    }

    /// <summary>
    /// Returns the gate flag that belongs to this controller.
    /// </summary>
    public static bool PlayerHasControlRemoved(PlayerController playerController)
    {
        if (!playerController.isCoopPlayer)
            return playerControlRemoved;
        else
            return coopControlRemoved;
    }

    /// <summary>
    /// Refreshes the skill buttons on the HUD of the player who owns this Player object.
    /// </summary>
    public static void UnlockSkillTreeLevels(Player.Player playerInformation)
    {
        if (coopPlayer != null && coopPlayer.playerInformation == playerInformation)
        {
            HUD_Controller_Coop.skillTree.UpdateSkillButtons();
        }

        if (player.playerInformation == playerInformation)
        {
            HUD_Controller_Player.skillTree.UpdateSkillButtons();
        }
    }

    /// <summary>
    /// Opens the level-up popup on the owner's HUD, but only while the player's level does not
    /// exceed the behaviour's skillLevelUnlocked.
    /// </summary>
    public static void OpenLevelUpPopUp(Player.Player playerInformation)
    {
        // Example: with skillLevelUnlocked 5, a player at level 6 gets no popup.
        if (playerInformation.playerLevel > gameControllerBehaviour.skillLevelUnlocked)
        {
            return;
        }

        if (coopPlayer != null && coopPlayer.playerInformation == playerInformation)
        {
            HUD_Controller_Coop.OpenLevelUpPopUp();
        }

        if (player.playerInformation == playerInformation)
        {
            HUD_Controller_Player.OpenLevelUpPopUp();
        }
    }

    /// <summary>
    /// Marks the owner's popup as deferred; RemoveEnemy at night's end or RegainControl opens it
    /// later.
    /// </summary>
    public static void SetWaitForOpenLevelUpPopup(Player.Player playerInformation)
    {
        if (coopPlayer != null && coopPlayer.playerInformation == playerInformation)
        {
            coopIsWatingToShowLevelUpPopup = true;
        }

        if (player.playerInformation == playerInformation)
        {
            playerIsWatingToShowLevelUpPopup = true;
        }
    }

    /// <summary>
    /// Returns a point on the ring of this radius around the house at y 0.
    /// </summary>
    public static Vector3 GetRandomPointAroundHouse(float radius)
    {
        Vector3 pos = new Vector3(houseTarget.transform.position.x, 0, houseTarget.transform.position.z);

        // Normalizing the random point puts it exactly on the ring, not inside it; radius 10 gives
        // a point 10 units away in the x-z plane.
        Vector2 posRandom = Random.insideUnitCircle.normalized * radius;
        pos = new Vector3(houseTarget.transform.position.x, 0, houseTarget.transform.position.z) +
              new Vector3(posRandom.x, 0, posRandom.y);

        return pos;
    }

    /// <summary>
    /// True when either player's thirst for blood is at 100 or more.
    /// </summary>
    public static bool AnyOfThePlayersIsOnDebt()
    {
        // The coop test written as not-below-100 is the same as at least 100.
        if (player.playerInformation.GetCurrentThirstForBlood() >= 100 || (coopPlayer != null && !(coopPlayer.playerInformation.GetCurrentThirstForBlood() < 100)))
            return true;
        
        return false;
    }

    /// <summary>
    /// The first defeat records that the final cutscene was seen and plays the animation; later
    /// defeats go straight to the post-Dracula dialog.
    /// </summary>
    public static void DraculaDefeated()
    {
        if (SaveStateBehaviour.instance.gameStateSave.gameStateSerializable.alreadySawDraculaFinalCutscene)
        {
            StartDialogAfterDracula();
        }
        else
        {
            SaveStateBehaviour.instance.gameStateSave.gameStateSerializable.alreadySawDraculaFinalCutscene = true;
            gameControllerBehaviour.StartAfterDraculaAnimation();
        }
    }
    
    /// <summary>
    /// Only the first defeat records the cutscene flag and plays the animation; later defeats do
    /// nothing here.
    /// </summary>
    public static void MatriarchDefeated()
    {
        if (!SaveStateBehaviour.instance.gameStateSave.gameStateSerializable.alreadySawMatriarchFinalCutscene)
        {
            SaveStateBehaviour.instance.gameStateSave.gameStateSerializable.alreadySawMatriarchFinalCutscene = true;
            gameControllerBehaviour.StartAfterMatriarchAnimation();
        }
    }

    /// <summary>
    /// Flags the dialog as shown for the save, starts it, and clears the behaviour's pending
    /// request so it does not start again.
    /// </summary>
    public static void StartDialogAfterDracula()
    {
        dialogAfterDracula = true;
        dialogController.StartDialog(databasesController.GetDialogAfterDracula());
        gameControllerBehaviour.startDialogAfterDracula = false;
    }

    /// <summary>
    /// Turns the chromatic aberration effect on or off: with no behaviour it acts on the main
    /// camera's volume, otherwise on each player camera's volume.
    /// </summary>
    public static void DisableChromaticAberration(bool disable)
    {
        // A null behaviour means the gameplay behaviour is absent, so only the main camera is
        // affected.
        if (gameControllerBehaviour == null)
        {
            if (disable)
            {
                ChromaticAberration chromaticAberration;
                Camera.main.GetComponent<PostProcessVolume>().profile.TryGetSettings(out chromaticAberration);
                chromaticAberration.enabled.value = false;
            }
            else
            {
                ChromaticAberration chromaticAberration;
                Camera.main.GetComponent<PostProcessVolume>().profile.TryGetSettings(out chromaticAberration);
                chromaticAberration.enabled.value = true;
            }
        }
        else
        {
            // In gameplay each existing player camera's profile is edited on its own.
            if (disable)
            {
                if (player)
                {
                    ChromaticAberration chromaticAberration;
                    player.playerCamera.GetComponent<PostProcessVolume>().profile
                        .TryGetSettings(out chromaticAberration);
                    chromaticAberration.enabled.value = false;
                }

                if (coopPlayer)
                {
                    ChromaticAberration chromaticAberration;
                    coopPlayer.playerCamera.GetComponent<PostProcessVolume>().profile.TryGetSettings(out chromaticAberration);
                    chromaticAberration.enabled.value = false;
                }
            }
            else
            {
                if (player)
                {
                    ChromaticAberration chromaticAberration;
                    player.playerCamera.GetComponent<PostProcessVolume>().profile
                        .TryGetSettings(out chromaticAberration);
                    chromaticAberration.enabled.value = true;
                }
                
                if (coopPlayer)
                {
                    ChromaticAberration chromaticAberration;
                    coopPlayer.playerCamera.GetComponent<PostProcessVolume>().profile.TryGetSettings(out chromaticAberration);
                    chromaticAberration.enabled.value = true;
                }
            }
        }
    }

    /// <summary>
    /// Turns camera smoothing on or off; with no behaviour, the main camera's parent Animator is
    /// frozen at speed 0 or resumed at speed 1.
    /// </summary>
    public static void DisableSmoothCamera(bool disable)
    {
        if (gameControllerBehaviour == null)
        {
            if (disable)
            {
                Camera.main.transform.parent.GetComponent<Animator>().speed = 0;
            }
            else
            {
                Camera.main.transform.parent.GetComponent<Animator>().speed = 1;
            }
        }
        else
        {
            // In gameplay each player's camera follow handles the switch itself.
            if (disable)
            {
                player.playerCameraFollow.DisableSmoothCamera();
                if (coopPlayer != null)
                {
                    coopPlayer.playerCameraFollow.DisableSmoothCamera();
                }
            }
            else
            {
                player.playerCameraFollow.EnableSmoothCamera();
                if (coopPlayer != null)
                {
                    coopPlayer.playerCameraFollow.EnableSmoothCamera();
                }
            }
        }
    }

    /// <summary>
    /// Sets up the shared Sandrhino pool scaled by the week: the first body gets a quarter of the
    /// pool, and the flags allow further splits and the currency drop.
    /// </summary>
    public static void InitializeSandrhino(Enemies.Enemy enemyInstance, int baseHealth)
    {
        // Week over 2: week 1 or 2 gives an inflation of 1 (never less), week 3 gives 1.5 and week
        // 6 gives 3.
        float weekInflation = (currentWeek / 2f);
        if (weekInflation <= 1)
        {
            weekInflation = 1;
        }

        // The pool sums one part at 1/4, two at 1/8, four at 1/16 and eight at 1/32 of the scaled
        // health, each rounded up; base 100 in week 3 gives 38+38+40+40 = 156.
        int factor = Mathf.CeilToInt((0.25f * baseHealth) * weekInflation) + 2 * Mathf.CeilToInt((0.125f * baseHealth * weekInflation)) + 4 * Mathf.CeilToInt((0.0625f * baseHealth * weekInflation))
            + 8 * Mathf.CeilToInt((0.03125f * baseHealth * weekInflation));
        
        sandrhinoIsAlive = true;
        sandrhinoCanSpawnCurrency = true;
        sandrhinoBaseHp = factor;
        sandrhinoCurrentHp = sandrhinoBaseHp;
        // The live enemy starts with just the first part, 38 in that example, while the pool
        // tracks the whole fight.
        enemyInstance.currentHitPoints = Mathf.CeilToInt((0.25f * baseHealth) * weekInflation);
        enemyInstance.sandrhinoCanSpawnTwoMore = true;
        // The stage starts at 1 and the two-more flag allows further splits; both are read by
        // enemy code.
        enemyInstance.sandrhinoStage = 1;
    }
    
    /// <summary>
    /// Drains the shared pool and refreshes the boss bars; the currency and crystal drop happens
    /// once, when the pool first reaches zero or below.
    /// </summary>
    public static void SandrhinoTookDamage(int damage, Enemies.Enemy enemy, int bossRushExtraBosses = -1)
    {
        sandrhinoCurrentHp -= damage;

        if (sandrhinoCurrentHp <= 0 && sandrhinoCanSpawnCurrency)
        {
            sandrhinoCanSpawnCurrency = false;
            // BossRush drops 20 currency and other modes 10, with 1 dark crystal in both.
            enemy.InstantiateCurrency(GameMode == GameMode.BossRush ? 20 : 10);
            enemy.InstantiateDarkCrystals(1);
        }

        // The choice between bars reads the behaviour's bossRushExtraBosses field, while the
        // multiple-boss bar receives this method's argument, which defaults to -1.
        if (gameControllerBehaviour.bossRushExtraBosses == 0)
        {
            HUD_Controller_Player.UpdateBossBar(sandrhinoCurrentHp);
        }
        else
        {
            HUD_Controller_Player.UpdateBossBarMultiple(sandrhinoCurrentHp, bossRushExtraBosses);
        }
        

        if (coopPlayer != null)
        {
            if (gameControllerBehaviour.bossRushExtraBosses == 0)
            {
                HUD_Controller_Coop.UpdateBossBar(sandrhinoCurrentHp);
            }
            else
            {
                HUD_Controller_Coop.UpdateBossBarMultiple(sandrhinoCurrentHp, bossRushExtraBosses);
            }
        }
    }
    
    /// <summary>
    /// Returns a point on the ring of this radius around the main player at y 0.
    /// </summary>
    public static Vector3 GetRandomPointAroundPlayer(float radius)
    {
        Vector3 pos = new Vector3(player.transform.position.x, 0, player.transform.position.z);

        Vector2 posRandom = Random.insideUnitCircle.normalized * radius;
        pos = new Vector3(player.transform.position.x, 0, player.transform.position.z) +
              new Vector3(posRandom.x, 0, posRandom.y);
        
        return pos;
    }

    /// <summary>
    /// The player's position is flattened to y 0 first, while the given boss position is used as
    /// is.
    /// </summary>
    public static float GetDistanceToPlayer(Vector3 bossPosition)
    {
        return Vector3.Distance(new Vector3(player.transform.position.x, 0, player.transform.position.z), bossPosition);
    }
    
    /// <summary>
    /// Returns a random point on a ring around the position, or around a spot 20 units along the
    /// direction when one is given.
    /// </summary>
    public static Vector3 GetRandomPointAroundThisObject(Vector3 position, float radius, Vector3 direction = new Vector3())
    {
        // The default direction is the zero vector, which selects the plain ring.
        if (direction != new Vector3())
        {
            // Position (0,0,0) with direction (1,0,0) and radius 5 gives a point 5 units from
            // (20,0,0); this branch also flattens y to 0.
            Vector3 directionPosition = position + (direction * 20);
            Vector2 posRandom = Random.insideUnitCircle.normalized * radius;
            Vector3 pos = new Vector3(directionPosition.x, 0, directionPosition.z) + new Vector3(posRandom.x, 0, posRandom.y);

            return pos;
        }
        else
        {
            // Here the position's own y is kept.
            Vector2 posRandom = Random.insideUnitCircle.normalized * radius;
            return position + new Vector3(posRandom.x, 0, posRandom.y);
            
        }
    }

    /// <summary>
    /// The statue helpers pass straight to the current biome prefab, which must be set.
    /// </summary>
    public static void SetDraculaStatues(EnemyBehaviour enemyBehaviour)
    {
        currentBiomePrefab.SetDraculaStatues(enemyBehaviour);
    }

    public static void DraculaStatueDestroyed()
    {
        currentBiomePrefab.DraculaStatueDestroyed();
    }

    public static void SetDraculaStatuesState(DraculaStatueState newState)
    {
        currentBiomePrefab.SetDraculaStatuesState(newState);
    }

    /// <summary>
    /// Same scheme as InitializeSandrhino with halves: the pool is one part at 1/2 and two at 1/4
    /// of the scaled health, so base 100 in week 4 (inflation 2) gives 100 + 2×50 = 200, and the
    /// live enemy starts at 100.
    /// </summary>
    public static void InitializeMatriarch(Enemies.Enemy enemyInstance, int baseHealth)
    {
        float weekInflation = (currentWeek / 2f);
        if (weekInflation <= 1)
        {
            weekInflation = 1;
        }
        // Each part is rounded up separately, so odd health adds up to a few points more than the
        // exact sum.
        int factor = Mathf.CeilToInt((0.5f * baseHealth) * weekInflation) + 2 * Mathf.CeilToInt((0.25f * baseHealth * weekInflation));
        
        matriarchIsAlive = true;
        matriarchCanSpawnCurrency = true;
        matriarchBaseHp = factor;
        matriarchCurrentHp = matriarchBaseHp;
        enemyInstance.currentHitPoints = Mathf.CeilToInt((0.5f * baseHealth) * weekInflation);
        enemyInstance.matriarchCanSpawnTwoMore = true;
        enemyInstance.matriarchStage = 1;
    }

    /// <summary>
    /// Drains the Matriarch pool; the 20 currency and 3 dark crystals drop once, when it first
    /// reaches zero or below, and the bars show the pool rather than one body's hp.
    /// </summary>
    public static void MatriarchTookDamage(int damage, Enemies.Enemy enemy)
    {
        matriarchCurrentHp -= damage;

        if (matriarchCurrentHp <= 0 && matriarchCanSpawnCurrency)
        {
            matriarchCanSpawnCurrency = false;
            enemy.InstantiateCurrency(20 );
            enemy.InstantiateDarkCrystals(3);
        }

        HUD_Controller_Player.UpdateBossBar(matriarchCurrentHp);

        if (coopPlayer != null)
        {
            HUD_Controller_Coop.UpdateBossBar(matriarchCurrentHp);
        }
    }
    
    /// <summary>
    /// Adds a customization id once, raises OnCostumeChanged only for a new id, and reports the
    /// COSMETICS achievement once six or more are unlocked.
    /// </summary>
    public static void UnlockCustomization(int id)
    {
        if (unlockedCustomizationsList.Contains(id))
        {
            return;
        }

        unlockedCustomizationsList.Add(id);
        OnCostumeChanged?.Invoke();
        
        // The achievement call repeats on every later new unlock, since the count stays at six or
        // above.
        if (unlockedCustomizationsList.Count >= 6)
        {
            SteamScript.instanceSteamScript.UnlockAchievement(SteamScript.Achievement.COSMETICS);
        }
    }

    public static bool IsCustomizationUnlocked(int id)
    {
        return unlockedCustomizationsList.Contains(id);
    }

    /// <summary>
    /// Applies a costume to the main player: sprites first, then the matching effect object, with
    /// the unicorn, pyro and druid effects kept exclusive.
    /// </summary>
    public static void SetCurrentCustomization(int id)
    {
        currentCustomization = id;
        player.playerInformation.SetSpritesCustomization(databasesController.GetCustomizationById(id), false);
        
        // A second lookup through DatabasesController.instance decides the effect; an id not found
        // keeps the sprites and leaves the effects as they were.
        CustomizationDatabaseEntry currentCustomizationDatabaseEntry = DatabasesController.instance.customizationDatabase.customizations.Find(delegate(CustomizationDatabaseEntry x)
        {
            return x.id == id;
        });

        if (currentCustomizationDatabaseEntry == null)
        {
            return;
        }

        // Early-access skins show only the unicorn effect, and nothing changes when the player has
        // no unicorn effect object.
        if (currentCustomizationDatabaseEntry.earlyAccessSkin)
        {
            if(player.unicornEffect == null)
                return;
            
            player.unicornEffect.SetActive(true);
            player.pyroEffect.SetActive(false);
            player.druidEffect.SetActive(false);
            return;
        }

        // Class skins clear every effect first, then enable pyro for Pyromancer or druid for
        // Zoologist; Scarecrow shows none.
        if (currentCustomizationDatabaseEntry.isClassSkin)
        {
            player.unicornEffect.SetActive(false);
            player.pyroEffect.SetActive(false);
            player.druidEffect.SetActive(false);
            switch (currentCustomizationDatabaseEntry.classType)
            {
                case ClassType.Scarecrow:
                    break;
                case ClassType.Pyromancer:
                    player.pyroEffect.SetActive(true);
                    break;
                case ClassType.Zoologist:
                    player.druidEffect.SetActive(true);
                    break;
            }
        }
        else
        {
            player.pyroEffect.SetActive(false);
            player.druidEffect.SetActive(false);
            player.unicornEffect.SetActive(false);
        }
        
        
    }

    public static int GetCurrentCustomization()
    {
        return currentCustomization;
    }
    
    /// <summary>
    /// Coop twin of SetCurrentCustomization; passes true to the sprite setter and uses coopPlayer,
    /// which must exist.
    /// </summary>
    public static void SetCurrentCustomizationCoop(int id)
    {
        currentCustomizationCoop = id;
        coopPlayer.playerInformation.SetSpritesCustomization(databasesController.GetCustomizationById(id), true);
        
        CustomizationDatabaseEntry currentCustomizationDatabaseEntry = DatabasesController.instance.customizationDatabase.customizations.Find(delegate(CustomizationDatabaseEntry x)
        {
            return x.id == id;
        });

        if (currentCustomizationDatabaseEntry == null)
        {
            return;
        }

        if (currentCustomizationDatabaseEntry.earlyAccessSkin)
        {
            if(coopPlayer.unicornEffect == null)
                return;
            
            coopPlayer.pyroEffect.SetActive(false);
            coopPlayer.druidEffect.SetActive(false);
            coopPlayer.unicornEffect.SetActive(true);
            return;
        }
        
        if (currentCustomizationDatabaseEntry.isClassSkin)
        {
            coopPlayer.unicornEffect.SetActive(false);
            coopPlayer.pyroEffect.SetActive(false);
            coopPlayer.druidEffect.SetActive(false);
            switch (currentCustomizationDatabaseEntry.classType)
            {
                case ClassType.Scarecrow:
                    break;
                case ClassType.Pyromancer:
                    coopPlayer.pyroEffect.SetActive(true);
                    break;
                case ClassType.Zoologist:
                    coopPlayer.druidEffect.SetActive(true);
                    break;
            }
        }
        else
        {
            coopPlayer.pyroEffect.SetActive(false);
            coopPlayer.druidEffect.SetActive(false);
            coopPlayer.unicornEffect.SetActive(false);
        }
    }

    public static int GetCurrentCustomizationCoop()
    {
        return currentCustomizationCoop;
    }

    /// <summary>
    /// Database entries for each player's costume, looked up by the stored ids.
    /// </summary>
    public static CustomizationDatabaseEntry GetPlayerCurrentCustomization()
    {
        return databasesController.GetCustomizationById(GetCurrentCustomization());
    }

    public static CustomizationDatabaseEntry GetCoopCurrentCustomization()
    {
        return databasesController.GetCustomizationById(GetCurrentCustomizationCoop());
    }

    /// <summary>
    /// Adds to the run total, raises OnCurrencyChanged and reports the gain to the GET_SOULSTONES
    /// stat through SteamScript.
    /// </summary>
    public static void AddCurrency(int amount)
    {
        currentCurrency += amount;
        OnCurrencyChanged?.Invoke();
        SteamScript.instanceSteamScript.UpdateStat(SteamScript.Achievement.GET_SOULSTONES, amount);
    }

    /// <summary>
    /// Dark crystals live in the meta-progression save rather than in this class, so they persist
    /// across runs.
    /// </summary>
    public static void AddDarkCrystals(int amount)
    {
        SaveStateBehaviour.instance.metaProgressionSave.metaProgressionSerializable.darkCrystals += amount;
        OnCurrencyChanged?.Invoke();
    }

    public static void CallOnCurrencyChangedEvent()
    {
        OnCurrencyChanged?.Invoke();
    }

    /// <summary>
    /// Subtracts with no balance check, so the total can go negative without a prior
    /// HasEnoughCurrency check.
    /// </summary>
    public static void UseCurrency(int amount)
    {
        currentCurrency -= amount;
        OnCurrencyChanged?.Invoke();
        // Reports one UseResource action per unit spent, so spending 5 advances a matching mission
        // request by 5, one call at a time.
        for (int i = 0; i < amount; i++)
        {
            PlayerDidAnAction(MissionActionType.UseResource, player, InventoryItem.ResourceType.Currency);
        }
        
    }

    /// <summary>
    /// Subtracts from the meta-progression crystal count with no floor.
    /// </summary>
    public static void UseCrystals(int amount)
    {
        SaveStateBehaviour.instance.metaProgressionSave.metaProgressionSerializable.darkCrystals -= amount;
        OnCurrencyChanged?.Invoke();
    }

    public static bool HasEnoughCurrency(int amount)
    {
        return currentCurrency >= amount;
    }

    public static int GetCurrencyAmount()
    {
        return currentCurrency;
    }

    public static int GetCrystalsAmount()
    {
        return SaveStateBehaviour.instance.metaProgressionSave.metaProgressionSerializable.darkCrystals;
    }

    /// <summary>
    /// Sets the balance directly, without raising OnCurrencyChanged.
    /// </summary>
    public static void SetCurrencyAmount(int amount)
    {
        currentCurrency = amount;
    }
    
    /// <summary>
    /// Same test as HasEnoughCurrency.
    /// </summary>
    public static bool CanUnlockHouseHeartWithCurrency(int amountNeeded)
    {
        return currentCurrency >= amountNeeded;
    }
    
    public static void UnlockCurrentBoon(BuffModifiersDatabaseEntry currentBuff)
    {
        UnlockBoon(currentBuff);
    }

    /// <summary>
    /// Records a boon tier: run boons store the tier id and add its value to their modifier,
    /// permanent boons do the same in the meta-progression save, and OnBoonsChanged fires only when
    /// a case matched.
    /// </summary>
    public static void UnlockBoon(BuffModifiersDatabaseEntry buffModifier)
    {
        // Stays false for types with no case, so unknown types change nothing and raise no event.
        bool unlocked = false;
        switch (buffModifier.buffModifierType)
        {
            case BuffModifierType.Experience:
                currentXpBoonUnlocked = buffModifier.id;
                xpModifier += buffModifier.valueToBeAddedToModifier;
                unlocked = true;
                break;
            case BuffModifierType.MovementSpeed:
                currentMovementSpeedBoonUnlocked = buffModifier.id;
                movementSpeedModifier += buffModifier.valueToBeAddedToModifier;
                unlocked = true;
                break;
            case BuffModifierType.DomeHealth:
                currentDomeHealthBoonUnlocked = buffModifier.id;
                // The int cast truncates toward zero, as noted on domeHealthModifier.
                domeHealthModifier += (int)buffModifier.valueToBeAddedToModifier;
                unlocked = true;
                break;
            case BuffModifierType.HouseHeart:
                currentHouseHeartBoonUnlocked = buffModifier.id;
                houseHeartUnlocked = true;
                unlocked = true;
                break;
            case BuffModifierType.BerryHungerRestore:
                currentBerryHungerRestoreUnlocked = buffModifier.id;
                berryHungerRestoreModifier += buffModifier.valueToBeAddedToModifier;
                unlocked = true;
                break;
            case BuffModifierType.DroplingSpawnFromPlant:
                currentDroplingSpawnFromPlantUnlocked = buffModifier.id;
                droplingSpawnFromPlantModifier += buffModifier.valueToBeAddedToModifier;
                unlocked = true;
                break;
            case BuffModifierType.CurrencyDropped:
                currentCurrencyDroppedUnlocked = buffModifier.id;
                currencyDroppedModifier += buffModifier.valueToBeAddedToModifier;
                unlocked = true;
                break;
            case BuffModifierType.GlobalCooldownReduction:
                currentGlobalCooldownReductionUnlocked = buffModifier.id;
                globalCooldownReductionModifier += buffModifier.valueToBeAddedToModifier;
                unlocked = true;
                break;
            case BuffModifierType.GlobalPlantHealth:
                currentGlobalPlantHealthUnlocked = buffModifier.id;
                globalPlantHealthModifier += buffModifier.valueToBeAddedToModifier;
                unlocked = true;
                break;
            case BuffModifierType.ReduceHungerPerDay:
                currentReduceHungerAfterNightUnlocked = buffModifier.id;
                reduceHungerAfterNightModifier += buffModifier.valueToBeAddedToModifier;
                unlocked = true;
                break;
            case BuffModifierType.IncreaseInventory:
                currentIncreaseInventoryUnlocked = buffModifier.id;
                increaseInventoryModifier += buffModifier.valueToBeAddedToModifier;
                // Inventory sizes are recomputed right away for each player present, so the new
                // capacity applies at once.
                player.inventory.UpdateMaxItems();

                if (coopPlayer)
                {
                    coopPlayer.inventory.UpdateMaxItems();
                }
                unlocked = true;
                break;
            case BuffModifierType.IncreaseDropBaits:
                currentIncreaseDropBaits = buffModifier.id;
                increaseDropBaitsModifier += buffModifier.valueToBeAddedToModifier;
                unlocked = true;
                break;
            case BuffModifierType.IncreaseDropResources:
                currentIncreaseDropResources = buffModifier.id;
                increaseDropResourcesModifier += buffModifier.valueToBeAddedToModifier;
                unlocked = true;
                break;
            case BuffModifierType.IncreaseXPCompost:
                currentIncreaseXPCompost = buffModifier.id;
                increaseXPCompostModifier += buffModifier.valueToBeAddedToModifier;
                unlocked = true;
                break;
            case BuffModifierType.IncreaseAmountWaterFromWell:
                currentIncreaseAmountWaterFromWell = buffModifier.id;
                increaseAmountWaterFromWellModifier += buffModifier.valueToBeAddedToModifier;
                unlocked = true;
                break;
            case BuffModifierType.IncreaseMaterialsYieldFromConstructions:
                currentIncreaseMaterialsYieldFromConstructions = buffModifier.id;
                increaseMaterialsYieldFromConstructionsModifier += buffModifier.valueToBeAddedToModifier;
                unlocked = true;
                break;
            case BuffModifierType.IncreaseAttackSpeedEyeOfRauson:
                currentIncreaseAttackSpeedEyeOfRauson = buffModifier.id;
                increaseAttackSpeedEyeOfRausonModifier += buffModifier.valueToBeAddedToModifier;
                unlocked = true;
                break;
            case BuffModifierType.IncreaseXpStatues:
                currentIncreaseXpStatues = buffModifier.id;
                increaseXpStatuesModifier += buffModifier.valueToBeAddedToModifier;
                // Listeners get the tier's own value, not the running total.
                OnStatuesXpBoonUnlocked?.Invoke(buffModifier.valueToBeAddedToModifier);
                unlocked = true;
                break;
            case BuffModifierType.ReduceHungerCostCompleteConstructions:
                currentReduceHungerCostCompleteConstructions = buffModifier.id;
                reduceHungerCostCompleteConstructionsModifier += buffModifier.valueToBeAddedToModifier;
                unlocked = true;
                break;
            case BuffModifierType.ReduceCostCraftingPlanks:
                currentReduceCostCraftingPlanks = buffModifier.id;
                reduceCostCraftingPlanksModifier += buffModifier.valueToBeAddedToModifier;
                unlocked = true;
                break;
            case BuffModifierType.ReduceCostCraftingBricks:
                currentReduceCostCraftingBricks = buffModifier.id;
                reduceCostCraftingBricksModifier += buffModifier.valueToBeAddedToModifier;
                unlocked = true;
                break;
            // Perm_ boons write into metaProgressionSerializable, which is separate from the run
            // state saved by GetGameStateSerializable.
            case BuffModifierType.Perm_ClassStartingLevel:
                SaveStateBehaviour.instance.metaProgressionSave.metaProgressionSerializable.currentPermanentClassStartingLevelModifierUnlocked = buffModifier.id;
                SaveStateBehaviour.instance.metaProgressionSave.metaProgressionSerializable.permanentClassStartingLevelModifier += buffModifier.valueToBeAddedToModifier;
                unlocked = true;
                break;
            case BuffModifierType.Perm_ClassMovementSpeed:
                SaveStateBehaviour.instance.metaProgressionSave.metaProgressionSerializable.currentPermanentClassMovementSpeedModifierUnlocked = buffModifier.id;
                SaveStateBehaviour.instance.metaProgressionSave.metaProgressionSerializable.permanentClassMovementSpeedModifier += buffModifier.valueToBeAddedToModifier;
                unlocked = true;
                break;
            case BuffModifierType.Perm_ClassExperienceGained:
                SaveStateBehaviour.instance.metaProgressionSave.metaProgressionSerializable.currentPermanentClassExperienceGainedModifierUnlocked = buffModifier.id;
                SaveStateBehaviour.instance.metaProgressionSave.metaProgressionSerializable.permanentClassExperienceGainedModifier += buffModifier.valueToBeAddedToModifier;
                unlocked = true;
                break;
            case BuffModifierType.Perm_CrowberriesDropped:
                SaveStateBehaviour.instance.metaProgressionSave.metaProgressionSerializable.currentPermanentCrowberriesDroppedModifierUnlocked = buffModifier.id;
                SaveStateBehaviour.instance.metaProgressionSave.metaProgressionSerializable.permanentCrowberriesDroppedModifier += buffModifier.valueToBeAddedToModifier;
                unlocked = true;
                break;
            case BuffModifierType.Perm_SoulstonesDropped:
                SaveStateBehaviour.instance.metaProgressionSave.metaProgressionSerializable.currentPermanentSoulstonesDroppedModifierUnlocked = buffModifier.id;
                SaveStateBehaviour.instance.metaProgressionSave.metaProgressionSerializable.permanentSoulstonesDroppedModifier += buffModifier.valueToBeAddedToModifier;
                unlocked = true;
                break;
            case BuffModifierType.Perm_BuildingResourceDropped:
                SaveStateBehaviour.instance.metaProgressionSave.metaProgressionSerializable.currentPermanentBuildingResourceDroppedModifierUnlocked = buffModifier.id;
                SaveStateBehaviour.instance.metaProgressionSave.metaProgressionSerializable.permanentBuildingResourceDroppedModifier += buffModifier.valueToBeAddedToModifier;
                unlocked = true;
                break;
            case BuffModifierType.Perm_ReducedHungerCost:
                SaveStateBehaviour.instance.metaProgressionSave.metaProgressionSerializable.currentPermanentReducedHungerCostModifierUnlocked = buffModifier.id;
                SaveStateBehaviour.instance.metaProgressionSave.metaProgressionSerializable.permanentReducedHungerCostModifier += buffModifier.valueToBeAddedToModifier;
                unlocked = true;
                break;
            case BuffModifierType.Perm_ReducedAlchemyCost:
                SaveStateBehaviour.instance.metaProgressionSave.metaProgressionSerializable.currentPermanentReducedAlchemyCostModifierUnlocked = buffModifier.id;
                SaveStateBehaviour.instance.metaProgressionSave.metaProgressionSerializable.permanentReducedAlchemyCostModifier += buffModifier.valueToBeAddedToModifier;
                unlocked = true;
                break;
            case BuffModifierType.Perm_ReducedWardrobeCost:
                SaveStateBehaviour.instance.metaProgressionSave.metaProgressionSerializable.currentPermanentReducedWardrobeCostModifierUnlocked = buffModifier.id;
                SaveStateBehaviour.instance.metaProgressionSave.metaProgressionSerializable.permanentReducedWardrobeCostModifier += buffModifier.valueToBeAddedToModifier;
                unlocked = true;
                break;
        }
        
        // One event per call, after the state has been updated.
        if(unlocked) OnBoonsChanged?.Invoke();
    }
    
    /// <summary>
    /// Re-adds a tier's value for three types only, without recording its id; other types do
    /// nothing here.
    /// </summary>
    public static void UnlockBoonDeserialize(BuffModifiersDatabaseEntry buffModifier)
    {
        switch (buffModifier.buffModifierType)
        {
            case BuffModifierType.Experience:
                xpModifier += buffModifier.valueToBeAddedToModifier;
                break;
            case BuffModifierType.MovementSpeed:
                movementSpeedModifier += buffModifier.valueToBeAddedToModifier;
                break;
            case BuffModifierType.DomeHealth:
                domeHealthModifier += (int)buffModifier.valueToBeAddedToModifier;
                break;
        }
    }

    /// <summary>
    /// Returns the tier after the one unlocked for this type, or the first tier when none is
    /// unlocked; null when the current id is not found, its nextBuff is empty, or the type has no
    /// case.
    /// </summary>
    public static BuffModifiersDatabaseEntry GetNextBoonByType(BuffModifierType type)
    {
        switch (type)
        {
            case BuffModifierType.Experience:
                if (currentXpBoonUnlocked != -1)
                {
                    var currentBoon = databasesController.GetModifierById(currentXpBoonUnlocked);
                    // The null-conditional turns a missing database entry into null rather than an
                    // exception.
                    return currentBoon?.nextBuff;
                }
                else
                {
                    return GetFirstBoonByType(type);
                }
            case BuffModifierType.MovementSpeed:
                if (currentMovementSpeedBoonUnlocked != -1)
                {
                    var currentBoon = databasesController.GetModifierById(currentMovementSpeedBoonUnlocked);
                    return currentBoon?.nextBuff;
                }
                else
                {
                    return GetFirstBoonByType(type);
                }
            case BuffModifierType.DomeHealth:
                if (currentDomeHealthBoonUnlocked != -1)
                {
                    var currentBoon = databasesController.GetModifierById(currentDomeHealthBoonUnlocked);
                    return currentBoon?.nextBuff;
                }
                else
                {
                    return GetFirstBoonByType(type);
                }
            case BuffModifierType.HouseHeart:
                if (currentHouseHeartBoonUnlocked != -1)
                {
                    var currentBoon = databasesController.GetModifierById(currentHouseHeartBoonUnlocked);
                    return currentBoon?.nextBuff;
                }
                else
                {
                    return GetFirstBoonByType(type);
                }
            case BuffModifierType.BerryHungerRestore:
                if (currentBerryHungerRestoreUnlocked != -1)
                {
                    var currentBoon = databasesController.GetModifierById(currentBerryHungerRestoreUnlocked);
                    return currentBoon?.nextBuff;
                }
                else
                {
                    return GetFirstBoonByType(type);
                }
            case BuffModifierType.DroplingSpawnFromPlant:
                if (currentDroplingSpawnFromPlantUnlocked != -1)
                {
                    var currentBoon = databasesController.GetModifierById(currentDroplingSpawnFromPlantUnlocked);
                    return currentBoon?.nextBuff;
                }
                else
                {
                    return GetFirstBoonByType(type);
                }
            case BuffModifierType.CurrencyDropped:
                if (currentCurrencyDroppedUnlocked != -1)
                {
                    var currentBoon = databasesController.GetModifierById(currentCurrencyDroppedUnlocked);
                    return currentBoon?.nextBuff;
                }
                else
                {
                    return GetFirstBoonByType(type);
                }
            case BuffModifierType.GlobalCooldownReduction:
                if (currentGlobalCooldownReductionUnlocked != -1)
                {
                    var currentBoon = databasesController.GetModifierById(currentGlobalCooldownReductionUnlocked);
                    return currentBoon?.nextBuff;
                }
                else
                {
                    return GetFirstBoonByType(type);
                }
            case BuffModifierType.GlobalPlantHealth:
                if (currentGlobalPlantHealthUnlocked != -1)
                {
                    var currentBoon = databasesController.GetModifierById(currentGlobalPlantHealthUnlocked);
                    return currentBoon?.nextBuff;
                }
                else
                {
                    return GetFirstBoonByType(type);
                }
            case BuffModifierType.ReduceHungerPerDay:
                if (currentReduceHungerAfterNightUnlocked != -1)
                {
                    var currentBoon = databasesController.GetModifierById(currentReduceHungerAfterNightUnlocked);
                    return currentBoon?.nextBuff;
                }
                else
                {
                    return GetFirstBoonByType(type);
                }
            case BuffModifierType.IncreaseInventory:
                if (currentIncreaseInventoryUnlocked != -1)
                {
                    var currentBoon = databasesController.GetModifierById(currentIncreaseInventoryUnlocked);
                    return currentBoon?.nextBuff;
                }
                else
                {
                    return GetFirstBoonByType(type);
                }
            case BuffModifierType.IncreaseDropBaits:
                if (currentIncreaseDropBaits != -1)
                {
                    var currentBoon = databasesController.GetModifierById(currentIncreaseDropBaits);
                    return currentBoon?.nextBuff;
                }
                else
                {
                    return GetFirstBoonByType(type);
                }
            case BuffModifierType.IncreaseDropResources:
                if (currentIncreaseDropResources != -1)
                {
                    var currentBoon = databasesController.GetModifierById(currentIncreaseDropResources);
                    return currentBoon?.nextBuff;
                }
                else
                {
                    return GetFirstBoonByType(type);
                }
            case BuffModifierType.IncreaseXPCompost:
                if (currentIncreaseXPCompost != -1)
                {
                    var currentBoon = databasesController.GetModifierById(currentIncreaseXPCompost);
                    return currentBoon?.nextBuff;
                }
                else
                {
                    return GetFirstBoonByType(type);
                }
            case BuffModifierType.IncreaseAmountWaterFromWell:
                if (currentIncreaseAmountWaterFromWell != -1)
                {
                    var currentBoon = databasesController.GetModifierById(currentIncreaseAmountWaterFromWell);
                    return currentBoon?.nextBuff;
                }
                else
                {
                    return GetFirstBoonByType(type);
                }
            case BuffModifierType.IncreaseMaterialsYieldFromConstructions:
                if (currentIncreaseMaterialsYieldFromConstructions != -1)
                {
                    var currentBoon = databasesController.GetModifierById(currentIncreaseMaterialsYieldFromConstructions);
                    return currentBoon?.nextBuff;
                }
                else
                {
                    return GetFirstBoonByType(type);
                }
            case BuffModifierType.IncreaseAttackSpeedEyeOfRauson:
                if (currentIncreaseAttackSpeedEyeOfRauson != -1)
                {
                    var currentBoon = databasesController.GetModifierById(currentIncreaseAttackSpeedEyeOfRauson);
                    return currentBoon?.nextBuff;
                }
                else
                {
                    return GetFirstBoonByType(type);
                }
            case BuffModifierType.IncreaseXpStatues:
                if (currentIncreaseXpStatues != -1)
                {
                    var currentBoon = databasesController.GetModifierById(currentIncreaseXpStatues);
                    return currentBoon?.nextBuff;
                }
                else
                {
                    return GetFirstBoonByType(type);
                }
            case BuffModifierType.ReduceHungerCostCompleteConstructions:
                if (currentReduceHungerCostCompleteConstructions != -1)
                {
                    var currentBoon = databasesController.GetModifierById(currentReduceHungerCostCompleteConstructions);
                    return currentBoon?.nextBuff;
                }
                else
                {
                    return GetFirstBoonByType(type);
                }
            case BuffModifierType.ReduceCostCraftingPlanks:
                if (currentReduceCostCraftingPlanks != -1)
                {
                    var currentBoon = databasesController.GetModifierById(currentReduceCostCraftingPlanks);
                    return currentBoon?.nextBuff;
                }
                else
                {
                    return GetFirstBoonByType(type);
                }
            case BuffModifierType.ReduceCostCraftingBricks:
                if (currentReduceCostCraftingBricks != -1)
                {
                    var currentBoon = databasesController.GetModifierById(currentReduceCostCraftingBricks);
                    return currentBoon?.nextBuff;
                }
                else
                {
                    return GetFirstBoonByType(type);
                }
            case BuffModifierType.Perm_ClassStartingLevel:
                // Permanent types read their current id from the meta-progression save instead of
                // a static field.
                var currentBuffId = SaveStateBehaviour.instance.metaProgressionSave.metaProgressionSerializable.currentPermanentClassStartingLevelModifierUnlocked;
                if (currentBuffId != -1)
                {
                    var currentBoon = databasesController.GetModifierById(currentBuffId);
                    return currentBoon?.nextBuff;
                }
                else
                {
                    return GetFirstBoonByType(type);
                }
            case BuffModifierType.Perm_ClassMovementSpeed:
                currentBuffId = SaveStateBehaviour.instance.metaProgressionSave.metaProgressionSerializable.currentPermanentClassMovementSpeedModifierUnlocked;
                if (currentBuffId != -1)
                {
                    var currentBoon = databasesController.GetModifierById(currentBuffId);
                    return currentBoon?.nextBuff;
                }
                else
                {
                    return GetFirstBoonByType(type);
                }
            case BuffModifierType.Perm_ClassExperienceGained:
                currentBuffId = SaveStateBehaviour.instance.metaProgressionSave.metaProgressionSerializable.currentPermanentClassExperienceGainedModifierUnlocked;
                if (currentBuffId != -1)
                {
                    var currentBoon = databasesController.GetModifierById(currentBuffId);
                    return currentBoon?.nextBuff;
                }
                else
                {
                    return GetFirstBoonByType(type);
                }
            case BuffModifierType.Perm_CrowberriesDropped:
                currentBuffId = SaveStateBehaviour.instance.metaProgressionSave.metaProgressionSerializable.currentPermanentCrowberriesDroppedModifierUnlocked;
                if (currentBuffId != -1)
                {
                    var currentBoon = databasesController.GetModifierById(currentBuffId);
                    return currentBoon?.nextBuff;
                }
                else
                {
                    return GetFirstBoonByType(type);
                }
            case BuffModifierType.Perm_SoulstonesDropped:
                currentBuffId = SaveStateBehaviour.instance.metaProgressionSave.metaProgressionSerializable.currentPermanentSoulstonesDroppedModifierUnlocked;
                if (currentBuffId != -1)
                {
                    var currentBoon = databasesController.GetModifierById(currentBuffId);
                    return currentBoon?.nextBuff;
                }
                else
                {
                    return GetFirstBoonByType(type);
                }
            case BuffModifierType.Perm_BuildingResourceDropped:
                currentBuffId = SaveStateBehaviour.instance.metaProgressionSave.metaProgressionSerializable.currentPermanentBuildingResourceDroppedModifierUnlocked;
                if (currentBuffId != -1)
                {
                    var currentBoon = databasesController.GetModifierById(currentBuffId);
                    return currentBoon?.nextBuff;
                }
                else
                {
                    return GetFirstBoonByType(type);
                }
            case BuffModifierType.Perm_ReducedHungerCost:
                currentBuffId = SaveStateBehaviour.instance.metaProgressionSave.metaProgressionSerializable.currentPermanentReducedHungerCostModifierUnlocked;
                if (currentBuffId != -1)
                {
                    var currentBoon = databasesController.GetModifierById(currentBuffId);
                    return currentBoon?.nextBuff;
                }
                else
                {
                    return GetFirstBoonByType(type);
                }
            case BuffModifierType.Perm_ReducedAlchemyCost:
                currentBuffId = SaveStateBehaviour.instance.metaProgressionSave.metaProgressionSerializable.currentPermanentReducedAlchemyCostModifierUnlocked;
                if (currentBuffId != -1)
                {
                    var currentBoon = databasesController.GetModifierById(currentBuffId);
                    return currentBoon?.nextBuff;
                }
                else
                {
                    return GetFirstBoonByType(type);
                }
            case BuffModifierType.Perm_ReducedWardrobeCost:
                currentBuffId = SaveStateBehaviour.instance.metaProgressionSave.metaProgressionSerializable.currentPermanentReducedWardrobeCostModifierUnlocked;
                if (currentBuffId != -1)
                {
                    var currentBoon = databasesController.GetModifierById(currentBuffId);
                    return currentBoon?.nextBuff;
                }
                else
                {
                    return GetFirstBoonByType(type);
                }
        }

        return null;
    }

    /// <summary>
    /// Returns the database entry of the tier unlocked for this type, or null when none is.
    /// </summary>
    public static BuffModifiersDatabaseEntry GetCurrentUnlockedBoonByType(BuffModifierType type)
    {
        switch (type)
        {
            case BuffModifierType.Experience:
                if (currentXpBoonUnlocked != -1)
                {
                    var currentBoon = databasesController.GetModifierById(currentXpBoonUnlocked);
                    return currentBoon;
                }
                else
                {
                    return null;
                }
            case BuffModifierType.MovementSpeed:
                if (currentMovementSpeedBoonUnlocked != -1)
                {
                    var currentBoon = databasesController.GetModifierById(currentMovementSpeedBoonUnlocked);
                    return currentBoon;
                }
                else
                {
                    return null;
                }
            case BuffModifierType.DomeHealth:
                if (currentDomeHealthBoonUnlocked != -1)
                {
                    var currentBoon = databasesController.GetModifierById(currentDomeHealthBoonUnlocked);
                    return currentBoon;
                }
                else
                {
                    return null;
                }
            case BuffModifierType.HouseHeart:
                if (currentHouseHeartBoonUnlocked != -1)
                {
                    var currentBoon = databasesController.GetModifierById(currentHouseHeartBoonUnlocked);
                    return currentBoon;
                }
                else
                {
                    return null;
                }
            case BuffModifierType.BerryHungerRestore:
                if (currentBerryHungerRestoreUnlocked != -1)
                {
                    var currentBoon = databasesController.GetModifierById(currentBerryHungerRestoreUnlocked);
                    return currentBoon;
                }
                else
                {
                    return null;
                }
            case BuffModifierType.DroplingSpawnFromPlant:
                if (currentDroplingSpawnFromPlantUnlocked != -1)
                {
                    var currentBoon = databasesController.GetModifierById(currentDroplingSpawnFromPlantUnlocked);
                    return currentBoon;
                }
                else
                {
                    return null;
                }
            case BuffModifierType.CurrencyDropped:
                if (currentCurrencyDroppedUnlocked != -1)
                {
                    var currentBoon = databasesController.GetModifierById(currentCurrencyDroppedUnlocked);
                    return currentBoon;
                }
                else
                {
                    return null;
                }
            case BuffModifierType.GlobalCooldownReduction:
                if (currentGlobalCooldownReductionUnlocked != -1)
                {
                    var currentBoon = databasesController.GetModifierById(currentGlobalCooldownReductionUnlocked);
                    return currentBoon;
                }
                else
                {
                    return null;
                }
            case BuffModifierType.GlobalPlantHealth:
                if (currentGlobalPlantHealthUnlocked != -1)
                {
                    var currentBoon = databasesController.GetModifierById(currentGlobalPlantHealthUnlocked);
                    return currentBoon;
                }
                else
                {
                    return null;
                }
            case BuffModifierType.ReduceHungerPerDay:
                if (currentReduceHungerAfterNightUnlocked != -1)
                {
                    var currentBoon = databasesController.GetModifierById(currentReduceHungerAfterNightUnlocked);
                    return currentBoon;
                }
                else
                {
                    return null;
                }
            case BuffModifierType.IncreaseInventory:
                if (currentIncreaseInventoryUnlocked != -1)
                {
                    var currentBoon = databasesController.GetModifierById(currentIncreaseInventoryUnlocked);
                    return currentBoon;
                }
                else
                {
                    return null;
                }
            case BuffModifierType.IncreaseDropBaits:
                if (currentIncreaseDropBaits != -1)
                {
                    var currentBoon = databasesController.GetModifierById(currentIncreaseDropBaits);
                    return currentBoon;
                }
                else
                {
                    return null;
                }
            case BuffModifierType.IncreaseDropResources:
                if (currentIncreaseDropResources != -1)
                {
                    var currentBoon = databasesController.GetModifierById(currentIncreaseDropResources);
                    return currentBoon;
                }
                else
                {
                    return null;
                }
            case BuffModifierType.IncreaseXPCompost:
                if (currentIncreaseXPCompost != -1)
                {
                    var currentBoon = databasesController.GetModifierById(currentIncreaseXPCompost);
                    return currentBoon;
                }
                else
                {
                    return null;
                }
            case BuffModifierType.IncreaseAmountWaterFromWell:
                if (currentIncreaseAmountWaterFromWell != -1)
                {
                    var currentBoon = databasesController.GetModifierById(currentIncreaseAmountWaterFromWell);
                    return currentBoon;
                }
                else
                {
                    return null;
                }
            case BuffModifierType.IncreaseMaterialsYieldFromConstructions:
                if (currentIncreaseMaterialsYieldFromConstructions != -1)
                {
                    var currentBoon = databasesController.GetModifierById(currentIncreaseMaterialsYieldFromConstructions);
                    return currentBoon;
                }
                else
                {
                    return null;
                }
            case BuffModifierType.IncreaseAttackSpeedEyeOfRauson:
                if (currentIncreaseAttackSpeedEyeOfRauson != -1)
                {
                    var currentBoon = databasesController.GetModifierById(currentIncreaseAttackSpeedEyeOfRauson);
                    return currentBoon;
                }
                else
                {
                    return null;
                }
            case BuffModifierType.IncreaseXpStatues:
                if (currentIncreaseXpStatues != -1)
                {
                    var currentBoon = databasesController.GetModifierById(currentIncreaseXpStatues);
                    return currentBoon;
                }
                else
                {
                    return null;
                }
            case BuffModifierType.ReduceHungerCostCompleteConstructions:
                if (currentReduceHungerCostCompleteConstructions != -1)
                {
                    var currentBoon = databasesController.GetModifierById(currentReduceHungerCostCompleteConstructions);
                    return currentBoon;
                }
                else
                {
                    return null;
                }
            case BuffModifierType.ReduceCostCraftingPlanks:
                if (currentReduceCostCraftingPlanks != -1)
                {
                    var currentBoon = databasesController.GetModifierById(currentReduceCostCraftingPlanks);
                    return currentBoon;
                }
                else
                {
                    return null;
                }
            case BuffModifierType.ReduceCostCraftingBricks:
                if (currentReduceCostCraftingBricks != -1)
                {
                    var currentBoon = databasesController.GetModifierById(currentReduceCostCraftingBricks);
                    return currentBoon;
                }
                else
                {
                    return null;
                }
            case BuffModifierType.Perm_ClassStartingLevel:
                var currentBuffId = SaveStateBehaviour.instance.metaProgressionSave.metaProgressionSerializable.currentPermanentClassStartingLevelModifierUnlocked;
                if (currentBuffId != -1)
                {
                    var currentBoon = databasesController.GetModifierById(currentBuffId);
                    return currentBoon;
                }
                else
                {
                    return null;
                }
            case BuffModifierType.Perm_ClassMovementSpeed:
                currentBuffId = SaveStateBehaviour.instance.metaProgressionSave.metaProgressionSerializable.currentPermanentClassMovementSpeedModifierUnlocked;
                if (currentBuffId != -1)
                {
                    var currentBoon = databasesController.GetModifierById(currentBuffId);
                    return currentBoon;
                }
                else
                {
                    return null;
                }
            case BuffModifierType.Perm_ClassExperienceGained:
                currentBuffId = SaveStateBehaviour.instance.metaProgressionSave.metaProgressionSerializable.currentPermanentClassExperienceGainedModifierUnlocked;
                if (currentBuffId != -1)
                {
                    var currentBoon = databasesController.GetModifierById(currentBuffId);
                    return currentBoon;
                }
                else
                {
                    return null;
                }
            case BuffModifierType.Perm_CrowberriesDropped:
                currentBuffId = SaveStateBehaviour.instance.metaProgressionSave.metaProgressionSerializable.currentPermanentCrowberriesDroppedModifierUnlocked;
                if (currentBuffId != -1)
                {
                    var currentBoon = databasesController.GetModifierById(currentBuffId);
                    return currentBoon;
                }
                else
                {
                    return null;
                }
            case BuffModifierType.Perm_SoulstonesDropped:
                currentBuffId = SaveStateBehaviour.instance.metaProgressionSave.metaProgressionSerializable.currentPermanentSoulstonesDroppedModifierUnlocked;
                if (currentBuffId != -1)
                {
                    var currentBoon = databasesController.GetModifierById(currentBuffId);
                    return currentBoon;
                }
                else
                {
                    return null;
                }
            case BuffModifierType.Perm_BuildingResourceDropped:
                currentBuffId = SaveStateBehaviour.instance.metaProgressionSave.metaProgressionSerializable.currentPermanentBuildingResourceDroppedModifierUnlocked;
                if (currentBuffId != -1)
                {
                    var currentBoon = databasesController.GetModifierById(currentBuffId);
                    return currentBoon;
                }
                else
                {
                    return null;
                }
            case BuffModifierType.Perm_ReducedHungerCost:
                currentBuffId = SaveStateBehaviour.instance.metaProgressionSave.metaProgressionSerializable.currentPermanentReducedHungerCostModifierUnlocked;
                if (currentBuffId != -1)
                {
                    var currentBoon = databasesController.GetModifierById(currentBuffId);
                    return currentBoon;
                }
                else
                {
                    return null;
                }
            case BuffModifierType.Perm_ReducedAlchemyCost:
                currentBuffId = SaveStateBehaviour.instance.metaProgressionSave.metaProgressionSerializable.currentPermanentReducedAlchemyCostModifierUnlocked;
                if (currentBuffId != -1)
                {
                    var currentBoon = databasesController.GetModifierById(currentBuffId);
                    return currentBoon;
                }
                else
                {
                    return null;
                }
            case BuffModifierType.Perm_ReducedWardrobeCost:
                currentBuffId = SaveStateBehaviour.instance.metaProgressionSave.metaProgressionSerializable.currentPermanentReducedWardrobeCostModifierUnlocked;
                if (currentBuffId != -1)
                {
                    var currentBoon = databasesController.GetModifierById(currentBuffId);
                    return currentBoon;
                }
                else
                {
                    return null;
                }
        }

        return null;
    }

    /// <summary>
    /// The database decides which entry counts as the first tier.
    /// </summary>
    public static BuffModifiersDatabaseEntry GetFirstBoonByType(BuffModifierType type)
    {
        return databasesController.GetFirstModifier(type);
    }

    /// <summary>
    /// Returns the stored tier id for a type, with the same sources as
    /// GetCurrentUnlockedBoonByType.
    /// </summary>
    public static int GetCurrentUnlockedBoonId(BuffModifierType type)
    {
        switch (type)
        {
            case BuffModifierType.Experience:
                return currentXpBoonUnlocked;

            case BuffModifierType.MovementSpeed:
                return currentMovementSpeedBoonUnlocked;

            case BuffModifierType.DomeHealth:
                return currentDomeHealthBoonUnlocked;

            case BuffModifierType.HouseHeart:
                return currentHouseHeartBoonUnlocked;

            case BuffModifierType.BerryHungerRestore:
                return currentBerryHungerRestoreUnlocked;

            case BuffModifierType.DroplingSpawnFromPlant:
                return currentDroplingSpawnFromPlantUnlocked;

            case BuffModifierType.CurrencyDropped:
                return currentCurrencyDroppedUnlocked;

            case BuffModifierType.GlobalCooldownReduction:
                return currentGlobalCooldownReductionUnlocked;

            case BuffModifierType.GlobalPlantHealth:
                return currentGlobalPlantHealthUnlocked;

            case BuffModifierType.ReduceHungerPerDay:
                return currentReduceHungerAfterNightUnlocked;

            case BuffModifierType.IncreaseInventory:
                return currentIncreaseInventoryUnlocked;

            case BuffModifierType.IncreaseDropBaits:
                return currentIncreaseDropBaits;

            case BuffModifierType.IncreaseDropResources:
                return currentIncreaseDropResources;

            case BuffModifierType.IncreaseXPCompost:
                return currentIncreaseXPCompost;

            case BuffModifierType.IncreaseAmountWaterFromWell:
                return currentIncreaseAmountWaterFromWell;

            case BuffModifierType.IncreaseMaterialsYieldFromConstructions:
                return currentIncreaseMaterialsYieldFromConstructions;

            case BuffModifierType.IncreaseAttackSpeedEyeOfRauson:
                return currentIncreaseAttackSpeedEyeOfRauson;

            case BuffModifierType.IncreaseXpStatues:
                return currentIncreaseXpStatues;

            case BuffModifierType.ReduceHungerCostCompleteConstructions:
                return currentReduceHungerCostCompleteConstructions;

            case BuffModifierType.ReduceCostCraftingPlanks:
                return currentReduceCostCraftingPlanks;

            case BuffModifierType.ReduceCostCraftingBricks:
                return currentReduceCostCraftingBricks;

            case BuffModifierType.Perm_ClassStartingLevel:
                return SaveStateBehaviour.instance.metaProgressionSave.metaProgressionSerializable
                    .currentPermanentClassStartingLevelModifierUnlocked;

            case BuffModifierType.Perm_ClassMovementSpeed:
                return SaveStateBehaviour.instance.metaProgressionSave.metaProgressionSerializable
                    .currentPermanentClassMovementSpeedModifierUnlocked;

            case BuffModifierType.Perm_ClassExperienceGained:
                return SaveStateBehaviour.instance.metaProgressionSave.metaProgressionSerializable
                    .currentPermanentClassExperienceGainedModifierUnlocked;

            case BuffModifierType.Perm_CrowberriesDropped:
                return SaveStateBehaviour.instance.metaProgressionSave.metaProgressionSerializable
                    .currentPermanentCrowberriesDroppedModifierUnlocked;

            case BuffModifierType.Perm_SoulstonesDropped:
                return SaveStateBehaviour.instance.metaProgressionSave.metaProgressionSerializable
                    .currentPermanentSoulstonesDroppedModifierUnlocked;

            case BuffModifierType.Perm_BuildingResourceDropped:
                return SaveStateBehaviour.instance.metaProgressionSave.metaProgressionSerializable
                    .currentPermanentBuildingResourceDroppedModifierUnlocked;

            case BuffModifierType.Perm_ReducedHungerCost:
                return SaveStateBehaviour.instance.metaProgressionSave.metaProgressionSerializable
                    .currentPermanentReducedHungerCostModifierUnlocked;

            case BuffModifierType.Perm_ReducedAlchemyCost:
                return SaveStateBehaviour.instance.metaProgressionSave.metaProgressionSerializable
                    .currentPermanentReducedAlchemyCostModifierUnlocked;

            case BuffModifierType.Perm_ReducedWardrobeCost:
                return SaveStateBehaviour.instance.metaProgressionSave.metaProgressionSerializable
                    .currentPermanentReducedWardrobeCostModifierUnlocked;
        }

        // Types with no case return -1, the same value as none unlocked.
        return -1;
    }

    public static bool HasEnoughDarkCrystals(int amount)
    {
        return SaveStateBehaviour.instance.metaProgressionSave.metaProgressionSerializable.darkCrystals >= amount;
    }

    /// <summary>
    /// Only an id different from the current one triggers a weather change.
    /// </summary>
    public static void ChangeCurrentWeatherWithId(int newWeather)
    {
        if (newWeather.Equals(currentWeather))
            return;

        currentWeather = newWeather;
        WeatherController.instance.ChangeWeather(databasesController.GetWeatherById(newWeather));
    }
    
    /// <summary>
    /// Looks up the weather by type and compares ids; the lookup must find an entry, since its id
    /// is read straight away.
    /// </summary>
    public static void ChangeCurrentWeatherWithType(WeatherType weatherType)
    {
        WeatherDatabaseEntry weather = databasesController.GetWeatherByType(weatherType);
        
        if (weather.id.Equals(currentWeather))
            return;
        
        currentWeather = weather.id;
        WeatherController.instance.ChangeWeather(weather);
    }

    /// <summary>
    /// True for bloody soil, a biome whose default weather is a rainstorm, or a current weather
    /// that is a rainstorm.
    /// </summary>
    public static bool IsRainingOrBloodySoil()
    {
        return (bloodySoil || currentBiome.weather.type == WeatherType.Rainstorm || databasesController.GetWeatherById(currentWeather).type == WeatherType.Rainstorm);
    }
    
    /// <summary>
    /// Unlocks live in the save object's list, so they count as soon as they are added.
    /// </summary>
    public static bool IsConstructionUnlocked(int constructionId)
    {
        return SaveStateBehaviour.instance.gameStateSave.gameStateSerializable.unlockedConstructibles.Contains(constructionId);
    }
    
    /// <summary>
    /// Adds the id to the save object's list once; a later save writes it out.
    /// </summary>
    public static void UnlockConstruction(int id)
    {
        if (SaveStateBehaviour.instance.gameStateSave.gameStateSerializable.unlockedConstructibles.Contains(id))
            return;

        SaveStateBehaviour.instance.gameStateSave.gameStateSerializable.unlockedConstructibles.Add(id);
    }

    /// <summary>
    /// Drops a random vegetable or its seed three units above the position and scatters it.
    /// </summary>
    public static void InstantiateRandomVegetable(Vector3 position)
    {
        VegetableDatabaseEntry newVegetable = databasesController.GetRandomVegetable();
        
        // The integer Random.Range over 0 and 2 gives 0 or 1, an even chance of vegetable or seed.
        int random = Random.Range(0, 2);
        
        // The checks run in order: defender plants and plants without consume effects always drop
        // seeds, and only other vegetables flagged vegetableWithoutSeed always drop the vegetable.
        if (newVegetable.defenderPlant) {
            random = 1;
        } else if (newVegetable.consumeEffects.Count == 0) {
            random = 1;
        } else if (newVegetable.vegetableWithoutSeed) {
            random = 0;
        }
        
        if (random == 1)
        {
            // The seed prefab's first child holds the ItemWorld, set to a stack of 1.
            GameObject seedInstance = UnityEngine.Object.Instantiate(newVegetable.seedPrefab);
            seedInstance.transform.GetChild(0).GetComponent<ItemWorld>().SetItem(1);
            seedInstance.transform.position = new Vector3(position.x, position.y + 3, position.z);
            RandomizeSpawnPos(seedInstance);
        }
        else
        {
            // Vegetables use the shared drop prefab, so the database entry is assigned before the
            // amount.
            GameObject vegInstance = UnityEngine.Object.Instantiate(gameControllerBehaviour.vegetableDropPrefab);
            ItemWorld itemWorld = vegInstance.transform.GetChild(0).GetComponent<ItemWorld>();
            itemWorld.vegetableDatabaseEntry = newVegetable;
            itemWorld.SetItem(1);
            vegInstance.transform.position = new Vector3(position.x, position.y + 3, position.z);
            RandomizeSpawnPos(vegInstance);
        }
    }

    /// <summary>
    /// Shifts the object up to 5 units on x and z, raises it by 1 and pushes it upward.
    /// </summary>
    public static void RandomizeSpawnPos(GameObject obj)
    {
        // The float Random.Range includes both ends; at local x 10 the result lies between 5 and
        // 15.
        float x = Random.Range(obj.transform.localPosition.x - 5, obj.transform.localPosition.x + 5);
        float z = Random.Range(obj.transform.localPosition.z - 5, obj.transform.localPosition.z + 5);
        obj.transform.localPosition = new Vector3(x, obj.transform.localPosition.y + 1, z);
        // The upward force of 100 uses the object's own up axis and needs a Rigidbody on the
        // object.
        obj.GetComponent<Rigidbody>().AddForce(obj.transform.up * 100f);
    }
    
    /// <summary>
    /// Flings the object relative to the spawn point: a fixed 16000 upward plus random sideways and
    /// forward forces, each between -5000 and 5000.
    /// </summary>
    public static void RandomizeSpawnPosWithRandomDirection(GameObject obj, GameObject spawnPoint)
    {
        float x = Random.Range(-5000f, 5000f);
        float z = Random.Range(-5000f, 5000f);
        
        obj.GetComponent<Rigidbody>().AddForce(spawnPoint.transform.up * 16000f);
        // The forces are negated, so a positive random value pushes backward or left of the spawn
        // point.
        obj.GetComponent<Rigidbody>().AddForce(-spawnPoint.transform.forward * z);
        obj.GetComponent<Rigidbody>().AddForce(-spawnPoint.transform.right * x);
    }

    /// <summary>
    /// Same fling, but the forward part is always between 13000 and 18000 against the spawn point's
    /// forward, so drops fly clearly behind it.
    /// </summary>
    public static void RandomizeSpawnPosWithRandomDirectionFromBushes(GameObject obj, GameObject spawnPoint)
    {
        float x = Random.Range(-5000f, 5000f);
        float z = Random.Range(13000f, 18000f);

        obj.GetComponent<Rigidbody>().AddForce(spawnPoint.transform.up * 16000f);
        obj.GetComponent<Rigidbody>().AddForce(-spawnPoint.transform.forward * z);
        obj.GetComponent<Rigidbody>().AddForce(-spawnPoint.transform.right * x);
    }
    
    /// <summary>
    /// A much smaller fling for explosions: 1000 up, -200 to 200 sideways, -300 to 500 forward.
    /// </summary>
    public static void RandomizeSpawnPosWithRandomDirectionAfterExplosion(GameObject obj, GameObject spawnPoint)
    {
        float x = Random.Range(-200f, 200f);
        float z = Random.Range(-300f, 500f);

        obj.GetComponent<Rigidbody>().AddForce(spawnPoint.transform.up * 1000f);
        obj.GetComponent<Rigidbody>().AddForce(-spawnPoint.transform.forward * z);
        obj.GetComponent<Rigidbody>().AddForce(-spawnPoint.transform.right * x);
    }

    /// <summary>
    /// Forces the object and its parent and grandparent layouts to recalculate at once, so content
    /// resized this frame is laid out immediately.
    /// </summary>
    public static void Fix_Size_For_Content(GameObject GO)
    {
        VerticalLayoutGroup layoutGroup = GO.transform.parent.GetComponent<VerticalLayoutGroup>();
        HorizontalLayoutGroup layoutGroup2 = GO.transform.parent.GetComponent<HorizontalLayoutGroup>();
        ContentSizeFitter contentSizeFitter = GO.GetComponent<ContentSizeFitter>();
        // Turning a fitter or layout group off and on marks it dirty, so the forced rebuild picks
        // up the new sizes.
        if (contentSizeFitter)
        {
            contentSizeFitter.enabled = false;
            contentSizeFitter.enabled = true;
        }

        // The child is rebuilt first, so the parent groups below measure its new size.
        LayoutRebuilder.ForceRebuildLayoutImmediate(GO.transform as RectTransform);
        
        // Assumes GO has a parent; the parent lookups above would throw otherwise.
        if(layoutGroup)
        {
           layoutGroup.enabled = false;
           layoutGroup.enabled = true;
        }

        if (layoutGroup2)
        {
            layoutGroup2.enabled = false;
            layoutGroup2.enabled = true;
        }
        
        if (layoutGroup || layoutGroup2)
        {
            if(layoutGroup)
                LayoutRebuilder.ForceRebuildLayoutImmediate(layoutGroup.GetComponent<RectTransform>());
            if(layoutGroup2)
                LayoutRebuilder.ForceRebuildLayoutImmediate(layoutGroup2.GetComponent<RectTransform>());
        }

        // The grandparent pass covers nested groups, such as a list inside a scroll area.
        if (GO.transform.parent.parent)
        {
            VerticalLayoutGroup layoutGroup3 = GO.transform.parent.parent.GetComponent<VerticalLayoutGroup>();
            HorizontalLayoutGroup layoutGroup4 =
                GO.transform.parent.parent.GetComponent<HorizontalLayoutGroup>();
            if (layoutGroup3)
            {
                layoutGroup3.enabled = false;
                layoutGroup3.enabled = true;
            }

            if (layoutGroup4)
            {
                layoutGroup4.enabled = false;
                layoutGroup4.enabled = true;
            }

            if (layoutGroup3 || layoutGroup4)
            {
                if(layoutGroup3)
                    LayoutRebuilder.ForceRebuildLayoutImmediate(layoutGroup3.GetComponent<RectTransform>());
                if (layoutGroup4)
                    LayoutRebuilder.ForceRebuildLayoutImmediate(layoutGroup4.GetComponent<RectTransform>());
            }

            // The parent's own fitter is toggled last, after its groups are rebuilt.
            ContentSizeFitter contentSizeFitter1 = GO.transform.parent.GetComponent<ContentSizeFitter>();
            if (contentSizeFitter1)
            {
                contentSizeFitter1.enabled = false;
                contentSizeFitter1.enabled = true;
            }
        }
    }

    /// <summary>
    /// Only gamepads are counted; keyboards and mice return early.
    /// </summary>
    public static void DeviceAdded(InputDevice device)
    {
        if (device is not Gamepad) return;
        
        numberOfGamepads++;
    }

    /// <summary>
    /// Lowers the gamepad count and unbinds a removed pad: the main player falls back to keyboard
    /// and mouse, and the coop player's pad is cleared with both canvas scalers adjusted.
    /// </summary>
    public static void DeviceRemoved(InputDevice device)
    {
        if (device is not Gamepad) return;
        
        numberOfGamepads--;
        	
        // The main player's pad is checked first and returns, so the coop branch runs only for
        // another device.
        if (playerGamepadDevice == device)
        {
            // Moves the main PlayerInput to the Keyboard scheme with the current keyboard and
            // mouse.
            player.GetComponent<PlayerInput>().SwitchCurrentControlScheme("Keyboard",Keyboard.current,Mouse.current);
            playerGamepadDevice = null;
            PlayerInputListener.instance.PlayerPlayingWithGamepad(false);
            return;
        }

        // Coop canvas goes to an even width-height blend and the main canvas to full height
        // matching.
        if (coopPlayerGamepadDevice == device)
        {
            coopPlayer.playerCanvas.GetComponent<CanvasScaler>().matchWidthOrHeight = 0.5f;
            coopPlayerGamepadDevice = null;
            player.playerCanvas.GetComponent<CanvasScaler>().matchWidthOrHeight = 1f;
        }
    }

    /// <summary>
    /// Binds a gamepad to the main player unless the player already has a different pad or this pad
    /// belongs to the coop player.
    /// </summary>
    public static void AssignControllerToPlayer(InputDevice device)
    {
        // Re-binding the same pad passes this check and runs again.
        if (playerGamepadDevice != null && playerGamepadDevice != device)
            return;

        if (coopPlayerGamepadDevice == device)
            return;
        
        PlayerIsPlayingWithGamepad(true, player.GetComponent<PlayerInput>());
        player.GetComponent<PlayerInput>().SwitchCurrentControlScheme("Gamepad", new[] {device});
        playerGamepadDevice = device;
        // DeviceAdded raises the gamepad count here too, so this path adds to numberOfGamepads.
        DeviceAdded(device);
        PlayerInputListener.instance.PlayerPlayingWithGamepad(true);
    }

    /// <summary>
    /// True when the device is bound to either player; with no pads bound it returns false at once.
    /// </summary>
    public static bool DeviceIsBeingUsed(InputDevice device)
    {
        if (playerGamepadDevice == null && coopPlayerGamepadDevice == null)
            return false;

        if (playerGamepadDevice != null && playerGamepadDevice == device)
            return true;

        if (coopPlayerGamepadDevice != null && coopPlayerGamepadDevice == device)
            return true;

        return false;
    }

    /// <summary>
    /// Unlocks a class once per id: stores it at the permanent starting level, unlocks its costume,
    /// equips it on the given controller and reports the achievement.
    /// </summary>
    public static void UnlockClass(int id, PlayerController playerController)
    {
        if (classesUnlocked.FirstOrDefault(x => x.id == id) != null)
            return;

        ClassDatabaseEntry classDatabaseEntry = DatabasesController.instance.GetClassById(id);

        // The permanent boon value is a float cast to int, so 2.7 gives starting level 2.
        classesUnlocked.Add(new Player.ClassUnlocked(classDatabaseEntry, (int)GetPermanentBoonValue(BuffModifierType.Perm_ClassStartingLevel)));
        
        // The costume is unlocked before EquipClass applies it.
        UnlockCustomization(classDatabaseEntry.costume.id);
        EquipClass(playerController, classDatabaseEntry, true);
        SteamScript.instanceSteamScript.UnlockAchievement(SteamScript.Achievement.UNLOCK_CLASS);
    }

    /// <summary>
    /// Equips a class and its costume, or, given null, the default class with costume 0;
    /// OnClassChanged fires in both cases.
    /// </summary>
    public static void EquipClass(PlayerController playerController, ClassDatabaseEntry classDatabaseEntry, bool unlockedClass = false)
    {
        // Null means the default class: customization 0 and ChangeClass with level 0.
        if (classDatabaseEntry == null)
        {
            if (playerController.isCoopPlayer)
            {
                SetCurrentCustomizationCoop(0);
            }
            else
            {
                SetCurrentCustomization(0);
            }

            playerController.ChangeClass(ClassType.Default, 0);
            OnClassChanged?.Invoke(unlockedClass);
        }
        else
        {
            // The level comes from classesUnlocked, so a class that was never unlocked is equipped
            // at level 0.
            playerController.ChangeClass(classDatabaseEntry.classType, GetCurrentClassLevel(classDatabaseEntry.classType));

            if (playerController.isCoopPlayer)
            {
                SetCurrentCustomizationCoop(classDatabaseEntry.costume.id);
            }
            else
            {
                SetCurrentCustomization(classDatabaseEntry.costume.id);
            }

            OnClassChanged?.Invoke(unlockedClass);
        }
    }

    /// <summary>
    /// Returns 0 for classes not unlocked.
    /// </summary>
    public static int GetCurrentClassLevel(ClassType classType)
    {
        ClassUnlocked classUnlocked = classesUnlocked.Find(delegate(ClassUnlocked x) { return x.classType == classType; });

        if (classUnlocked == null)
        {
            return 0;
        }

        return classUnlocked.currentLevel;
    }
    
    /// <summary>
    /// Experience within the current level, or 0 for classes not unlocked.
    /// </summary>
    public static int GetCurrentClassCurrentExperience(ClassType classType)
    {
        ClassUnlocked classUnlocked = classesUnlocked.Find(delegate(ClassUnlocked x) { return x.classType == classType; });

        if (classUnlocked == null)
        {
            return 0;
        }

        return classUnlocked.experienceCurrentLevel;
    }

    /// <summary>
    /// Requires the class in classesUnlocked; otherwise Find returns null and the addition throws.
    /// </summary>
    public static void AddXpToClass(ClassType classType, int value)
    {
        ClassUnlocked classUnlocked = classesUnlocked.Find(delegate(ClassUnlocked x) { return x.classType == classType; });

        classUnlocked.experienceCurrentLevel += value;
    }

    /// <summary>
    /// Raises the level by one, resets its experience, updates the class data and teaches the skill
    /// for the new level; the class must be unlocked.
    /// </summary>
    public static void LevelUpClass(ClassType classType, PlayerController playerController)
    {
        ClassUnlocked classUnlocked = classesUnlocked.Find(delegate(ClassUnlocked x) { return x.classType == classType; });

        classUnlocked.currentLevel++;
        // Experience restarts from 0 with no carry-over.
        classUnlocked.experienceCurrentLevel = 0;

        classUnlocked.UpdateClass(classUnlocked.currentLevel);
        playerController.LearnClassSkillByLevel(classUnlocked.currentLevel);
    }

    /// <summary>
    /// The final level is one above the last entry in experienceToNextLevels; if that entry is
    /// level 9, only level 10 counts as final.
    /// </summary>
    public static bool ReachedFinalLevel(ClassType classType, int currentClassLevel)
    {
        ClassDatabaseEntry classDatabaseEntry = databasesController.GetClassByType(classType);
        // The from-end index reads the last element, so the list must not be empty.
        int finalLevel = classDatabaseEntry.experienceToNextLevels[^1].level + 1;

        return currentClassLevel == finalLevel;
    }

    /// <summary>
    /// Tests the renderer's bounding box against the camera frustum; an object hidden behind others
    /// still counts as visible.
    /// </summary>
    public static bool IsRenderVisible(Camera camera, Renderer renderer)
    {
        if (GeometryUtility.TestPlanesAABB(GeometryUtility.CalculateFrustumPlanes(camera), renderer.bounds))
        {
            return true;
        }
	
        return false;
    }

    /// <summary>
    /// Each mode sets the week length that ChangeCurrentDay uses for its boundaries.
    /// </summary>
    public static void SetUpNormalMode()
    {
        GameMode = GameMode.Normal;
        DAYS_OF_THE_WEEK = 7;
    }
    
    public static void SetUpPacifistMode()
    {
        GameMode = GameMode.Pacifist;
        DAYS_OF_THE_WEEK = 7;
    }
    
    /// <summary>
    /// Three-day weeks make week boundaries come at days 4, 7 and 10.
    /// </summary>
    public static void SetUpBossRushMode()
    {
        GameMode = GameMode.BossRush;
        DAYS_OF_THE_WEEK = 3;
    }

    /// <summary>
    /// Public trigger for the language event, since only this class can raise it.
    /// </summary>
    public static void LanguageChanged()
    {
        OnLanguageChangedHandler?.Invoke();
    }

    /// <summary>
    /// Reads a permanent boon's running total from the meta-progression save; run boon types return
    /// 0.
    /// </summary>
    public static float GetPermanentBoonValue(BuffModifierType buffType)
    {
        switch (buffType)
        {
            case BuffModifierType.Perm_ClassStartingLevel:
                return SaveStateBehaviour.instance.metaProgressionSave.metaProgressionSerializable.permanentClassStartingLevelModifier;
            case BuffModifierType.Perm_ClassMovementSpeed:
                return SaveStateBehaviour.instance.metaProgressionSave.metaProgressionSerializable.permanentClassMovementSpeedModifier;
            case BuffModifierType.Perm_ClassExperienceGained:
                return SaveStateBehaviour.instance.metaProgressionSave.metaProgressionSerializable.permanentClassExperienceGainedModifier;
            case BuffModifierType.Perm_CrowberriesDropped:
                return SaveStateBehaviour.instance.metaProgressionSave.metaProgressionSerializable.permanentCrowberriesDroppedModifier;
            case BuffModifierType.Perm_SoulstonesDropped:
                return SaveStateBehaviour.instance.metaProgressionSave.metaProgressionSerializable.permanentSoulstonesDroppedModifier;
            case BuffModifierType.Perm_BuildingResourceDropped:
                return SaveStateBehaviour.instance.metaProgressionSave.metaProgressionSerializable.permanentBuildingResourceDroppedModifier;
            case BuffModifierType.Perm_ReducedHungerCost:
                return SaveStateBehaviour.instance.metaProgressionSave.metaProgressionSerializable.permanentReducedHungerCostModifier;
            case BuffModifierType.Perm_ReducedAlchemyCost:
                return SaveStateBehaviour.instance.metaProgressionSave.metaProgressionSerializable.permanentReducedAlchemyCostModifier;
            case BuffModifierType.Perm_ReducedWardrobeCost:
                return SaveStateBehaviour.instance.metaProgressionSave.metaProgressionSerializable.permanentReducedWardrobeCostModifier;
            default:
                return 0;
        }
    }

    /// <summary>
    /// Hands the section number to the behaviour, which decides whether the tutorial runs.
    /// </summary>
    public static void StartTutorialIfNeeded(int sectionNumber)
    {
        gameControllerBehaviour.StartTutorialSection(sectionNumber);
    }

    /// <summary>
    /// Replaces the plant and field lists with new empty ones instead of clearing them, so code
    /// still holding the old lists keeps them unchanged.
    /// </summary>
    public static void ChangedBiome()
    {
        vegetablesPlanted = new List<Vegetable.VegetableStateManager>();
        listOfFarmFields = new List<FarmField>();
        OnBiomeChanged?.Invoke();
    }

    /// <summary>
    /// The factory methods below build items with a fixed itemType and copy only the fields they
    /// set.
    /// </summary>
    public static InventoryItem GetVegetableInventoryItem(VegetableDatabaseEntry vegetableDatabaseEntry, int amount)
    {
        return new InventoryItem()
        {
            itemType = InventoryItem.ItemType.Vegetable,
            vegetable = vegetableDatabaseEntry,
            amount = amount
        };
    }
    
    public static InventoryItem GetSeedInventoryItem(VegetableDatabaseEntry vegetableDatabaseEntry, int amount)
    {
        return new InventoryItem()
        {
            itemType = InventoryItem.ItemType.Seed,
            vegetable = vegetableDatabaseEntry,
            amount = amount
        };
    }
    
    public static InventoryItem GetResourceInventoryItem(InventoryItem.ResourceType resourceType, int amount)
    {
        return new InventoryItem()
        {
            itemType = InventoryItem.ItemType.Resource,
            resourceType = resourceType,
            amount = amount
        };
    }
    
    public static InventoryItem GetBoxInventoryItem(InventoryItem.ResourceType resourceType, int amount)
    {
        return new InventoryItem()
        {
            itemType = InventoryItem.ItemType.LootBox,
            resourceType = resourceType,
            amount = amount
        };
    }

    public static InventoryItem GetCarnivalTicketItem(int amount)
    {
        return new InventoryItem()
        {
            itemType = InventoryItem.ItemType.CarnivalTicket,
            resourceType = InventoryItem.ResourceType.CarnivalTicket,
            amount = amount
        };
    }
    
    /// <summary>
    /// The amount is always 1, whatever GiveReward computed.
    /// </summary>
    public static InventoryItem GetCarnivalBoxInventoryItem(InventoryItem.ResourceType resourceType)
    {
        return new InventoryItem()
        {
            itemType = InventoryItem.ItemType.CarnivalBox,
            resourceType = resourceType,
            amount = 1
        };
    }
    
    public static InventoryItem GetCarnivalInvitationItem(int amount)
    {
        return new InventoryItem()
        {
            itemType = InventoryItem.ItemType.CarnivalInvitation,
            resourceType = InventoryItem.ResourceType.CarnivalInvitation,
            amount = amount
        };
    }
    
    /// <summary>
    /// Uses the CarnivalBox item type with the CarnivalBoxSingle resource.
    /// </summary>
    public static InventoryItem GetMysteryBoxItem(int amount)
    {
        return new InventoryItem()
        {
            itemType = InventoryItem.ItemType.CarnivalBox,
            resourceType = InventoryItem.ResourceType.CarnivalBoxSingle,
            amount = amount
        };
    }
    
    public static InventoryItem GetBaitInventoryItem(InventoryItem.ResourceType resourceType, int amount)
    {
        return new InventoryItem()
        {
            itemType = InventoryItem.ItemType.Bait,
            resourceType = resourceType,
            amount = amount
        };
    }
    
    /// <summary>
    /// Builds the currency item shape that GiveReward also builds inline.
    /// </summary>
    public static InventoryItem GetCurrencyInventoryItem(int amount)
    {
        return new InventoryItem()
        {
            itemType = InventoryItem.ItemType.Currency,
            amount = amount
        };
    }

    /// <summary>
    /// Serializes each registered farm field in list order.
    /// </summary>
    public static List<FarmFieldSerializable> GetListOfFarmFieldsSerializable()
    {
        List<FarmFieldSerializable> list = new List<FarmFieldSerializable>();

        foreach (FarmField farmField in listOfFarmFields)
        {
            list.Add(farmField.GetFarmFieldSerializable());
        }

        return list;
    }

    /// <summary>
    /// Snapshots the run into a new GameStateSerializable: scalars and modifiers are copied, the
    /// cutscene and tutorial flags are carried over from the existing save, and missions,
    /// customizations, classes and played biomes are copied into new lists.
    /// </summary>
    public static GameStateSerializable GetGameStateSerializable()
    {
        // These flags come from the save object, not from this class, so they survive from one
        // save to the next.
        bool sawDraculaFinalCutscene =
            SaveStateBehaviour.instance.gameStateSave.gameStateSerializable.alreadySawDraculaFinalCutscene;
        
        bool sawMatriarchFinalCutscene =
            SaveStateBehaviour.instance.gameStateSave.gameStateSerializable.alreadySawMatriarchFinalCutscene;

        bool talkedWithViktorFirstTime = SaveStateBehaviour.instance.gameStateSave.gameStateSerializable.alreadyTalkedWithViktorFirstTime;
        
        // The time is always saved as 0, so a load resumes in daytime; unlocked customizations
        // start seeded with ids 0 and 1.
        GameStateSerializable gameStateSerializable =
            new GameStateSerializable
            {
                currentDay = currentDay,
                currentDayForSpawnMath = currentDayForSpawnMath,  
                currentWeek = currentWeek,
                currentTime = 0,
                currentWeather = currentWeather,
                tutorialMissionDone = tutorialMissionDone,
                lastDialogCompleted = lastDialogCompleted,
                houseHp = houseTarget.transform.parent.GetComponent<House>().hp,
                currentBiomeId = currentBiome.id,
                listMissions = new List<MissionSerializable>(),
                unlockedCustomizations = new List<int>
                {
                    0,
                    1
                },
                biomesPlayed = new List<int>(),
                biomeTypePlayed = new List<BiomeType>(),
                unlockedConstructibles = SaveStateBehaviour.instance.gameStateSave.gameStateSerializable.unlockedConstructibles.ToList(),
                tutorialSectionSeen = SaveStateBehaviour.instance.gameStateSave.gameStateSerializable.tutorialSectionSeen.ToList(),
                alreadySawDraculaFinalCutscene = sawDraculaFinalCutscene,
                alreadySawMatriarchFinalCutscene = sawMatriarchFinalCutscene,
                alreadyTalkedWithViktorFirstTime = talkedWithViktorFirstTime,
                xpModifier = xpModifier,
                movementSpeedModifier = movementSpeedModifier,
                berryHungerRestoreModifier = berryHungerRestoreModifier,
                droplingSpawnFromPlantModifier = droplingSpawnFromPlantModifier,
                currencyDroppedModifier = currencyDroppedModifier,
                globalCooldownReductionModifier = globalCooldownReductionModifier,
                globalPlantHealthModifier = globalPlantHealthModifier,
                reduceHungerAfterNightModifier = reduceHungerAfterNightModifier,
                increaseInventoryModifier = increaseInventoryModifier,
                domeHealthModifier = domeHealthModifier,
                increaseDropBaitsModifier = increaseDropBaitsModifier,
                increaseDropResourcesModifier = increaseDropResourcesModifier,
                increaseXPCompostModifier = increaseXPCompostModifier,
                increaseAmountWaterFromWellModifier = increaseAmountWaterFromWellModifier,
                increaseMaterialsYieldFromConstructionsModifier = increaseMaterialsYieldFromConstructionsModifier,
                increaseAttackSpeedEyeOfRausonModifier = increaseAttackSpeedEyeOfRausonModifier,
                increaseXpStatuesModifier = increaseXpStatuesModifier,
                reduceHungerCostCompleteConstructionsModifier = reduceHungerCostCompleteConstructionsModifier,
                reduceCostCraftingPlanksModifier = reduceCostCraftingPlanksModifier,
                reduceCostCraftingBricksModifier = reduceCostCraftingBricksModifier,
                currentIncreaseMaterialsYieldFromConstructionsUnlocked =
                    currentIncreaseMaterialsYieldFromConstructions,
                currentIncreaseAttackSpeedEyeOfRausonUnlocked = currentIncreaseAttackSpeedEyeOfRauson,
                currentIncreaseXpStatuesUnlocked = currentIncreaseXpStatues,
                currentReduceHungerCostCompleteConstructionsUnlocked =
                    currentReduceHungerCostCompleteConstructions,
                currentReduceCostCraftingPlanksUnlocked = currentReduceCostCraftingPlanks,
                currentReduceCostCraftingBricksUnlocked = currentReduceCostCraftingBricks,
                adaptiveDifficulty = gameControllerBehaviour.adaptiveDifficulty,
                currentXpModifierUnlocked = currentXpBoonUnlocked,
                currentMovementSpeedModifier = currentMovementSpeedBoonUnlocked,
                currentHouseHeartBoonUnlocked = currentHouseHeartBoonUnlocked,
                currentDomeHealthModifier = currentDomeHealthBoonUnlocked,
                currentBerryHungerRestoreUnlocked = currentBerryHungerRestoreUnlocked,
                currentDroplingSpawnFromPlantUnlocked = currentDroplingSpawnFromPlantUnlocked,
                currentCurrencyDroppedUnlocked = currentCurrencyDroppedUnlocked,
                currentGlobalCooldownReductionUnlocked = currentGlobalCooldownReductionUnlocked,
                currentGlobalPlantHealthUnlocked = currentGlobalPlantHealthUnlocked,
                currentReduceHungerPerDayUnlocked = currentReduceHungerAfterNightUnlocked,
                currentIncreaseInventoryUnlocked = currentIncreaseInventoryUnlocked,
                currentIncreaseDropBaitsUnlocked = currentIncreaseDropBaits,
                currentIncreaseXpCompostUnlocked = currentIncreaseXPCompost,
                currentIncreaseDropResourcesUnlocked = currentIncreaseDropResources,
                currentIncreaseWaterFromWellUnlocked = currentIncreaseAmountWaterFromWell,
                portalIsActive = gameControllerBehaviour.currentBiomePrefab.portal.activeInHierarchy,
                carnivalPortalIsActive = gameControllerBehaviour.currentBiomePrefab.carnivalPortal.activeInHierarchy,
                hasAlreadyFainted = gameControllerBehaviour.hasAlreadyFainted,
                hasAlreadyPlanted = gameControllerBehaviour.hasAlreadyPlanted,
                hasAlreadyFished = gameControllerBehaviour.hasAlreadyFished,
                hasAlreadyBuildWell = gameControllerBehaviour.hasAlreadyBuildWell,
                gluttonBossThisNight = gameControllerBehaviour.gluttonBossThisNight,
                currentCurrency = currentCurrency,
                currentCustomization = currentCustomization,
                currentCustomizationCoop = currentCustomizationCoop,
                houseHeartUnlocked = houseHeartUnlocked,
                needToChangeBiome = needToChangeBiome,
                dialogAfterDracula = dialogAfterDracula,
                needToChooseAfterDeath = needToChooseAfterDeath,
                worldConstructions = currentBiomePrefab.GetWorldConstructionSerializable(),
                constructibles = currentBiomePrefab.GetConstructiblesSerializable(),
                eventsSerializable = currentBiomePrefab.GetEventsSerializable(),
            };
        
        // Each active mission is copied into a new MissionSerializable with new lists, so later
        // progress does not change the snapshot.
        foreach (MissionSerializable mission in currentMissionsList)
        {
            MissionSerializable missionSerializable = new MissionSerializable()
            {
                id = mission.id,
                countId = new List<int>(),
                countAction = new List<int>(),
                requestId = new List<int>(),
                requestComplete = new List<bool>(),
                tutorialMission = mission.tutorialMission
            };

            foreach (var i in mission.countId)
            {
                missionSerializable.countId.Add(i);
            }

            foreach (var i in mission.countAction)
            {
                missionSerializable.countAction.Add(i);
            }

            foreach (var i in mission.requestId)
            {
                missionSerializable.requestId.Add(i);
            }
            
            foreach (var i in mission.requestComplete)
            {
                missionSerializable.requestComplete.Add(i);
            }
            
            gameStateSerializable.listMissions.Add(missionSerializable);
        }
        
        // Completed missions are copied the same way into listMissionsCompleted.
        foreach (MissionSerializable mission in missionsCompletedList)
        {
            MissionSerializable missionSerializable = new MissionSerializable()
            {
                id = mission.id,
                countId = new List<int>(),
                countAction = new List<int>(),
                requestId = new List<int>(),
                requestComplete = new List<bool>(),
                tutorialMission = mission.tutorialMission
            };

            foreach (var i in mission.countId)
            {
                missionSerializable.countId.Add(i);
            }

            foreach (var i in mission.countAction)
            {
                missionSerializable.countAction.Add(i);
            }

            foreach (var i in mission.requestId)
            {
                missionSerializable.requestId.Add(i);
            }
            
            foreach (var i in mission.requestComplete)
            {
                missionSerializable.requestComplete.Add(i);
            }
            
            gameStateSerializable.listMissionsCompleted.Add(missionSerializable);
        }

        // Runtime unlocks are merged after the seeded ids, skipping duplicates.
        foreach (var customization in unlockedCustomizationsList)
        {
            if (!gameStateSerializable.unlockedCustomizations.Contains(customization))
                gameStateSerializable.unlockedCustomizations.Add(customization);
        }
        
        // Duplicate detection uses the serializable class's equality on two freshly built objects.
        foreach (var classUnlocked in classesUnlocked)
        {
            if(!gameStateSerializable.classesUnlocked.Contains(classUnlocked.GetSerializableClass()))
                gameStateSerializable.classesUnlocked.Add(classUnlocked.GetSerializableClass());
        }

        // Early-access players get every early-access skin in the saved list, whether or not it
        // was unlocked this run.
        if (earlyAccessPlayer)
        {
            List<CustomizationDatabaseEntry> unicornCustomizationsFromDatabase = DatabasesController.instance.customizationDatabase.customizations.FindAll(delegate(CustomizationDatabaseEntry x) { return x.earlyAccessSkin; });

            foreach (var unicornCustomizationDatabase in unicornCustomizationsFromDatabase)
            {
                if (!gameStateSerializable.unlockedCustomizations.Contains(unicornCustomizationDatabase.id))
                    gameStateSerializable.unlockedCustomizations.Add(unicornCustomizationDatabase.id);
            }
        }

        // Played biomes are copied from the current save object, not from fields of this class.
        foreach (var biome in SaveStateBehaviour.instance.gameStateSave.gameStateSerializable.biomesPlayed)
        {
            gameStateSerializable.biomesPlayed.Add(biome);
        }
        
        foreach (var biome in SaveStateBehaviour.instance.gameStateSave.gameStateSerializable.biomeTypePlayed)
        {
            gameStateSerializable.biomeTypePlayed.Add(biome);
        }
        return gameStateSerializable;
    }

    /// <summary>
    /// Saves each resource area by index; live resources and non-event dig slots go into one list,
    /// each tagged with its index in its own source list.
    /// </summary>
    public static List<ResourceAreaSerializable> GetListOfResourceAreasSerializable()
    {
        List<ResourceAreaSerializable> areaSerializables = new List<ResourceAreaSerializable>();

        // listPosition is the area's index in currentBiomePrefab.resourceAreas, which the loader
        // uses to find it again.
        for (int i = 0; i < currentBiomePrefab.resourceAreas.Count; i++)
        {
            ResourceAreaSerializable newResourceAreaSerializable = new ResourceAreaSerializable
            {
                listPosition = i,
                listResources = new List<ResourceSourceSerializable>()
            };

            // Null resources are skipped but keep their index, so the saved positions still line
            // up on load.
            List<ResourceSource> resourceSources = currentBiomePrefab.resourceAreas[i].resources;
            
            for (int j = 0; j < resourceSources.Count; j++)
            {
                if (resourceSources[j] == null)
                    continue;
                
                newResourceAreaSerializable.listResources.Add(resourceSources[j].GetResourceSourceSerializable(j));
            }

            // Dig slots only save whether they are active.
            List<DigSlot> digSlots = currentBiomePrefab.resourceAreas[i].digSlots;
            
            for (int j = 0; j < digSlots.Count; j++)
            {
                if (digSlots[j] == null)
                    continue;

                // Event dig slots are not saved.
                if (digSlots[j].eventDig)
                    continue;
                
                newResourceAreaSerializable.listResources.Add(new ResourceSourceSerializable
                {
                    listPosition = j,
                    isActive = digSlots[j].gameObject.activeInHierarchy
                });
            }
            
            areaSerializables.Add(newResourceAreaSerializable);
        }

        return areaSerializables;
    }

    /// <summary>
    /// First half of loading: restores scalars, modifiers and boon ids, empties both mission lists,
    /// then has the behaviour instantiate the saved biome; lists that need the biome are filled in
    /// FinishedBiomeInstantiate.
    /// </summary>
    public static void DeserializeGameState(GameStateSerializable serializableGameState)
    {
        // currentTime is restored from the save, which GetGameStateSerializable always writes as
        // 0.
        currentDay = serializableGameState.currentDay;
        currentDayForSpawnMath = serializableGameState.currentDayForSpawnMath;
        currentWeek = serializableGameState.currentWeek;
        currentTime = serializableGameState.currentTime;
        currentWeather = serializableGameState.currentWeather;
        tutorialMissionDone = serializableGameState.tutorialMissionDone;
        lastDialogCompleted = serializableGameState.lastDialogCompleted;
        xpModifier = serializableGameState.xpModifier;
        movementSpeedModifier = serializableGameState.movementSpeedModifier;
         berryHungerRestoreModifier = serializableGameState.berryHungerRestoreModifier;
        droplingSpawnFromPlantModifier = serializableGameState.droplingSpawnFromPlantModifier;
        currencyDroppedModifier = serializableGameState.currencyDroppedModifier;
        globalCooldownReductionModifier = serializableGameState.globalCooldownReductionModifier;
        globalPlantHealthModifier = serializableGameState.globalPlantHealthModifier;
        reduceHungerAfterNightModifier = serializableGameState.reduceHungerAfterNightModifier;
        increaseInventoryModifier = serializableGameState.increaseInventoryModifier;
        domeHealthModifier = serializableGameState.domeHealthModifier;
        currentCurrency = serializableGameState.currentCurrency;
        currentCustomization = serializableGameState.currentCustomization;
        currentCustomizationCoop = serializableGameState.currentCustomizationCoop;
        houseHeartUnlocked = serializableGameState.houseHeartUnlocked;
        increaseDropBaitsModifier = serializableGameState.increaseDropBaitsModifier;
        increaseDropResourcesModifier = serializableGameState.increaseDropResourcesModifier;
        increaseXPCompostModifier = serializableGameState.increaseXPCompostModifier;
        increaseAmountWaterFromWellModifier = serializableGameState.increaseAmountWaterFromWellModifier;
        increaseMaterialsYieldFromConstructionsModifier =
            serializableGameState.increaseMaterialsYieldFromConstructionsModifier;
        increaseAttackSpeedEyeOfRausonModifier = serializableGameState.increaseAttackSpeedEyeOfRausonModifier;
        increaseXpStatuesModifier = serializableGameState.increaseXpStatuesModifier;
        reduceHungerCostCompleteConstructionsModifier =
            serializableGameState.reduceHungerCostCompleteConstructionsModifier;
        reduceCostCraftingPlanksModifier = serializableGameState.reduceCostCraftingPlanksModifier;
        reduceCostCraftingBricksModifier = serializableGameState.reduceCostCraftingBricksModifier;
        currentIncreaseMaterialsYieldFromConstructions =
            serializableGameState.currentIncreaseMaterialsYieldFromConstructionsUnlocked;
        currentIncreaseAttackSpeedEyeOfRauson = serializableGameState.currentIncreaseAttackSpeedEyeOfRausonUnlocked;
        currentIncreaseXpStatues = serializableGameState.currentIncreaseXpStatuesUnlocked;
        currentReduceHungerCostCompleteConstructions =
            serializableGameState.currentReduceHungerCostCompleteConstructionsUnlocked;
        currentReduceCostCraftingPlanks = serializableGameState.currentReduceCostCraftingPlanksUnlocked;
        currentReduceCostCraftingBricks = serializableGameState.currentReduceCostCraftingBricksUnlocked;
        dialogAfterDracula = serializableGameState.dialogAfterDracula;
        needToChooseAfterDeath = serializableGameState.needToChooseAfterDeath;
        gameControllerBehaviour.adaptiveDifficulty = serializableGameState.adaptiveDifficulty;
        currentXpBoonUnlocked = serializableGameState.currentXpModifierUnlocked;
        currentMovementSpeedBoonUnlocked = serializableGameState.currentMovementSpeedModifier;
        currentHouseHeartBoonUnlocked = serializableGameState.currentHouseHeartBoonUnlocked;
        currentBerryHungerRestoreUnlocked = serializableGameState.currentBerryHungerRestoreUnlocked;
        currentDroplingSpawnFromPlantUnlocked = serializableGameState.currentDroplingSpawnFromPlantUnlocked;
        currentCurrencyDroppedUnlocked = serializableGameState.currentCurrencyDroppedUnlocked;
        currentGlobalCooldownReductionUnlocked = serializableGameState.currentGlobalCooldownReductionUnlocked;
        currentGlobalPlantHealthUnlocked = serializableGameState.currentGlobalPlantHealthUnlocked;
        currentReduceHungerAfterNightUnlocked = serializableGameState.currentReduceHungerPerDayUnlocked;
        currentDomeHealthBoonUnlocked = serializableGameState.currentDomeHealthModifier;
        currentIncreaseInventoryUnlocked = serializableGameState.currentIncreaseInventoryUnlocked;
        currentIncreaseDropBaits = serializableGameState.currentIncreaseDropBaitsUnlocked;
        currentIncreaseXPCompost = serializableGameState.currentIncreaseXpCompostUnlocked;
        currentIncreaseDropResources = serializableGameState.currentIncreaseDropResourcesUnlocked;
        currentIncreaseAmountWaterFromWell = serializableGameState.currentIncreaseWaterFromWellUnlocked;
        // Both lists start empty here and are filled in FinishedBiomeInstantiate.
        currentMissionsList = new List<MissionSerializable>();
        missionsCompletedList = new List<MissionSerializable>();
        
        // The biome entry is resolved by id before the prefab is instantiated.
        currentBiome = databasesController.GetBiomeById(serializableGameState.currentBiomeId);
        
        // The third argument is passed as false to the biome change.
        gameControllerBehaviour.ChangeBiomeAndInstantiatePrefab(currentBiome, serializableGameState, false);
    }

    /// <summary>
    /// Second half of loading, run once the biome prefab exists: restores missions, customizations,
    /// classes, played biomes, house hp, costumes, tutorial flags and portals, then hands control
    /// to the save system, the behaviour and the player.
    /// </summary>
    public static void FinishedBiomeInstantiate(GameStateSerializable serializableGameState)
    {
        // Active missions are added as stored, without rebuilding their count lists.
        foreach (var mission in serializableGameState.listMissions)
        {
            currentMissionsList.Add(mission);
        }
        
        // Completed missions go to the mailbox for the main player rather than into
        // missionsCompletedList.
        foreach (var mission in serializableGameState.listMissionsCompleted)
        {
            mailbox.AddMissionToList(mission, player);
        }
        
        // Customizations and classes are appended without clearing, so they add to whatever the
        // lists already hold.
        foreach (var customization in serializableGameState.unlockedCustomizations)
        {
            unlockedCustomizationsList.Add(customization);
        }
        
        foreach (var classUnlocked in serializableGameState.classesUnlocked)
        {
            classesUnlocked.Add(new ClassUnlocked(classUnlocked));
        }

        // Played biomes are merged into the save object without duplicates.
        foreach (var biome in serializableGameState.biomesPlayed)
        {
            if(!SaveStateBehaviour.instance.gameStateSave.gameStateSerializable.biomesPlayed.Contains(biome))
                SaveStateBehaviour.instance.gameStateSave.gameStateSerializable.biomesPlayed.Add(biome);
        }
        
        foreach (var biome in serializableGameState.biomeTypePlayed)
        {
            if(!SaveStateBehaviour.instance.gameStateSave.gameStateSerializable.biomeTypePlayed.Contains(biome))
                SaveStateBehaviour.instance.gameStateSave.gameStateSerializable.biomeTypePlayed.Add(biome);
        }
        
        // The house must exist in the instantiated biome, since its hp is set through
        // houseTarget's parent.
        houseTarget.transform.parent.GetComponent<House>().hp = serializableGameState.houseHp;
        
        // Costumes are re-applied so sprites and effects match the restored ids; coop only when a
        // coop player exists.
        SetCurrentCustomization(currentCustomization);

        if (coopPlayer != null)
        {
            SetCurrentCustomizationCoop(currentCustomizationCoop);
        }

        gameControllerBehaviour.hasAlreadyFainted = serializableGameState.hasAlreadyFainted;
        gameControllerBehaviour.hasAlreadyPlanted = serializableGameState.hasAlreadyPlanted;
        gameControllerBehaviour.hasAlreadyFished = serializableGameState.hasAlreadyFished;
        gameControllerBehaviour.hasAlreadyBuildWell = serializableGameState.hasAlreadyBuildWell;
        // Portal states are restored on the new biome prefab.
        gameControllerBehaviour.currentBiomePrefab.portal.SetActive(serializableGameState.portalIsActive);
        gameControllerBehaviour.currentBiomePrefab.carnivalPortal.SetActive(serializableGameState.carnivalPortalIsActive);
        gameControllerBehaviour.gluttonBossThisNight = serializableGameState.gluttonBossThisNight;

        // The save system is told first, then the behaviour continues its own loading.
        SaveStateBehaviour.instance.FinishedInstantiateBiome();
        gameControllerBehaviour.ContinueDeserialize();

        // Skills and traps are restored last, after the biome and class state are in place.
        player.DeserializeSkillsAndTraps();
    }

    /// <summary>
    /// Applies saved field data to live fields with the same id; saved fields with no live match
    /// are skipped.
    /// </summary>
    public static void DeserializeListFarmFields(List<FarmFieldSerializable> farmFields)
    {
        foreach (var farmFieldSerializable in farmFields)
        {
            FarmField currentFarmField =
                listOfFarmFields.FirstOrDefault(x => x.id == farmFieldSerializable.id);
            
            if (currentFarmField != null)
            {
                currentFarmField.DeserializeFarmFiled(farmFieldSerializable);
            }
        }
    }

    /// <summary>
    /// Applies each saved entry by its listPosition to both the area's resources and its dig slots,
    /// whenever that list is not empty.
    /// </summary>
    public static void DeserializeListResourceAreas(List<ResourceAreaSerializable> areas)
    {
        foreach (var resourceAreaSerializable in areas)
        {
            foreach (var resourceSpotSerializable in resourceAreaSerializable.listResources)
            {
                // The same listPosition indexes both lists, so a position beyond either list's
                // length would throw.
                if (currentBiomePrefab.resourceAreas[resourceAreaSerializable.listPosition].resources.Count != 0)
                {
                    currentBiomePrefab.resourceAreas[resourceAreaSerializable.listPosition].resources[
                        resourceSpotSerializable.listPosition].DeserializeResourceSource(resourceSpotSerializable);
                }

                // Dig slots only get their active state back.
                if (currentBiomePrefab.resourceAreas[resourceAreaSerializable.listPosition].digSlots.Count != 0)
                {
                    currentBiomePrefab.resourceAreas[resourceAreaSerializable.listPosition]
                        .digSlots[resourceSpotSerializable.listPosition].gameObject.SetActive(resourceSpotSerializable.isActive);
                }
            }
        }
    }
}
