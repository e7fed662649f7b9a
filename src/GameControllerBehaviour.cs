/*
 * Runs one play session's day and night cycle and the scripted events around it, sharing most
 * state through static GameController fields and the SaveStateBehaviour singleton. On load it
 * resets static state, waits for the save to be restored, and picks an opening: a tutorial, a mode
 * dialog, a pending choice or the mailbox. ChangeDay moves players indoors for the night and arms
 * spawning. The first player to leave the house afterwards calls StartSpawns, which builds the
 * night's enemy list and runs a coroutine that spawns it with shrinking delays after an optional
 * boss intro. The same controller loads biomes through Addressables and routes the pause input,
 * which closes open windows before it pauses. It also handles death, the carnival and the
 * post-boss animations.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Database.Scripts;
using Enemies;
using Fields;
using MyBox;
using Player;
using Unity.Mathematics;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.InputSystem;
using Vegetable;
using Random = UnityEngine.Random;
using UnityEngine.Rendering.PostProcessing;
using UnityEngine.AddressableAssets;
using UnityEngine.ResourceManagement.AsyncOperations;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Scene-level MonoBehaviour that registers itself as GameController.gameControllerBehaviour in
/// Awake, so other code reaches this instance through that static field.
/// </summary>
public class GameControllerBehaviour : MonoBehaviour
{
    /// <summary>
    /// Seconds left in the boss intro. SpawnEnemies counts it down once per second and resets it to
    /// 15 when the intro ends. SkipBossAnimation sets it to 1, so the intro ends after the tick in
    /// progress.
    /// </summary>
    public int bossAnimationTime = 15;
    /// <summary>
    /// Counts SpawnEnemies runs. It is reset to 0 in Awake, StartSpawns and BackToMenu, and raised
    /// once at the start of each spawn coroutine.
    /// </summary>
    public int waveNumber = 0;
    /// <summary>
    /// Normal-enemy count for spawn-math day 1. Each later day adds the per-day step chosen in
    /// PopulateEnemiesList.
    /// </summary>
    private int ENEMY_COUNT_BASE_NUMBER = 6;
    /// <summary>
    /// Biome-minion count for spawn-math day 1. It grows by the same per-day step as normal
    /// enemies.
    /// </summary>
    private int BIOME_ENEMY_COUNT_BASE_NUMBER = 6;
    public Canvas canvas;
    /// <summary>
    /// StartSpawns sets this to 1. The outer loop of SpawnEnemies runs once per wave and waits only
    /// between waves, never after the last one.
    /// </summary>
    public int totalNumberWavesThisNight;

    public Light light;

    public GameObject pauseMenu;
    /// <summary>
    /// GetRandomPosition picks one of these at random for every regular spawn, so the list must not
    /// be empty when a night starts.
    /// </summary>
    public List<GameObject> spawnPoints;
    public GameObject spawnIndicator;
    public HouseIndicator houseIndicator;

    public GameObject gameOver;

    /// <summary>
    /// The position of this object's first child is where the night boss and every BossRush extra
    /// boss are placed.
    /// </summary>
    public GameObject firstBossPathPoints;
    public GameObject gamepadCursor;

    public SeedContent_Controller seedContentController;

    public PostProcessVolume PP_Volume;

    public PostProcessProfile PP_Day;
    public PostProcessProfile PP_Night;
    public PostProcessProfile PP_House;
    public PostProcessProfile PP_House_Night;

    public SoundsController soundController;
    public GameObject MusicOBJ;
    public GameObject vegetableDropPrefab;

    /// <summary>
    /// Handle to the running SpawnEnemies coroutine. ChangeDay stops it when day begins, so
    /// unspawned entries are dropped rather than carried into the day.
    /// </summary>
    public Coroutine spawnEnemyCoroutine;

    /// <summary>
    /// Popup opened by ShowChangeBiomePopup; the biome picked there comes back through
    /// SelectedANewBiome.
    /// </summary>
    [Separator("Change Biome", false)]
    public GameObject changeBiomePopup;

    /// <summary>
    /// Copy of GameController.currentBiomePrefab, assigned when a biome instance finishes loading.
    /// Camps, egg points, portals and the boss intro holder are all read from it.
    /// </summary>
    public Biome currentBiomePrefab;

    [Separator("GamepadPopup", false)]
    public GamepadConnectedPopupController gamepadConnectedPopupController;

    /// <summary>
    /// Passed to WeatherController once in Start; this class never toggles these objects itself.
    /// </summary>
    [Separator("Biome Modifiers", false)] public GameObject thunderstorm;
    public GameObject fog;
    public GameObject plague;
    
    /// <summary>
    /// Window shown by ReloadScene after a death outside BossRush. Its two buttons call
    /// ChoiceDontResetSkillTree or ChoiceResetSkillTree.
    /// </summary>
    [Separator("Choice After Death", false)]
    public GameObject choiceAfterDeath;
    /// <summary>
    /// Set by the night branch of ChangeDay. SendThisPlayerOutsideHouse clears it and starts
    /// spawning, so enemies appear only once a player steps outside after nightfall.
    /// </summary>
    [HideInInspector] public bool changedToNight;
    /// <summary>
    /// The four post-boss flags below are checked in this order when a player leaves the house and
    /// when time changes back to day automatically, and only the first one that is set is acted on.
    /// </summary>
    [HideInInspector] public bool startDialogAfterSkully;
    [HideInInspector] public bool startDialogAfterBoss;
    [HideInInspector] public bool startDialogAfterDracula;
    [HideInInspector] public bool startAfterMatriarchAnimation;
    /// <summary>
    /// Seconds added to every spawn delay and to the pause between waves in SpawnEnemies. ChangeDay
    /// resets it to 0 each morning.
    /// </summary>
    public float adaptiveDifficulty;
    /// <summary>
    /// Holds the night boss instance created in SpawnEnemies. MatriarchSpawnTwoMoreRoutine later
    /// replaces it with each copy it spawns.
    /// </summary>
    public GameObject bossPrefab;
    public GameObject secondExtraBossPrefab;
    public GameObject thirdExtraBossPrefab;
    public GameObject fourthExtraBossPrefab;
    
    /// <summary>
    /// Captured at nightfall from GameController.AnyOfThePlayersIsOnDebt. While true,
    /// PopulateEnemiesList fills every normal slot with the debt minion.
    /// </summary>
    [HideInInspector] public bool playerOnDebt;
    
    /// <summary>
    /// Optional scene played after Dracula. When it is absent the sequence ends after 2 seconds
    /// instead of 72.
    /// </summary>
    [Separator("After Dracula Animation", false)]
    public GameObject afterDraculaAnimation;
    public bool draculaDefeatedFirstTime = false;
    
    /// <summary>
    /// Optional scene played after the Matriarch. When it is absent the sequence ends after 2
    /// seconds instead of 54.5.
    /// </summary>
    [Separator("After Matriarch Animation", false)]
    public GameObject afterMatriarchAnimation;
    public bool matriarchDefeatedFirstTime = false;
    
    public bool hasAlreadyFainted = false;
    public bool hasAlreadyPlanted = false;
    public bool hasAlreadyFished = false;
    public bool hasAlreadyBuildWell = false;
    
    /// <summary>
    /// Created in OnEnable and used only for the pause action, which calls PauseClicked.
    /// </summary>
    private GameControlsInputActions _controlsInputActions;

    /// <summary>
    /// Resets static GameController state that would otherwise survive a scene reload, since static
    /// fields outlive the scene. The day is set to 1 here, before any save data is applied.
    /// </summary>
    private void Awake()
    {
        GameController.numberOfGamepads = 0;
        GameController.currentUIWindowOpen = new List<UIWindow>();
        GameController.vegetablesPlanted = new List<VegetableStateManager>();
        GameController.unlockedCustomizationsList = new();
        GameController.classesUnlocked = new List<Player.ClassUnlocked>();
        
        GameController.SetCurrentDay(1);
        GameController.gameControllerBehaviour = this;
        GameController.playerIsPlayingWithGamepad = false;
        GameController.coopIsWatingToShowLevelUpPopup = false;
        GameController.playerControlRemoved = false;
        GameController.coopControlRemoved = false;
        waveNumber = 0;
    }

    /// <summary>
    /// Resets per-session mission and field lists and the tracked HP of the two roaming bosses. It
    /// then hooks into game-state changes and enables the pause input.
    /// </summary>
    private void OnEnable()
    {
        GameController.listOfFarmFields = new List<FarmField>();
        GameController.currentMissionsList = new List<MissionSerializable>();
        GameController.missionsCompletedList = new List<MissionSerializable>();
        GameController.showUI = true;

        GameController.currencysprite = currencySprite;
        GameController.sandrhinoIsAlive = false;
        GameController.sandrhinoBaseHp = 0;
        GameController.sandrhinoCurrentHp = 0;
        GameController.sandrhinoCanSpawnCurrency = true;
        // matriarch
        GameController.matriarchIsAlive = false;
        GameController.matriarchBaseHp = 0;
        GameController.matriarchCurrentHp = 0;
        GameController.matriarchCanSpawnCurrency = true;

        // The handler is subscribed before SetState, and then called directly, so the pause menu's
        // visibility matches the current state whether or not SetState raised the event.
        GameStateManager.Instance.OnGameStateChanged += OnGameStateChanged;
        GameStateManager.Instance.SetState(GameState.GamePlay);
        OnGameStateChanged(GameStateManager.Instance.CurrentGameState);

        _controlsInputActions = new GameControlsInputActions();
        _controlsInputActions.GameControls.Pause.performed += PauseClicked;
        _controlsInputActions.GameControls.Enable();
    }

    /// <summary>
    /// Undoes each subscription made in OnEnable, so a disabled controller no longer receives
    /// state-change or pause callbacks.
    /// </summary>
    private void OnDisable()
    {
        GameStateManager.Instance.OnGameStateChanged -= OnGameStateChanged;
        _controlsInputActions.GameControls.Pause.performed -= PauseClicked;
        _controlsInputActions.GameControls.Disable();
    }

    /// <summary>
    /// Player input is removed until the save is applied. Save restoration is started through a
    /// short Invoke rather than directly from Start.
    /// </summary>
    private void Start()
    {
        GameController.RemoveControl();
        Invoke("DeserializeGameState", 0.01f);
        WeatherController.instance.SetWeatherVariablesFromController(thunderstorm, fog, plague);
    }
    
    /// <summary>
    /// False while a biome asset is loading or instantiating; set to true at the end of the
    /// instantiate callback in InstantiateBiomeReference.
    /// </summary>
    [HideInInspector]
    public bool biomeLoaded = false;
    /// <summary>
    /// Records whether the biome portal was visible at nightfall in Pacifist mode. The day branch
    /// of ChangeDay uses it to show the portal again, and a portal trip clears it.
    /// </summary>
    [HideInInspector]
    public bool portalWasActive_pacifistMode = false;

    /// <summary>
    /// Starts the save coroutine only when the SaveStateBehaviour singleton exists; otherwise
    /// nothing is restored from here.
    /// </summary>
    private void DeserializeGameState()
    {
        if (SaveStateBehaviour.instance != null)
        {
            StartCoroutine(SaveStateBehaviour.instance.DeserializeGameStateSave());
        }
    }

    /// <summary>
    /// Picks the first event of the session from the restored save, so it must run after
    /// SaveStateBehaviour.instance.gameStateSave is filled. The delayed steps are called by name
    /// through Invoke, so renaming those methods breaks them silently.
    /// </summary>
    public void ContinueDeserialize()
    {
        var gameStateSave = SaveStateBehaviour.instance.gameStateSave;

        // A new game picks its opening by mode. BossRush gets no survive-seven-nights mission.
        // Only Normal runs the first tutorial, and the other modes open with their own
        // dialog.
        if (gameStateSave.newGame)
        {
            if (gameStateSave.gameMode != GameMode.BossRush)
            {
                GameController.AddFirstMissionSurvive7Nights();
            }

            if (gameStateSave.gameMode == GameMode.Normal)
            {
                if (!gameStateSave.finishedTutorial)
                {
                    Invoke("StartFirstTutorial", 1f);
                }
                else
                {
                    SpawnMailboxRaven();
                }   
            }
            else
            {
                Invoke("StartDialogOnStartGameMode", 1f);
            }
            
            // Unlocked on every new game, whatever the mode.
            SteamScript.instanceSteamScript.UnlockAchievement(SteamScript.Achievement.GAMEMODES);
        }
        else
        {
            // For a loaded game only the first matching case runs: tutorial after death, pending
            // biome change, dialog after Dracula, pending death choice, and otherwise the mailbox
            // raven.
            if (gameStateSave.startTutorialAfterDeath && !gameStateSave.finishedTutorialAfterDeath)
            {
                Invoke("StartTutorialAfterDeath", 0.5f);
            }
            else if (gameStateSave.gameStateSerializable.needToChangeBiome)
            {
                // The runtime flag and the saved flag are both cleared before the delayed dialog,
                // so a save taken afterwards will not replay it.
                GameController.needToChangeBiome = false;
                gameStateSave.gameStateSerializable.needToChangeBiome = false;
                Invoke("StartDialogToChangeBiomeOnStart", 1f);
            }
            else if (gameStateSave.gameStateSerializable.dialogAfterDracula)
            {
                GameController.dialogAfterDracula = false;
                gameStateSave.gameStateSerializable.dialogAfterDracula = false;
                Invoke("StartDialogAfterDraculaStart", 1f);
            }
            else if (gameStateSave.gameStateSerializable.needToChooseAfterDeath)
            {
                // The death-choice flag is left set here; ChoiceAfterDeathOnStart clears the
                // GameController copy when it runs half a second later.
                Invoke("ChoiceAfterDeathOnStart", 0.5f);
            }
            else
            {
                SpawnMailboxRaven();
            }
        }
    }

    private void StartDialogToChangeBiomeOnStart()
    {
        GameController.dialogController.StartDialog(GameController.databasesController.GetRandomDialogToChangeBiome());
        GameController.needToChangeBiome = false;
    }

    /// <summary>
    /// Checks the mode and new-game state again because it runs a second after being scheduled.
    /// BossRush gets its own opening dialog, and every other mode except Normal gets the Pacifist
    /// one.
    /// </summary>
    private void StartDialogOnStartGameMode()
    {
        if (GameController.GameMode == GameMode.Normal)
        {
            return;
        }
        
        if (!SaveStateBehaviour.instance.gameStateSave.newGame)
        {
            return;
        }
        
        GameController.dialogController.StartDialog(GameController.GameMode == GameMode.BossRush ? GameController.databasesController.GetBossRushStartDialog() : GameController.databasesController.GetPacifistStartDialog());
    }

    private void StartDialogAfterDraculaStart()
    {
        GameController.dialogController.StartDialog(GameController.databasesController.GetDialogAfterDracula());
        GameController.dialogAfterDracula = false;
    }
    
    /// <summary>
    /// Replays the death flow on load: shows game over and runs HouseDied, whose coroutine brings
    /// up the choice window after 2.2 seconds.
    /// </summary>
    private void ChoiceAfterDeathOnStart()
    {
        gameOver.SetActive(true);
        HouseDied();
        GameController.needToChooseAfterDeath = false;
    }

    /// <summary>
    /// Toggles between day and night based on GameController.currentTime, where 0 means it is day
    /// and night is starting. Both branches end in ChangeCurrentTime, except the day branch, which
    /// returns early while canGoToDay is false.
    /// </summary>
    public void ChangeDay(bool playerIsOnDebt = false)
    {
        if (GameController.currentTime == 0)
        {
            // In Pacifist mode, notes whether the biome portal is visible as night falls, so the
            // day branch can show it again.
            if (GameController.GameMode == GameMode.Pacifist)
            {
                if (GameController.currentBiomePrefab.portal != null)
                {
                    if (GameController.currentBiomePrefab.portal.gameObject.activeInHierarchy)
                    {
                        Debug.Log("Portal was active");
                        portalWasActive_pacifistMode = true;
                    }
                    else
                    {
                        Debug.Log("Portal was inactive");
                        portalWasActive_pacifistMode = false;
                    }
                }
            }
            
            // A fresh list for the night. AddEnemyToList fills it, and PauseGame and the BossRush
            // loss path walk it.
            enemiesOnMap = new List<GameObject>();
            // save state on Day clicked
            SaveStateBehaviour.instance.UpdateSaveStateInfo(true);
            
            // Each player and camera is moved to a fixed x and z while keeping its own height, so
            // the camera does not have to catch up. The player is then flagged as inside and
            // WeatherController is told.
            GameController.player.transform.position = new Vector3(989.18f, GameController.player.transform.position.y,
                1011.5f);
            GameController.player.playerCamera.transform.position = new Vector3(989.18f, GameController.player.playerCamera.transform.position.y,
                1011.5f);
            GameController.player._isInsideHouse = true;
            WeatherController.instance.EnterHouse(GameController.player);
            
            GameController.PlayerDidAnAction(MissionActionType.EmbraceTheNight, GameController.player);

            // The co-op player's camera has its own PostProcessVolume, so it gets the night
            // profile, the animator flag and orthographic cameras separately from the main view.
            if (GameController.coopPlayer != null)
            {
                var pp = GameController.coopPlayer.playerCamera.GetComponent<PostProcessVolume>();
                pp.profile = PP_Night;
                pp.gameObject.GetComponent<Animator>().SetBool("GoToNight", true);
                // Clearing the interactable slot waits 0.1 seconds in a coroutine, then fires
                // TriggerExit only if a slot is still set.
                StartCoroutine(SetInteractableSlotCoopNull());

                GameController.coopPlayer.playerCamera.orthographic = true;
                GameController.coopPlayer.playerUICamera.orthographic = true;
                  
                GameController.coopPlayer.transform.position = new Vector3(992, GameController.coopPlayer.transform.position.y,
                    1009);
                GameController.coopPlayer.playerCamera.transform.position = new Vector3(992, GameController.coopPlayer.playerCamera.transform.position.y,
                    1009);
                GameController.coopPlayer._isInsideHouse = true;
                WeatherController.instance.EnterHouse(GameController.coopPlayer);
            }
            
            StartCoroutine(SetInteractableSlotPlayerNull());

            // Closes the overlay on every planted vegetable before night begins.
            foreach (var veggie in GameController.vegetablesPlanted)
            {
                veggie.overPlant.CloseOver(false);
            }

            PP_Volume.profile = PP_Night;
            PP_Volume.gameObject.GetComponent<Animator>().SetBool("GoToNight", true);

            // Uses Unity's object-to-bool test, so an unassigned or destroyed light is skipped.
            if (light)
            {
                light.enabled = false;
            }

            changedToNight = true;
            // Keeps the day branch blocked for the night. PopulateEnemiesList calls
            // GameController.CanAdvanceToDay straight away when the night has no enemies.
            GameController.canGoToDay = false;

            if (WeatherController.instance != null)
            {
                WeatherController.instance.ActivateExtrasAtNight();
            }

            // Read later by PopulateEnemiesList when the first player leaves the house and
            // spawning starts.
            playerOnDebt = GameController.AnyOfThePlayersIsOnDebt();   
        }
        else
        {
            if (!GameController.canGoToDay)
            {
                return;
            }

            // Every enemy camp in the biome is switched off at daybreak, whichever ones
            // EnableEnemyCamps picked.
            DisableEnemyCamps();
            
            if (WeatherController.instance != null)
            {
                WeatherController.instance.DisableExtrasAtNight();
            }

            if (GameController.coopPlayer != null)
            {
                var pp = GameController.coopPlayer.playerCamera.GetComponent<PostProcessVolume>();
                pp.gameObject.GetComponent<Animator>().SetBool("GoToNight", false);
                
                // A player counts as outdoors if its flag is false or its x is below 800. Outdoors
                // gets the biome day profile and a LeftHouse call; otherwise the house profile.
                // For example, a flagged player standing at x 700 takes the outdoor branch and has
                // the flag cleared.
                if (!GameController.coopPlayer._isInsideHouse || GameController.coopPlayer.transform.position.x < 800f)
                {
                    GameController.coopPlayer._isInsideHouse = false;
                    WeatherController.instance.LeftHouse(GameController.coopPlayer);
                    pp.profile = GameController.currentBiome.pp_Day;
                }
                else if (GameController.coopPlayer._isInsideHouse|| GameController.coopPlayer.transform.position.x > 800f)
                {
                    GameController.coopPlayer._isInsideHouse = true;
                    pp.profile = PP_House;
                }
            }

            if (!GameController.player._isInsideHouse || GameController.player.transform.position.x < 800f)
            {
                GameController.player._isInsideHouse = false;
                WeatherController.instance.LeftHouse(GameController.player);
                PP_Volume.profile = GameController.currentBiome.pp_Day;
                
            }
            else if (GameController.player._isInsideHouse || GameController.player.transform.position.x > 800f)
            {
                GameController.player._isInsideHouse = true;
                PP_Volume.profile = PP_House;
            }
            // Reports this night's kill count to the achievement stat before the day counter moves
            // on.
            SteamScript.instanceSteamScript.UpdateStat(SteamScript.Achievement.KILL_ENEMIES, enemiesKilledThisNight);
            PP_Volume.gameObject.GetComponent<Animator>().SetBool("GoToNight", false);
            
            // The day counter advances before the portal rules below, so they test the new day.
            GameController.ChangeCurrentDay();
            
            GameController.PlayerDidAnAction(MissionActionType.EmbraceTheDay, GameController.player);
            GameController.PlayerDidAnAction(MissionActionType.Survive7Days, GameController.player);
            GameController.PlayerDidAnAction(MissionActionType.Survive3Days, GameController.player);
            GameController.PlayerDidAnAction(MissionActionType.SurviveNight, GameController.player);
            
            // Both values only affect the coming night, so they are cleared every morning.
            gluttonBossThisNight = false;
            adaptiveDifficulty = 0f;

            // Stops any spawns still pending so none appear during the day.
            if (spawnEnemyCoroutine != null)
            {
                StopCoroutine(spawnEnemyCoroutine);
            }

            // With seven-day weeks the portal shows on days 15, 22 and so on, and hides on every
            // other day from 2 on except 8. Days 1 and 8 match neither branch and keep whatever
            // state the portal had. Pacifist never shows it from this rule.
            if (GameController.currentDay != 1 && GameController.currentDay != GameController.DAYS_OF_THE_WEEK + 1 &&
                GameController.currentDay % GameController.DAYS_OF_THE_WEEK == 1)
            {
                if (GameController.GameMode != GameMode.Pacifist)
                {
                    ShowPortal();
                }
            }
            else if (GameController.currentDay != 1 && GameController.currentDay != GameController.DAYS_OF_THE_WEEK + 1 &&
                     GameController.currentDay % GameController.DAYS_OF_THE_WEEK != 1)
            {
                DisablePortal();
            }

            // In Pacifist mode the portal comes back only if it was visible when night fell.
            if (GameController.GameMode == GameMode.Pacifist)
            {
                if (portalWasActive_pacifistMode)
                {
                    ShowPortal();
                }
            }
        }

        GameController.ChangeCurrentTime();
    }

    /// <summary>
    /// Waits 0.1 seconds, then, if the main player is still on an interactable slot, fires that
    /// slot's TriggerExit and clears the reference.
    /// </summary>
    private IEnumerator SetInteractableSlotPlayerNull()
    {
        yield return new WaitForSeconds(0.1f);
        if (GameController.player.interactableSlot == null)
        {
            yield break;
        }
        GameController.player.interactableSlot.TriggerExit(GameController.player);
        GameController.player.interactableSlot = null;
    }
    
    /// <summary>
    /// Co-op copy of the routine above; it runs only when a co-op player exists.
    /// </summary>
    private IEnumerator SetInteractableSlotCoopNull()
    {
        yield return new WaitForSeconds(0.1f);
        if (GameController.coopPlayer.interactableSlot == null)
        {
            yield break;
        }
        GameController.coopPlayer.interactableSlot.TriggerExit(GameController.coopPlayer);
        GameController.coopPlayer.interactableSlot = null;
    }
    
    /// <summary>
    /// Filled by PopulateEnemiesList, shuffled and consumed by SpawnEnemies. It holds at most one
    /// boss entry and that boss is spawned separately from the others.
    /// </summary>
    [Space(10)]
    public List<EnemyDatabaseEntry> enemiesForThisNight;
    /// <summary>
    /// Starts as the non-boss entry count from GetTotalNumberOfEnemies. Biome-mob minions and
    /// enemies spawned on another's death add to it during the night.
    /// </summary>
    public int totalNumberOfEnemies = 0;
    /// <summary>
    /// Counts the night boss, BossRush extra bosses and any minions bosses summon. Each change is
    /// followed by a HUD update.
    /// </summary>
    public int numberBossMinions = 0;
    public int enemiesKilledThisNight = 0;
    /// <summary>
    /// Scene objects registered through AddEnemyToList. Entries can be destroyed objects, so
    /// readers skip null.
    /// </summary>
    [HideInInspector]
    public List<GameObject> enemiesOnMap;

    public bool houseIsDead = false;

    public GameObject veggiepedia;
    public Sprite waterSprite;
    public Sprite woodsprite;
    public Sprite stonesprite;
    public Sprite currencySprite;

    [Separator("EASIER TO CHANGE", false)]
    public int skillLevelUnlocked;
    public bool lockAimWithGamepad;

    /// <summary>
    /// True while the boss intro countdown runs. PauseClicked then skips the intro instead of
    /// pausing.
    /// </summary>
    public bool bossAnimationIsActive;


    [Separator("Game Modes", false)] 
    public int bossRushExtraBosses;
    public GameObject youWonMessage;
    public GameObject youLoseMessage;

    /// <summary>
    /// Each archway adds one to the planned enemy total and 3 to 5 demonic enemies to the list.
    /// </summary>
    public int numberOfDemonicArchway;

    [Separator("Carnival", false)] 
    public bool gluttonBossThisNight = false;
    public GameObject gluttonAnimation = null;
    public PortalController exitCarnivalPortal;
    public DialogsDatabaseEntry youAreInvitedDialog;
    public DialogsDatabaseEntry carnivalBossDialog;
    public GameObject jackInABoxAnimation;
    public GameObject rewardBoxAnimation;
    public GameObject coopRewardBoxAnimation;
    public GameObject letterRewardAnimation;
    public GameObject carnivalObject;
    public AudioClip boxJackClip;
    public AudioClip boxOpenClip;
    public AudioClip boxSpinClip;
    public AudioClip letterOpenClip;
    
    [Separator("Transitions", false)]
    public Animator transitionsAnimator;

    /// <summary>
    /// Entry count minus one if any boss is present. For example, 20 entries including a boss give
    /// 19. Only one is subtracted even if more than one boss entry exists.
    /// </summary>
    private int GetTotalNumberOfEnemies()
    {
        var extra = enemiesForThisNight.Count;

        var boss = enemiesForThisNight.Find(x => x.boss);

        if (boss != null)
        {
            extra -= 1;
        }

        return extra;
    }

    /// <summary>
    /// In-place Fisher–Yates shuffle. Random.Range with integers excludes its maximum, so position
    /// i swaps with an index from i to the last (possibly itself), giving every ordering the same
    /// chance.
    /// </summary>
    private void ShuffleListEnemiesForTheNight()
    {
        for (int i = 0; i < enemiesForThisNight.Count; i++)
        {
            var temp = enemiesForThisNight[i];
            int randomIndex = UnityEngine.Random.Range(i, enemiesForThisNight.Count);
            enemiesForThisNight[i] = enemiesForThisNight[randomIndex];
            enemiesForThisNight[randomIndex] = temp;
        }
    }

    /// <summary>
    /// Picks a spawn point at random and snaps it to the nearest NavMesh position within 999 units,
    /// so enemies start on walkable ground.
    /// </summary>
    public Vector3 GetRandomPosition()
    {
        var randomPosition = Random.Range(0, spawnPoints.Count);
        NavMesh.SamplePosition(spawnPoints[randomPosition].transform.position, out NavMeshHit hit, 999f,
            NavMesh.AllAreas);
        return hit.position;
    }

    /// <summary>
    /// Same snapping as GetRandomPosition, but over the current biome's egg spawn points, which
    /// must not be empty.
    /// </summary>
    public Vector3 GetRandomPositionForBiomeMobEgg()
    {
        var randomPosition = Random.Range(0, currentBiomePrefab.biomeEggsSpawnPoint.Count);
        NavMesh.SamplePosition(currentBiomePrefab.biomeEggsSpawnPoint[randomPosition].transform.position, out NavMeshHit hit, 999f,
            NavMesh.AllAreas);
        return hit.position;
    }

    public void CanStartSpawn()
    {
        StartSpawns();
    }

    /// <summary>
    /// Boss-summoned enemy: it plays the summon animation, gets an indicator and is registered, but
    /// is counted in numberBossMinions rather than the regular total.
    /// </summary>
    public void SpawnBossMinion(Vector3 position, EnemyDatabaseEntry enemy)
    {
        var enemyPrefab = Instantiate(enemy.prefabEnemy, position, quaternion.identity);
        var enemyInfo = enemyPrefab.GetComponent<Enemy>();
        enemyInfo.SetEnemyInformation(enemy, 1f, false);
        enemyPrefab.GetComponent<Animator>().SetBool("SkullySpawn", true);
        enemyPrefab.GetComponent<EnemyBehaviour>().SpawnIndicatorForThisEnemy();
        GameController.AddEnemy(enemyInfo);
        numberBossMinions++;
        GameController.UpdateHUDEnemies();
    }
    
    /// <summary>
    /// Same set-up as SpawnBossMinion, but counted in totalNumberOfEnemies like a regular spawn.
    /// </summary>
    public void SpawnBiomeMobMinion(Vector3 position, EnemyDatabaseEntry enemy)
    {
        var enemyPrefab = Instantiate(enemy.prefabEnemy, position, quaternion.identity);
        var enemyInfo = enemyPrefab.GetComponent<Enemy>();
        enemyInfo.SetEnemyInformation(enemy, 1f, false);
        enemyPrefab.GetComponent<Animator>().SetBool("SkullySpawn", true);
        enemyPrefab.GetComponent<EnemyBehaviour>().SpawnIndicatorForThisEnemy();
        GameController.AddEnemy(enemyInfo);
        totalNumberOfEnemies++;
        GameController.UpdateHUDEnemies();
    }

    /// <summary>
    /// Spawns 5 units above the given position. With explosion set, GameController scatters it away
    /// from the origin object.
    /// </summary>
    public void SpawnEnemyAfterDeath(Vector3 position, EnemyDatabaseEntry enemy, GameObject origin, bool explosion)
    {
        var enemyPrefab = Instantiate(enemy.prefabEnemy, position + new Vector3(0, 5, 0), quaternion.identity);
        var enemyInfo = enemyPrefab.GetComponent<Enemy>();
        enemyInfo.SetEnemyInformation(enemy, 1f, false);
        enemyPrefab.GetComponent<EnemyBehaviour>().SpawnIndicatorForThisEnemy();
        GameController.AddEnemy(enemyInfo);
        totalNumberOfEnemies++;

        if (explosion)
        {
            GameController.RandomizeSpawnPosWithRandomDirectionAfterExplosion(enemyPrefab, origin);
        }

        GameController.UpdateHUDEnemies();
    }
    
    /// <summary>
    /// Bats are not passed to GameController.AddEnemy and change no counter; the spawning boss
    /// tracks them through AddBatToList, with the Matriarch flag passed along.
    /// </summary>
    public void SpawnDraculasBats(Vector3 position, EnemyDatabaseEntry enemy, bool parabolicMovement, EnemyBehaviour dracula, bool invertedMovement, 
        bool valueOnX, bool isMatriarch = false)
    {
        var enemyPrefab = Instantiate(enemy.prefabEnemy, position, quaternion.identity);
        var bat = enemyPrefab.GetComponent<DraculasBat>();
        bat.Initialize(parabolicMovement, dracula, invertedMovement, valueOnX, isMatriarch);
        bat.SpawnIndicatorForThisEnemy();
        dracula.AddBatToList(bat, isMatriarch);
    }

    /// <summary>
    /// Spawns five spitting enemies at one shared sampled position. They are only initialised here
    /// and are not added through AddEnemy and do not update the HUD.
    /// </summary>
    public void SpawnSpittingEnemy()
    {
        var position = GetRandomPosition();
        var numberOfEnemies = 5;
        for (int i = 0; i < numberOfEnemies; i++)
        {
            var enemy = GameController.databasesController.GetSpittingEnemy();
            var newEnemy = Instantiate(enemy.prefabEnemy, position, quaternion.identity);
            var enemyObj = newEnemy.GetComponent<Enemy>();
            enemyObj.SetEnemyInformation(enemy, 1f, false);
        }
    }

    /// <summary>
    /// Adds one indicator on the given player's canvas. The enemy keeps a lazily created list, so
    /// in co-op each enemy can carry one indicator per player. numberOfPlayers is 2 when a co-op
    /// player exists.
    /// </summary>
    public void SpawnEnemyIndicator(GameObject enemyPrefab, Camera camera, Canvas playerCanvas, PlayerController player, Camera cameraPerspective)
    {
        var newEnemyIndicator =
            Instantiate(spawnIndicator, playerCanvas.transform).GetComponent<EnemyIndicator>();
        var newEnemy = enemyPrefab.GetComponent<EnemyBehaviour>();
        if (newEnemy.enemyIndicator == null)
        {
            newEnemy.enemyIndicator = new List<EnemyIndicator>();
        }

        enemyPrefab.GetComponent<EnemyBehaviour>().enemyIndicator.Add(newEnemyIndicator);
        newEnemyIndicator.enemy = enemyPrefab;
        newEnemyIndicator.playerAssociated = player;
        newEnemyIndicator.camera = camera;
        newEnemyIndicator.cameraAuxForPerspective = cameraPerspective;
        newEnemyIndicator.canvas = playerCanvas;
        newEnemyIndicator.numberOfPlayers = GameController.coopPlayer != null ? 2 : 1;
        newEnemyIndicator.SetCenter();
    }
    
    /// <summary>
    /// Same as SpawnEnemyIndicator, but for DraculasBat objects, which keep their own indicator
    /// list.
    /// </summary>
    public void SpawnBatsIndicator(GameObject enemyPrefab, Camera camera, Canvas playerCanvas, PlayerController player, Camera cameraPerspective)
    {
        var newEnemyIndicator =
            Instantiate(spawnIndicator, playerCanvas.transform).GetComponent<EnemyIndicator>();
        var newEnemy = enemyPrefab.GetComponent<DraculasBat>();
        if (newEnemy.enemyIndicator == null)
        {
            newEnemy.enemyIndicator = new List<EnemyIndicator>();
        }

        enemyPrefab.GetComponent<DraculasBat>().enemyIndicator.Add(newEnemyIndicator);
        newEnemyIndicator.enemy = enemyPrefab;
        newEnemyIndicator.playerAssociated = player;
        newEnemyIndicator.camera = camera;
        newEnemyIndicator.cameraAuxForPerspective = cameraPerspective;
        newEnemyIndicator.canvas = playerCanvas;
        newEnemyIndicator.numberOfPlayers = GameController.coopPlayer != null ? 2 : 1;
        newEnemyIndicator.SetCenter();
    }

    /// <summary>
    /// Order matters. Lists and counters are reset first, PopulateEnemiesList then fills the list
    /// (and may allow day at once if it is empty), camps are enabled, and the spawn coroutine runs
    /// last. allEnemiesWereSpawned stays false until that coroutine finishes.
    /// </summary>
    public void StartSpawns()
    {
        enemiesForThisNight = new List<EnemyDatabaseEntry>();
        GameController.enemiesSpawned = new List<Enemy>();
        enemiesKilledThisNight = 0;
        waveNumber = 0;
        totalNumberWavesThisNight = 1;
        
        PopulateEnemiesList();
        EnableEnemyCamps();

        numberBossMinions = 0;

        GameController.allEnemiesWereSpawned = false;

        spawnEnemyCoroutine = StartCoroutine(SpawnEnemies());
    }

    /// <summary>
    /// Builds the night's spawn list by enemy id: normal enemies, biome minions, archway demons,
    /// vegetable substitutions and extras, and an optional boss. The step is 2 per day, or 3 after
    /// week 1. For example, spawn-math day 4 gives 6 + 3 × 2 = 12 normal enemies in week 1, or 15
    /// later.
    /// </summary>
    private void PopulateEnemiesList()
    {
        var currentDay = GameController.currentDayForSpawnMath;
        var numberOfEnemiesIncreaseNumber = 2;

        if (GameController.currentWeek > 1)
        {
            numberOfEnemiesIncreaseNumber = 3;
        }

        var numberOfNormalEnemiesThisNight = ENEMY_COUNT_BASE_NUMBER + ((currentDay - 1) * numberOfEnemiesIncreaseNumber);
        
        // Holds enemy ids. They are resolved to database entries only at the end, after the
        // vegetable passes have edited the list.
        var normalEnemies = new List<int>();

        // Game modes replace the step and recompute the count. Pacifist uses a step of 1 (day 4
        // gives 9). BossRush uses 3, and 4 after week 12 (day 4 gives 15 or 18). Normal
        // keeps the value computed above.
        switch (GameController.GameMode)
        {
            case GameMode.Pacifist:
                numberOfEnemiesIncreaseNumber = 1;
                numberOfNormalEnemiesThisNight = ENEMY_COUNT_BASE_NUMBER + ((currentDay - 1) * numberOfEnemiesIncreaseNumber);
                break;
            case GameMode.BossRush:
                numberOfEnemiesIncreaseNumber = 3;

                if (GameController.currentWeek > 12)
                {
                    numberOfEnemiesIncreaseNumber = 4;
                }
                
                numberOfNormalEnemiesThisNight = ENEMY_COUNT_BASE_NUMBER + ((currentDay - 1) * numberOfEnemiesIncreaseNumber);
                break;
        }
        
        // In debt every normal slot is the debt minion. First requires such an entry in the
        // database and throws if there is none.
        if (GameController.gameControllerBehaviour.playerOnDebt)
        {
            // Normal Enemies
            var normalEnemy = GameController.databasesController.enemyDatabase.enemies
                .First(x => x.debtMinionEnemy);
            
            // Fills the normal slots with the debt minion; the biome, archway and vegetable
            // entries are still added below.
            for (var i = 0; i < numberOfNormalEnemiesThisNight; i++)
            {
                normalEnemies.Add(normalEnemy.id);
            }
        }
        else
        {
            // Normal Enemies
            var normalEnemy = GameController.databasesController.enemyDatabase.enemies
                .First(x => x.attackRandomVeggie && !x.bossMinionEnemy && !x.biomeMinion);
            
            // Outside debt the normal enemy is the first entry that attacks a random vegetable and
            // is neither a boss minion nor a biome minion; First throws if there is none.
            for (var i = 0; i < numberOfNormalEnemiesThisNight; i++)
            {
                normalEnemies.Add(normalEnemy.id);
            }
        }
        
        // Biome Enemies
        var numberOfBiomeEnemiesThisNight = BIOME_ENEMY_COUNT_BASE_NUMBER +
                                            ((currentDay - 1) *
                                             numberOfEnemiesIncreaseNumber);
        // The biome count uses the same step as normal enemies, so in Normal week 1 at day 4 it is
        // 12 and the planned total becomes 24.
        numberOfNormalEnemiesThisNight += numberOfBiomeEnemiesThisNight;

        // FirstOrDefault gives null when the biome has no minion type, so the loop below then adds
        // nothing even though the total already counts those slots.
        var biomeMinion = GameController.databasesController.enemyDatabase.enemies.FirstOrDefault(x =>
            x.biomeMinion && x.biomeType == currentBiomePrefab.biomeType);
        for (var j = 0; j < numberOfBiomeEnemiesThisNight; j++)
        {
            if (biomeMinion == null)
            {
                continue;
            }

            normalEnemies.Add(biomeMinion.id);
        }

        // The total grows by one per archway, while each archway appends 3 to 5 ids, since the
        // integer Random.Range excludes 6. For example, two archways add 2 to the total and 6 to
        // 10 ids.
        numberOfNormalEnemiesThisNight += numberOfDemonicArchway;
        // demonic enemies
        var demonicEnemy = GameController.databasesController.constructiblesDatabase.constructions.First(x =>
            x.constructibleType == ConstructibleType.DemonicArchway).demonicEnemy;
        // First requires a DemonicArchway constructible in the database and takes its demonic
        // enemy, even when there are no archways.
        for (int i = 0; i < numberOfDemonicArchway; i++)
        {
            var amount = Random.Range(3, 6);
            for (int j = 0; j < amount; j++)
            {
                normalEnemies.Add(demonicEnemy.id);
            }
        }
        
        // Vegetable Enemies
        var index = 0;
        // First vegetable pass: starting from slot 0, each attracting vegetable overwrites
        // numberOfEnemiesModifiedPerNight slots with its first attracted enemy. For example, two
        // vegetables modifying 3 each replace slots 0 to 5 of a 24-slot list. Only element 0 of
        // the attracted list is ever used.
        foreach (var veggie in GameController.vegetablesPlanted.Where(veggie => veggie.vegetable.vegetableInformation.enemiesThatWillBeAttractedByThisVegetable.Count != 0))
        {
            // The bound is checked once per vegetable, not per replacement. A vegetable that
            // starts just below the total, or a total that counts slots never added, appends the
            // replacements that fall past the end of the list.
            if (index < numberOfNormalEnemiesThisNight)
            {
                for (int i = 0; i < veggie.vegetable.vegetableInformation.numberOfEnemiesModifiedPerNight; i++)
                {
                    if (index < normalEnemies.Count)
                    {
                        normalEnemies[index] = veggie.vegetable.vegetableInformation.enemiesThatWillBeAttractedByThisVegetable[0].id; 
                    }
                    else
                    {
                        normalEnemies.Add(veggie.vegetable.vegetableInformation.enemiesThatWillBeAttractedByThisVegetable[0].id);
                    }
                    index++;
                }
            }
            else
            {
                for (int i = 0; i < veggie.vegetable.vegetableInformation.numberOfEnemiesModifiedPerNight; i++)
                {
                    normalEnemies.Add(veggie.vegetable.vegetableInformation.enemiesThatWillBeAttractedByThisVegetable[0].id);
                    index++;
                }
                
            }
        }
        // Second pass: each attracting vegetable appends numberOfExtraEnemiesAttractedPerNight
        // more of its first attracted enemy, growing the list rather than replacing slots.
        foreach (var veggie in GameController.vegetablesPlanted.Where(veggie => veggie.vegetable.vegetableInformation.enemiesThatWillBeAttractedByThisVegetable.Count != 0))
        {
            for (int i = 0; i < veggie.vegetable.vegetableInformation.numberOfExtraEnemiesAttractedPerNight; i++)
            {
                normalEnemies.Add(veggie.vegetable.vegetableInformation.enemiesThatWillBeAttractedByThisVegetable[0].id);
            }
        }
        
        // Boss Enemies
        
        if (GameController.GameMode != GameMode.Pacifist)
        {
            // Outside Pacifist, the last day of each week adds the biome boss. With seven-day
            // weeks that is day 7, 14 and so on. A pending carnival flag is cleared there, and on
            // other days a pending flag adds the Glutton instead.
            if (GameController.GetCurrentDay() % (GameController.DAYS_OF_THE_WEEK) == 0)
            {
                gluttonBossThisNight = false;
                // boss enemy if last day of the week
                var boss = GameController.currentBiome.boss;
                enemiesForThisNight.Add(boss);
            }
            else if(gluttonBossThisNight)
            {
                gluttonBossThisNight = false;
                var gluttonBoss = DatabasesController.instance.enemyDatabase.enemies.FirstOrDefault(x => x.boss && x.bossName == Boss.Glutton);
                enemiesForThisNight.Add(gluttonBoss);
            }
        }

        // Resolves each collected id to its database entry, after any boss entry already added.
        foreach (var normalEnemy in normalEnemies)
        {   
            var enemy = GameController.databasesController.GetEnemyById(normalEnemy);
            enemiesForThisNight.Add(enemy);
        }

        // With enemies planned, the go-to-night button is hidden for each player. With none, day
        // is allowed at once, because no spawns will end the night.
        if (enemiesForThisNight.Count > 0)
        {
            GameController.HUD_Controller_Player.goToNightGO.SetActive(false);
            if (GameController.coopPlayer != null)
            {
                GameController.HUD_Controller_Coop.goToNightGO.SetActive(false);
            }
        }
        else
        {
            GameController.CanAdvanceToDay();
        }

    }
    
    /// <summary>
    /// Spawns one night's list. It shuffles, counts non-boss entries, fills the remaining-enemies
    /// display, runs the boss intro and boss if present, then instantiates the rest wave by wave.
    /// It is started only from StartSpawns and can be stopped by ChangeDay.
    /// </summary>
    private IEnumerator SpawnEnemies()
    {
        waveNumber++;
        ShuffleListEnemiesForTheNight();
        totalNumberOfEnemies = GetTotalNumberOfEnemies();
        
        GameController.EnableAndPopulateEnemiesRemaining();
        
        // If there is a boss
        var boss = enemiesForThisNight.FirstOrDefault(x => x.boss);
        // The roaming-boss alive flags are reset, and the boss counts as one boss minion on the
        // HUD. Player input is removed until the boss is placed.
        if (boss != null)
        {
            GameController.sandrhinoIsAlive = false;
            GameController.matriarchIsAlive = false;

            numberBossMinions++;
            GameController.UpdateHUDEnemies();

            GameController.RemoveControl();

            // The intro plays for the Glutton or when the biome has a boss intro holder. It waits
            // in one-second steps, so an untouched countdown lasts 15 seconds, and skipping ends
            // it within a second.
            if (currentBiomePrefab.bossFakeHolder != null || boss.bossName == Boss.Glutton)
            {
                if (boss.bossName == Boss.Glutton)
                {
                    gluttonAnimation.SetActive(true);
                }
                else
                {
                    currentBiomePrefab.bossFakeHolder.SetActive(true);
                }
                bossAnimationIsActive = true;
                while (bossAnimationTime > 0)
                {
                    yield return new WaitForSeconds(1f);
                    bossAnimationTime--;
                }
                bossAnimationIsActive = false;
                bossAnimationTime = 15;
                if (boss.bossName == Boss.Glutton)
                {
                    gluttonAnimation.SetActive(false);
                }
                else
                {
                    currentBiomePrefab.bossFakeHolder.SetActive(false);   
                }
            }

            // Control returns before the boss exists. The boss is placed on the first path point
            // and registered with GameController.
            GameController.RegainControl();
            bossPrefab = Instantiate(boss.prefabEnemy);
            var bossInformation = bossPrefab.GetComponent<Enemy>();
            bossInformation.SetEnemyInformation(boss, 1f, false);
            var firstPositionPath = firstBossPathPoints.transform.GetChild(0).transform.position;
            bossPrefab.transform.position = firstPositionPath;
            GameController.AddEnemy(bossInformation);

            // A boss whose night has no other entries is enraged.
            if (enemiesForThisNight.Count == 1)
            {
                bossPrefab.GetComponent<Enemy>().SetEnragedBoss();
            }
            
            // In BossRush the biome boss is joined by extra bosses unless the carnival flag is
            // set.
            if (GameController.GameMode == GameMode.BossRush)
            {
                if (!gluttonBossThisNight)
                {
                    SpawnRandomBoss(boss);   
                }
            }
        }

        // Adaptative Spawn Time
        float delayInSeconds;
        // Base delay between spawns shrinks by week: 2, 1.5, 1.25 and 1 second for weeks 1 to 4,
        // then 0.75 for week 5 and any other value.
        switch (GameController.GetCurrentWeek())
        {
            case 1:
                delayInSeconds = 2f;
                break;
            case 2:
                delayInSeconds = 1.5f;
                break;
            case 3:
                delayInSeconds = 1.25f;
                break;
            case 4:
                delayInSeconds = 1f;
                break;
            case 5:
                delayInSeconds = 0.75f;
                break;
            default:
                delayInSeconds = 0.75f;
                break;
        }
        
        var adaptiveDelay = 0f;

        // Each time the spawned index passes another tenth of the list, 10% of the base delay is
        // taken off. For example, in week 1 with 20 entries the delay drops by 0.2 at entries 3,
        // 5, 7 and so on: 1.8 after the third spawn, reaching the 0.4 floor near the end.
        var percentageEnemiesForThisNight = 0.1f;
        var percentageDelayInSeconds = delayInSeconds * 0.1f;
        
        for (var i = 1; i <= totalNumberWavesThisNight; i++)
        {
            for (var index = 0; index < enemiesForThisNight.Count; index++)
            {
                var nf = enemiesForThisNight[index];
                
                // The boss entry was already handled above, so it is skipped here without a wait.
                if (nf.boss)
                {
                    continue;
                }

                var enemy = Instantiate(nf.prefabEnemy, GetRandomPosition(),
                    quaternion.identity);
                var enemyInformation = enemy.GetComponent<Enemy>();
                
                // Glowbug Forest biome minions are not spawned directly: the instance is destroyed
                // and an egg is placed at a biome egg point instead.
                if (nf.biomeMinion && nf.biomeType == BiomeType.GlowbugForest)
                {
                    Destroy(enemy);
                    Instantiate(nf.eggBiomeMob, GetRandomPositionForBiomeMobEgg(),
                        quaternion.identity);   
                }
                else if (enemyInformation)
                {
                    enemyInformation.SetEnemyInformation(nf, 1f, false);
                    GameController.AddEnemy(enemyInformation);
                    enemy.GetComponent<EnemyBehaviour>().SpawnIndicatorForThisEnemy();
                }
                else
                {
                    var dracula = enemy.GetComponent<DraculasBat>();
                    if (dracula)
                    {
                        dracula.InitializeBiomeMob();
                        dracula.SpawnIndicatorForThisEnemy();
                    }
                }
                
                if (index + 1 > enemiesForThisNight.Count * percentageEnemiesForThisNight)
                {
                    percentageEnemiesForThisNight += 0.1f;
                    adaptiveDelay += percentageDelayInSeconds;
                }
                
                // The delay is the week base plus adaptiveDifficulty minus the accumulated
                // reduction, floored at 0.4 seconds.
                var adaptiveDelayInSeconds = delayInSeconds + adaptiveDifficulty - adaptiveDelay;
                if (adaptiveDelayInSeconds < 0.4f)
                {
                    adaptiveDelayInSeconds = 0.4f;
                }

                // No wait follows the last entry of a wave. Between waves the pause is the base
                // delay plus adaptiveDifficulty, without the reduction.
                if (index < enemiesForThisNight.Count - 1)
                {
                    yield return new WaitForSeconds(adaptiveDelayInSeconds);
                }
            }
            
            if (i < totalNumberWavesThisNight)
            {
                yield return new WaitForSeconds(delayInSeconds + adaptiveDifficulty);
            }
        }
        
        // Set only when every wave has finished; a coroutine stopped by ChangeDay never sets it.
        GameController.allEnemiesWereSpawned = true;
    }

    /// <summary>
    /// Adds BossRush extra bosses next to the biome boss: 0, 1 or 2 for weeks 1 to 3 and 3 from
    /// week 4. The list from GetRandomBoss is indexed directly, so it needs at least that many
    /// entries.
    /// </summary>
    private void SpawnRandomBoss(EnemyDatabaseEntry biomeBoss)
    {
        List<EnemyDatabaseEntry> bosses = DatabasesController.instance.GetRandomBoss(biomeBoss);
        bossRushExtraBosses = 0;

        var currentWeek = GameController.currentWeek;
        switch (currentWeek)
        {
            case 1:
                bossRushExtraBosses = 0;
                break;
            case 2:
                bossRushExtraBosses = 1;
                break;
            case 3:
                bossRushExtraBosses = 2;
                break;
            default:
                bossRushExtraBosses = 3;
                break;
        }
        
        if (gluttonBossThisNight)
        {
            bossRushExtraBosses = 0;
        }

        // The HUD boss count is raised by the full extra count before any of them spawn.
        numberBossMinions += bossRushExtraBosses;
        GameController.UpdateHUDEnemies();

        for (int i = 0; i < bossRushExtraBosses; i++)
        {
            var boss = bosses[i];
            var bossPrefabHolder = Instantiate(boss.prefabEnemy);
            // Each extra boss gets i + 2 as the last set-up argument and is stored in the second,
            // third or fourth boss field by its loop index. All of them start on the first boss
            // path point.
            bossPrefabHolder.GetComponent<Enemy>().SetEnemyInformation(boss, 1f, true, i + 2);

            switch (i)
            {
                case 0:
                    secondExtraBossPrefab = bossPrefabHolder;
                    break;
                case 1:
                    thirdExtraBossPrefab = bossPrefabHolder;
                    break;
                case 2:
                    fourthExtraBossPrefab = bossPrefabHolder;
                    break;
            }
            
            var firstPositionPath = firstBossPathPoints.transform.GetChild(0).transform.position;
            bossPrefabHolder.transform.position = firstPositionPath;
            GameController.AddEnemy(bossPrefabHolder.GetComponent<Enemy>());
        }
    }
    
    /// <summary>
    /// Setting 1 instead of 0 lets the countdown loop finish its current one-second wait and exit
    /// on its next check.
    /// </summary>
    public void SkipBossAnimation()
    {
        GameController.gameControllerBehaviour.bossAnimationTime = 1;
    }

    /// <summary>
    /// All summoned minions share one position and are counted as boss minions before they are
    /// created.
    /// </summary>
    public void SpawnHogriderMinions(int numberOfSpawns, EnemyDatabaseEntry minion, Vector3 position)
    {
        numberBossMinions += numberOfSpawns;
        GameController.UpdateHUDEnemies();
        for (int i = 0; i < numberOfSpawns; i++)
        {
            var minions = Instantiate(minion.prefabEnemy);
            minions.GetComponent<Enemy>().SetEnemyInformation(minion, 1f, false);
            minions.transform.position = position;
            GameController.AddEnemy(minions.GetComponent<Enemy>());
            minions.GetComponent<EnemyBehaviour>().SpawnIndicatorForThisEnemy();
        }
    }

    /// <summary>
    /// Opens tutorial section 0 unless the save skips tutorials.
    /// </summary>
    private void StartFirstTutorial()
    {
        if (SaveStateBehaviour.instance.gameStateSave.skipTutorials)
        {
            return;
        }

        GameController.dialogController.tutorialHolder.gameObject.SetActive(true);
        GameController.dialogController.tutorialHolder.ActivateSection(0, null);
    }

    /// <summary>
    /// Opens section 14 once. Unlike StartTutorialSection it ignores finishedTutorial and does not
    /// check whether the tutorial holder is already showing.
    /// </summary>
    public void StartDebtTutorial()
    {
        if (SaveStateBehaviour.instance.gameStateSave.skipTutorials)
        {
            return;
        }

        if (SaveStateBehaviour.instance.gameStateSave.gameStateSerializable.tutorialSectionSeen.Contains(14))
        {
            return;
        }

        GameController.dialogController.tutorialHolder.gameObject.SetActive(true);
        GameController.dialogController.tutorialHolder.ActivateSection(14, null);
    }

    /// <summary>
    /// Opens section 17 once, with the same two checks as StartDebtTutorial.
    /// </summary>
    public void StartTutorialAfterDeath()
    {
        if (SaveStateBehaviour.instance.gameStateSave.skipTutorials)
        {
            return;
        }

        if (SaveStateBehaviour.instance.gameStateSave.gameStateSerializable.tutorialSectionSeen.Contains(17))
        {
            return;
        }

        GameController.dialogController.tutorialHolder.gameObject.SetActive(true);
        GameController.dialogController.tutorialHolder.ActivateSection(17, null);
    }

    /// <summary>
    /// Returns true only if it opened the section. It returns false when tutorials are skipped or
    /// finished, when the section has been seen, or when the holder is already showing another
    /// section.
    /// </summary>
    public bool StartTutorialSection(int sectionNumber, DialogController dialogController = null)
    {
        if (SaveStateBehaviour.instance.gameStateSave.skipTutorials)
        {
            return false;
        }

        if (SaveStateBehaviour.instance.gameStateSave.finishedTutorial)
        {
            return false;
        }

        if (SaveStateBehaviour.instance.gameStateSave.gameStateSerializable.tutorialSectionSeen.Contains(sectionNumber))
        {
            return false;
        }

        if (GameController.dialogController.tutorialHolder.isActiveAndEnabled)
        {
            return false;
        }

        GameController.dialogController.tutorialHolder.gameObject.SetActive(true);
        GameController.dialogController.tutorialHolder.ActivateSection(sectionNumber, dialogController);
        return true;
    }

    /// <summary>
    /// Waits one second, then lets the mailbox begin the tutorial.
    /// </summary>
    public IEnumerator StartTutorial()
    {
        yield return new WaitForSeconds(1f);
        GameController.mailbox.StartTutorial();
    }

    /// <summary>
    /// Enables as many random camps as the current week, capped at the biome's camp count. For
    /// example, week 3 with 5 camps lights 3, picked by sorting on random keys.
    /// </summary>
    private void EnableEnemyCamps()
    {
        var rnd = new System.Random();
        var numberOfCamps = GameController.currentWeek;
        if (numberOfCamps > currentBiomePrefab.enemyCamps.Count)
        {
            numberOfCamps = currentBiomePrefab.enemyCamps.Count;
        }

        foreach (var enemyCamp in currentBiomePrefab.enemyCamps.OrderBy(x => rnd.Next()).Take(numberOfCamps))
        {
            enemyCamp.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Disables every camp in the current biome, not only the ones enabled that night.
    /// </summary>
    private void DisableEnemyCamps()
    {
        foreach (var enemyCamp in currentBiomePrefab.enemyCamps)
        {
            enemyCamp.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Entry point for the mailbox notification, run as a coroutine after a 0.2-second wait.
    /// </summary>
    public void SpawnMailboxRaven()
    {
        StartCoroutine(MailboxRaven());
    }

    private IEnumerator MailboxRaven()
    {
        yield return new WaitForSeconds(0.2f);
        var gameStateSave = SaveStateBehaviour.instance.gameStateSave;
        // A tutorial that has never started is begun here. Otherwise the mailbox is marked only
        // when it has something to show: during the tutorial, when all missions are done or a
        // biome or boss message is queued; after it, in this order, a message, an assignable
        // mission with room under MAX_QUESTS, or completed missions.
        if (!gameStateSave.finishedTutorial && !gameStateSave.startedTutorial)
        {
            StartCoroutine(StartTutorial());
        }
        else
        {
            var mailbox = GameController.mailbox;
            if (!gameStateSave.finishedTutorial && gameStateSave.startedTutorial)
            {
                if (GameController.currentMissionsList.Count == 0 && GameController.missionsCompletedList.Count != 0)
                {
                    mailbox.notificationMark.SetActive(true);
                    StartCoroutine(mailbox.SetMailboxActive());
                }
                else if (mailbox.messageAboutBiome || mailbox.messageAboutBoss || mailbox.randomMessageAboutBoss)
                {
                    mailbox.notificationMark.SetActive(true);
                    StartCoroutine(mailbox.SetMailboxActive());
                }
            }
            else if (mailbox.messageAboutBiome || mailbox.messageAboutBoss || mailbox.randomMessageAboutBoss)
            {
                mailbox.notificationMark.SetActive(true);
                StartCoroutine(mailbox.SetMailboxActive());
            }
            else if (mailbox.canAssignDailyMission || mailbox.canAssignWeeklyMission)
            {
                if (GameController.currentMissionsList.Count < GameController.MAX_QUESTS)
                {
                    mailbox.notificationMark.SetActive(true);
                    StartCoroutine(mailbox.SetMailboxActive());
                }
            }
            else if (GameController.missionsCompletedList.Count != 0)
            {
                mailbox.notificationMark.SetActive(true);
                StartCoroutine(mailbox.SetMailboxActive());
            }
        }
    }

    /// <summary>
    /// Schedules control to come back after two seconds, using a separate Invoke target for each
    /// player so both can be pending. It does not remove control itself.
    /// </summary>
    public void RemovePlayerControlFor1Sec(PlayerController playerController)
    {
        if (playerController.isCoopPlayer)
        {
            Invoke("RegainCoopControlAfter1Sec", 2f);
            return;
        }

        Invoke("RegainPlayerControlAfter1Sec", 2f);
    }

    public void RegainPlayerControlAfter1Sec()
    {
        GameController.RegainPlayerControlAfter1Sec(GameController.player);
    }

    public void RegainCoopControlAfter1Sec()
    {
        GameController.RegainPlayerControlAfter1Sec(GameController.coopPlayer);
    }

    /// <summary>
    /// The pause input first skips a running boss intro. Presses from a gamepad that is not in use
    /// are ignored. Otherwise each press closes one open window of the pressing player, in a fixed
    /// priority, and pauses only when nothing was open.
    /// </summary>
    private void PauseClicked(InputAction.CallbackContext obj)
    {
        if (bossAnimationIsActive)
        {
            SkipBossAnimation();
            return;
        }

        if (obj.control.device is UnityEngine.InputSystem.Gamepad && !GameController.DeviceIsBeingUsed(obj.control.device))
        {
            return;
        }

        // The co-op player's gamepad acts on the co-op player's windows. Those windows are
        // null-checked before use.
        if (obj.control.device is UnityEngine.InputSystem.Gamepad && obj.control.device == GameController.coopPlayerGamepadDevice)
        {
            if (GameController.coopPlayer.inventoryUI != null && GameController.coopPlayer.inventoryUI.gameObject.activeInHierarchy)
            {
                GameController.coopPlayer.inventoryUI.CloseInventory();
                return;
            }

            if (GameController.coopPlayer.skillTreeUI != null && GameController.coopPlayer.skillTreeUI.gameObject.activeInHierarchy)
            {
                GameController.coopPlayer.skillTreeUI.GetComponent<SkillTree>().CloseSkillTree();
                return;
            }

            if (veggiepedia.activeInHierarchy)
            {
                veggiepedia.GetComponent<VeggiepediaController>().CloseVeggiepedia();
                return;
            }

            if (GameController.HUD_Controller_Coop.alchemyWindow != null && GameController.HUD_Controller_Coop.alchemyWindow.gameObject.activeInHierarchy)
            {
                AlchemyTable.instance.CloseWindow(GameController.coopPlayer);
                return;
            }

            if (GameController.HUD_Controller_Coop.boonsWindow != null && GameController.HUD_Controller_Coop.boonsWindow.gameObject.activeInHierarchy)
            {
                BoonsTable.instance.CloseWindow(GameController.coopPlayer);
                return;
            }

            if (GameController.HUD_Controller_Coop.wardrobeWindow != null && GameController.HUD_Controller_Coop.wardrobeWindow.gameObject.activeInHierarchy)
            {
                Wardrobe.instance.CloseWindowAction(GameController.coopPlayer);
                return;
            }

            if (GameController.HUD_Controller_Coop.constructiblesWindow != null && GameController.HUD_Controller_Coop.constructiblesWindow.gameObject.activeInHierarchy)
            {
                GameController.HUD_Controller_Coop.constructiblesWindow.CloseWindow();
                return;
            }

            if (GameController.coopPlayer.TrapIndicatorIsActive())
            {
                GameController.coopPlayer.HideTrapIndicator();
                return;
            }

            if (GameController.dialogController.tutorialHolder.gameObject.activeInHierarchy)
            {
                GameController.dialogController.tutorialHolder.CloseTutorialHolder();
                return;
            }

            if (GameController.HUD_Controller_Coop.merchantWindow != null && GameController.HUD_Controller_Coop.merchantWindow.gameObject.activeInHierarchy)
            {
                GameController.HUD_Controller_Coop.merchantWindow.CloseWindow();
                return;
            }

            if (GameController.HUD_Controller_Coop.ticketTrade != null && GameController.HUD_Controller_Coop.ticketTrade.windowOpened)
            {
                GameController.HUD_Controller_Coop.ticketTrade.CloseWindow();
                return;
            }

            // Nothing was open for the co-op player, so this press pauses.
            PauseGame();
            return;
        }

        // Keyboard or the main player's gamepad. The inventory, skill tree, alchemy, boons and
        // wardrobe windows are used without null checks, so they must be assigned.
        if (GameController.player.inventoryUI.gameObject.activeInHierarchy)
        {
            GameController.player.inventoryUI.CloseInventory();
            return;
        }

        if (GameController.player.skillTreeUI.gameObject.activeInHierarchy)
        {
            GameController.player.skillTreeUI.GetComponent<SkillTree>().CloseSkillTree();
            return;
        }

        if (veggiepedia.activeInHierarchy)
        {
            veggiepedia.GetComponent<VeggiepediaController>().CloseVeggiepedia();
            return;
        }

        if (GameController.HUD_Controller_Player.alchemyWindow.gameObject.activeInHierarchy)
        {
            AlchemyTable.instance.CloseWindow(GameController.player);
            return;
        }

        if (GameController.HUD_Controller_Player.boonsWindow.gameObject.activeInHierarchy)
        {
            BoonsTable.instance.CloseWindow(GameController.player);
            return;
        }

        if (GameController.HUD_Controller_Player.wardrobeWindow.gameObject.activeInHierarchy)
        {
            Wardrobe.instance.CloseWindowAction(GameController.player);
            return;
        }

        if (GameController.HUD_Controller_Player.constructiblesWindow != null && GameController.HUD_Controller_Player.constructiblesWindow.gameObject.activeInHierarchy)
        {
            GameController.HUD_Controller_Player.constructiblesWindow.CloseWindow();
            return;
        }

        if (GameController.player.TrapIndicatorIsActive())
        {
            GameController.player.HideTrapIndicator();
            return;
        }

        if (GameController.dialogController.tutorialHolder.gameObject.activeInHierarchy)
        {
            GameController.dialogController.tutorialHolder.CloseTutorialHolder();
            return;
        }

        if (GameController.HUD_Controller_Player.merchantWindow != null && GameController.HUD_Controller_Player.merchantWindow.gameObject.activeInHierarchy)
        {
            GameController.HUD_Controller_Player.merchantWindow.CloseWindow();
            return;
        }

        if (GameController.HUD_Controller_Player.ticketTrade != null && GameController.HUD_Controller_Player.ticketTrade.windowOpened)
        {
            GameController.HUD_Controller_Player.ticketTrade.CloseWindow();
            return;
        }

        PauseGame();
    }

    private void ShowConsole(InputAction.CallbackContext obj)
    {
        if (GameStateManager.Instance.CurrentGameState == GameState.Pause)
        {
            return;
        }
    }

    /// <summary>
    /// Toggles pause. It is ignored while the UI is hidden or a dialog runs. Inside an options
    /// submenu, a press goes back one level and stays paused.
    /// </summary>
    public void PauseGame()
    {
        if (!GameController.showUI)
        {
            return;
        }

        if (GameController.dialogIsActive)
        {
            return;
        }

        var currentGameState = GameStateManager.Instance.CurrentGameState;
        if (currentGameState == GameState.Pause)
        {
            var pauseMenuWindow = pauseMenu.GetComponent<PauseMenuWindow>();
            switch (pauseMenuWindow._currentState)
            {
                case PauseMenuState.Options:
                    pauseMenuWindow.CloseOptions();
                    return;
                case PauseMenuState.VideoOptions:
                case PauseMenuState.SoundOptions:
                case PauseMenuState.BindingOptions:
                    pauseMenuWindow.GoBackToOptions();
                    return;
                default:
                    // Time must be restored before the state flips back to GamePlay, since it was
                    // frozen on pausing.
                    Time.timeScale = 1f;
                    break;
            }
        }
        else if (currentGameState == GameState.GamePlay)
        {
            // Mutes the audio of every enemy on the map that still exists before time stops.
            foreach (var enemyOnMap in enemiesOnMap)
            {
                if (enemyOnMap == null)
                {
                    continue;
                }

                var enemy = enemyOnMap.GetComponent<Enemy>();
                if (enemy != null && enemy.enemyAudioSource != null)
                {
                    enemy.enemyInstance.enemyAudioSource.mute = true;
                }
            }

            // Time is frozen 0.1 seconds later through Invoke, after the state below has already
            // switched to Pause.
            Invoke("PauseTime", 0.1f);
        }

        // Any state other than GamePlay ends up switching to GamePlay.
        var newGameState = currentGameState == GameState.GamePlay ? GameState.Pause : GameState.GamePlay;
        GameStateManager.Instance.SetState(newGameState);
    }

    private void PauseTime()
    {
        Time.timeScale = 0f;
    }

    /// <summary>
    /// Runs 2.2 seconds after the house dies. Outside BossRush it shows the death choice and
    /// freezes time. In BossRush the run ends: players are disabled, the loss message shows, the
    /// save is deleted, boon levels reset to -1 and the dome modifier to 1, and remaining enemies
    /// are hidden.
    /// </summary>
    private IEnumerator ReloadScene()
    {
        yield return new WaitForSeconds(2.2f);
        if (GameController.GameMode != GameMode.BossRush)
        {
            choiceAfterDeath.SetActive(true);
            Time.timeScale = 0f;
        }
        else
        {
            GameController.RemoveControl();
            GameController.player.enabled = false;
            if (GameController.coopPlayer != null)
            {
                GameController.coopPlayer.enabled = false;
            }

            youLoseMessage.SetActive(true);
            SaveStateBehaviour.instance.DeletedSaveState(SaveStateBehaviour.instance.currentSaveStateName);
            GameController.currentXpBoonUnlocked = -1;
            GameController.currentHouseHeartBoonUnlocked = -1;
            GameController.currentMovementSpeedBoonUnlocked = -1;
            GameController.currentDomeHealthBoonUnlocked = -1;
            GameController.domeHealthModifier = 1;
            for (int i = 0; i < enemiesOnMap.Count; i++)
            {
                var enemy = enemiesOnMap[i];
                if (enemy != null)
                {
                    enemy.gameObject.SetActive(false);
                }
            }
        }
    }

    /// <summary>
    /// Time is restored before the coroutine starts because the choice window froze it, and the
    /// 0.5-second wait uses scaled time. The saved choice here is false.
    /// </summary>
    public void ChoiceDontResetSkillTree()
    {
        Time.timeScale = 1f;
        choiceAfterDeath.SetActive(false);
        SaveStateBehaviour.instance.SetSaveStateAfterDeath(false);
        StartCoroutine(ReloadSceneAfterChoice());
    }

    /// <summary>
    /// Same as ChoiceDontResetSkillTree, but records true in the save before reloading.
    /// </summary>
    public void ChoiceResetSkillTree()
    {
        Time.timeScale = 1f;
        choiceAfterDeath.SetActive(false);
        SaveStateBehaviour.instance.SetSaveStateAfterDeath(true);
        StartCoroutine(ReloadSceneAfterChoice());
    }

    private IEnumerator ReloadSceneAfterChoice()
    {
        yield return new WaitForSeconds(0.5f);
        GameController.ReloadScene();
    }

    /// <summary>
    /// Starts the death sequence, whose outcome depends on the game mode.
    /// </summary>
    public void HouseDied()
    {
        StartCoroutine(ReloadScene());
    }

    /// <summary>
    /// The pause menu is shown exactly while the state is Pause.
    /// </summary>
    private void OnGameStateChanged(GameState newGameState)
    {
        pauseMenu.SetActive(newGameState == GameState.Pause);
    }
    

    
    /*********************** MULTIPLAYER THINGS *************************/

    public void OnDeviceChange(PlayerInput playerInput)
    {
        // A player counts as using a gamepad only when the active control scheme name equals
        // "Gamepad".
        GameController.PlayerIsPlayingWithGamepad(playerInput.currentControlScheme.Equals("Gamepad"), playerInput);
    }

    public void OnPlayerAdded(PlayerInput playerInput)
    {
        // Only a joining co-op player changes layout. Both UI cameras are repositioned for two
        // players, camera smoothing follows the saved option (999 when smoothing is off, else 6),
        // weather effects are reduced, and the HUD scale is fixed at 1.
        var isCoop = playerInput.GetComponent<PlayerController>().isCoopPlayer;
        if (!isCoop) 
            return;
        GameController.player.SetUICameraPosition(true, true);
        GameController.player.playerCameraFollow.smoothness = SaveStateBehaviour.instance.optionsStateSave.gameOptionsSerializable.disableSmoothCamera ? 999f : 6f;
        playerInput.GetComponent<PlayerController>().SetUICameraPosition(true, false);
        WeatherController.instance.TurnOffVFXWithCoop();
        GameController.HUD_Controller_Player.SetScaleHUD(1f, true);
    } 
    
    public void OnPlayerLeft(PlayerInput playerInput)
    {
        // Reverses the co-op layout when the co-op player leaves, clears the co-op control and
        // level-up flags, and restores the saved HUD scale.
        var isCoop = playerInput.GetComponent<PlayerController>().isCoopPlayer;
        if (!isCoop) 
            return;
        GameController.player.SetUICameraPosition(false, true);
        GameController.player.playerCameraFollow.smoothness = SaveStateBehaviour.instance.optionsStateSave.gameOptionsSerializable.disableSmoothCamera ? 999f : 6f;
        GameController.coopControlRemoved = false;
        GameController.coopIsWatingToShowLevelUpPopup = false;
        WeatherController.instance.TurnOnVFXWithCoop();
        GameController.HUD_Controller_Player.SetSavedScaleHUD();
    } 
    
    // using a button called on character selection
    public void BackToMenu()
    {
        // Saves options and the game first, then clears static session state so the next scene
        // starts from defaults.
        GameController.BlackOutClose();
        
        SaveStateBehaviour.instance.UpdateOptionsSaveStateInfo();
        SaveStateBehaviour.instance.UpdateSaveStateInfo(true);
        
        GameController.listOfFarmFields = new List<FarmField>();
        GameController.currentMissionsList = new List<MissionSerializable>();
        GameController.missionsCompletedList = new List<MissionSerializable>();
        GameController.currentUIWindowOpen = new List<UIWindow>();
        GameController.vegetablesPlanted = new List<VegetableStateManager>();
        
        GameController.currentTime = 0;
        GameController.canGoToDay = true;
        GameController.bloodySoil = false;
        GameController.overgrowth = false;
        GameController.hellfireTrail = false;
        
        waveNumber = 0;
        
        // A connected co-op player's first device is released before leaving the scene.
        if (GameController.coopPlayer && GameController.coopPlayer.GetComponent<PlayerController>().isCoopPlayer)
        {
            GameController.DeviceRemoved(
                GameController.coopPlayer.GetComponent<PlayerInput>().devices[0]);
        }

        StartCoroutine(WaitToGoToMenu());

    }

    public IEnumerator WaitToGoToMenu()
    {
        // Real-time wait, so the menu still loads if the game was paused with timeScale at 0.
        yield return new WaitForSecondsRealtime(2f);
        SceneManager.LoadScene("MainMenu");
    }

    /// <summary>
    /// Opens the level-up popup after a delay of half a second by default.
    /// </summary>
    public void CanOpenLevelUpPopup(Player.Player playerPlayerInformation, float waitTime = 0.5f)
    {
        StartCoroutine(WaitToOpenLevelUpPopup(playerPlayerInformation, waitTime));
    }

    IEnumerator WaitToOpenLevelUpPopup(Player.Player playerPlayerInformation, float waitTime = 0.5f)
    {
        yield return new WaitForSeconds(waitTime);
        GameController.OpenLevelUpPopUp(playerPlayerInformation);
    }

    /// <summary>
    /// Duplicates are ignored, so an enemy appears in the list at most once.
    /// </summary>
    public void AddEnemyToList(GameObject enemy)
    {
        if (enemiesOnMap.Contains(enemy))
        {
            return;
        }
        enemiesOnMap.Add(enemy);
    }
    
    /// <summary>
    /// Removing an object not in the list does nothing.
    /// </summary>
    public void RemoveEnemyFromList(GameObject enemy)
    {
        if (!enemiesOnMap.Contains(enemy))
        {
            return;
        }
        enemiesOnMap.Remove(enemy);
    }

    /// <summary>
    /// Showing the biome portal always hides the carnival portal, so only one of the two is
    /// visible.
    /// </summary>
    public void ShowPortal()
    {
        currentBiomePrefab.portal.SetActive(true);
        DisableCarnivalPortal();
    }

    public void DisablePortal()
    {
        currentBiomePrefab.portal.SetActive(false);
    }

    /// <summary>
    /// Uses Unity's object-to-bool test, so it does nothing before a biome has loaded.
    /// </summary>
    public void DisableCarnivalPortal()
    {
        if (currentBiomePrefab)
        {
            currentBiomePrefab.carnivalPortal.SetActive(false);   
        }
    }

    public void ChangeBiome()
    {
        ShowChangeBiomePopup();
    }

    /// <summary>
    /// Records the current biome id and type as played, each at most once, and marks a biome change
    /// as pending before opening the picker.
    /// </summary>
    private void ShowChangeBiomePopup()
    {
        GameStateSerializable gameStateSave = SaveStateBehaviour.instance.gameStateSave.gameStateSerializable;
        if (!gameStateSave.biomesPlayed.Contains(GameController.currentBiome.id))
        {
            gameStateSave.biomesPlayed.Add(GameController.currentBiome.id);
        }
        if (!gameStateSave.biomeTypePlayed.Contains(GameController.currentBiome.type))
        {
            gameStateSave.biomeTypePlayed.Add(GameController.currentBiome.type);
        }
        GameController.needToChangeBiome = true;
        changeBiomePopup.SetActive(true);
        return;
    }

    public void SelectedANewBiome(BiomeDatabaseEntry biomeDatabaseEntry)
    {
        StartCoroutine(SelectedANewBiomeCoroutine(biomeDatabaseEntry));
    }

    /// <summary>
    /// Travels through the portal to a new biome. On the first day of a week after day 1, spawn
    /// math restarts from half the day rounded up; with seven-day weeks, day 15 gives 8. The screen
    /// blacks out, and after one second players are reset and portal flags cleared before the biome
    /// is swapped and the portal cost is paid.
    /// </summary>
    private IEnumerator SelectedANewBiomeCoroutine(BiomeDatabaseEntry biomeDatabaseEntry)
    {
        if (GameController.currentDay != 1 && GameController.currentDay % GameController.DAYS_OF_THE_WEEK == 1)
        {
            var numberOfEnemies = Mathf.CeilToInt(GameController.currentDay / 2f);
            GameController.currentDayForSpawnMath = numberOfEnemies;
        }
        
        GameController.BlackOutClose();
        GameController.BlackOutStartIdle();
        yield return new WaitForSeconds(1f);
        GameController.RemoveControl();
        GameController.player.ResetPosition();
        GameController.player.thisPlayerCanInteractWithPortal = false;
        if (GameController.coopPlayer)
        {
            GameController.coopPlayer.ResetPosition();
            GameController.coopPlayer.thisPlayerCanInteractWithPortal = false;
        }
        SaveStateBehaviour.instance.gameStateSave.gameStateSerializable.portalIsActive = false;
        SaveStateBehaviour.instance.gameStateSave.gameStateSerializable.carnivalPortalIsActive = false;
        // The mailbox's mission flags are copied into the save because InstantiateBiomeReference
        // restores them from there after the biome loads.
        SaveStateBehaviour.instance.gameStateSave.canAssignDailyMission = GameController.mailbox.canAssignDailyMission;
        SaveStateBehaviour.instance.gameStateSave.canAssignWeeklyMission = GameController.mailbox.canAssignWeeklyMission;
        
        ChangeBiomeAndInstantiatePrefab(biomeDatabaseEntry, null, true);
        GameController.player.ClearTraps();
        if (GameController.coopPlayer != null)
        {
            GameController.coopPlayer.ClearTraps();
        }
        
        GameController.UseCurrency(GameController.SOULSTONES_COST_USE_PORTAL);

        // Pacifist Mode 
        if (GameController.GameMode == GameMode.Pacifist && portalWasActive_pacifistMode)
        {
            portalWasActive_pacifistMode = false;
        }
    }

    /// <summary>
    /// Releases the previous biome instance, switches profiles to the new biome's day look, and
    /// loads the asset asynchronously; instantiation happens in the completion callback.
    /// serializableGameState is null when travelling through a portal and set when restoring a
    /// save.
    /// </summary>
    public void ChangeBiomeAndInstantiatePrefab(BiomeDatabaseEntry biomeDatabaseEntry, GameStateSerializable serializableGameState, bool changeBoolOnSaveFile = false)
    {
        if (GameController.currentBiomePrefab != null)
        {
            Addressables.ReleaseInstance(GameController.currentBiomePrefab.gameObject);
        }
        GameController.currentBiome = biomeDatabaseEntry;
        PP_Day = biomeDatabaseEntry.pp_Day;
        PP_Night = biomeDatabaseEntry.pp_Night;
        if (GameController.coopPlayer != null)
        {
            GameController.coopPlayer.playerCamera.GetComponent<PostProcessVolume>().profile = PP_Day;    
        }
        PP_Volume.profile = PP_Day;

        AsyncOperationHandle<GameObject> loadOp = Addressables.LoadAssetAsync<GameObject>(biomeDatabaseEntry.biomePrefabReference);
        biomeLoaded = false;
        // The callback runs when the load finishes, so everything after this method returns
        // happens before the new biome exists.
        loadOp.Completed += (AsyncOperationHandle<GameObject> operation) =>
        {
            InstantiateBiomeReference(biomeDatabaseEntry.biomePrefabReference, serializableGameState, changeBoolOnSaveFile);
        };
    }

    /// <summary>
    /// Instantiates the loaded biome at the world origin and finishes set-up in the callback. A
    /// portal trip plays the biome transition; a save load fades in after a second. Both paths
    /// regain control when done.
    /// </summary>
    private void InstantiateBiomeReference(AssetReference assetReference, GameStateSerializable serializableGameState, bool changeBoolOnSaveFile)
    {
        GameController.ChangedBiome();
        assetReference.InstantiateAsync(Vector3.zero, Quaternion.identity).Completed += delegate(AsyncOperationHandle<GameObject> asyncOpHandler)
        {
            var biome = asyncOpHandler.Result.GetComponent<Biome>();

            if (changeBoolOnSaveFile)
            {
                StartTransitionAnimation(biome);
            }
            else
            {
                Invoke("FinishBiomeInitializationFade", 1f);
            }

            biome.gameObject.SetActive(true);
            GameController.currentBiomePrefab = biome;
            currentBiomePrefab = biome;

            var biomeSave = SaveStateBehaviour.instance.gameStateSave.gameStateSerializable;
            
            WeatherController.instance.ChangeWeather(GameController.currentBiome.weather);

            // Portal trip: a biome type not yet in the played list queues a biome message in place
            // of any boss message, the raven is sent, and constructibles are restored with the
            // travel flag. A save load restores world constructions and constructibles instead.
            if (changeBoolOnSaveFile)
            {
                // constructions
                GameController.needToChangeBiome = false;
                if (!SaveStateBehaviour.instance.gameStateSave.gameStateSerializable.biomeTypePlayed.Contains(biome.biomeType))
                {
                    GameController.mailbox.messageAboutBoss = false;
                    GameController.mailbox.randomMessageAboutBoss = false;
                    GameController.mailbox.messageAboutBiome = true;
                    GameController.mailbox.biomeType = biome.biomeType;
                }

                SpawnMailboxRaven();
                currentBiomePrefab.DeserializeConstructibles(biomeSave.constructibles, true);
            }
            else
            {
                currentBiomePrefab.DeserializeConstructions(biomeSave.worldConstructions);
                currentBiomePrefab.DeserializeConstructibles(biomeSave.constructibles, false);
            }
                
            // Saved events are restored only when loading a save; a Pacifist portal trip starts
            // with an empty event list.
            if (serializableGameState != null)
            {
                GameController.FinishedBiomeInstantiate(serializableGameState);
                currentBiomePrefab.DeserializeEvents(biomeSave.eventsSerializable);
            }
            else if(GameController.GameMode == GameMode.Pacifist)
            {
                currentBiomePrefab.DeserializeEvents(new List<EventSerializable>());
            }

            // A portal trip cleared both saved portal flags earlier, so neither portal shows after
            // travel; a save load restores whichever was active.
            if (SaveStateBehaviour.instance.gameStateSave.gameStateSerializable.portalIsActive)
            {
                ShowPortal();
            }
            else if (SaveStateBehaviour.instance.gameStateSave.gameStateSerializable.carnivalPortalIsActive)
            {
                ShowCarnivalPortal();
            }
            
            biomeLoaded = true;

            // Rejoins the co-op player with its stored gamepad device.
            if (GameController.coopPlayerGamepadDevice != null)
            {
                PlayerInputManager.instance.JoinPlayer(-1, -1, null, GameController.coopPlayerGamepadDevice);    
            }
            
            // Entering these biome types unlocks their achievement; other types unlock nothing
            // here.
            switch (biome.biomeType)
            {
                case BiomeType.MonasteryGraveyard:
                    SteamScript.instanceSteamScript.UnlockAchievement(SteamScript.Achievement.GRAVEYARD);
                    break;
                case BiomeType.HuntsmanGrove:
                    SteamScript.instanceSteamScript.UnlockAchievement(SteamScript.Achievement.HUNTSMAN);
                    break;
                case BiomeType.GlowbugForest:
                    SteamScript.instanceSteamScript.UnlockAchievement(SteamScript.Achievement.GLOWBUG);
                    break;
                case BiomeType.SouthernBarrens:
                    SteamScript.instanceSteamScript.UnlockAchievement(SteamScript.Achievement.SOUTHERN);
                    break;
                case BiomeType.HuntingGrounds:
                    SteamScript.instanceSteamScript.UnlockAchievement(SteamScript.Achievement.HUNTING);
                    break;
                case BiomeType.SilverbaneBay:
                    SteamScript.instanceSteamScript.UnlockAchievement(SteamScript.Achievement.SILVERBANE);
                    break;
                case BiomeType.SnowscaleTundra:
                    SteamScript.instanceSteamScript.UnlockAchievement(SteamScript.Achievement.SNOWSCALE);
                    break;
                case BiomeType.CastleGardens:
                    SteamScript.instanceSteamScript.UnlockAchievement(SteamScript.Achievement.CASTLE);
                    break;
            }
            GameController.needToChangeBiome = false;
            GameController.PlayerDidAnAction(MissionActionType.EnterPortal, GameController.player);

            // Restores the mission flags saved before the swap.
            GameController.mailbox.canAssignDailyMission = SaveStateBehaviour.instance.gameStateSave.canAssignDailyMission;
            GameController.mailbox.canAssignWeeklyMission =
                SaveStateBehaviour.instance.gameStateSave.canAssignWeeklyMission;

            // A pending notice that the carnival boss escaped is shown once on each player's HUD
            // and then cleared.
            if (GameController.showGluttonEscaped)
            {
                GameController.showGluttonEscaped = false;
                GameController.HUD_Controller_Player.EnableCarnivalBossText();
                if (GameController.coopPlayer != null && GameController.HUD_Controller_Coop != null)
                {
                    GameController.HUD_Controller_Coop.EnableCarnivalBossText();
                }
            }
        };
    }

    /// <summary>
    /// Invoked by name one second after a biome loaded from a save: returns control and opens the
    /// blackout.
    /// </summary>
    private void FinishBiomeInitializationFade()
    {
        GameController.RegainControl();
        GameController.BlackOutOpenIdle();
    }

    /// <summary>
    /// Hides every child of the transition object, sets one animator bool, and schedules
    /// TurnOffTransitionObject after that animation's length. The carnival takes 8.4 seconds. For
    /// CarnivalOfChaos and unlisted types no bool is set and no turn-off call is scheduled.
    /// </summary>
    public void StartTransitionAnimation(Biome biome, bool carnival = false)
    {
        transitionsAnimator.gameObject.SetActive(true);
        for (var i = 0; i < transitionsAnimator.transform.childCount; i++)
        {
            transitionsAnimator.transform.GetChild(i).gameObject.SetActive(false);
        }

        if (carnival)
        {
            transitionsAnimator.SetBool("Carnival", true);
            Invoke("TurnOffTransitionObject", 8.4f);
            return;
        }
        switch (biome.biomeType)
        {
            case BiomeType.SouthernBarrens:
                transitionsAnimator.SetBool("Southern", true);
                Invoke("TurnOffTransitionObject", 12.7f);
                break;
            case BiomeType.CastleGardens:
                transitionsAnimator.SetBool("Castle", true);
                Invoke("TurnOffTransitionObject", 16.3f);
                break;
            case BiomeType.GlowbugForest:
                transitionsAnimator.SetBool("Glowbug", true);
                Invoke("TurnOffTransitionObject", 10.7f);
                break;
            case BiomeType.MonasteryGraveyard:
                transitionsAnimator.SetBool("Graveyard", true);
                Invoke("TurnOffTransitionObject", 9f);
                break;
            case BiomeType.HuntsmanGrove:
                transitionsAnimator.SetBool("GreenGrove", true);
                Invoke("TurnOffTransitionObject", 9.7f);
                break;
            case BiomeType.HellfirePlains:
                transitionsAnimator.SetBool("Hellfire", true);
                Invoke("TurnOffTransitionObject", 9.2f);
                break;
            case BiomeType.HuntingGrounds:
                transitionsAnimator.SetBool("HuntingGrounds", true);
                Invoke("TurnOffTransitionObject", 13.3f);
                break;
            case BiomeType.SilverbaneBay:
                transitionsAnimator.SetBool("Silverbane", true);
                Invoke("TurnOffTransitionObject", 12.8f);
                break;
            case BiomeType.SnowscaleTundra:
                transitionsAnimator.SetBool("Snowscale", true);
                Invoke("TurnOffTransitionObject", 11.6f);
                break;
            case BiomeType.CarnivalOfChaos:
                break;
        }
    }

    /// <summary>
    /// Clears every transition bool whichever one was set, so the next transition starts from a
    /// clean animator. It also returns control to all players.
    /// </summary>
    public void TurnOffTransitionObject()
    {
        GameController.RegainControl();
        GameController.BlackOutOpenIdle();
        transitionsAnimator.SetBool("Castle", false);
        transitionsAnimator.SetBool("Glowbug", false);
        transitionsAnimator.SetBool("Graveyard", false);
        transitionsAnimator.SetBool("GreenGrove", false);
        transitionsAnimator.SetBool("Hellfire", false);
        transitionsAnimator.SetBool("HuntingGrounds", false);
        transitionsAnimator.SetBool("Silverbane", false);
        transitionsAnimator.SetBool("Snowscale", false);
        transitionsAnimator.SetBool("Southern", false);
        transitionsAnimator.SetBool("Carnival", false);
        transitionsAnimator.gameObject.SetActive(false);
    }

    /// <summary>
    /// Moves one player indoors over about 1.5 seconds. The screen closes, control is removed, and
    /// after one second the player and camera jump to fixed coordinates with orthographic cameras.
    /// The seed HUD appears, and finally control, weather and the post-processing profile for the
    /// time of day are restored. It returns at once while the house is locked.
    /// </summary>
    public IEnumerator SendThisPlayerToHouseInterior(PlayerController playerController)
    {
        // house is not unlocked
        if (!SaveStateBehaviour.instance.gameStateSave.houseIsUnlocked)
        {
            yield break;
        }
        
        var blackOut = playerController.playerCanvas.transform.Find("BlackOut");
        if (blackOut != null)
        {
            blackOut.GetComponent<Animator>().SetBool("Close", true);
        }
        GameController.RemovePlayerControl(playerController);
        yield return new WaitForSeconds(1f);
        playerController.EnterHouse();
        playerController.gameObject.transform.position = new Vector3(960, playerController.gameObject.transform.position.y,
            990);
        playerController.playerCameraFollow.gameObject.transform.position = new Vector3(1000,
            playerController.playerCameraFollow.gameObject.transform.position.y,
            1000);

        playerController.playerCamera.orthographic = true;
        playerController.playerUICamera.orthographic = true;
        
        if (blackOut != null)
        {
            blackOut.GetComponent<Animator>().SetBool("Close", false);
        }
        yield return new WaitForSeconds(0.2f);
        
        if (playerController.isCoopPlayer)
        {
            GameController.HUD_Controller_Coop.seedContentGO.SetActive(true);
        }
        else
        {
            GameController.HUD_Controller_Player.seedContentGO.SetActive(true);
        }

        yield return new WaitForSeconds(0.3f);
        GameController.RegainPlayerControl(playerController);
        WeatherController.instance.EnterHouse(playerController);
        
        GameController.PlayerDidAnAction(MissionActionType.EnterHouse, playerController);
        if (playerController.isCoopPlayer)
        {
            GameController.coopPlayer.playerCamera.GetComponent<PostProcessVolume>().profile =
                GameController.currentTime == 0 ? PP_House : PP_House_Night;
        }
        else
        {
            PP_Volume.profile = GameController.currentTime == 0 ? PP_House : PP_House_Night;   
        }
    }

    /// <summary>
    /// Moves one player outdoors, restoring perspective cameras and the biome profile for the time
    /// of day. This is where a night's spawning begins and where pending post-boss dialogs start.
    /// </summary>
    public IEnumerator SendThisPlayerOutsideHouse(PlayerController playerController)
    {
        var blackOut = playerController.playerCanvas.transform.Find("BlackOut");
        if (blackOut != null)
        {
            blackOut.GetComponent<Animator>().SetBool("Close", true);
        }
        GameController.RemovePlayerControl(playerController);
        yield return new WaitForSeconds(1f);
        playerController.thisPlayerCanEnterHouse = false;
        playerController.gameObject.transform.position = new Vector3(-7.5f,
            playerController.gameObject.transform.position.y,
            13);
        playerController.playerCameraFollow.gameObject.transform.position = new Vector3(-7.5f,
            playerController.playerCameraFollow.gameObject.transform.position.y,
            13);
        
        playerController.playerCamera.orthographic = false;
        playerController.playerUICamera.orthographic = false;
        
        playerController.playerCameraFollow.ResetOffset();
        if (blackOut != null)
        {
            blackOut.GetComponent<Animator>().SetBool("Close", false);
        }
        
        yield return new WaitForSeconds(0.2f);
        // At night the seed HUD of the leaving player is hidden.
        if (GameController.currentTime == (int)TimePeriod.Night)
        {
            if (playerController.isCoopPlayer)
            {
                GameController.HUD_Controller_Coop.seedContentGO.SetActive(false);
            }
            else
            {
                GameController.HUD_Controller_Player.seedContentGO.SetActive(false);
            }
        }
        
        yield return new WaitForSeconds(0.3f);
        playerController._isInsideHouse = false;
        GameController.RegainPlayerControl(playerController);
        WeatherController.instance.LeftHouse(playerController);
        
        // On a day exit by the main player, the portal is hidden with the same rule as ChangeDay:
        // not in Pacifist, and days 1, one week plus one and every first day of a week keep it.
        if (GameController.currentTime == 0 && !playerController.isCoopPlayer)
        {
            if (GameController.GameMode != GameMode.Pacifist && GameController.currentDay != GameController.DAYS_OF_THE_WEEK + 1 &&
                GameController.currentDay % GameController.DAYS_OF_THE_WEEK != 1)
            {
                GameController.gameControllerBehaviour.DisablePortal();    
            }
        }

        if (playerController.isCoopPlayer)
        {
            GameController.coopPlayer.playerCamera.GetComponent<PostProcessVolume>().profile =
                GameController.currentTime == (int)TimePeriod.Night ? GameController.currentBiome.pp_Night : GameController.currentBiome.pp_Day;
        }
        else
        {
            PP_Volume.profile = GameController.currentTime == (int)TimePeriod.Night ? GameController.currentBiome.pp_Night : GameController.currentBiome.pp_Day;   
        }

        // The first player to leave after nightfall starts the spawns, and clearing the flag keeps
        // a second player from starting them again.
        if (changedToNight)
        {
            changedToNight = false;
            CanStartSpawn();
        }

        // At most one post-boss follow-up starts per exit. The Skully case also marks a biome
        // change as pending.
        if (startDialogAfterSkully)
        {
            GameController.needToChangeBiome = true;
            GameController.dialogController.StartDialog(GameController.databasesController.GetDialogAfterFirstBoss());
            startDialogAfterSkully = false;
        }
        else if (startDialogAfterBoss)
        {
            GameController.dialogController.StartDialogAboutBoss(GameController.currentBiome.type);
            startDialogAfterBoss = false;
        }
        else if (startDialogAfterDracula)
        {
            GameController.DraculaDefeated();
        }
        else if (startAfterMatriarchAnimation)
        {
            GameController.MatriarchDefeated();
            startAfterMatriarchAnimation = false;
        }
        
        yield return new WaitForSeconds(0.3f);
        playerController.LeaveHouse();

        // Section 16 is offered only when leaving at night.
        if (GameController.currentTime == (int)TimePeriod.Night)
        {
            GameController.StartTutorialIfNeeded(16);
        }

        // Leaving the house also counts as leaving the carnival. The carnival object is hidden
        // only when the other player, if any, is not inside it.
        playerController._insideCarnival = false;
        if (GameController.currentTime == 0)
        {
            if (playerController.DayTimeSounds)
            {
                playerController.DayTimeSounds.SetActive(true);
            }

            if (playerController.DayTimeSounds_Carnival)
            {
                playerController.DayTimeSounds_Carnival.SetActive(false);
            }
        }

        if (playerController.isCoopPlayer)
        {
            if(!GameController.player._insideCarnival)
            {
                carnivalObject.SetActive(false);
            }
        }
        else
        {
            if (GameController.coopPlayer != null)
            {
                if(!GameController.coopPlayer._insideCarnival)
                {
                    carnivalObject.SetActive(false);
                }
            }
            else
            {
                carnivalObject.SetActive(false);
            }
        }
    }

    public void OpenCarnivalInvite(PlayerController playerController)
    {
        StartCoroutine(CarnivalInviteOpened(playerController));
    }

    /// <summary>
    /// Plays the invitation letter over about 5.6 seconds, with control removed from all players
    /// after the first 0.1 seconds, then starts the invitation dialog.
    /// </summary>
    public IEnumerator CarnivalInviteOpened(PlayerController playerController)
    {
        playerController.inventoryUI.CloseInventory();
        letterRewardAnimation.gameObject.SetActive(true);
        var audioSource = letterRewardAnimation.GetComponent<AudioSource>();
        audioSource.PlayOneShot(boxSpinClip);
        yield return new WaitForSeconds(.1f);
        GameController.RemoveControl();
        yield return new WaitForSeconds(2.2f);
        audioSource.PlayOneShot(letterOpenClip);
        yield return new WaitForSeconds(2.8f);
        letterRewardAnimation.gameObject.SetActive(false);
        yield return new WaitForSeconds(.5f);
        GameController.dialogController.StartDialog(youAreInvitedDialog);
    }

    public void CarnivalOpenBossBox()
    {
        StartCoroutine(CarnivalBoss_BoxOpened());
    }

    /// <summary>
    /// Sets the carnival boss for the coming night, plays the box animation for about 6.4 seconds,
    /// then starts the boss dialog and returns control to all players.
    /// </summary>
    public IEnumerator CarnivalBoss_BoxOpened()
    {
        gluttonBossThisNight = true;
        jackInABoxAnimation.SetActive(true);
        var audioSource = jackInABoxAnimation.GetComponent<AudioSource>();
        audioSource.PlayOneShot(boxSpinClip);
        yield return new WaitForSeconds(.1f);
        GameController.RemoveControl();
        yield return new WaitForSeconds(2.2f);
        audioSource.PlayOneShot(boxJackClip);
        yield return new WaitForSeconds(4.1f);
        GameController.dialogController.StartDialog(carnivalBossDialog);
        jackInABoxAnimation.SetActive(false);
        GameController.RegainControl();
    }

    public void OpenCarnivalMysteryBox(PlayerController playerController)
    {
        StartCoroutine(CarnivalMysteryBoxOpened(playerController));
    }
    /// <summary>
    /// Uses the co-op or main reward animation by player, and removes control only from the player
    /// who opened the box.
    /// </summary>
    public IEnumerator CarnivalMysteryBoxOpened(PlayerController playerController)
    {
        AudioSource audioSource;
        if (playerController.isCoopPlayer)
        {
            coopRewardBoxAnimation.gameObject.SetActive(true);
            audioSource = coopRewardBoxAnimation.GetComponent<AudioSource>();
        }
        else
        {
            rewardBoxAnimation.gameObject.SetActive(true);
            audioSource = rewardBoxAnimation.GetComponent<AudioSource>();
        }
        audioSource.PlayOneShot(boxSpinClip);
        yield return new WaitForSeconds(.1f);
        GameController.RemovePlayerControl(playerController);
        yield return new WaitForSeconds(2.2f);
        audioSource.PlayOneShot(boxOpenClip);
    }

    /// <summary>
    /// Closing goes through the HUD of the player who opened the box.
    /// </summary>
    public void CloseBoxAnimation(PlayerController playerController)
    {
        if (playerController.isCoopPlayer)
        {
            GameController.HUD_Controller_Coop.CloseCarnivalBoxRewards();    
        }
        else
        {
            GameController.HUD_Controller_Player.CloseCarnivalBoxRewards();
        }
    }

    public void ShowCarnivalPortal()
    {
        currentBiomePrefab.carnivalPortal.SetActive(true);
    }

    /// <summary>
    /// Sends one player to the carnival. The main player gets the 8.4-second carnival transition,
    /// which ends by returning control to everyone; a co-op player regains control at once. Both
    /// are moved to fixed coordinates and switch to the carnival day sounds.
    /// </summary>
    public IEnumerator SendThisPlayerToCarnival(PlayerController playerController)
    {
        var blackOut = playerController.playerCanvas.transform.Find("BlackOut");
        if (blackOut != null)
        {
            blackOut.GetComponent<Animator>().SetBool("Close", true);
        }
        GameController.RemovePlayerControl(playerController);
        playerController._insideCarnival = true;
        yield return new WaitForSeconds(1f);
        carnivalObject.SetActive(true);
        if (!playerController.isCoopPlayer)
        {
            StartTransitionAnimation(null, true);
        }
        else
        {
            GameController.RegainControl();
            GameController.BlackOutOpenIdle();
        }

        playerController.gameObject.transform.position = new Vector3(1492.5f,
            playerController.gameObject.transform.position.y,
            392.5f);
        
        playerController.playerCameraFollow.gameObject.transform.position = new Vector3(1492.5f,
            playerController.playerCameraFollow.gameObject.transform.position.y,
            392.5f);
        if (playerController.DayTimeSounds_Carnival)
        {
            playerController.DayTimeSounds_Carnival.SetActive(true);
        }

        if (playerController.DayTimeSounds)
        {
            playerController.DayTimeSounds.SetActive(false);
        }
    }


    /// <summary>
    /// Random.Range with integers gives 1 to 100, so the player faints with a chance of
    /// chanceToFaint percent. For example, 30 faints on rolls 1 to 30, 0 never faints and 100
    /// always does. Fainting zeroes the chance and starts the automatic time change; otherwise
    /// warning stage 4 shows.
    /// </summary>
    public void FaintPlayer(PlayerController playerAssociated, int chanceToFaint)
    {
        if (UnityEngine.Random.Range(1, 101) <= chanceToFaint)
        {
            hasAlreadyFainted = true;
            playerAssociated.playerInformation.chanceToFaint = 0;
            StartCoroutine(ChangeToNightOrDayAuto(GameController.holdTimeChangeTime, playerAssociated, true));
        }
        else
        {
            if (playerAssociated.isCoopPlayer)
            {
                GameController.HUD_Controller_Coop.EnableHungryWarningText(4);
            }
            else
            {
                GameController.HUD_Controller_Player.EnableHungryWarningText(4);
            }
        }
    }

    /// <summary>
    /// Animates the camera's local z to 45 over the given seconds, then changes the time of day. It
    /// starts from the camera's current z by day and from -25 at night. By day it removes all
    /// control and fades both players with the progress; Lerp clamps the overshoot on the last
    /// frame.
    /// </summary>
    private IEnumerator ChangeToNightOrDayAuto(float time, PlayerController playerAssociated, bool fainted = false, bool gettingBackToDay = false)
    {
        var pct = 0f;
        var startCameraZoom = playerAssociated.playerCamera.transform.localPosition.z;
        var endCameraZoom = 45f;

        if (GameController.currentTime == (int)TimePeriod.Night)
        {
            startCameraZoom = -25;
        }
        else
        {
            GameController.RemoveControl();
        }
        
        while (pct < 1)
        {
            pct += Time.deltaTime / time;
            if (GameController.currentTime == 0)
            {
                GameController.player.SetAlpha(pct);
                if (GameController.coopPlayer != null)
                {
                    GameController.coopPlayer.SetAlpha(pct);
                }
            }

            playerAssociated.playerCamera.transform.localPosition =
                new Vector3(0, 0, Mathf.Lerp(startCameraZoom, endCameraZoom, pct));
            yield return null;
        }

        if (pct >= 1)
        {
            if (playerAssociated._trapIndicatorIsActive && GameController.IsThisPlayerPlayingWithGamepad(playerAssociated))
            {
                playerAssociated.HideTrapIndicator();
            }
            // When both players run this routine to return to day, only the main player calls
            // ChangeTimeClicked, so time changes once.
            if (playerAssociated.isCoopPlayer)
            {
                if(!gettingBackToDay)
                    playerAssociated.ChangeTimeClicked(fainted, auto:true);
            }
            else
            {
                playerAssociated.ChangeTimeClicked(fainted, auto:true);
            }
            
            
            // currentTime is read after the change, so 0 here means day has just begun, and the
            // main player then starts the first pending post-boss follow-up.
            if (GameController.currentTime == 0)
            {
                if (!playerAssociated.isCoopPlayer)
                {
                    if (startDialogAfterSkully)
                    {
                        GameController.needToChangeBiome = true;
                        GameController.dialogController.StartDialog(GameController.databasesController.GetDialogAfterFirstBoss());
                        startDialogAfterSkully = false;
                    }
                    else if (startDialogAfterBoss)
                    {
                        GameController.dialogController.StartDialogAboutBoss(GameController.currentBiome.type);
                        startDialogAfterBoss = false;
                    }
                    else if(startDialogAfterDracula)
                    {
                        GameController.DraculaDefeated();
                    }
                    else if (startAfterMatriarchAnimation)
                    {
                        startAfterMatriarchAnimation = false;
                        GameController.MatriarchDefeated();
                    }
                }
            }
            CompletedHoldAnimation(playerAssociated, fainted);
        }
    }

    /// <summary>
    /// If time is now night, the sleep fade is undone after 0.2 seconds, the house is marked
    /// unlocked in the save, and the cameras become orthographic. After a faint, a message follows
    /// half a second later.
    /// </summary>
    private void CompletedHoldAnimation(PlayerController playerAssociated, bool fainted)
    {
        playerAssociated.playerCamera.GetComponent<Animator>().enabled = true;
        if (GameController.currentTime == (int)TimePeriod.Night)
        {
            Invoke("ResetAlphaAfterSleep", .2f);
            
             playerAssociated.playerCamera.GetComponent<Animator>()
                 .SetBool("GoToNight", true);

            SaveStateBehaviour.instance.gameStateSave.houseIsUnlocked = true;
            playerAssociated.playerCamera.orthographic = true;
            playerAssociated.playerUICamera.orthographic = true;
            if (fainted)
            {
                StartCoroutine(ShowMessageOnScreenAfterFaint(playerAssociated));
            }

        }
        else
        {
            playerAssociated.playerCamera.GetComponent<Animator>()
                .SetBool("GoToNight", false);
        }
    }

    /// <summary>
    /// Restores both players' alpha, and returns control only if it is still night by then.
    /// </summary>
    private void ResetAlphaAfterSleep()
    {
        StartCoroutine(GameController.player.ResetAlphaAfterSleep());
        if (GameController.coopPlayer != null)
        {
            StartCoroutine(GameController.coopPlayer.ResetAlphaAfterSleep());
        }
        
        if (GameController.currentTime == (int)TimePeriod.Night)
        {
            GameController.RegainControl();
        }
    }

    private IEnumerator ShowMessageOnScreenAfterFaint(PlayerController playerAssociated)
    {
        yield return new WaitForSeconds(.5f);
        if (playerAssociated.isCoopPlayer)
        {
            GameController.HUD_Controller_Coop.EnableHungryWarningText(5);   
        }
        else
        {
            GameController.HUD_Controller_Player.EnableHungryWarningText(5);
        }
    }

    /// <summary>
    /// Maps hunger to a warning stage: below 70 or above 100 gives 0, 70 to 79 gives 1, 80 to 89
    /// gives 2, and 90 to 100 gives 3. For example, 85 gives stage 2. The faint paths use stages 4
    /// and 5 separately.
    /// </summary>
    public void ShowWarningOnScreen(PlayerController playerAssociated, int currentHunger)
    {
        var hungerStage = 0; // normal

        if (currentHunger >= 70 && currentHunger < 80)
        {
            hungerStage = 1; // hungry
        }
        else if (currentHunger >= 80 && currentHunger < 90)
        {
            hungerStage = 2; // starving
        }
        else if (currentHunger >= 90 && currentHunger <= 100)
        {
            hungerStage = 3; // serious starving
        }

        if (playerAssociated.isCoopPlayer)
        {
            GameController.HUD_Controller_Coop.EnableHungryWarningText(hungerStage);   
        }
        else
        {
            GameController.HUD_Controller_Player.EnableHungryWarningText(hungerStage);
        }
    }

    public void InvokeGetBackToDay()
    {
        StartCoroutine(GetBackToDay());
    }

    /// <summary>
    /// After one second shows the sunrise text, then 2.5 seconds later animates every player back
    /// to day. The co-op player passes true for gettingBackToDay, so only the main player's routine
    /// changes the time.
    /// </summary>
    public IEnumerator GetBackToDay()
    {
        yield return new WaitForSeconds(1f);
        GameController.HUD_Controller_Player.EnableSunRinsingText();
        if (GameController.coopPlayer)
        {
            GameController.HUD_Controller_Coop.EnableSunRinsingText();   
        }
        yield return new WaitForSeconds(2.5f);
        StartCoroutine(ChangeToNightOrDayAuto(GameController.holdTimeChangeTime, GameController.player));
        if (GameController.coopPlayer)
        {
            StartCoroutine(ChangeToNightOrDayAuto(GameController.holdTimeChangeTime, GameController.coopPlayer, false, true));
        }
    }

    /// <summary>
    /// Position saved before a post-boss animation moves the player away; both the Dracula and the
    /// Matriarch sequences use it to put the player back.
    /// </summary>
    Vector3 _playerPositionAfterDracula;

    public void StartAfterDraculaAnimation()
    {
        StartCoroutine(StartAfterDraculaAnimationRoutine());
    }

    /// <summary>
    /// After a one-second blackout, outside BossRush the player is parked far away with camera
    /// follow and sounds off while the animation plays for 72 seconds, or 2 if none is assigned. In
    /// BossRush it shows the win message and unlocks an achievement, and no end step is scheduled.
    /// </summary>
    public IEnumerator StartAfterDraculaAnimationRoutine()
    {
        GameController.BlackOutClose();
        GameController.RemoveControl();
        yield return new WaitForSeconds(1f);
        if (GameController.GameMode != GameMode.BossRush)
        {
            _playerPositionAfterDracula = GameController.player.transform.position;
            GameController.player.playerCameraFollow.enabled = false;
            GameController.player.transform.position = new Vector3(-1000, 0, -1000);
            GameController.player.DayTimeSounds.SetActive(false);
            GameController.player.NightTimeSounds.SetActive(false);
            if (afterDraculaAnimation)
            {
                afterDraculaAnimation.SetActive(true);
                Invoke("EndAfterDraculaAnimation", 72f);
            }
            else
            {
                Invoke("EndAfterDraculaAnimation", 2f);
            }
        }
        else
        {
            youWonMessage.SetActive(true);
            SteamScript.instanceSteamScript.UnlockAchievement(SteamScript.Achievement.V_VEGAN);
        }
    }

    public void EndAfterDraculaAnimation()
    {
        StartCoroutine(EndAfterDraculaAnimationRoutine());
    }

    /// <summary>
    /// Restores the player's position, camera follow and day sounds, then starts the Dracula dialog
    /// after one second. Control is not regained here.
    /// </summary>
    public IEnumerator EndAfterDraculaAnimationRoutine()
    {
        if (afterDraculaAnimation)
        {
            afterDraculaAnimation.SetActive(false);   
        }

        GameController.BlackOutOpen();
        GameController.player.transform.position = _playerPositionAfterDracula;
        GameController.player.playerCameraFollow.enabled = true;
        GameController.player.DayTimeSounds.SetActive(true);
        yield return new WaitForSeconds(1f);
        GameController.StartDialogAfterDracula();

    }
    
    public void StartAfterMatriarchAnimation()
    {
        StartCoroutine(StartAfterMatriarchAnimationRoutine());
    }

    /// <summary>
    /// Same flow as the Dracula sequence with a 54.5-second animation; BossRush only shows the win
    /// message.
    /// </summary>
    public IEnumerator StartAfterMatriarchAnimationRoutine()
    {
        GameController.BlackOutClose();
        GameController.RemoveControl();
        yield return new WaitForSeconds(1f);
        if (GameController.GameMode != GameMode.BossRush)
        {
            _playerPositionAfterDracula = GameController.player.transform.position;
            GameController.player.playerCameraFollow.enabled = false;
            GameController.player.transform.position = new Vector3(-1000, 0, -1000);
            GameController.player.DayTimeSounds.SetActive(false);
            GameController.player.NightTimeSounds.SetActive(false);
            if (afterMatriarchAnimation)
            {
                afterMatriarchAnimation.SetActive(true);
                Invoke("EndAfterMatriarchAnimation", 54.5f);
            }
            else
            {
                Invoke("EndAfterMatriarchAnimation", 2f);
            }
        }
        else
        {
            youWonMessage.SetActive(true);
        }
    }

    public void EndAfterMatriarchAnimation()
    {
        StartCoroutine(EndAfterMatriarchAnimationRoutine());
    }

    /// <summary>
    /// Restores the player like the Dracula end, but returns control after one second instead of
    /// starting a dialog.
    /// </summary>
    public IEnumerator EndAfterMatriarchAnimationRoutine()
    {
        if (afterMatriarchAnimation)
        {
            afterMatriarchAnimation.SetActive(false);   
        }

        GameController.BlackOutOpen();
        GameController.player.transform.position = _playerPositionAfterDracula;
        GameController.player.playerCameraFollow.enabled = true;
        GameController.player.DayTimeSounds.SetActive(true);
        yield return new WaitForSeconds(1f);
        
        GameController.RegainControl();
    }

    public void MatriarchSpawnTwoMore(EnemyDatabaseEntry enemyInformation, Vector3 transformPosition)
    {
        StartCoroutine(MatriarchSpawnTwoMoreRoutine(enemyInformation, transformPosition));
    }

    /// <summary>
    /// Spawns two copies of the Matriarch one second apart, each with 0.25 as the set-up
    /// percentage, at stage 2, in rage mode and unable to split again. Both are counted as boss
    /// minions before they appear, and bossPrefab points to each copy after its wait.
    /// </summary>
    public IEnumerator MatriarchSpawnTwoMoreRoutine(EnemyDatabaseEntry enemyInformation, Vector3 transformPosition)
    {
        var percentage = 0.25f;
        GameController.gameControllerBehaviour.numberBossMinions += 2;
        GameController.UpdateHUDEnemies();
        for (int i = 0; i < 2; i++)
        {
            var enemyPrefab = Instantiate(
                enemyInformation.prefabEnemy, transformPosition, quaternion.identity);
            var enemy = enemyPrefab.GetComponent<Enemy>();
            enemy.SetEnemyInformation(enemyInformation, percentage, false);
            enemy.matriarchStage = 2;
            enemy.matriarchCanSpawnTwoMore = false;
            enemy.matriarch_RageMode = true;
            // The offset is from the boss's position: the first spawn has none and the
            // second is moved by (-10, 0, -10).
            var newTransformPosition = transformPosition +
                                       new Vector3(i == 0 ? i * 10 : i * -10, 0, i == 0 ? i * 10 : i * -10);
            enemyPrefab.transform.position = newTransformPosition;
            GameController.AddEnemy(enemy);
            yield return new WaitForSeconds(1f);

            bossPrefab = enemyPrefab;
        }
    }
    
    /// <summary>
    /// Deletes the current save and loads the menu at once; unlike BackToMenu it neither saves nor
    /// waits.
    /// </summary>
    public void GoToMenu()
    {
        SaveStateBehaviour.instance.DeletedSaveState(SaveStateBehaviour.instance.currentSaveStateName);
        SceneManager.LoadScene("MainMenu");
    }

    /// <summary>
    /// Opens a fixed external address through Application.OpenURL.
    /// </summary>
    public void GoToDiscord()
    {
        Application.OpenURL("https://discord.gg/EXAMPLE");
    }
    
    /// <summary>
    /// Each crystal is a separate pickup of quantity 1, created 3 units above the player and
    /// scattered. Find needs a DarkCrystal entry in the resources database.
    /// </summary>
    public void InstantiateDarkCrystal(int amount)
    {
        for (int i = 0; i < amount; i++)
        {
            var resourcePrefab = Instantiate(GameController.databasesController.resourcesDatabase.resources.Find(x =>
                x.resourceType == InventoryItem.ResourceType.DarkCrystal).resourcePrefab);
            var resourceItemWorld = resourcePrefab.transform.GetChild(0).GetComponent<ItemWorld>();
            resourceItemWorld.SetItem(1);
            resourcePrefab.transform.position = new Vector3(GameController.player.transform.position.x,
                GameController.player.transform.position.y + 3, GameController.player.transform.position.z);
            RandomizeSpawnPos(resourcePrefab);
        }
    }

    /// <summary>
    /// Offsets the object up to 5 units on x and z and 1 up, then pushes its Rigidbody with forces
    /// along this controller's own axes rather than the object's. The up push is 16000, the back
    /// push is 6000 to 9000, and the right push is up to 5000, since forceX is between -5000 and 0.
    /// </summary>
    private void RandomizeSpawnPos(GameObject obj)
    {
        var x = Random.Range(obj.transform.localPosition.x - 5, obj.transform.localPosition.x + 5);
        var z = Random.Range(obj.transform.localPosition.z - 5, obj.transform.localPosition.z + 5);
        obj.transform.localPosition = new Vector3(x, obj.transform.localPosition.y + 1f, z);
        var forceX = Random.Range(-5000f, 0f);
        var forceZ = Random.Range(6000f, 9000f);
        Rigidbody rb = obj.GetComponent<Rigidbody>();
        rb.AddForce(transform.up * 16000);
        rb.AddForce(-transform.forward * forceZ);
        rb.AddForce(-transform.right * forceX);
    }

    /// <summary>
    /// Drops one world copy of an inventory item. Resources and bait are looked up by resource
    /// type, and a missing entry drops nothing. Loot boxes always drop the common box, and item
    /// types not listed drop nothing.
    /// </summary>
    public void InstantiateInventoryItem(InventoryItem inventoryItem, Vector3 playerPosition)
    {
        switch (inventoryItem.itemType)
        {
            case InventoryItem.ItemType.Seed:
                InstantiateWorldItem(inventoryItem.vegetable.seedPrefab, playerPosition);
                break;
            case InventoryItem.ItemType.Vegetable:
                InstantiateVegetable(inventoryItem.vegetable, playerPosition);
                break;
            case InventoryItem.ItemType.Resource:
                var resourcePrefab = GameController.databasesController.resourcesDatabase.resources.FirstOrDefault(x =>
                    x.resourceType == inventoryItem.resourceType);

                if (resourcePrefab != null)
                {
                    InstantiateWorldItem(resourcePrefab.resourcePrefab, playerPosition);
                }
            
                break;
            case InventoryItem.ItemType.Bait:
                var baitPrefab = GameController.databasesController.resourcesDatabase.resources.FirstOrDefault(x =>
                    x.resourceType == inventoryItem.resourceType);

                if (baitPrefab != null)
                {
                    InstantiateWorldItem(baitPrefab.resourcePrefab, playerPosition);    
                }

                break;
            case InventoryItem.ItemType.LootBox:
                var resource = GameController.databasesController.resourcesDatabase.resources.FirstOrDefault(x =>
                    x.resourceType == InventoryItem.ResourceType.CommonBox);

                if (resource != null)
                {
                    InstantiateWorldItem(resource.resourcePrefab, playerPosition);    
                }
                break;
            case InventoryItem.ItemType.CarnivalInvitation:
                InstantiateCarnivalInvite(amount: 1, playerPosition);
                break;
            case InventoryItem.ItemType.CarnivalBox:
                InstantiateMysteryBox(1, playerPosition);
                break;
            case InventoryItem.ItemType.CarnivalTicket:
                InstantiateCarnivalTickets(amount: 1, playerPosition);
                break;
        }
    }
    
    /// <summary>
    /// The prefab's first child must hold the ItemWorld component; its quantity is set to 1 before
    /// the scatter.
    /// </summary>
    public void InstantiateWorldItem(GameObject worldItemPrefab, Vector3 playerPosition)
    {
        var worldItemPrefabObj = Instantiate(worldItemPrefab);
        var worldItemObj = worldItemPrefabObj.transform.GetChild(0).GetComponent<ItemWorld>();
        worldItemObj.SetItem(1);
        worldItemPrefabObj.transform.position = new Vector3(playerPosition.x,
            playerPosition.y + 3, playerPosition.z);
        RandomizeSpawnPos(worldItemPrefabObj);
    }

    /// <summary>
    /// The vegetable entry is assigned before SetItem, so the shared drop prefab reports the right
    /// vegetable.
    /// </summary>
    public void InstantiateVegetable(VegetableDatabaseEntry vegetable, Vector3 playerPosition)
    {
        var vegetableDrop = Instantiate(vegetableDropPrefab);
        var vegetableObj = vegetableDrop.transform.GetChild(0).GetComponent<ItemWorld>();
        vegetableObj.vegetableDatabaseEntry = vegetable;
        vegetableObj.SetItem(1);
        vegetableDrop.transform.position = new Vector3(playerPosition.x,
            playerPosition.y + 3, playerPosition.z);
        RandomizeSpawnPos(vegetableDrop);
    }

    /// <summary>
    /// Each box is its own pickup. The child's item type is overwritten with CarnivalBox before
    /// SetItem, so a pickup built from the single-box resource counts as a carnival box.
    /// </summary>
    public void InstantiateMysteryBox(int amount, Vector3 playerPosition)
    {
        for (var i = 0; i < amount; i++)
        {
            var resourcePrefab = Instantiate(GameController.databasesController.resourcesDatabase.resources.Find(x =>
                x.resourceType == InventoryItem.ResourceType.CarnivalBoxSingle).resourcePrefab);
            var resourceItemWorld = resourcePrefab.transform.GetChild(0).GetComponent<ItemWorld>();
            resourceItemWorld.itemType = InventoryItem.ItemType.CarnivalBox;
            resourceItemWorld.SetItem(1);
            resourcePrefab.transform.position = new Vector3(playerPosition.x,
                playerPosition.y + 3, playerPosition.z);
            RandomizeSpawnPos(resourcePrefab);
        }
    }
    /// <summary>
    /// Same pattern as the mystery box, tagging each pickup as a carnival ticket.
    /// </summary>
    public void InstantiateCarnivalTickets(int amount, Vector3 playerPosition)
    {
        for (var i = 0; i < amount; i++)
        {
            var resourcePrefab = Instantiate(GameController.databasesController.resourcesDatabase.resources.Find(x =>
                x.resourceType == InventoryItem.ResourceType.CarnivalTicket).resourcePrefab);
            var resourceItemWorld = resourcePrefab.transform.GetChild(0).GetComponent<ItemWorld>();
            resourceItemWorld.itemType = InventoryItem.ItemType.CarnivalTicket;
            resourceItemWorld.SetItem(1);
            resourcePrefab.transform.position = new Vector3(playerPosition.x,
                playerPosition.y + 3, playerPosition.z);
            RandomizeSpawnPos(resourcePrefab);
        }
    }
    /// <summary>
    /// Same pattern again, tagging each pickup as a carnival invitation.
    /// </summary>
    public void InstantiateCarnivalInvite(int amount, Vector3 playerPosition)
    {
        for (var i = 0; i < amount; i++)
        {
            var resourcePrefab = Instantiate(GameController.databasesController.resourcesDatabase.resources.Find(x =>
                x.resourceType == InventoryItem.ResourceType.CarnivalInvitation).resourcePrefab);
            var resourceItemWorld = resourcePrefab.transform.GetChild(0).GetComponent<ItemWorld>();
            resourceItemWorld.itemType = InventoryItem.ItemType.CarnivalInvitation;
            resourceItemWorld.SetItem(1);
            resourcePrefab.transform.position = new Vector3(playerPosition.x,
                playerPosition.y + 3, playerPosition.z);
            RandomizeSpawnPos(resourcePrefab);
        }
    }
}
