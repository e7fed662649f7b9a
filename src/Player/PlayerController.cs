/*
 * Sets up one player character when its scene loads and holds that player's scene references,
 * behaviour flags and runtime state. Awake finds the CharacterController and each named input
 * action on the PlayerInput component. It then registers the instance with GameController as
 * either the main or the co-op player and subscribes to daytime and game-state change events.
 * Start resets the action flags; for a co-op player it also moves the spawn point, applies day or
 * night post-processing and sounds, and builds the inventory before loading the saved co-op state.
 * Start relies on fields that Awake fills, and Unity runs Awake before Start.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Database.Scripts;
using MyBox;
using Steamworks;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.Rendering.PostProcessing;
using UnityEngine.UI;
using Random = UnityEngine.Random;

namespace Player
{
    public partial class PlayerController : MonoBehaviour
    {
        /// <summary>
        /// Decides which static GameController slot Awake fills, player or coopPlayer, and gates
        /// every co-op-only step in Awake and Start.
        /// </summary>
        public bool isCoopPlayer;

        // Player Data
        public Player playerInformation;

        [Space(10)] public UI_Inventory inventoryUI;
        public CameraFollow playerCameraFollow;
        public Camera playerCamera;
        public Camera playerUICamera;
        public Camera playerHelpPerspectiveCamera;

        // UI Items        
        public GameObject skillTreeUI;

        // Vampire
        [HideInInspector] public Inventory inventory;
        public InteractableSlot interactableSlot;
        public SpriteRenderer vampireSprite;
        public GameObject vampireHitSlotController;
        public Animator vampireAnimator;
        public SeedContent_Controller seedContent_Controller;

        public GameObject InteractionPoofPrefab;
        public GameObject InteractionHungerEnergyPrefab;

        // FX
        public GameObject TransformationFX;
        public GameObject gamepadAimCursor;

        public GameObject DashLeftBehindPrefab;
        public GameObject DayTimeSounds;
        public GameObject NightTimeSounds;
        public GameObject DayTimeSounds_Carnival;

        [HideInInspector] public AttackDatabaseEntry playerCurrentAttack;
        /// <summary>
        /// Start enables the secondary attack only if this entry is already non-null when Start
        /// runs.
        /// </summary>
        [HideInInspector] public AttackDatabaseEntry playerCurrentSecondaryAttack;

        // Leaf Blow part
        public Canvas playerCanvas;

        public SpawnLeaves leafBlow;

        public bool playerIsWalkingOnLeaves;

        public bool thisPlayerCanEnterHouse;
        public bool thisPlayerCanLeaveHouse;
        public bool thisPlayerCanInteractWithForceFieldTower;
        public bool thisPlayerCanInteractWithAlchemyTable;
        public bool thisPlayerCanInteractWithBoonsTable;
        public bool thisPlayerCanInteractWithWardrobe;
        public bool thisPlayerCanInteractWithHouseHeart;
        public bool thisPlayerCanInteractWithTreasure;
        public bool thisPlayerCanInteractWithPortal;
        public bool thisPlayerCanInteractWithCarnivalPortal;
        public bool thisPlayerCanInteractWithExitCarnivalPortal;
        public bool thisPlayerCanInteractWithCoffin;
        [HideInInspector] public ForceFieldTower forceFieldTowerToInteract;

        [Separator("Biome Modifiers")]
        #region Biome Modifiers

        // Biomes Modifiers
        public GameObject blowingLeaves;

        public GameObject dust;
        public GameObject windLines;
        public GameObject rainStormWeather;
        public GameObject dryWindWeather;
        public GameObject fogWeather;
        public GameObject plagueWeather;
        public GameObject godRays;
        public GameObject dustGlowBugForest;
        public GameObject bloodMoon;

        #endregion


        [Separator("Indicator")]
        #region Indicator

        public GameObject indicator;

        #endregion

        [Separator("Gamepad Arrow Pointer")]
        public GameObject gamepadArrowPointer;

        [Separator("Trap")]
        #region Trap

        public GameObject trapBlackWhite;
        public AttackDatabaseEntry playerCurrentTrapAttack;
        int _maxTrapsPerPlayer;

        #endregion


        [Separator("Doppelganger")]
        #region Doppelganger

        public GameObject doppelganger;

        #endregion

        [Separator("Mimic")]
        public MimicPlayer mimicPlayer;

        public MimicPlayer currentMimicPlayer;
        public bool mimicIsActive;

        [Separator("Auras")]
        #region Auras

        public GameObject frostbiteAura;
        public GameObject hellscreamAura;
        public GameObject blazingAura;

        bool _frostbiteAuraIsActive;
        bool _hellscreamAuraIsActive;
        bool _blazingAuraIsActive;

        #endregion


        [Separator("Laser")]
        #region Laser

        public LaserAttack laser;

        #endregion


        [Separator("Camp Scent")]
        #region Camp Scent

        public GameObject campScent;

        #endregion


        [Separator("Hellfire Trail")]
        #region Hellfire Trail

        public GameObject hellfireTrail;

        #endregion


        [Separator("Go To Sleep")]
        #region Go To Sleep

        public Image goToSleepFade;

        #endregion


        [Separator("On Dash")]
        #region On Dash

        public GameObject fearScream;

        #endregion

        [Separator("Early Access Effect")]
        public GameObject unicornEffect;


        [Separator("Pyro Effect")]
        public GameObject pyroEffect;


        [Separator("Druid Effect")]
        public GameObject druidEffect;

        [Separator("Veggie Pets")]
        #region Veggie Pets

        public FollowersDatabaseEntry meleeVeggiePet;
        public FollowersDatabaseEntry rangedVeggiePet;
        GameObject _meleePetGameObject;
        GameObject _rangedPetGameObject;

        #endregion

        #region Private Variables

        // Stats
        PlayerState _currentPlayerState;
        float _primaryAttackSizeModifier;
        float _primaryAttackLifeSpanModifier;
        float _secondaryAttackSizeModifier;
        float _secondaryAttackLifeSpanModifier;
        float _dashLengthModifier;
        float _reduceSkillCooldownModifier;

        // Attack behaviors
        bool _leaveAoeOnDashLocation;
        bool _meleeInCross;
        bool _2HorizontalMelee;
        bool _2VerticalMelee;
        bool _meleeInLine;
        bool _rangedProjectileExplodeOnHit;
        bool _rangedProjectilePiercing;
        bool _pullEnemiesToTheCenter;
        bool _swarmOfBats;
        bool _backwardsMeleeInLine;
        bool _doppelgangerOnDashLocation;
        bool _doppelgangerOnDashWithBat;
        bool _doppelgangerOnDashWithDog;
        bool _doppelgangerOnDashWithFrog;
        bool _fearScreamOnDash;
        [HideInInspector] public bool _rangedMastery;
        [HideInInspector] public bool _meleeMastery;
        bool _laserAttack;
        bool _usingLaser;

        int _numberOfExtraMeleeAttacks;
        int _numberOfExtraPrimaryRangedAttacks;
        int _numberOfExtraSecondaryRangedAttacks;
        int _numberProjectilesOnDashLocation;
        int _numberOfExtraPrimaryBackwardsRangedAttacks;

        // Traps
        int _maxTrapsModifier;
        int _trapsDamageModifier;
        float _trapsIncreasedSize;
        bool _trapsSpawnAnotherTrapAfterTrigger;
        bool _trapsSpawnRangedNovaAfterTrigger;
        bool _trapsSuctionEffect;
        bool _trapsSpawnOnTrigger;
        bool _trapsSpawnPyroWallAfterTrigger;
        bool _trapsSpawnTwoMoreOnPlace;
        bool _trapsSpawnOnTriggerBroodvine;
        bool _trapsSpawnOnTriggerDartvine;
        bool _trapsSpawnOnTriggerFangmaw;
        bool _trapsSpawnOnTriggerHellvine;
        bool _trapsSpawnOnTriggerThornmaw;
        bool _trapsSpawnOnTriggerVinecrow;

        AttackDatabaseEntry _trapSpawn;
        AttackDatabaseEntry _trapSpawnBroodvine;
        AttackDatabaseEntry _trapSpawnDartvine;
        AttackDatabaseEntry _trapSpawnFangmaw;
        AttackDatabaseEntry _trapSpawnHellvine;
        AttackDatabaseEntry _trapSpawnThornmaw;
        AttackDatabaseEntry _trapSpawnVinecrow;

        // Actions controllers
        bool _canAttack;
        bool _canUseSecondaryAttack;
        bool _canDash;
        bool _dashing;
        bool _attacking;
        bool _planting;
        bool _rotatedToTheLeft;
        [HideInInspector] public bool _hellfireTrailActive;
        [HideInInspector] public bool _stunned;
        [HideInInspector] public bool _isInsideHouse;
        [HideInInspector] public bool _insideCarnival;
        public bool _trapIndicatorIsActive;
        public bool _trapIndicatorWasActive;
        bool _zoomInWithKey;
        bool _zoomOutWithKey;
        bool _aimLockedWithGamepad;

        GameObject _enemyLocked;

        int totalMaxThirstForBlood;

        // Movement
        [HideInInspector] public Vector2 _movement;

        Vector2 _gamepadAimMovement;
        Vector2 _cursorDirection;

        // Actions and Keys
        PlayerInput _playerInputActions;

        /// <summary>
        /// Awake fills each of these by exact action name, so any name missing from the actions
        /// asset leaves its field null.
        /// </summary>
        InputAction _moveAction;
        InputAction _dashAction;
        InputAction _dashActionAlternative;
        InputAction _attackAction;
        InputAction _attackActionAlternative;
        InputAction _secondaryAttackAction;
        InputAction _secondaryAttackActionAlternative;
        InputAction _interactAction;
        InputAction _interactActionAlternative;
        InputAction _interactWithMailboxAction;
        InputAction _interactWithMailboxActionAlternative;
        InputAction _previousSeedAction;
        InputAction _previousSeedActionAlternative;
        InputAction _nextSeedAction;
        InputAction _nextSeedActionAlternative;
        InputAction _changeSeedAction;
        InputAction _inventoryAction;
        InputAction _inventoryActionAlternative;
        InputAction _skillTreeAction;
        InputAction _skillTreeActionAlternative;
        InputAction _moveGamepadAimAction;
        InputAction _toggleQuestWindowAction;
        InputAction _toggleQuestWindowActionAlternative;
        InputAction _veggiepediaAction;
        InputAction _veggiepediaActionAlternative;
        InputAction _changeTimeAction;
        InputAction _changeTimeActionAlternative;
        InputAction _mouseWheelScrollAction;
        InputAction _mouseWheelAction;
        InputAction _zoomInAction;
        InputAction _zoomInActionAlternative;
        InputAction _zoomOutAction;
        InputAction _zoomOutActionAlternative;

        // Game State
        GameState _gameState;

        // Character Controller Parameters
        CharacterController _characterController;

        // Ground Parameters
        Vector3 _groundNormal;
        Vector3 _lastGroundNormal;
        bool _isGrounded;

        // FX Parameters
        GameObject _interactionPoofInstance;
        GameObject _interactionHungerEnergyInstance;

        // Leaf Blow part
        GameObject _leafBlowObj;

        Coroutine _disableAnimator;
        Coroutine _learnSkillsCoroutine;
        Coroutine _learnClassSkillsCoroutine;

        // Private Parameters
        int _hitLayer;
        /// <summary>
        /// Start resets this to 1f each time the component starts.
        /// </summary>
        float _slowPercentage;
        Coroutine _recoverFromSlow;
        OverPlant _overPlant;
        UI_ResourcesInformation _overCompost;

        /// <summary>
        /// Awake creates this list empty, so it is never null after Awake.
        /// </summary>
        List<GameObject> _activeFollowers;

        #endregion


        /// <summary>
        /// Awake resets this to 0f.
        /// </summary>
        public float _cameraSize;

        #region Unity Methods

        void Awake()
        {
            // GetMask sets only the bit of the layer named "Floor"; if no layer has that name, the
            // mask is 0.
            _hitLayer = LayerMask.GetMask("Floor");
            
            // These are assignments made on every Awake, so any speed modifiers stored on the
            // Player data before then are discarded.
            playerInformation.playerController = this;
            playerInformation.movementSpeedModifier = 0f;
            playerInformation.attackSpeedModifier = 0f;
            // The CharacterController must be on the same GameObject; GetComponent returns null
            // otherwise.
            _characterController = GetComponent<CharacterController>();
            _rotatedToTheLeft = true;

            // Every lookup below scans the same actions collection with FirstOrDefault and takes
            // the first action whose name matches exactly, case included. "Reset Zoom", "Zoom In"
            // and "Zoom Out" contain spaces, while their alternatives use underscores, so the two
            // spellings must both match the asset.
            _playerInputActions = GetComponent<PlayerInput>();
            _moveAction = _playerInputActions.actions.FirstOrDefault(x => x.name.Equals("Move"));
            _dashAction = _playerInputActions.actions.FirstOrDefault(x => x.name.Equals("Dash"));
            _dashActionAlternative = _playerInputActions.actions.FirstOrDefault(x => x.name.Equals("Dash_Alternative"));
            _attackAction = _playerInputActions.actions.FirstOrDefault(x => x.name.Equals("Attack"));
            _attackActionAlternative = _playerInputActions.actions.FirstOrDefault(x => x.name.Equals("Attack_Alternative"));
            _secondaryAttackAction = _playerInputActions.actions.FirstOrDefault(x => x.name.Equals("Skill"));
            _secondaryAttackActionAlternative = _playerInputActions.actions.FirstOrDefault(x => x.name.Equals("Skill_Alternative"));
            _interactAction = _playerInputActions.actions.FirstOrDefault(x => x.name.Equals("Interact"));
            _interactActionAlternative = _playerInputActions.actions.FirstOrDefault(x => x.name.Equals("Interact_Alternative"));
            _interactWithMailboxAction = _playerInputActions.actions.FirstOrDefault(x => x.name.Equals("InteractWithMailbox"));
            _interactWithMailboxActionAlternative = _playerInputActions.actions.FirstOrDefault(x => x.name.Equals("InteractWithMailbox_Alternative"));
            _previousSeedAction = _playerInputActions.actions.FirstOrDefault(x => x.name.Equals("Previous_Seed"));
            _previousSeedActionAlternative = _playerInputActions.actions.FirstOrDefault(x => x.name.Equals("Previous_Seed_Alternative"));
            _nextSeedAction = _playerInputActions.actions.FirstOrDefault(x => x.name.Equals("Next_Seed"));
            _nextSeedActionAlternative = _playerInputActions.actions.FirstOrDefault(x => x.name.Equals("Next_Seed_Alternative"));
            _changeSeedAction = _playerInputActions.actions.FirstOrDefault(x => x.name.Equals("Change_Seed_Wheel"));
            _inventoryAction = _playerInputActions.actions.FirstOrDefault(x => x.name.Equals("Inventory"));
            _inventoryActionAlternative = _playerInputActions.actions.FirstOrDefault(x => x.name.Equals("Inventory_Alternative"));
            _skillTreeAction = _playerInputActions.actions.FirstOrDefault(x => x.name.Equals("SkillTree"));
            _skillTreeActionAlternative = _playerInputActions.actions.FirstOrDefault(x => x.name.Equals("SkillTree_Alternative"));
            _moveGamepadAimAction = _playerInputActions.actions.FirstOrDefault(x => x.name.Equals("Gamepad_AimMovement"));
            _toggleQuestWindowAction = _playerInputActions.actions.FirstOrDefault(x => x.name.Equals("Quests"));
            _toggleQuestWindowActionAlternative = _playerInputActions.actions.FirstOrDefault(x => x.name.Equals("Quests_Alternative"));
            _veggiepediaAction = _playerInputActions.actions.FirstOrDefault(x => x.name.Equals("Veggiepedia"));
            _veggiepediaActionAlternative = _playerInputActions.actions.FirstOrDefault(x => x.name.Equals("Veggiepedia_Alternative"));
            _changeTimeAction = _playerInputActions.actions.FirstOrDefault(x => x.name.Equals("ChangeTime"));
            _changeTimeActionAlternative = _playerInputActions.actions.FirstOrDefault(x => x.name.Equals("ChangeTime_Alternative"));
            _mouseWheelScrollAction = _playerInputActions.actions.FirstOrDefault(x => x.name.Equals("MouseWheelScroll"));
            _mouseWheelAction = _playerInputActions.actions.FirstOrDefault(x => x.name.Equals("Reset Zoom"));
            _zoomInAction = _playerInputActions.actions.FirstOrDefault(x => x.name.Equals("Zoom In"));
            _zoomOutAction = _playerInputActions.actions.FirstOrDefault(x => x.name.Equals("Zoom Out"));
            _zoomInActionAlternative = _playerInputActions.actions.FirstOrDefault(x => x.name.Equals("ZoomIn_Alternative"));
            _zoomOutActionAlternative = _playerInputActions.actions.FirstOrDefault(x => x.name.Equals("ZoomOut_Alternative"));

            // The static slot is simply overwritten, so the last main-player controller to wake is
            // the one GameController.player refers to.
            if (!isCoopPlayer) GameController.player = this;
            else GameController.coopPlayer = this;

            // Both subscriptions are made in Awake, so daytime and game-state changes reach this
            // controller even when they fire before its Start.
            GameController.OnDaytimeChanged += OnDaytimeChanged;
            GameStateManager.Instance.OnGameStateChanged += OnGameStateChanged;

            // Both ground normals start at zero and the player counts as not grounded until ground
            // is detected.
            _groundNormal = Vector3.zero;
            _lastGroundNormal = _groundNormal;
            _isGrounded = false;

            // A fresh list per Awake means any traps previously listed on this Player data are no
            // longer tracked.
            playerInformation.playerTraps = new List<GameObject>();

            // Only a co-op player runs these two GameController calls, the co-op blackout first
            // and then returning control to this controller.
            if (isCoopPlayer)
            {
                GameController.BlackOutOpenIdleForCoopOnly();
                GameController.RegainPlayerControl(this);
            }

            _activeFollowers = new List<GameObject>();

            _cameraSize = 0f;
        }

        void Start()
        {
            AnimationController(0);
            _dashing = false;
            _stunned = false;
            _canDash = true;
            _canAttack = true;
            // If the secondary attack is assigned after Start, this flag is not updated here to
            // match.
            _canUseSecondaryAttack = playerCurrentSecondaryAttack != null;
            _slowPercentage = 1f;

            // A co-op player starts two units away from its placed position on both X and Z; for
            // example, a spawn at (0, 0, 0) becomes (2, 0, 2).
            if (isCoopPlayer)
            {
                transform.position += new Vector3(2, 0, 2);

                // A currentTime of exactly 0 selects the day profile; any other value selects the
                // night profile.
                if (GameController.currentTime == 0) 
                    playerCamera.GetComponent<PostProcessVolume>().profile = GameController.gameControllerBehaviour.PP_Day;
                else 
                    playerCamera.GetComponent<PostProcessVolume>().profile = GameController.gameControllerBehaviour.PP_Night;
            }


            if (isCoopPlayer)
            {
                // When it is night, this repeats the night profile assignment made above and
                // additionally switches sounds, animator state, sprite and movement speed to their
                // night versions, then triggers the GoToNight animator bool on the post-process
                // object. The sound objects are null-checked, but playerCamera, vampireSprite and
                // the Animator on the post-process object are used without checks.
                if (GameController.currentTime == (int)TimePeriod.Night)
                {
                    if (NightTimeSounds) NightTimeSounds.SetActive(true);
                    if (DayTimeSounds) DayTimeSounds.SetActive(false);
                    ChangeBoolOnVampireAnimator(Night, true);
                    vampireSprite.sprite = playerInformation.idleNight;
                    StartCoroutine(DisableTransformFX());
                    playerInformation.SetMovementSpeedNight();
                    var postprocess = playerCamera.GetComponent<PostProcessVolume>();
                    postprocess.profile = GameController.gameControllerBehaviour.PP_Night;
                    var GoToNightAnim = postprocess.gameObject.GetComponent<Animator>();
                    GoToNightAnim.SetBool(GoToNight, true);
                }

                // UpdateInventory has to run first because it assigns the inventory field that is
                // passed to DeserializeCoopState.
                UpdateInventory();
                SaveStateBehaviour.instance.DeserializeCoopState(playerInformation, inventory);
            }

            // Each player hands over its own weather objects, and the flag tells WeatherController
            // which player they belong to.
            WeatherController.instance.SetWeatherVariablesFromPlayer(isCoopPlayer, blowingLeaves, dust, windLines, rainStormWeather, dryWindWeather, fogWeather, plagueWeather,
                godRays, dustGlowBugForest, bloodMoon);
            
            // Only the co-op player applies the current biome's weather right away from its own
            // Start.
            if (isCoopPlayer) WeatherController.instance.CoopSetWeatherOnStart(GameController.currentBiome.weather);
        }

        #endregion

        /// <summary>
        /// Rebinds this player's Inventory component and recomputes its capacity: the base is 25
        /// slots. When GameController.currentIncreaseInventoryUnlocked is -1, no bonus is added.
        /// Otherwise the inventory boon's valueToBeAddedToModifier is added after an int cast,
        /// which truncates toward zero; for example, a value of 5.7 gives 25 + 5 = 30 slots. The
        /// inventory is then instantiated with UseItem as its use callback and handed to the
        /// inventory UI, so maxItems must be set before InstantiateInventory runs.
        /// </summary>
        public void UpdateInventory()
        {
            inventory = GetComponent<Inventory>();
            // Linking the inventory back to this controller lets it tell the two players'
            // inventories apart.
            inventory.playerAssociated = this;
            if (GameController.currentIncreaseInventoryUnlocked == -1)
            {
                inventory.maxItems = 25;
            }
            else
            {
                inventory.maxItems = 25 + (int)GameController.GetCurrentUnlockedBoonByType(BuffModifierType.IncreaseInventory).valueToBeAddedToModifier;
            }
            // Each inventory item calls back into this controller when used.
            inventory.InstantiateInventory(UseItem);
            // The UI is bound only after instantiation, so it receives the inventory in its filled
            // state.
            inventoryUI.SetInventory(inventory);

        }


    }
}
