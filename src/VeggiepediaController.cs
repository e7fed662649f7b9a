/*
 * Runs an in-game encyclopedia screen with three tabs: plants, regular enemies and bosses. It
 * pauses scaled time, fills a grid of slot prefabs from the vegetable and enemy databases, and
 * shows a detail page whenever a slot reports a selection through SelectSlot. Unlock and "seen"
 * lists in the save state decide whether a slot shows full info or a locked silhouette, and
 * whether the tab star markers appear. Each grid build also records its slots in a row-by-column
 * matrix, which the gamepad handlers walk with wrap-around and use to scroll the list. The page
 * fillers set the has...Over flags that EnableTipsMoreInfo reads to open the secondary "Over"
 * panels. Instantiate must run before anything else, and OnDisable undoes the pause, the input
 * bindings and the control lock.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Database.Scripts;
using Player;
using TMPro;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.UI;
using GridLayoutGroup = UnityEngine.UI.GridLayoutGroup;
using Image = UnityEngine.UI.Image;
using MyBox;

/// <summary>
/// A caller sets this up through Instantiate(PlayerController), not through Awake or Start. The
/// gameObject's active state acts as the open or closed state: CloseVeggiepedia deactivates it, and
/// OnDisable then does all the teardown.
/// </summary>
public class VeggiepediaController : MonoBehaviour
{
    public Animator animatorMarkers;
    /// <summary>
    /// Prefab cloned once per shown database entry into whichever of the three containers is being
    /// rebuilt. Each clone gets a back-reference to this controller in its veggiepedia field, so it
    /// can call SelectSlot when picked.
    /// </summary>
    public SlotVeggiepedia prefabSlot;
    public Transform slotsContainer;
    public Transform slotsEnemiesContainer;
    public Transform slotsBossesContainer;
    /// <summary>
    /// The slot last passed to SelectSlot. It is deselected before another slot replaces it, on
    /// every tab switch and on disable. Instantiate clears it, so it is null until the first
    /// selection.
    /// </summary>
    private SlotVeggiepedia currentSlot;

    /// <summary>
    /// Tab badges. CheckMarkersNotifs first hides all three, then shows each one only if its tab
    /// has an unlocked entry missing from the matching "seen" list.
    /// </summary>
    public GameObject starMarkerVegGO;
    public GameObject starMarkerEnemyGO;
    public GameObject starMarkerBossGO;
    
    [Header("Big Boxes")] 
    public GameObject emptyPageGO;
    public GameObject lockedVegGO;
    public GameObject infoVegGO;
    public GameObject infoDefenderGO;
    public GameObject infoBerryGO;
    public GameObject lockedEnemyGO;
    public GameObject infoEnemyGO;
    public GameObject lockedBossGO;
    public GameObject infoBossGO;
    public GameObject gridVeggiesGO;
    public GameObject gridEnemiesGO;
    public GameObject gridBossesGO;

    public GameObject tipMoreInfo;

    [Header("NORMAL VEGETABLE")] 
    
    public TextMeshProUGUI nameVeggieText;
    public Image veggieImage;
    public TextMeshProUGUI descVeggieText;
    public TextMeshProUGUI descConsumeEffectText;
    public TextMeshProUGUI nourishmentText;
    public GameObject nourishmentIcon;
    /// <summary>
    /// These icon lists, and the similar ones further down, work as meters. For a value N the first
    /// N entries are shown and the rest hidden, so a value at or above the list length shows every
    /// icon and a value of zero or less shows none.
    /// </summary>
    public List<GameObject> hpHeartsList;
    public List<GameObject> waterDropsList;
    public List<GameObject> dropIconsList;
    public GameObject dropsTimesTwoText;
    public TextMeshProUGUI daysReadyText;

    [Header("Crop Info")] 
    public Image bushImage;
    public TextMeshProUGUI bushText;
    public GameObject cropOverGO;

    [Header("Buffs Info")] 
    public Sprite buffDoubleAimSprite;
    public Sprite buffDoubleDropSprite;
    public Sprite buffMoreHPSprite;
    public Sprite buffDoubleSpeedSprite;
    /// <summary>
    /// Four buff rows. Row i goes with the buff{i+1} image, text and over fields, and
    /// PopulateInfoVegetable fills row i from the i-th buff entry that names this vegetable.
    /// </summary>
    public List<GameObject> buffsList;
    public Image buff1_image;
    public TextMeshProUGUI buff1_text;
    public TextMeshProUGUI buff1over_text;
    public GameObject buff1over;
    public Image buff2_image;
    public TextMeshProUGUI buff2_text;
    public TextMeshProUGUI buff2over_text;
    public GameObject buff2over;
    public Image buff3_image;
    public TextMeshProUGUI buff3_text;
    public TextMeshProUGUI buff3over_text;
    public GameObject buff3over;
    public Image buff4_image;
    public TextMeshProUGUI buff4_text;
    public TextMeshProUGUI buff4over_text;
    public GameObject buff4over;
    public GameObject noBuffsText;
    
    [Header("Enemy Info")] 
    public GameObject enemyExistsGO;
    public Image enemyVegImage;
    public TextMeshProUGUI enemyVegText;
    public List<GameObject> enemyVegHpHeartsList;
    public TextMeshProUGUI enemyVegAttackText;
    public List<GameObject> enemyVegSpeedList;
    /// <summary>
    /// Enabled only when the plant's first attracted enemy is unlocked, together with
    /// hasVegEnemyOver; otherwise it is disabled so the frame does not respond.
    /// </summary>
    public UIElement_Clickable frameEnemy;
    public GameObject enemyVegOverGO;
    
    [Header("DEFENDER VEGETABLE")] 
    
    public Image defender_vegImg;
    public TextMeshProUGUI defender_nameVeggieText;
    public TextMeshProUGUI defender_descVeggieText;
    /// <summary>
    /// Defender pages have their own hearts, type text and four buff rows, because a defender page
    /// is a separate object from the normal plant page.
    /// </summary>
    public List<GameObject> defender_hpHeartsList;
    public TextMeshProUGUI defender_typeDefenseText;

    [Header("Buffs Info")] 
    public List<GameObject> defender_buffsList;
    public Image defender_buff1_image;
    public TextMeshProUGUI defender_buff1_text;
    public TextMeshProUGUI defender_buff1over_text;
    public GameObject defender_buff1over;
    public Image defender_buff2_image;
    public TextMeshProUGUI defender_buff2_text;
    public TextMeshProUGUI defender_buff2over_text;
    public GameObject defender_buff2over;
    public Image defender_buff3_image;
    public TextMeshProUGUI defender_buff3_text;
    public TextMeshProUGUI defender_buff3over_text;
    public GameObject defender_buff3over;
    public Image defender_buff4_image;
    public TextMeshProUGUI defender_buff4_text;
    public TextMeshProUGUI defender_buff4over_text;
    public GameObject defender_buff4over;
    public GameObject defender_noBuffsText;
    
    [Header("BERRY")] 
    
    public TextMeshProUGUI nameBerryTreeText;
    public Image berryTreeImage;
    public TextMeshProUGUI descBerryText;
    public TextMeshProUGUI nourishmentBerryText;
    public Image berryImage;
    public TextMeshProUGUI nameBerryText;
    public GameObject cropOverBerryGO;

    [Header("LOCKED Vegetable")] 
    
    public Image lockedShapeImage;

    [Header("INFO Enemy")] 
    
    public TextMeshProUGUI nameEnemyText;
    public Image enemyImage;
    public TextMeshProUGUI descEnemyText;
    public List<GameObject> enemyHPHeartsList;
    public TextMeshProUGUI enemyAttackTypeText;
    public TextMeshProUGUI enemySpecialText;
    /// <summary>
    /// Five images forming a speed meter. Movement speed is bucketed at 15, 25, 35 and 45 into one
    /// to five lit images.
    /// </summary>
    public List<Image> enemySpeedList;
    public GameObject enemyAttackTypeGO;
    public GameObject enemySpecialGO;
    public GameObject enemyFocusGO;
    public Image enemyFocusImage;
    public TextMeshProUGUI enemyFocusText;
    public GameObject enemySpawnGO;
    public Image enemySpawnImage;
    public TextMeshProUGUI enemySpawnText;
    public GameObject enemyCampGO;
    /// <summary>
    /// Contents of enemyVeggieOverGO: hearts, drops, water and days for the vegetable that an enemy
    /// is drawn to. They are filled only when that vegetable is unlocked.
    /// </summary>
    public List<GameObject> enemyVeggieOverHPList;
    public List<GameObject> enemyVeggieOverDropsList;
    public GameObject enemyVeggieOverDoubleDropsGO;
    public List<GameObject> enemyVeggieOverWaterList;
    public TextMeshProUGUI enemyVeggieOverReadyText;
    public UIElement_Clickable frameEnemyVeggieOver;
    public GameObject enemyVeggieOverGO;
    public GameObject enemyVeggieFocusHolderGO;
    public GameObject enemyBiomeHolderGO;
    public Image enemyBiomeImage;
    public TextMeshProUGUI enemyBiomeNameText;
    
    /// <summary>
    /// Shared by the three spawn cases in PopulateInfoEnemy (exploding, spawning on death and
    /// spawning on attack). Whichever case runs last decides what these show.
    /// </summary>
    public List<GameObject> enemySpawnOverHPList;
    public List<GameObject> enemySpawnOverSpeedList;
    public TextMeshProUGUI enemySpawnOverAttackText;
    public UIElement_Clickable frameEnemySpawnOver;
    public GameObject enemySpawnOverGO;

    [Header("LOCKED Enemy")] 
    
    public Image lockedEnemyShapeImage;

    [Header("INFO Boss")] 
    
    public TextMeshProUGUI nameBossText;
    public Image bossImage;
    public TextMeshProUGUI descBossText;
    /// <summary>
    /// A boss's base health is written as a number, unlike the heart meters used for regular
    /// enemies.
    /// </summary>
    public TextMeshProUGUI bossBaseHPText;
    public TextMeshProUGUI bossAttackTypeText;
    public TextMeshProUGUI bossSpecialText;
    public List<Image> bossSpeedList;
    public GameObject bossFocusGO;
    public Image bossFocusImage;
    public TextMeshProUGUI bossFocusText;
    public GameObject bossSpawnGO;
    public Image bossSpawnImage;
    public TextMeshProUGUI bossSpawnText;
    
    public List<GameObject> bossSpawnOverHPList;
    public List<GameObject> bossSpawnOverSpeedList;
    public TextMeshProUGUI bossSpawnOverAttackText;
    public UIElement_Clickable frameBossSpawnOver;
    public GameObject bossSpawnOverGO;

    [Header("LOCKED Boss")] 
    
    public Image lockedBossShapeImage;

    [Header("Sprites")]
    public Sprite houseSprite;
    /// <summary>
    /// These biome sprites serve both as the biome image for a biome minion and as the focus image
    /// on a boss page.
    /// </summary>
    public Sprite biome_Castle;
    public Sprite biome_Glowbug;
    public Sprite biome_Grove;
    public Sprite biome_Grounds;
    public Sprite biome_Graveyard;
    public Sprite biome_Bay;
    public Sprite biome_Snow;
    public Sprite biome_Southern;
    public Sprite biome_Carnival;
    public Sprite biome_Hellfire;

    [Header("Markers")]
    public Transform veggieMarkerGO;
    public Transform mobsMarkerGO;
    public Transform bossesMarkerGO;

    public Transform coverGO;
    public Transform closeButtonGO;

    /// <summary>
    /// Set by the plant and berry fillers. EnableTipsMoreInfo reads it to decide whether to open
    /// cropOverGO or cropOverBerryGO.
    /// </summary>
    private bool hasVegCropOver;
    /// <summary>
    /// True only while the plant page shows an unlocked attracted enemy. ClickMobIfPossible also
    /// needs it before jumping to the mobs tab.
    /// </summary>
    private bool hasVegEnemyOver;

    /// <summary>
    /// Mirror which of the four buff rows were left visible by the last plant-page fill. For
    /// example, two matching buffs leave flags 1 and 2 set and flags 3 and 4 cleared.
    /// </summary>
    private bool hasVegBuff1Over;
    private bool hasVegBuff2Over;
    private bool hasVegBuff3Over;
    private bool hasVegBuff4Over;

    private bool hasVegDefBuff1Over;
    private bool hasVegDefBuff2Over;
    private bool hasVegDefBuff3Over;
    private bool hasVegDefBuff4Over;
    
    
    /// <summary>
    /// Set when any spawn case in PopulateInfoEnemy fills the spawn panel. PopulateInfoEnemy resets
    /// it to false before checking the cases.
    /// </summary>
    private bool hasEnemySpawnOver;
    private bool hasEnemyVegetableOver;
    /// <summary>
    /// Cross-link targets between pages. PopulateInfoEnemy or PopulateInfoVegetable sets them, and
    /// DisableOversGOs clears them, so they survive only until the next selection, tab switch or
    /// tips toggle.
    /// </summary>
    private VegetableDatabaseEntry vegetableClickedInMobPage;
    private EnemyDatabaseEntry enemyClickedInVegetablePage;
    
    
    private bool hasBossSpawnOver;

    /// <summary>
    /// Toggle state for the Y button. Every gamepad move resets it to false, so the next Y press
    /// opens the Over panels again instead of closing them.
    /// </summary>
    private bool tipsOn = false;

    /// <summary>
    /// Gamepad cursor in matrix coordinates. SetGamePadControls, the tab-cycling actions and
    /// OnDisable all reset it to [0,0].
    /// </summary>
    private int _currentGamepadPositionRow;
    private int _currentGamepadPositionCol;
    /// <summary>
    /// Gate for the close actions. CanClickDelay holds it false for 0.1 s of real time after
    /// opening, and SetGamePadControls sets it true.
    /// </summary>
    private bool _canClick;
    private VeggiepediaGamepadState _gamepadState;
    /// <summary>
    /// Grid dimensions of the current tab, worked out by the PopulateGrid methods and used to size
    /// matrix and to bound the wrap-around in the move handlers.
    /// </summary>
    [HideInInspector] public int rows;
    [HideInInspector] public int cols;
    /// <summary>
    /// Slots per visual row. The grid builders wrap their counters at this value, while LeftAction
    /// and the cols cap use the literal 4.
    /// </summary>
    [HideInInspector] public int maxCols = 4;
    /// <summary>
    /// Row-major copy of the current tab's slots. Cells beyond the last slot in the final row stay
    /// null, and the move handlers check for these.
    /// </summary>
    [HideInInspector] public UIElement_Clickable[,] matrix;
    [HideInInspector] public PlayerController playerAssociated;
    
    /// <summary>
    /// Taken from the player's GameObject in Instantiate. Every action below is looked up by name
    /// in its action asset.
    /// </summary>
    private PlayerInput _playerInputActions;
    private InputAction _closeAction;
    private InputAction _closeActionWithV;
    private InputAction _upAction;
    private InputAction _downAction;
    private InputAction _rightAction;
    private InputAction _leftAction;
    private InputAction _rsAction;
    private InputAction _lsAction;
    private InputAction _yAction;

    [Header("Gamepad")]
    public RectTransform veggiesContentTransform;
    public RectTransform veggiesScrollRectTransform;
    public RectTransform enemiesContentTransform;
    public RectTransform enemiesScrollRectTransform;
    public RectTransform bossesContentTransform;
    public RectTransform bossesScrollRectTransform;
    /// <summary>
    /// Active tab's content and viewport. Instantiate sets them to the plant tab, and RsAction and
    /// LsAction switch them along with _gamepadState.
    /// </summary>
    private RectTransform _contentTransform;
    private RectTransform _scrollRectTransform;
    
    /// <summary>
    /// Opens the screen for one player. The call order matters: the grid must be built before the
    /// delayed SetGamePadControls reads matrix[0,0], and the close bindings are removed again in
    /// OnDisable.
    /// </summary>
    public void Instantiate(PlayerController playerController)
    {
        // Start on the plant tab's scroll rects, to match the grid that PopulateGridVegetables
        // builds below.
        _contentTransform = veggiesContentTransform;
        _scrollRectTransform = veggiesScrollRectTransform;
        
        playerAssociated = playerController;
        // Holds _canClick false for 0.1 s of real time, so a close press arriving right after
        // opening is ignored by CloseAction.
        StartCoroutine(CanClickDelay());
        
        // Freezes scaled time while the screen is open. Every wait in this class therefore uses
        // WaitForSecondsRealtime, because WaitForSeconds counts scaled time and would never finish
        // at a time scale of zero. OnDisable sets it back to 1.
        Time.timeScale = 0f;
        
        GameController.RemoveControl();

        _playerInputActions = playerController.GetComponent<PlayerInput>();
        // FirstOrDefault returns null when no action has that exact name, which is why each
        // binding below sits behind a null check.
        _closeAction = _playerInputActions.actions.FirstOrDefault(x => x.name.Equals("Close"));
        _closeActionWithV = _playerInputActions.actions.FirstOrDefault(x => x.name.Equals("CloseVeggiepedia"));
        if (_closeAction != null){
            _closeAction.performed += CloseAction;
            _closeAction.Enable();
        }

        if (_closeActionWithV != null){
            _closeActionWithV.performed += CloseAction;
            _closeActionWithV.Enable();
        }

        // Clears any selection left from the last time the screen was open, so SelectSlot has
        // nothing to deselect.
        currentSlot = null;

        CheckAndUpdateScale();
        // Rebuilding here also sets rows, cols and matrix for the plant tab, which the gamepad
        // setup depends on.
        PopulateGridVegetables();
        CheckMarkersNotifs();
        SwitchMarkers(true, false, false);
        GameController.HUD_Controller_Player.HideHUD(false);
        if(GameController.coopPlayer != null) GameController.HUD_Controller_Coop.HideHUD(false);

        // The main player gets gamepad navigation only when GameController reports gamepad play,
        // while a co-op player always gets it. In both cases it starts after a 0.05 s real-time
        // wait.
        if (playerAssociated != null)
        {
            if (!playerAssociated.isCoopPlayer)
            {
                if (GameController.playerIsPlayingWithGamepad)
                {
                    StartCoroutine(WaitForGamepadControls());
                }
            }
            else
            {
                StartCoroutine(WaitForGamepadControls());
            }
        }
    }

    /// <summary>
    /// Sets the five Over panels to 1.4 scale when the saved scale option index is 2 and there is
    /// no co-op player, and to unit scale otherwise. Because both branches assign, reopening after
    /// the option changes always corrects the scale.
    /// </summary>
    private void CheckAndUpdateScale()
    {
        if (SaveStateBehaviour.instance.optionsStateSave.gameOptionsSerializable.scaleIndex == 2 && GameController.coopPlayer == null)
        {
            cropOverGO.gameObject.transform.localScale = new Vector3(1.4f, 1.4f, 1.4f);
            enemyVegOverGO.transform.localScale = new Vector3(1.4f, 1.4f, 1.4f);
            enemySpawnOverGO.transform.localScale = new Vector3(1.4f, 1.4f, 1.4f);
            enemyVeggieOverGO.transform.localScale = new Vector3(1.4f, 1.4f, 1.4f);
            bossSpawnOverGO.transform.localScale = new Vector3(1.4f, 1.4f, 1.4f);
        }
        else
        {
            cropOverGO.gameObject.transform.localScale = Vector3.one;
            enemyVegOverGO.transform.localScale = Vector3.one;
            enemySpawnOverGO.transform.localScale = Vector3.one;
            enemyVeggieOverGO.transform.localScale = Vector3.one;
            bossSpawnOverGO.transform.localScale = Vector3.one;
        }
    }

    /// <summary>
    /// Same scale rule as CheckAndUpdateScale, applied to a transform the caller passes in. It then
    /// runs the shared layout helper on that object.
    /// </summary>
    public void CheckAndUpdateScaleBerries(Transform gameObject)
    {
        if (SaveStateBehaviour.instance.optionsStateSave.gameOptionsSerializable.scaleIndex == 2 && GameController.coopPlayer == null)
        {
            gameObject.localScale = new Vector3(1.4f, 1.4f, 1.4f);
        }
        else
        {
            gameObject.localScale = Vector3.one;
        }
        
        GameController.Fix_Size_For_Content(gameObject.gameObject);
    }

    /// <summary>
    /// Unity calls this when the screen is deactivated, for example from CloseVeggiepedia, so every
    /// teardown step lives here. It reverses Instantiate and SetGamePadControls: it unpauses,
    /// unhooks every bound action and returns control.
    /// </summary>
    private void OnDisable()
    {
        // Leave the grid on the plant tab with nothing selected, so the next opening starts from a
        // neutral page.
        if(currentSlot != null) currentSlot.DeselectThisSlot();
        TurnOnObjectsVeg();
        Time.timeScale = 1f;
        // Each handler is removed before the action is disabled. Without the removal, the next
        // Instantiate or SetGamePadControls would add a second subscription and each press would
        // fire twice.
        if (_closeAction != null)
        {
            _closeAction.performed -= CloseAction;
            _closeAction.Disable();
        }
        if (_closeActionWithV != null)
        {
            _closeActionWithV.performed -= CloseAction;
            _closeActionWithV.Disable();
        }
        if (_upAction != null)
        {
            _upAction.performed -= UpAction;
            _upAction.Disable();
        }
        if (_downAction != null)
        {
            _downAction.performed -= DownAction;
            _downAction.Disable();
        }
        if (_rightAction != null)
        {
            _rightAction.performed -= RightAction;
            _rightAction.Disable();
        }
        if (_leftAction != null)
        {
            _leftAction.performed -= LeftAction;
            _leftAction.Disable();
        }
        if (_rsAction != null)
        {
            _rsAction.performed -= RsAction;
            _rsAction.Disable();
        }
        if (_lsAction != null)
        {
            _lsAction.performed -= LsAction;
            _lsAction.Disable();
        }
        if (_yAction != null)
        {
            _yAction.performed -= YAction;
            _yAction.Disable();
        }
        GameController.RegainControl();

        // Puts the cursor back at the first slot for the next opening.
        _currentGamepadPositionRow = 0;
        _currentGamepadPositionCol = 0;
    }

    /// <summary>
    /// Updates the three star badges from the save state and clears the HUD notification once every
    /// unlocked entry has been seen.
    /// </summary>
    public void CheckMarkersNotifs()
    {
        starMarkerVegGO.SetActive(false);
        starMarkerEnemyGO.SetActive(false);
        starMarkerBossGO.SetActive(false);
        
        var saveState = SaveStateBehaviour.instance.gameStateSave;
        
        // The plant badge compares list sizes only. For example, 12 unlocked against 10 seen shows
        // the star, whichever plants are the unseen ones.
        if (saveState.listVeggiesUnlocked.Count > saveState.listVeggiesSeenInVeggiepedia.Count)
        {
            starMarkerVegGO.SetActive(true);
        }
        
        // Enemy badges check each database entry by id, splitting on the boss flag. One unlocked
        // but unseen entry is enough to light its tab.
        var allMinionEnemies = GameController.databasesController.enemyDatabase.enemies.FindAll(x => x.boss == false);
        foreach (var x in allMinionEnemies)
        {
            if (saveState.listEnemiesUnlocked.Contains(x.id))
            {
                if (!saveState.listEnemiesSeenInVeggiepedia.Contains(x.id))
                {
                    starMarkerEnemyGO.SetActive(true);
                }
            }
        }
        
        var allBossesEnemies = GameController.databasesController.enemyDatabase.enemies.FindAll(x => x.boss == true);
        foreach (var x in allBossesEnemies)
        {
            if (saveState.listEnemiesUnlocked.Contains(x.id))
            {
                if (!saveState.listEnemiesSeenInVeggiepedia.Contains(x.id))
                {
                    starMarkerBossGO.SetActive(true);
                }
            }
        }
        
        // The notification is cleared only when both plant counts match and both enemy counts
        // match. The enemy counts here include minions and bosses together.
        if (saveState.listVeggiesUnlocked.Count == saveState.listVeggiesSeenInVeggiepedia.Count &&
            saveState.listEnemiesUnlocked.Count == saveState.listEnemiesSeenInVeggiepedia.Count)
        {
            GameController.HUD_Controller_Player.NotificationVeggiepedia(false);
            if(GameController.coopPlayer) GameController.HUD_Controller_Coop.NotificationVeggiepedia(false);
        }
    }

    /// <summary>
    /// Rebuilds the plant grid from the vegetable database and fills matrix. Each slot receives its
    /// unlock state, so it can show full info or a silhouette.
    /// </summary>
    private void PopulateGridVegetables()
    {
        // Unity's Destroy takes effect at the end of the frame, so the old slots stay under the
        // container until then. The FindAndClickSlot coroutines only search after a yield.
        foreach (Transform child in slotsContainer)
        {
            Destroy(child.gameObject);
        }

        var vegetables = GameController.databasesController.vegetableDatabase;

        var slotsVeggiepedia = new List<UIElement_Clickable>();
        // Row counting: cols starts at 1 and wraps to 0 whenever it reaches maxCols. With six
        // vegetables, rows becomes 2 on the third item and stays 2.
        rows = 1;
        
        cols = 1;
        
        foreach (var vegetable in vegetables.items)
        {
            // With two arguments this resolves to Unity's generic Object.Instantiate, not this
            // class's one-parameter Instantiate method. It returns a SlotVeggiepedia clone
            // parented to the container.
            var slot = Instantiate(prefabSlot, slotsContainer);
            slotsVeggiepedia.Add(slot.GetComponent<UIElement_Clickable>());
            
            slot.veggiepedia = this;
            
            if (SaveStateBehaviour.instance.gameStateSave.listVeggiesUnlocked.Contains(vegetable.itemID))
            {
                slot.Populate(vegetable, true);
            }
            else
            {
                slot.Populate(vegetable, false);
            }
            
            cols++;

            if (cols == maxCols)
            {
                cols = 0;
                rows++;
            }
        }

        // Width is the item count capped at 4. With six items that gives cols 4 and a 2×4 matrix
        // whose last two cells, [1,2] and [1,3], stay null.
        cols = vegetables.items.Count > 4 ? 4 : vegetables.items.Count;
        if (vegetables.items.Count < 4) rows = 1;
        if (vegetables.items.Count == 1) cols = 1;

        matrix = new UIElement_Clickable[rows, cols];
        var currRows = 0;
        var currCols = 0;
        // Fills row by row in list order, which matches the grid's visual order. The column
        // counter wraps at maxCols, not at cols, so cols must equal maxCols whenever there is more
        // than one row.
        foreach (var slot in slotsVeggiepedia)
        {
            matrix[currRows, currCols] = slot;

            currCols++;
            if (currCols == maxCols)
            {
                currCols = 0;
                currRows++;
            }
        }
    }
    
    /// <summary>
    /// Rebuilds the regular-enemy grid. It skips bosses, boss minions and entries marked to be
    /// hidden from this screen, then fills matrix in the same row-major way as the plant grid.
    /// </summary>
    private void PopulateGridMobs()
    {
        foreach (Transform child in slotsEnemiesContainer)
        {
            Destroy(child.gameObject);
        }

        var enemyDatabase = GameController.databasesController.enemyDatabase;

        var slotsVeggiepedia = new List<UIElement_Clickable>();
        rows = 1;
        
        cols = 1;
        
        foreach (var enemy in enemyDatabase.enemies)
        {
            // Only entries passing this filter get a slot, so slot order follows database order
            // with the filtered entries left out.
            if (!enemy.boss && !enemy.bossMinionEnemy && !enemy.dontShowOnVeggiepedia)
            {
                // Here the wrap is checked before each slot is placed. The fourth, eighth and
                // later shown entries each add a row, so five shown enemies give rows 2.
                if (cols == maxCols)
                {
                    cols = 0;
                    rows++;
                }
                
                var slot = Instantiate(prefabSlot, slotsEnemiesContainer);
                slotsVeggiepedia.Add(slot.GetComponent<UIElement_Clickable>());
            
                slot.veggiepedia = this;
            
                if (SaveStateBehaviour.instance.gameStateSave.listEnemiesUnlocked.Contains(enemy.id))
                {
                    slot.Populate(enemy, true);
                }
                else
                {
                    slot.Populate(enemy, false);
                }
            
                cols++;
            }
        }

        // The width and the single-row rule are taken from the count of every enemy entry,
        // including bosses and hidden ones, not from the number of slots created.
        cols = enemyDatabase.enemies.Count > 4 ? 4 : enemyDatabase.enemies.Count;
        if (enemyDatabase.enemies.Count < 4) rows = 1;
        if (enemyDatabase.enemies.Count == 1) cols = 1;

        matrix = new UIElement_Clickable[rows, cols];
        var currRows = 0;
        var currCols = 0;
        foreach (var slot in slotsVeggiepedia)
        {
            matrix[currRows, currCols] = slot;
            
            currCols++;
            if (currCols == maxCols)
            {
                currCols = 0;
                currRows++;
            }
        }
    }
    
    /// <summary>
    /// Rebuilds the boss grid from every entry whose boss flag is set, using the same counting and
    /// matrix filling as the plant grid.
    /// </summary>
    private void PopulateGridBosses()
    {
        foreach (Transform child in slotsBossesContainer)
        {
            Destroy(child.gameObject);
        }

        var enemyDatabase = GameController.databasesController.enemyDatabase;

        var slotsVeggiepedia = new List<UIElement_Clickable>();
        rows = 1;
        
        cols = 1;
        
        foreach (var enemy in enemyDatabase.enemies.FindAll(x => x.boss))
        {
            var slot = Instantiate(prefabSlot, slotsBossesContainer);
            slotsVeggiepedia.Add(slot.GetComponent<UIElement_Clickable>());
            
            slot.veggiepedia = this;
            
            if (SaveStateBehaviour.instance.gameStateSave.listEnemiesUnlocked.Contains(enemy.id))
            {
                slot.Populate(enemy, true);
            }
            else
            {
                slot.Populate(enemy, false);
            }
            
            cols++;

            if (cols == maxCols)
            {
                cols = 0;
                rows++;
            }
        }

        // The boss filter is run again for each of these counts. For example, three bosses give
        // cols 3 and rows 1, which makes a 1×3 matrix.
        cols = enemyDatabase.enemies.FindAll(x => x.boss).Count > 4 ? 4 : enemyDatabase.enemies.FindAll(x => x.boss).Count;
        if (enemyDatabase.enemies.FindAll(x => x.boss).Count < 4) rows = 1;
        if (enemyDatabase.enemies.FindAll(x => x.boss).Count == 1) cols = 1;

        matrix = new UIElement_Clickable[rows, cols];
        var currRows = 0;
        var currCols = 0;
        foreach (var slot in slotsVeggiepedia)
        {
            matrix[currRows, currCols] = slot;
            
            currCols++;
            if (currCols == maxCols)
            {
                currCols = 0;
                currRows++;
            }
        }
    }

    /// <summary>
    /// Called by a plant slot when it is picked. It closes any open Over panels, swaps the
    /// highlighted slot and shows either the full plant page or the locked silhouette. A null
    /// vegetable changes only the selection, not the page.
    /// </summary>
    public void SelectSlot(VegetableDatabaseEntry vegetable, bool isUnlocked,SlotVeggiepedia slotVeggiepedia)
    {
        // This also clears both cross-link fields, so a link from an earlier page cannot carry
        // over to this one.
        DisableOversGOs();

        if (currentSlot != null)
        {
            currentSlot.DeselectThisSlot();
        }

        currentSlot = slotVeggiepedia;
        
        if (vegetable != null && isUnlocked)
        {
            lockedVegGO.SetActive(false);

            PopulateInfoVegetable(vegetable);
        }
        else if (vegetable != null && !isUnlocked)
        {
            // A locked plant shows its inventory image as a silhouette, and all three plant pages
            // are hidden, so only the locked box remains.
            lockedVegGO.SetActive(true);
            lockedShapeImage.sprite = vegetable.inventoryImage;
            
            infoVegGO.SetActive(false);
            infoDefenderGO.SetActive(false);
            infoBerryGO.SetActive(false);
        }
    }
    
    /// <summary>
    /// Enemy-slot version of SelectSlot. The boss flag decides between the boss page and the minion
    /// page, and between the two locked boxes.
    /// </summary>
    public void SelectSlot(EnemyDatabaseEntry enemy, bool isUnlocked,SlotVeggiepedia slotVeggiepedia)
    {
        DisableOversGOs();

        if (currentSlot != null)
        {
            currentSlot.DeselectThisSlot();
        }

        currentSlot = slotVeggiepedia;
        
        // Both locked boxes are hidden before filling, because the previous selection may have
        // been a locked boss or a locked minion.
        if (enemy != null && isUnlocked)
        {
            lockedVegGO.SetActive(false);
            lockedEnemyGO.SetActive(false);
            lockedBossGO.SetActive(false);
            
            if (enemy.boss)
            {
                PopulateInfoBoss(enemy);
            }
            else
            {
                PopulateInfoEnemy(enemy);
            }
        }
        else if (enemy != null && !isUnlocked)
        {
            // In the locked case only the matching info page is hidden, and the silhouette uses
            // the entry's encyclopedia sprite.
            lockedVegGO.SetActive(false);
            
            if (enemy.boss)
            {
                lockedBossGO.SetActive(true);
                lockedBossShapeImage.sprite = enemy.veggiepediaSprite;
                    
                infoBossGO.SetActive(false);
            }
            else
            {
                lockedEnemyGO.SetActive(true);
                lockedEnemyShapeImage.sprite = enemy.veggiepediaSprite;
                    
                infoEnemyGO.SetActive(false);
            }
        }
    }
    
    /// <summary>
    /// Fills one of three plant pages: defender, berry, or normal plant. The defender and berry
    /// branches return early, so everything after the berry check applies only to normal plants. It
    /// also sets the Over flags and the enemy cross-link that later tips and jumps rely on.
    /// </summary>
    private void PopulateInfoVegetable(VegetableDatabaseEntry vegetable)
    {
        // Defender plants show hit points, one defense label and up to four buffs. They have no
        // consume, water or drop info.
        if (vegetable.defenderPlant)
        {
            infoVegGO.SetActive(false);
            infoBerryGO.SetActive(false);
            infoDefenderGO.SetActive(true);

            defender_nameVeggieText.text = GameStrings.GetUIString(vegetable.itemName);
            defender_vegImg.sprite = vegetable.veggiepediaFrameSprite;
            defender_descVeggieText.text = GameStrings.GetUIString(vegetable.itemName + "Desc");
            
            // Hearts light up to numberOfHitsToBeDestroyed. For example, 3 hits out of five hearts
            // shows the first three.
            for (int i = 0; i < defender_hpHeartsList.Count; i++)
            {
                if (i < vegetable.numberOfHitsToBeDestroyed)
                {
                    defender_hpHeartsList[i].SetActive(true);
                }
                else
                {
                    defender_hpHeartsList[i].SetActive(false);
                }
            }

            // The first matching flag wins, in this order: payback, scares, critters, heal, name
            // containing "Slimervine", ranged, and melee as the fallback. For example, a plant
            // that is both payback and ranged shows the payback label.
            if (vegetable.payback)
            {
                defender_typeDefenseText.text = GameStrings.GetUIString("Veggiepedia_Payback");
            }
            else if (vegetable.scaresEnemies)
            {
                defender_typeDefenseText.text = GameStrings.GetUIString("Veggiepedia_ScaresEnemies");
            }
            else if (vegetable.spawnCritters)
            {
                defender_typeDefenseText.text = GameStrings.GetUIString("Veggiepedia_SpawnsCritters");
            }
            else if (vegetable.healAdjacent)
            {
                defender_typeDefenseText.text = GameStrings.GetUIString("Veggiepedia_Heal");
            }
            else if (vegetable.itemName.Contains("Slimervine"))
            {
                defender_typeDefenseText.text = GameStrings.GetUIString("Veggiepedia_Slow");
            }
            else if (vegetable.ranged)
            {
                defender_typeDefenseText.text = GameStrings.GetUIString("Veggiepedia_RangedAttack");
            }
            else
            {
                defender_typeDefenseText.text = GameStrings.GetUIString("Veggiepedia_MeleeAttack");
            }
            
            GameController.Fix_Size_For_Content(defender_typeDefenseText.gameObject);
            
            // Collects every buff entry whose vegetable is this one, in database order. The loop
            // index i then picks which of the four rows receives each buff.
            var buffVegetableDatabase = GameController.databasesController.buffsVegetableDatabase;
            var buffVegetableDatabaseEntries = new List<BuffVegetableDatabaseEntry>();
            
            foreach (var buffVeg in buffVegetableDatabase.buffVegetables)
            {
                if (buffVeg.vegetable == vegetable)
                {
                    buffVegetableDatabaseEntries.Add(buffVeg);
                }
            }

            for (int i = 0; i < buffVegetableDatabaseEntries.Count; i++)
            {
                defender_buffsList[i].SetActive(true);
                Sprite buffSprite = null;
                string buffText = "";
                string buffTextOver = "";

                // The buff row names its partner vegetable only once that vegetable is unlocked.
                // Otherwise the "[X]" placeholder gets the locked-character string.
                if (SaveStateBehaviour.instance.gameStateSave.listVeggiesUnlocked.Contains(buffVegetableDatabaseEntries[i].CloseVegetable.itemID))
                {
                    buffText = GameStrings.GetUIString("Veggiepedia_BuffText").Replace("[X]", GameStrings.GetUIString(buffVegetableDatabaseEntries[i].CloseVegetable.itemName));
                }
                else
                {
                    buffText = GameStrings.GetUIString("Veggiepedia_BuffText").Replace("[X]", GameStrings.GetUIString("Veggiepedia_LockedCharacter"));
                }
                
                // The buff kind picks both the row icon and the longer text shown in that row's
                // Over panel. A kind not listed here leaves a null sprite and empty over-text.
                switch (buffVegetableDatabaseEntries[i].buff)
                {
                    case VegetableBuff.MoreHP:
                        buffSprite = buffMoreHPSprite;
                        buffTextOver = GameStrings.GetUIString("Veggiepedia_Buff_MoreHP");
                        break;
                    case VegetableBuff.DoubleDrops:
                        buffSprite = buffDoubleDropSprite;
                        buffTextOver = GameStrings.GetUIString("Veggiepedia_Buff_DoubleDrops");
                        break;
                    case VegetableBuff.DoubleAmmoRangedPlant:
                        buffSprite = buffDoubleAimSprite;
                        buffTextOver = GameStrings.GetUIString("Veggiepedia_Buff_DoubleAim");
                        break;
                    case VegetableBuff.DoubleAttackSpeedRangedPlant:
                        buffSprite = buffDoubleSpeedSprite;
                        buffTextOver = GameStrings.GetUIString("Veggiepedia_Buff_DoubleSpeed");
                        break;
                }

                // Only the first row's over-text gets a layout pass here. Rows two to four are
                // written without one.
                switch (i)
                {
                    case 0:
                        defender_buff1_image.sprite = buffSprite;
                        defender_buff1_text.text = buffText;
                        defender_buff1over_text.text = buffTextOver;
                        GameController.Fix_Size_For_Content(defender_buff1over_text.gameObject);
                        break;
                    case 1:
                        defender_buff2_image.sprite = buffSprite;
                        defender_buff2_text.text = buffText;
                        defender_buff2over_text.text = buffTextOver;
                        break;
                    case 2:
                        defender_buff3_image.sprite = buffSprite;
                        defender_buff3_text.text = buffText;
                        defender_buff3over_text.text = buffTextOver;
                        break;
                    case 3:
                        defender_buff4_image.sprite = buffSprite;
                        defender_buff4_text.text = buffText;
                        defender_buff4over_text.text = buffTextOver;
                        break;
                }
            }

            // All four flags start true and are cleared below for rows left unused. With four or
            // more buffs the method returns with all four rows and flags still set.
            hasVegDefBuff1Over = true;
            hasVegDefBuff2Over = true;
            hasVegDefBuff3Over = true;
            hasVegDefBuff4Over = true;

            // For counts 0 to 3, this hides the unused rows and shows the "no buffs" text only
            // when the count is 0. For example, a count of 2 shows rows 1 and 2 and clears flags 3
            // and 4.
            if (buffVegetableDatabaseEntries.Count >= 4) return;
            switch (buffVegetableDatabaseEntries.Count)
            {
                case 0:
                    defender_noBuffsText.SetActive(true);
                    defender_buffsList[0].SetActive(false);
                    defender_buffsList[1].SetActive(false);
                    defender_buffsList[2].SetActive(false);
                    defender_buffsList[3].SetActive(false);
                    
                    hasVegDefBuff1Over = false;
                    hasVegDefBuff2Over = false;
                    hasVegDefBuff3Over = false;
                    hasVegDefBuff4Over = false;
                    break;
                case 1:
                    defender_noBuffsText.SetActive(false);
                    defender_buffsList[0].SetActive(true);
                    defender_buffsList[1].SetActive(false);
                    defender_buffsList[2].SetActive(false);
                    defender_buffsList[3].SetActive(false);
                    
                    hasVegDefBuff2Over = false;
                    hasVegDefBuff3Over = false;
                    hasVegDefBuff4Over = false;
                    break;
                case 2:
                    defender_noBuffsText.SetActive(false);
                    defender_buffsList[0].SetActive(true);
                    defender_buffsList[1].SetActive(true);
                    defender_buffsList[2].SetActive(false);
                    defender_buffsList[3].SetActive(false);
                    
                    hasVegDefBuff3Over = false;
                    hasVegDefBuff4Over = false;
                    break;
                case 3:
                    defender_noBuffsText.SetActive(false);
                    defender_buffsList[0].SetActive(true);
                    defender_buffsList[1].SetActive(true);
                    defender_buffsList[2].SetActive(true);
                    defender_buffsList[3].SetActive(false);
                    
                    hasVegDefBuff4Over = false;
                    break;
            }
            
            return;
        }

        // Plants grown without a seed get the berry page, which shows a tree name, a description,
        // the nourishment number and the fruit. The crop flag is set so EnableTipsMoreInfo can
        // open cropOverBerryGO.
        if (vegetable.vegetableWithoutSeed)
        {
            infoVegGO.SetActive(false);
            infoDefenderGO.SetActive(false);
            infoBerryGO.SetActive(true);
            
            // Localisation keys are built from itemName. An itemName of N looks up "NPlant" for
            // the tree title, "NDesc" for the description, and N itself for the fruit name.
            nameBerryTreeText.text = GameStrings.GetUIString(vegetable.itemName + "Plant");
            berryTreeImage.sprite = vegetable.veggiepediaFrameSprite;
            descBerryText.text = GameStrings.GetUIString(vegetable.itemName + "Desc");
            nourishmentBerryText.text = vegetable.nourishValue.ToString();
            berryImage.sprite = vegetable.vegetableImage;    
            nameBerryText.text = GameStrings.GetUIString(vegetable.itemName);
            
            hasVegCropOver = true;

            return;
        }
        else
        {
            infoDefenderGO.SetActive(false);
            infoBerryGO.SetActive(false);
            infoVegGO.SetActive(true);
        }

        // From here on it fills a normal plant page. The consume text is cleared first because the
        // lines below append to it.
        nameVeggieText.text = GameStrings.GetUIString(vegetable.itemName + "Plant");
        veggieImage.sprite = vegetable.veggiepediaFrameSprite;
        descVeggieText.text = GameStrings.GetUIString(vegetable.itemName + "Desc");
        descConsumeEffectText.text = "";

        // No consume effects means the harvest gives either a random vegetable or currency.
        // Otherwise a nourishment effect writes the nourishment line with "[X]" replaced by the
        // value; for example, a nourishValue of 5 becomes "5".
        if (vegetable.consumeEffects.Count == 0)
        {
            if (vegetable.givesRandomVegetableWhenHarvest)
            {
                descConsumeEffectText.text = GameStrings.GetUIString("Veggiepedia_RandomVeg");
            }
            else
            {
                descConsumeEffectText.text = GameStrings.GetUIString("Veggiepedia_Currency");
            }
        }else if (vegetable.consumeEffects.Contains(VegetableConsumeEffect.Nourishment))
        {
            descConsumeEffectText.text = GameStrings.GetUIString("Veggiepedia_Nourishment").Replace("[X]", vegetable.nourishValue.ToString());
        }

        // The experience line is always appended after a line break. If nothing was written before
        // it, the text begins with that break.
        if (vegetable.consumeEffects.Contains(VegetableConsumeEffect.AddExperience))
        {
            descConsumeEffectText.text += "\r\n" + GameStrings.GetUIString("Veggiepedia_AddExperience").Replace("[X]", vegetable.valueExperience.ToString() + " " + GameStrings.GetUIString("HUD_XP"));
        }

        // At most one of these four lines is added. Order decides the winner: attack buff, then
        // movement speed buff, then melee pet, then ranged pet.
        if (vegetable.consumeEffects.Contains(VegetableConsumeEffect.AttackBuff))
        {
            descConsumeEffectText.text += "\r\n" + GameStrings.GetUIString("Veggiepedia_AttackBuff");
        } else if (vegetable.consumeEffects.Contains(VegetableConsumeEffect.MovementSpeedBuff))
        {
            descConsumeEffectText.text += "\r\n" + GameStrings.GetUIString("Veggiepedia_MovSpeedBuff");
        } else if (vegetable.consumeEffects.Contains(VegetableConsumeEffect.ActivateMeleePet))
        {
            descConsumeEffectText.text += "\r\n" + GameStrings.GetUIString("OverInventory_ActivateMeleePet").Replace("[X]",GameStrings.GetCharacterName("CornpopName"));
        } else if (vegetable.consumeEffects.Contains(VegetableConsumeEffect.ActivateRangedPet))
        {
            descConsumeEffectText.text += "\r\n" + GameStrings.GetUIString("OverInventory_ActivateRangedPet").Replace("[X]", GameStrings.GetCharacterName("MellowName"));
        }

        GameController.Fix_Size_For_Content(descConsumeEffectText.gameObject);

        for (int i = 0; i < hpHeartsList.Count; i++)
        {
            if (i < vegetable.numberOfHitsToBeDestroyed)
            {
                hpHeartsList[i].SetActive(true);
            }
            else
            {
                hpHeartsList[i].SetActive(false);
            }
        }

        // Water drops and drop icons use the same meter rule, based on waterAmount and dropNumber.
        for (int i = 0; i < waterDropsList.Count; i++)
        {
            if (i < vegetable.waterAmount)
            {
                waterDropsList[i].SetActive(true);
            }
            else
            {
                waterDropsList[i].SetActive(false);
            }
        }

        for (int i = 0; i < dropIconsList.Count; i++)
        {
            // The drop sprite is assigned to every icon, hidden ones included, so icons shown
            // later by a larger dropNumber already carry the right image.
            dropIconsList[i].GetComponent<Image>().sprite = vegetable.veggiepediaDropSprite;
            if (i < vegetable.dropNumber)
            {
                dropIconsList[i].SetActive(true);
            }
            else
            {
                dropIconsList[i].SetActive(false);
            }
        }

        // Trees show the times-two label next to their drop icons.
        if (vegetable.isATree)
        {
            dropsTimesTwoText.SetActive(true);
        }
        else
        {
            dropsTimesTwoText.SetActive(false);
        }

        // "[X]" in the localised template is replaced with daysToBeReady, so 3 days inserts "3".
        daysReadyText.text = GameStrings.GetUIString("Veggiepedia_DaysReady").Replace("[X]", vegetable.daysToBeReady.ToString());

        bushImage.sprite = vegetable.inventoryImage;

        // The crop panel shows the inventory image and either the harvest's name or the
        // random-vegetable text.
        if (vegetable.givesRandomVegetableWhenHarvest)
        {
            bushText.text = GameStrings.GetUIString("Veggiepedia_RandomVeg");
        }
        else
        {
            bushText.text = GameStrings.GetUIString(vegetable.itemName);
        }

        // The crop Over panel is always available on a normal plant page.
        hasVegCropOver = true;

        var buffVegDatabase = GameController.databasesController.buffsVegetableDatabase;
        var buffVegList = new List<BuffVegetableDatabaseEntry>();
        foreach (var buff in buffVegDatabase.buffVegetables)
        {
            if (buff.vegetable == vegetable)
            {
                buffVegList.Add(buff);
            }
        }

        // Same buff-row fill as the defender branch, written into the normal page's rows and
        // flags.
        for (int i = 0; i < buffVegList.Count; i++)
        {
            buffsList[i].SetActive(true);
            Sprite buffSprite = null;
            string buffText = "";
            string buffTextOver = "";
            
            if (SaveStateBehaviour.instance.gameStateSave.listVeggiesUnlocked.Contains(buffVegList[i].CloseVegetable.itemID))
            {
                buffText = GameStrings.GetUIString("Veggiepedia_BuffText").Replace("[X]", GameStrings.GetUIString(buffVegList[i].CloseVegetable.itemName));
            }
            else
            {
                buffText = GameStrings.GetUIString("Veggiepedia_BuffText").Replace("[X]", GameStrings.GetUIString("Veggiepedia_LockedCharacter"));
            }
            
            switch (buffVegList[i].buff)
            {
                case VegetableBuff.MoreHP:
                    buffSprite = buffMoreHPSprite;
                    buffTextOver = GameStrings.GetUIString("Veggiepedia_Buff_MoreHP");
                    break;
                case VegetableBuff.DoubleDrops:
                    buffSprite = buffDoubleDropSprite;
                    buffTextOver = GameStrings.GetUIString("Veggiepedia_Buff_DoubleDrops");
                    break;
                case VegetableBuff.DoubleAmmoRangedPlant:
                    buffSprite = buffDoubleAimSprite;
                    buffTextOver = GameStrings.GetUIString("Veggiepedia_Buff_DoubleAim");
                    break;
                case VegetableBuff.DoubleAttackSpeedRangedPlant:
                    buffSprite = buffDoubleSpeedSprite;
                    buffTextOver = GameStrings.GetUIString("Veggiepedia_Buff_DoubleSpeed");
                    break;
            }

            switch (i)
            {
                case 0:
                    buff1_image.sprite = buffSprite;
                    buff1_text.text = buffText;
                    buff1over_text.text = buffTextOver;
                    GameController.Fix_Size_For_Content(buff1over_text.gameObject);
                    break;
                case 1:
                    buff2_image.sprite = buffSprite;
                    buff2_text.text = buffText;
                    buff2over_text.text = buffTextOver;
                    break;
                case 2:
                    buff3_image.sprite = buffSprite;
                    buff3_text.text = buffText;
                    buff3over_text.text = buffTextOver;
                    break;
                case 3:
                    buff4_image.sprite = buffSprite;
                    buff4_text.text = buffText;
                    buff4over_text.text = buffTextOver;
                    break;
            }
        }

        hasVegBuff1Over = true;
        hasVegBuff2Over = true;
        hasVegBuff3Over = true;
        hasVegBuff4Over = true;
        
        // Unlike the defender branch, this does not return when there are four or more buffs,
        // because the attracted-enemy section below still has to run.
        if (buffVegList.Count < 4)
        {
            switch (buffVegList.Count)
            {
                case 0:
                    noBuffsText.SetActive(true);
                    buffsList[0].SetActive(false);
                    buffsList[1].SetActive(false);
                    buffsList[2].SetActive(false);
                    buffsList[3].SetActive(false);
                    
                    hasVegBuff1Over = false;
                    hasVegBuff2Over = false;
                    hasVegBuff3Over = false;
                    hasVegBuff4Over = false;
                    break;
                case 1:
                    noBuffsText.SetActive(false);
                    buffsList[0].SetActive(true);
                    buffsList[1].SetActive(false);
                    buffsList[2].SetActive(false);
                    buffsList[3].SetActive(false);
                    
                    hasVegBuff2Over = false;
                    hasVegBuff3Over = false;
                    hasVegBuff4Over = false;
                    break;
                case 2:
                    noBuffsText.SetActive(false);
                    buffsList[0].SetActive(true);
                    buffsList[1].SetActive(true);
                    buffsList[2].SetActive(false);
                    buffsList[3].SetActive(false);
                    hasVegBuff3Over = false;
                    hasVegBuff4Over = false;
                    break;
                case 3:
                    noBuffsText.SetActive(false);
                    buffsList[0].SetActive(true);
                    buffsList[1].SetActive(true);
                    buffsList[2].SetActive(true);
                    buffsList[3].SetActive(false);
                    
                    hasVegBuff4Over = false;
                    break;
            }
        }

        // Only the first attracted enemy in the list is shown. When the list is empty the whole
        // enemy block is hidden.
        if (vegetable.enemiesThatWillBeAttractedByThisVegetable.Count == 0)
        {
            enemyExistsGO.SetActive(false);
        }
        else
        {
            // An unlocked attracted enemy shows in full color with hearts, attack type and speed,
            // and is stored as the target for ClickMobIfPossible.
            if (SaveStateBehaviour.instance.gameStateSave.listEnemiesUnlocked.Contains(vegetable.enemiesThatWillBeAttractedByThisVegetable[0].id))
            {
                enemyExistsGO.SetActive(true);
                enemyClickedInVegetablePage = vegetable.enemiesThatWillBeAttractedByThisVegetable[0];
                
                enemyVegImage.color = Color.white;
                enemyVegImage.sprite = vegetable.enemiesThatWillBeAttractedByThisVegetable[0].veggiepediaSprite;
                enemyVegText.text = GameStrings.GetCharacterName(vegetable.enemiesThatWillBeAttractedByThisVegetable[0].enemyName);
                
                for (int i = 0; i < enemyVegHpHeartsList.Count; i++)
                {
                    if (i < vegetable.enemiesThatWillBeAttractedByThisVegetable[0].baseHealth)
                    {
                        enemyVegHpHeartsList[i].SetActive(true);
                    }
                    else
                    {
                        enemyVegHpHeartsList[i].SetActive(false);
                    }
                }

                if (vegetable.enemiesThatWillBeAttractedByThisVegetable[0].isRanged)
                {
                    enemyVegAttackText.text = GameStrings.GetUIString("Veggiepedia_Ranged");
                }
                else
                {
                    enemyVegAttackText.text = GameStrings.GetUIString("Veggiepedia_Melee");
                }

                // Speed buckets: above 0 and below 15 lights 1 image, below 25 lights 2, below 35
                // lights 3, below 45 lights 4, and 45 or more lights 5. For example, 20 lights
                // two. A speed of 0 or less matches no branch, so the five images keep their
                // previous state.
                if (vegetable.enemiesThatWillBeAttractedByThisVegetable[0].movementSpeed > 0 &&
                    vegetable.enemiesThatWillBeAttractedByThisVegetable[0].movementSpeed < 15)
                {
                    enemyVegSpeedList[0].gameObject.SetActive(true);
                    enemyVegSpeedList[1].gameObject.SetActive(false);
                    enemyVegSpeedList[2].gameObject.SetActive(false);
                    enemyVegSpeedList[3].gameObject.SetActive(false);
                    enemyVegSpeedList[4].gameObject.SetActive(false);
                } else if (vegetable.enemiesThatWillBeAttractedByThisVegetable[0].movementSpeed >= 15 && 
                           vegetable.enemiesThatWillBeAttractedByThisVegetable[0].movementSpeed < 25)
                {
                    enemyVegSpeedList[0].gameObject.SetActive(true);
                    enemyVegSpeedList[1].gameObject.SetActive(true);
                    enemyVegSpeedList[2].gameObject.SetActive(false);
                    enemyVegSpeedList[3].gameObject.SetActive(false);
                    enemyVegSpeedList[4].gameObject.SetActive(false);
                } else if (vegetable.enemiesThatWillBeAttractedByThisVegetable[0].movementSpeed >= 25 && 
                           vegetable.enemiesThatWillBeAttractedByThisVegetable[0].movementSpeed < 35)
                {
                    enemyVegSpeedList[0].gameObject.SetActive(true);
                    enemyVegSpeedList[1].gameObject.SetActive(true);
                    enemyVegSpeedList[2].gameObject.SetActive(true);
                    enemyVegSpeedList[3].gameObject.SetActive(false);
                    enemyVegSpeedList[4].gameObject.SetActive(false);
                } else if (vegetable.enemiesThatWillBeAttractedByThisVegetable[0].movementSpeed >= 35 && 
                           vegetable.enemiesThatWillBeAttractedByThisVegetable[0].movementSpeed < 45)
                {
                    enemyVegSpeedList[0].gameObject.SetActive(true);
                    enemyVegSpeedList[1].gameObject.SetActive(true);
                    enemyVegSpeedList[2].gameObject.SetActive(true);
                    enemyVegSpeedList[3].gameObject.SetActive(true);
                    enemyVegSpeedList[4].gameObject.SetActive(false);
                } else if (vegetable.enemiesThatWillBeAttractedByThisVegetable[0].movementSpeed >= 45)
                {
                    enemyVegSpeedList[0].gameObject.SetActive(true);
                    enemyVegSpeedList[1].gameObject.SetActive(true);
                    enemyVegSpeedList[2].gameObject.SetActive(true);
                    enemyVegSpeedList[3].gameObject.SetActive(true);
                    enemyVegSpeedList[4].gameObject.SetActive(true);
                }

                // Together these make the enemy frame clickable and let EnableTipsMoreInfo open
                // enemyVegOverGO.
                frameEnemy.enabled = true;
                hasVegEnemyOver = true;
            }
            else
            {
                // A locked attracted enemy is drawn as a dark, semi-transparent shape using
                // enemySprite, with the locked-character text. The jump flag stays false, and the
                // cross-link field stays cleared from SelectSlot.
                enemyVegImage.color = new Color(0f,0f,0f,0.5882353f);
                enemyVegImage.sprite = vegetable.enemiesThatWillBeAttractedByThisVegetable[0].enemySprite;
                enemyVegText.text = GameStrings.GetUIString("Veggiepedia_LockedCharacter");
                frameEnemy.enabled = false;
                hasVegEnemyOver = false;
            }
        }
        
    }

    /// <summary>
    /// Public entry for outside callers. It runs the layout helper on the consume text and the crop
    /// panel four times, toggling the panel on, off and on in between, so the panel ends active.
    /// </summary>
    public void FixContentOverCrop()
    {
        GameController.Fix_Size_For_Content(descConsumeEffectText.gameObject);
        GameController.Fix_Size_For_Content(cropOverGO);
        
        cropOverGO.SetActive(true);
        
        GameController.Fix_Size_For_Content(descConsumeEffectText.gameObject);
        GameController.Fix_Size_For_Content(cropOverGO);
        
        cropOverGO.SetActive(false);
        
        GameController.Fix_Size_For_Content(descConsumeEffectText.gameObject);
        GameController.Fix_Size_For_Content(cropOverGO);
        
        cropOverGO.SetActive(true);
        
        GameController.Fix_Size_For_Content(descConsumeEffectText.gameObject);
        GameController.Fix_Size_For_Content(cropOverGO);
    }

    /// <summary>
    /// Fills the regular-enemy page: name, image, description, hearts, attack type, optional spawn
    /// panel, speed, special line, and either the attracted vegetable or the home biome.
    /// </summary>
    private void PopulateInfoEnemy(EnemyDatabaseEntry enemy)
    {
        infoEnemyGO.SetActive(true);

        nameEnemyText.text = GameStrings.GetCharacterName(enemy.enemyName);
        enemyImage.sprite = enemy.veggiepediaFrameSprite;
        descEnemyText.text = GameStrings.GetUIString(enemy.enemyName + "Desc");

        // Hearts follow baseHealth under the meter rule. For example, a baseHealth of 2 lights two
        // hearts.
        for (int i = 0; i < enemyHPHeartsList.Count; i++)
        {
            if (i < enemy.baseHealth)
            {
                enemyHPHeartsList[i].SetActive(true);
            }
            else
            {
                enemyHPHeartsList[i].SetActive(false);
            }
        }
        
        enemyAttackTypeGO.SetActive(true);

        if (enemy.isRanged)
        {
            enemyAttackTypeText.text = GameStrings.GetUIString("Veggiepedia_Ranged");
        }
        else
        {
            enemyAttackTypeText.text = GameStrings.GetUIString("Veggiepedia_Melee");
        }

        // The spawn panel and its flag start off. Each of the three spawn cases below turns them
        // on and overwrites the same fields.
        enemySpawnGO.SetActive(false);
        hasEnemySpawnOver = false;

        // Exploding enemies show the entry they turn into after the explosion. The attack text
        // becomes the "special spawn" line with that entry's name, except for the "CornycobName"
        // entry, which keeps its melee or ranged text.
        if (enemy.explode)
        {
            enemySpawnGO.SetActive(true);
            enemySpawnText.text = GameStrings.GetCharacterName(enemy.enemySpawnAfterExplosion.enemyName);
            enemySpawnImage.sprite = enemy.enemySpawnAfterExplosion.veggiepediaFrameSprite;

            if (enemy.enemyName != "CornycobName")
            {
                enemyAttackTypeText.text = GameStrings.GetUIString("Veggiepedia_SpecialSpawn").Replace("[X]", GameStrings.GetCharacterName(enemy.enemySpawnAfterExplosion.enemyName));
            }

            if (enemy.enemySpawnAfterExplosion.isRanged)
            {
                enemySpawnOverAttackText.text = GameStrings.GetUIString("Veggiepedia_Ranged");
            }
            else
            {
                enemySpawnOverAttackText.text = GameStrings.GetUIString("Veggiepedia_Melee");
            }

            for (int i = 0; i < enemySpawnOverHPList.Count; i++)
            {
                if (i < enemy.enemySpawnAfterExplosion.baseHealth)
                {
                    enemySpawnOverHPList[i].SetActive(true);
                }
                else
                {
                    enemySpawnOverHPList[i].SetActive(false);
                }
            }

            if (enemy.enemySpawnAfterExplosion.movementSpeed > 0 &&
                enemy.enemySpawnAfterExplosion.movementSpeed < 15)
            {
                enemySpawnOverSpeedList[0].gameObject.SetActive(true);
                enemySpawnOverSpeedList[1].gameObject.SetActive(false);
                enemySpawnOverSpeedList[2].gameObject.SetActive(false);
                enemySpawnOverSpeedList[3].gameObject.SetActive(false);
                enemySpawnOverSpeedList[4].gameObject.SetActive(false);
            } else if (enemy.enemySpawnAfterExplosion.movementSpeed >= 15 && 
                       enemy.enemySpawnAfterExplosion.movementSpeed < 25)
            {
                enemySpawnOverSpeedList[0].gameObject.SetActive(true);
                enemySpawnOverSpeedList[1].gameObject.SetActive(true);
                enemySpawnOverSpeedList[2].gameObject.SetActive(false);
                enemySpawnOverSpeedList[3].gameObject.SetActive(false);
                enemySpawnOverSpeedList[4].gameObject.SetActive(false);
            } else if (enemy.enemySpawnAfterExplosion.movementSpeed >= 25 && 
                       enemy.enemySpawnAfterExplosion.movementSpeed < 35)
            {
                enemySpawnOverSpeedList[0].gameObject.SetActive(true);
                enemySpawnOverSpeedList[1].gameObject.SetActive(true);
                enemySpawnOverSpeedList[2].gameObject.SetActive(true);
                enemySpawnOverSpeedList[3].gameObject.SetActive(false);
                enemySpawnOverSpeedList[4].gameObject.SetActive(false);
            } else if (enemy.enemySpawnAfterExplosion.movementSpeed >= 35 && 
                       enemy.enemySpawnAfterExplosion.movementSpeed < 45)
            {
                enemySpawnOverSpeedList[0].gameObject.SetActive(true);
                enemySpawnOverSpeedList[1].gameObject.SetActive(true);
                enemySpawnOverSpeedList[2].gameObject.SetActive(true);
                enemySpawnOverSpeedList[3].gameObject.SetActive(true);
                enemySpawnOverSpeedList[4].gameObject.SetActive(false);
            } else if (enemy.enemySpawnAfterExplosion.movementSpeed >= 45)
            {
                enemySpawnOverSpeedList[0].gameObject.SetActive(true);
                enemySpawnOverSpeedList[1].gameObject.SetActive(true);
                enemySpawnOverSpeedList[2].gameObject.SetActive(true);
                enemySpawnOverSpeedList[3].gameObject.SetActive(true);
                enemySpawnOverSpeedList[4].gameObject.SetActive(true);
            }
            
            // The spawn name gets layout passes while active, then inactive, then active again,
            // and it ends visible.
            GameController.Fix_Size_For_Content(enemySpawnText.gameObject);
            enemySpawnText.gameObject.SetActive(false);
            GameController.Fix_Size_For_Content(enemySpawnText.gameObject);
            enemySpawnText.gameObject.SetActive(true);
            GameController.Fix_Size_For_Content(enemySpawnText.gameObject);
            hasEnemySpawnOver = true;
        }
        
        // A death spawn is shown unless its target's enemyName is "SandGolemName". If the enemy
        // also explodes, this case replaces the explosion's panel contents and attack text.
        if (enemy.mobToSpawnAfterDeath != null && enemy.mobToSpawnAfterDeath.enemyName != "SandGolemName")
        {
            enemySpawnGO.SetActive(true);
            enemySpawnText.text = GameStrings.GetCharacterName(enemy.mobToSpawnAfterDeath.enemyName);
            enemySpawnImage.sprite = enemy.mobToSpawnAfterDeath.veggiepediaFrameSprite;
            enemyAttackTypeText.text = GameStrings.GetUIString("Veggiepedia_SpecialSpawn").Replace("[X]", GameStrings.GetCharacterName(enemy.mobToSpawnAfterDeath.enemyName));

            if (enemy.mobToSpawnAfterDeath.isRanged)
            {
                enemySpawnOverAttackText.text = GameStrings.GetUIString("Veggiepedia_Ranged");
            }
            else
            {
                enemySpawnOverAttackText.text = GameStrings.GetUIString("Veggiepedia_Melee");
            }

            for (int i = 0; i < enemySpawnOverHPList.Count; i++)
            {
                if (i < enemy.mobToSpawnAfterDeath.baseHealth)
                {
                    enemySpawnOverHPList[i].SetActive(true);
                }
                else
                {
                    enemySpawnOverHPList[i].SetActive(false);
                }
            }

            if (enemy.mobToSpawnAfterDeath.movementSpeed > 0 &&
                enemy.mobToSpawnAfterDeath.movementSpeed < 15)
            {
                enemySpawnOverSpeedList[0].gameObject.SetActive(true);
                enemySpawnOverSpeedList[1].gameObject.SetActive(false);
                enemySpawnOverSpeedList[2].gameObject.SetActive(false);
                enemySpawnOverSpeedList[3].gameObject.SetActive(false);
                enemySpawnOverSpeedList[4].gameObject.SetActive(false);
            } else if (enemy.mobToSpawnAfterDeath.movementSpeed >= 15 && 
                       enemy.mobToSpawnAfterDeath.movementSpeed < 25)
            {
                enemySpawnOverSpeedList[0].gameObject.SetActive(true);
                enemySpawnOverSpeedList[1].gameObject.SetActive(true);
                enemySpawnOverSpeedList[2].gameObject.SetActive(false);
                enemySpawnOverSpeedList[3].gameObject.SetActive(false);
                enemySpawnOverSpeedList[4].gameObject.SetActive(false);
            } else if (enemy.mobToSpawnAfterDeath.movementSpeed >= 25 && 
                       enemy.mobToSpawnAfterDeath.movementSpeed < 35)
            {
                enemySpawnOverSpeedList[0].gameObject.SetActive(true);
                enemySpawnOverSpeedList[1].gameObject.SetActive(true);
                enemySpawnOverSpeedList[2].gameObject.SetActive(true);
                enemySpawnOverSpeedList[3].gameObject.SetActive(false);
                enemySpawnOverSpeedList[4].gameObject.SetActive(false);
            } else if (enemy.mobToSpawnAfterDeath.movementSpeed >= 35 && 
                       enemy.mobToSpawnAfterDeath.movementSpeed < 45)
            {
                enemySpawnOverSpeedList[0].gameObject.SetActive(true);
                enemySpawnOverSpeedList[1].gameObject.SetActive(true);
                enemySpawnOverSpeedList[2].gameObject.SetActive(true);
                enemySpawnOverSpeedList[3].gameObject.SetActive(true);
                enemySpawnOverSpeedList[4].gameObject.SetActive(false);
            } else if (enemy.mobToSpawnAfterDeath.movementSpeed >= 45)
            {
                enemySpawnOverSpeedList[0].gameObject.SetActive(true);
                enemySpawnOverSpeedList[1].gameObject.SetActive(true);
                enemySpawnOverSpeedList[2].gameObject.SetActive(true);
                enemySpawnOverSpeedList[3].gameObject.SetActive(true);
                enemySpawnOverSpeedList[4].gameObject.SetActive(true);
            }
            
            GameController.Fix_Size_For_Content(enemySpawnText.gameObject);
            enemySpawnText.gameObject.SetActive(false);
            GameController.Fix_Size_For_Content(enemySpawnText.gameObject);
            enemySpawnText.gameObject.SetActive(true);
            GameController.Fix_Size_For_Content(enemySpawnText.gameObject);
            hasEnemySpawnOver = true;
        }
        
        // The attack-spawn case runs last. When several spawn cases apply, its name, hearts and
        // speed are the ones left on screen.
        if (enemy.skullMobAttackSpawn != null)
        {
            enemySpawnGO.SetActive(true);
            enemySpawnText.text = GameStrings.GetCharacterName(enemy.skullMobAttackSpawn.enemyName);
            enemySpawnImage.sprite = enemy.skullMobAttackSpawn.veggiepediaFrameSprite;
            enemyAttackTypeText.text = GameStrings.GetUIString("Veggiepedia_SpecialSpawn").Replace("[X]", GameStrings.GetCharacterName(enemy.skullMobAttackSpawn.enemyName));

            if (enemy.skullMobAttackSpawn.isRanged)
            {
                enemySpawnOverAttackText.text = GameStrings.GetUIString("Veggiepedia_Ranged");
            }
            else
            {
                enemySpawnOverAttackText.text = GameStrings.GetUIString("Veggiepedia_Melee");
            }

            for (int i = 0; i < enemySpawnOverHPList.Count; i++)
            {
                if (i < enemy.skullMobAttackSpawn.baseHealth)
                {
                    enemySpawnOverHPList[i].SetActive(true);
                }
                else
                {
                    enemySpawnOverHPList[i].SetActive(false);
                }
            }

            if (enemy.skullMobAttackSpawn.movementSpeed > 0 &&
                enemy.skullMobAttackSpawn.movementSpeed < 15)
            {
                enemySpawnOverSpeedList[0].gameObject.SetActive(true);
                enemySpawnOverSpeedList[1].gameObject.SetActive(false);
                enemySpawnOverSpeedList[2].gameObject.SetActive(false);
                enemySpawnOverSpeedList[3].gameObject.SetActive(false);
                enemySpawnOverSpeedList[4].gameObject.SetActive(false);
            } else if (enemy.skullMobAttackSpawn.movementSpeed >= 15 && 
                       enemy.skullMobAttackSpawn.movementSpeed < 25)
            {
                enemySpawnOverSpeedList[0].gameObject.SetActive(true);
                enemySpawnOverSpeedList[1].gameObject.SetActive(true);
                enemySpawnOverSpeedList[2].gameObject.SetActive(false);
                enemySpawnOverSpeedList[3].gameObject.SetActive(false);
                enemySpawnOverSpeedList[4].gameObject.SetActive(false);
            } else if (enemy.skullMobAttackSpawn.movementSpeed >= 25 && 
                       enemy.skullMobAttackSpawn.movementSpeed < 35)
            {
                enemySpawnOverSpeedList[0].gameObject.SetActive(true);
                enemySpawnOverSpeedList[1].gameObject.SetActive(true);
                enemySpawnOverSpeedList[2].gameObject.SetActive(true);
                enemySpawnOverSpeedList[3].gameObject.SetActive(false);
                enemySpawnOverSpeedList[4].gameObject.SetActive(false);
            } else if (enemy.skullMobAttackSpawn.movementSpeed >= 35 && 
                       enemy.skullMobAttackSpawn.movementSpeed < 45)
            {
                enemySpawnOverSpeedList[0].gameObject.SetActive(true);
                enemySpawnOverSpeedList[1].gameObject.SetActive(true);
                enemySpawnOverSpeedList[2].gameObject.SetActive(true);
                enemySpawnOverSpeedList[3].gameObject.SetActive(true);
                enemySpawnOverSpeedList[4].gameObject.SetActive(false);
            } else if (enemy.skullMobAttackSpawn.movementSpeed >= 45)
            {
                enemySpawnOverSpeedList[0].gameObject.SetActive(true);
                enemySpawnOverSpeedList[1].gameObject.SetActive(true);
                enemySpawnOverSpeedList[2].gameObject.SetActive(true);
                enemySpawnOverSpeedList[3].gameObject.SetActive(true);
                enemySpawnOverSpeedList[4].gameObject.SetActive(true);
            }
            
            GameController.Fix_Size_For_Content(enemySpawnText.gameObject);
            enemySpawnText.gameObject.SetActive(false);
            GameController.Fix_Size_For_Content(enemySpawnText.gameObject);
            enemySpawnText.gameObject.SetActive(true);
            GameController.Fix_Size_For_Content(enemySpawnText.gameObject);
            hasEnemySpawnOver = true;
        }
        
        // Layout passes on the attack text after every case above may have changed it.
        GameController.Fix_Size_For_Content(enemyAttackTypeText.gameObject);
        enemyAttackTypeText.gameObject.SetActive(false);
        GameController.Fix_Size_For_Content(enemyAttackTypeText.gameObject);
        enemyAttackTypeText.gameObject.SetActive(true);
        GameController.Fix_Size_For_Content(enemyAttackTypeText.gameObject);

        // The same speed buckets as the plant page, applied to the enemy itself.
        if (enemy.movementSpeed > 0 && enemy.movementSpeed < 15)
        {
            enemySpeedList[0].gameObject.SetActive(true);
            enemySpeedList[1].gameObject.SetActive(false);
            enemySpeedList[2].gameObject.SetActive(false);
            enemySpeedList[3].gameObject.SetActive(false);
            enemySpeedList[4].gameObject.SetActive(false);
        } else if (enemy.movementSpeed >= 15 && enemy.movementSpeed < 25)
        {
            enemySpeedList[0].gameObject.SetActive(true);
            enemySpeedList[1].gameObject.SetActive(true);
            enemySpeedList[2].gameObject.SetActive(false);
            enemySpeedList[3].gameObject.SetActive(false);
            enemySpeedList[4].gameObject.SetActive(false);
        } else if (enemy.movementSpeed >= 25 && enemy.movementSpeed < 35)
        {
            enemySpeedList[0].gameObject.SetActive(true);
            enemySpeedList[1].gameObject.SetActive(true);
            enemySpeedList[2].gameObject.SetActive(true);
            enemySpeedList[3].gameObject.SetActive(false);
            enemySpeedList[4].gameObject.SetActive(false);
        } else if (enemy.movementSpeed >= 35 && enemy.movementSpeed < 45)
        {
            enemySpeedList[0].gameObject.SetActive(true);
            enemySpeedList[1].gameObject.SetActive(true);
            enemySpeedList[2].gameObject.SetActive(true);
            enemySpeedList[3].gameObject.SetActive(true);
            enemySpeedList[4].gameObject.SetActive(false);
        } else if (enemy.movementSpeed >= 45)
        {
            enemySpeedList[0].gameObject.SetActive(true);
            enemySpeedList[1].gameObject.SetActive(true);
            enemySpeedList[2].gameObject.SetActive(true);
            enemySpeedList[3].gameObject.SetActive(true);
            enemySpeedList[4].gameObject.SetActive(true);
        }

        enemyFocusGO.SetActive(true);

        // The special line's parent is shown only when the identifier string has text, and that
        // identifier is used as the localisation key.
        if (!enemy.veggiepediaSpecialIdentifier.IsNullOrEmpty())
        {
            enemySpecialText.text = GameStrings.GetUIString(enemy.veggiepediaSpecialIdentifier);
            enemySpecialText.transform.parent.gameObject.SetActive(true);
        }
        else
        {
            enemySpecialText.transform.parent.gameObject.SetActive(false);
        }
        
        // The vegetable link and both holders are reset first. Then exactly one of three outcomes
        // applies: an attracted vegetable, a biome for biome minions, or neither holder shown.
        hasEnemyVegetableOver = false;
        frameEnemyVeggieOver.enabled = false;
        enemyVeggieFocusHolderGO.SetActive(false);
        enemyBiomeHolderGO.SetActive(false);
        
        // The focus holder appears whenever an attracted vegetable is set. Only an unlocked
        // vegetable makes it clickable and fills enemyVeggieOverGO's meters.
        if (enemy.vegetableThatThisEnemyIsAttracted)
        {
            enemyVeggieFocusHolderGO.SetActive(true);
            
            if (SaveStateBehaviour.instance.gameStateSave.listVeggiesUnlocked.Contains(enemy.vegetableThatThisEnemyIsAttracted.itemID))
            {
                // Stored here so ClickPlantIfPossible can jump to this vegetable's slot on the
                // plant tab.
                vegetableClickedInMobPage = enemy.vegetableThatThisEnemyIsAttracted;
                enemyFocusImage.color = Color.white;
                
                enemyFocusImage.sprite = enemy.vegetableThatThisEnemyIsAttracted.plantSprite;
                enemyFocusText.text = GameStrings.GetUIString(enemy.vegetableThatThisEnemyIsAttracted.itemName + "Plant");

                frameEnemyVeggieOver.enabled = true;
                hasEnemyVegetableOver = true;

                for (int i = 0; i < enemyVeggieOverHPList.Count; i++)
                {
                    if (i < enemy.vegetableThatThisEnemyIsAttracted.numberOfHitsToBeDestroyed)
                    {
                        enemyVeggieOverHPList[i].SetActive(true);
                    }
                    else
                    {
                        enemyVeggieOverHPList[i].SetActive(false);
                    }
                }

                for (int i = 0; i < enemyVeggieOverDropsList.Count; i++)
                {
                    enemyVeggieOverDropsList[i].GetComponent<Image>().sprite = enemy.vegetableThatThisEnemyIsAttracted.veggiepediaDropSprite;
                    if (i < enemy.vegetableThatThisEnemyIsAttracted.dropNumber)
                    {
                        enemyVeggieOverDropsList[i].SetActive(true);
                    }
                    else
                    {
                        enemyVeggieOverDropsList[i].SetActive(false);
                    }
                }

                if (enemy.vegetableThatThisEnemyIsAttracted.isATree)
                {
                    enemyVeggieOverDoubleDropsGO.SetActive(true);
                }
                else
                {
                    enemyVeggieOverDoubleDropsGO.SetActive(false);
                }

                for (int i = 0; i < enemyVeggieOverWaterList.Count; i++)
                {
                    if (i < enemy.vegetableThatThisEnemyIsAttracted.waterAmount)
                    {
                        enemyVeggieOverWaterList[i].SetActive(true);
                    }
                    else
                    {
                        enemyVeggieOverWaterList[i].SetActive(false);
                    }
                }

                enemyVeggieOverReadyText.text = GameStrings.GetUIString("Veggiepedia_DaysReady").Replace("[X]", enemy.vegetableThatThisEnemyIsAttracted.daysToBeReady.ToString());
            }
            else
            {
                // The dimmed color stays on the image until the unlocked branch above resets it
                // to white.
                enemyFocusImage.color = new Color(0f,0f,0f,0.5882353f);
                enemyFocusImage.sprite = enemy.vegetableThatThisEnemyIsAttracted.plantSprite;
                enemyFocusText.text = GameStrings.GetUIString("Veggiepedia_LockedCharacter");
                frameEnemyVeggieOver.enabled = false;
                hasEnemyVegetableOver = false;
            }
        }
        else
        {
            // Biome minions without an attracted vegetable show their biome. The name key is
            // "Biome_" followed by the enum name, and the switch picks the matching sprite.
            if (enemy.biomeMinion)
            {
                enemyBiomeHolderGO.SetActive(true);
                enemyBiomeNameText.text = GameStrings.GetUIString("Biome_" + enemy.biomeType.ToString());
                switch (enemy.biomeType)
                {
                    case BiomeType.HuntsmanGrove:
                        enemyBiomeImage.sprite = biome_Grove;
                        break;
                    case BiomeType.MonasteryGraveyard:
                        enemyBiomeImage.sprite = biome_Graveyard;
                        break;
                    case BiomeType.GlowbugForest:
                        enemyBiomeImage.sprite = biome_Glowbug;
                        break;
                    case BiomeType.SouthernBarrens:
                        enemyBiomeImage.sprite = biome_Southern;
                        break;
                    case BiomeType.HuntingGrounds:
                        enemyBiomeImage.sprite = biome_Grounds;
                        break;
                    case BiomeType.SilverbaneBay:
                        enemyBiomeImage.sprite = biome_Bay;
                        break;
                    case BiomeType.CastleGardens:
                        enemyBiomeImage.sprite = biome_Castle;
                        break;
                    case BiomeType.SnowscaleTundra:
                        enemyBiomeImage.sprite = biome_Snow;
                        break;
                }
            }
        }
    }
    
    /// <summary>
    /// Fills the boss page. The spawn panel comes either from the first listed minion or from a
    /// fixed lookup for two bosses. A per-boss switch then sets the biome focus and, for several
    /// bosses, overrides the attack text.
    /// </summary>
    private void PopulateInfoBoss(EnemyDatabaseEntry boss)
    {
        infoBossGO.SetActive(true);

        nameBossText.text = GameStrings.GetCharacterName(boss.enemyName);
        bossImage.sprite = boss.veggiepediaFrameSprite;
        descBossText.text = GameStrings.GetUIString(boss.enemyName + "Desc");

        // The boss's health is shown as the number itself, for example "40", instead of hearts.
        bossBaseHPText.text = boss.baseHealth.ToString();
        GameController.Fix_Size_For_Content(bossBaseHPText.gameObject);
        
        if (boss.isRanged)
        {
            bossAttackTypeText.text = GameStrings.GetUIString("Veggiepedia_Ranged");
        }
        else
        {
            bossAttackTypeText.text = GameStrings.GetUIString("Veggiepedia_Melee");
        }
        GameController.Fix_Size_For_Content(bossAttackTypeText.gameObject);

        if (boss.movementSpeed > 0 && boss.movementSpeed < 15)
        {
            bossSpeedList[0].gameObject.SetActive(true);
            bossSpeedList[1].gameObject.SetActive(false);
            bossSpeedList[2].gameObject.SetActive(false);
            bossSpeedList[3].gameObject.SetActive(false);
            bossSpeedList[4].gameObject.SetActive(false);
        } else if (boss.movementSpeed >= 15 && boss.movementSpeed < 25)
        {
            bossSpeedList[0].gameObject.SetActive(true);
            bossSpeedList[1].gameObject.SetActive(true);
            bossSpeedList[2].gameObject.SetActive(false);
            bossSpeedList[3].gameObject.SetActive(false);
            bossSpeedList[4].gameObject.SetActive(false);
        } else if (boss.movementSpeed >= 25 && boss.movementSpeed < 35)
        {
            bossSpeedList[0].gameObject.SetActive(true);
            bossSpeedList[1].gameObject.SetActive(true);
            bossSpeedList[2].gameObject.SetActive(true);
            bossSpeedList[3].gameObject.SetActive(false);
            bossSpeedList[4].gameObject.SetActive(false);
        } else if (boss.movementSpeed >= 35 && boss.movementSpeed < 45)
        {
            bossSpeedList[0].gameObject.SetActive(true);
            bossSpeedList[1].gameObject.SetActive(true);
            bossSpeedList[2].gameObject.SetActive(true);
            bossSpeedList[3].gameObject.SetActive(true);
            bossSpeedList[4].gameObject.SetActive(false);
        } else if (boss.movementSpeed >= 45)
        {
            bossSpeedList[0].gameObject.SetActive(true);
            bossSpeedList[1].gameObject.SetActive(true);
            bossSpeedList[2].gameObject.SetActive(true);
            bossSpeedList[3].gameObject.SetActive(true);
            bossSpeedList[4].gameObject.SetActive(true);
        }
        
        // Only the first entry of bossMinions is shown. The attack text is replaced with the
        // "special spawn" line naming it.
        if (boss.bossMinions.Count > 0)
        {
            bossSpawnGO.SetActive(true);
            bossSpawnImage.sprite = boss.bossMinions[0].veggiepediaFrameSprite;
            bossSpawnText.text = GameStrings.GetCharacterName(boss.bossMinions[0].enemyName);
            bossAttackTypeText.text = GameStrings.GetUIString("Veggiepedia_SpecialSpawn").Replace("[X]", GameStrings.GetCharacterName(boss.bossMinions[0].enemyName));
            GameController.Fix_Size_For_Content(bossAttackTypeText.gameObject);
            GameController.Fix_Size_For_Content(bossSpawnText.gameObject);
            
            for (int i = 0; i < bossSpawnOverHPList.Count; i++)
            {
                if (i < boss.bossMinions[0].baseHealth)
                {
                    bossSpawnOverHPList[i].SetActive(true);
                }
                else
                {
                    bossSpawnOverHPList[i].SetActive(false);
                }
            }
            
            if (boss.bossMinions[0].isRanged)
            {
                bossSpawnOverAttackText.text = GameStrings.GetUIString("Veggiepedia_Ranged");
            }
            else
            {
                bossSpawnOverAttackText.text = GameStrings.GetUIString("Veggiepedia_Melee");
            }
            GameController.Fix_Size_For_Content(bossSpawnOverAttackText.gameObject);
            
            // This minion bucket starts at 0 inclusive, so a speed of 0 lights one image. The
            // other speed meters in this class start above 0.
            if (boss.bossMinions[0].movementSpeed >= 0 &&
                boss.bossMinions[0].movementSpeed < 15)
            {
                bossSpawnOverSpeedList[0].gameObject.SetActive(true);
                bossSpawnOverSpeedList[1].gameObject.SetActive(false);
                bossSpawnOverSpeedList[2].gameObject.SetActive(false);
                bossSpawnOverSpeedList[3].gameObject.SetActive(false);
                bossSpawnOverSpeedList[4].gameObject.SetActive(false);
            } else if (boss.bossMinions[0].movementSpeed >= 15 && 
                       boss.bossMinions[0].movementSpeed < 25)
            {
                bossSpawnOverSpeedList[0].gameObject.SetActive(true);
                bossSpawnOverSpeedList[1].gameObject.SetActive(true);
                bossSpawnOverSpeedList[2].gameObject.SetActive(false);
                bossSpawnOverSpeedList[3].gameObject.SetActive(false);
                bossSpawnOverSpeedList[4].gameObject.SetActive(false);
            } else if (boss.bossMinions[0].movementSpeed >= 25 && 
                       boss.bossMinions[0].movementSpeed < 35)
            {
                bossSpawnOverSpeedList[0].gameObject.SetActive(true);
                bossSpawnOverSpeedList[1].gameObject.SetActive(true);
                bossSpawnOverSpeedList[2].gameObject.SetActive(true);
                bossSpawnOverSpeedList[3].gameObject.SetActive(false);
                bossSpawnOverSpeedList[4].gameObject.SetActive(false);
            } else if (boss.bossMinions[0].movementSpeed >= 35 && 
                       boss.bossMinions[0].movementSpeed < 45)
            {
                bossSpawnOverSpeedList[0].gameObject.SetActive(true);
                bossSpawnOverSpeedList[1].gameObject.SetActive(true);
                bossSpawnOverSpeedList[2].gameObject.SetActive(true);
                bossSpawnOverSpeedList[3].gameObject.SetActive(true);
                bossSpawnOverSpeedList[4].gameObject.SetActive(false);
            } else if (boss.bossMinions[0].movementSpeed >= 45)
            {
                bossSpawnOverSpeedList[0].gameObject.SetActive(true);
                bossSpawnOverSpeedList[1].gameObject.SetActive(true);
                bossSpawnOverSpeedList[2].gameObject.SetActive(true);
                bossSpawnOverSpeedList[3].gameObject.SetActive(true);
                bossSpawnOverSpeedList[4].gameObject.SetActive(true);
            }

            frameBossSpawnOver.enabled = true;
            hasBossSpawnOver = true;
        } else if (boss.bossName == Boss.Bugbug)
        {
            bossSpawnGO.SetActive(true);
            // Looks up the spawned entry by its enemyName key, so the database must hold an entry
            // named "BuglingName". For the Glutton branch below it must hold "GluttonMobName".
            var entry = GameController.databasesController.enemyDatabase.enemies.Find(x => x.enemyName == "BuglingName");
            // These fixed lookups use veggiepediaSprite, while the bossMinions branch uses
            // veggiepediaFrameSprite.
            bossSpawnImage.sprite = entry.veggiepediaSprite;
            bossSpawnText.text = GameStrings.GetCharacterName(entry.enemyName);
            bossAttackTypeText.text = GameStrings.GetUIString("Veggiepedia_SpecialSpawn").Replace("[X]", GameStrings.GetCharacterName(entry.enemyName));
            GameController.Fix_Size_For_Content(bossAttackTypeText.gameObject);
            GameController.Fix_Size_For_Content(bossSpawnText.gameObject);
            
            for (int i = 0; i < bossSpawnOverHPList.Count; i++)
            {
                if (i < entry.baseHealth)
                {
                    bossSpawnOverHPList[i].SetActive(true);
                }
                else
                {
                    bossSpawnOverHPList[i].SetActive(false);
                }
            }
            
            if (entry.isRanged)
            {
                bossSpawnOverAttackText.text = GameStrings.GetUIString("Veggiepedia_Ranged");
            }
            else
            {
                bossSpawnOverAttackText.text = GameStrings.GetUIString("Veggiepedia_Melee");
            }
            GameController.Fix_Size_For_Content(bossSpawnOverAttackText.gameObject);
            
            if (entry.movementSpeed > 0 &&
                entry.movementSpeed < 15)
            {
                bossSpawnOverSpeedList[0].gameObject.SetActive(true);
                bossSpawnOverSpeedList[1].gameObject.SetActive(false);
                bossSpawnOverSpeedList[2].gameObject.SetActive(false);
                bossSpawnOverSpeedList[3].gameObject.SetActive(false);
                bossSpawnOverSpeedList[4].gameObject.SetActive(false);
            } else if (entry.movementSpeed >= 15 && 
                       entry.movementSpeed < 25)
            {
                bossSpawnOverSpeedList[0].gameObject.SetActive(true);
                bossSpawnOverSpeedList[1].gameObject.SetActive(true);
                bossSpawnOverSpeedList[2].gameObject.SetActive(false);
                bossSpawnOverSpeedList[3].gameObject.SetActive(false);
                bossSpawnOverSpeedList[4].gameObject.SetActive(false);
            } else if (entry.movementSpeed >= 25 && 
                       entry.movementSpeed < 35)
            {
                bossSpawnOverSpeedList[0].gameObject.SetActive(true);
                bossSpawnOverSpeedList[1].gameObject.SetActive(true);
                bossSpawnOverSpeedList[2].gameObject.SetActive(true);
                bossSpawnOverSpeedList[3].gameObject.SetActive(false);
                bossSpawnOverSpeedList[4].gameObject.SetActive(false);
            } else if (entry.movementSpeed >= 35 && 
                       entry.movementSpeed < 45)
            {
                bossSpawnOverSpeedList[0].gameObject.SetActive(true);
                bossSpawnOverSpeedList[1].gameObject.SetActive(true);
                bossSpawnOverSpeedList[2].gameObject.SetActive(true);
                bossSpawnOverSpeedList[3].gameObject.SetActive(true);
                bossSpawnOverSpeedList[4].gameObject.SetActive(false);
            } else if (entry.movementSpeed >= 45)
            {
                bossSpawnOverSpeedList[0].gameObject.SetActive(true);
                bossSpawnOverSpeedList[1].gameObject.SetActive(true);
                bossSpawnOverSpeedList[2].gameObject.SetActive(true);
                bossSpawnOverSpeedList[3].gameObject.SetActive(true);
                bossSpawnOverSpeedList[4].gameObject.SetActive(true);
            }
            
            frameBossSpawnOver.enabled = true;
            hasBossSpawnOver = true;
        } else if (boss.bossName == Boss.Glutton)
        {
            bossSpawnGO.SetActive(true);
            var entry = GameController.databasesController.enemyDatabase.enemies.Find(x => x.enemyName == "GluttonMobName");
            bossSpawnImage.sprite = entry.veggiepediaSprite;
            bossSpawnText.text = GameStrings.GetCharacterName(entry.enemyName);
            bossAttackTypeText.text = GameStrings.GetUIString("Veggiepedia_SpecialSpawn").Replace("[X]", GameStrings.GetCharacterName(entry.enemyName));
            GameController.Fix_Size_For_Content(bossAttackTypeText.gameObject);
            GameController.Fix_Size_For_Content(bossSpawnText.gameObject);
            
            for (int i = 0; i < bossSpawnOverHPList.Count; i++)
            {
                if (i < entry.baseHealth)
                {
                    bossSpawnOverHPList[i].SetActive(true);
                }
                else
                {
                    bossSpawnOverHPList[i].SetActive(false);
                }
            }
            
            if (entry.isRanged)
            {
                bossSpawnOverAttackText.text = GameStrings.GetUIString("Veggiepedia_Ranged");
            }
            else
            {
                bossSpawnOverAttackText.text = GameStrings.GetUIString("Veggiepedia_Melee");
            }
            GameController.Fix_Size_For_Content(bossSpawnOverAttackText.gameObject);
            
            if (entry.movementSpeed > 0 &&
                entry.movementSpeed < 15)
            {
                bossSpawnOverSpeedList[0].gameObject.SetActive(true);
                bossSpawnOverSpeedList[1].gameObject.SetActive(false);
                bossSpawnOverSpeedList[2].gameObject.SetActive(false);
                bossSpawnOverSpeedList[3].gameObject.SetActive(false);
                bossSpawnOverSpeedList[4].gameObject.SetActive(false);
            } else if (entry.movementSpeed >= 15 && 
                       entry.movementSpeed < 25)
            {
                bossSpawnOverSpeedList[0].gameObject.SetActive(true);
                bossSpawnOverSpeedList[1].gameObject.SetActive(true);
                bossSpawnOverSpeedList[2].gameObject.SetActive(false);
                bossSpawnOverSpeedList[3].gameObject.SetActive(false);
                bossSpawnOverSpeedList[4].gameObject.SetActive(false);
            } else if (entry.movementSpeed >= 25 && 
                       entry.movementSpeed < 35)
            {
                bossSpawnOverSpeedList[0].gameObject.SetActive(true);
                bossSpawnOverSpeedList[1].gameObject.SetActive(true);
                bossSpawnOverSpeedList[2].gameObject.SetActive(true);
                bossSpawnOverSpeedList[3].gameObject.SetActive(false);
                bossSpawnOverSpeedList[4].gameObject.SetActive(false);
            } else if (entry.movementSpeed >= 35 && 
                       entry.movementSpeed < 45)
            {
                bossSpawnOverSpeedList[0].gameObject.SetActive(true);
                bossSpawnOverSpeedList[1].gameObject.SetActive(true);
                bossSpawnOverSpeedList[2].gameObject.SetActive(true);
                bossSpawnOverSpeedList[3].gameObject.SetActive(true);
                bossSpawnOverSpeedList[4].gameObject.SetActive(false);
            } else if (entry.movementSpeed >= 45)
            {
                bossSpawnOverSpeedList[0].gameObject.SetActive(true);
                bossSpawnOverSpeedList[1].gameObject.SetActive(true);
                bossSpawnOverSpeedList[2].gameObject.SetActive(true);
                bossSpawnOverSpeedList[3].gameObject.SetActive(true);
                bossSpawnOverSpeedList[4].gameObject.SetActive(true);
            }
            
            frameBossSpawnOver.enabled = true;
            hasBossSpawnOver = true;
        } else
        {
            // Bosses with no minions and no fixed lookup hide the spawn panel and make its frame
            // unclickable.
            bossSpawnGO.SetActive(false);
            frameBossSpawnOver.enabled = false;
            hasBossSpawnOver = false;
        }

        // Runs after the spawn section, so for GroveKeeper, HogRider, Yeetus, Glutton and
        // Matriarch the text set here replaces the "special spawn" line. For example, Yeetus
        // always ends with the ranged text.
        switch (boss.bossName)
        {
            case Boss.Skully:
                bossFocusImage.sprite = biome_Graveyard;
                bossFocusText.text = GameStrings.GetUIString("Biome_MonasteryGraveyard");
                break;
            case Boss.GroveKeeper:
                bossFocusImage.sprite = biome_Grove;
                bossFocusText.text = GameStrings.GetUIString("Biome_HuntsmanGrove");
                bossAttackTypeText.text = GameStrings.GetUIString("Veggiepedia_SpawnsVines");
                GameController.Fix_Size_For_Content(bossAttackTypeText.gameObject);
                break;
            case Boss.Bugbug:
                bossFocusImage.sprite = biome_Glowbug;
                bossFocusText.text = GameStrings.GetUIString("Biome_GlowbugForest");
                break;
            case Boss.Sandrhino:
                bossFocusImage.sprite = biome_Southern;
                bossFocusText.text = GameStrings.GetUIString("Biome_SouthernBarrens");
                break;
            case Boss.HogRider:
                bossFocusImage.sprite = biome_Grounds;
                bossFocusText.text = GameStrings.GetUIString("Biome_HuntingGrounds");
                bossAttackTypeText.text = GameStrings.GetUIString("Veggiepedia_Melee");
                GameController.Fix_Size_For_Content(bossAttackTypeText.gameObject);
                break;
            case Boss.ElCapitan:
                bossFocusImage.sprite = biome_Bay;
                bossFocusText.text = GameStrings.GetUIString("Biome_SilverbaneBay");
                break;
            case Boss.Yeetus:
                bossFocusImage.sprite = biome_Snow;
                bossFocusText.text = GameStrings.GetUIString("Biome_SnowscaleTundra");
                bossAttackTypeText.text = GameStrings.GetUIString("Veggiepedia_Ranged");
                GameController.Fix_Size_For_Content(bossAttackTypeText.gameObject);
                break;
            case Boss.Dracula:
                bossFocusImage.sprite = biome_Castle;
                bossFocusText.text = GameStrings.GetUIString("Biome_CastleGardens");
                break;
            case Boss.Glutton:
                bossFocusImage.sprite = biome_Carnival;
                bossFocusText.text = GameStrings.GetUIString("Biome_CarnivalOfChaos");
                bossAttackTypeText.text = GameStrings.GetUIString("Veggiepedia_Ranged");
                GameController.Fix_Size_For_Content(bossAttackTypeText.gameObject);
                break;
            case Boss.Matriarch:
                bossFocusImage.sprite = biome_Hellfire;
                bossFocusText.text = GameStrings.GetUIString("Biome_HellfirePlains");
                bossAttackTypeText.text = GameStrings.GetUIString("Veggiepedia_Ranged");
                GameController.Fix_Size_For_Content(bossAttackTypeText.gameObject);
                break;
        }

        // Unlike the enemy page, the boss special line is always written from the identifier and
        // its holder is never hidden.
        bossSpecialText.text = GameStrings.GetUIString(boss.veggiepediaSpecialIdentifier);
    }

    /// <summary>
    /// Tab switch to plants: clears the selection, shows the plant grid with the empty page, closes
    /// Over panels, raises the plant marker, rebuilds the grid, and resets whichever content rect
    /// _contentTransform points at when it runs.
    /// </summary>
    public void ClickMarkerVegetables()
    {
        if(currentSlot != null) currentSlot.DeselectThisSlot();
        TurnOnObjectsVeg();
        DisableOversGOs();
        
        SwitchMarkers(true, false, false);
        PopulateGridVegetables();
        ResetScroll();
    }
    
    /// <summary>
    /// Tab switch to regular enemies, in the same steps as ClickMarkerVegetables. This also
    /// rebuilds matrix, rows and cols for the gamepad.
    /// </summary>
    public void ClickMarkerMobs()
    {
        if(currentSlot != null) currentSlot.DeselectThisSlot();
        TurnOnObjectsMobs();
        DisableOversGOs();
        
        SwitchMarkers(false, true, false);
        PopulateGridMobs();
        ResetScroll();
    }
    
    /// <summary>
    /// Tab switch to bosses, in the same steps. The boss grid replaces matrix.
    /// </summary>
    public void ClickMarkerBosses()
    {
        if(currentSlot != null) currentSlot.DeselectThisSlot();
        TurnOnObjectsBosses();
        DisableOversGOs();
        
        SwitchMarkers(false, false, true);
        PopulateGridBosses();
        ResetScroll();
    }

    /// <summary>
    /// Hides every Over panel on all page types at once, so it works whichever page is showing.
    /// </summary>
    private void DisableOversGOs()
    {
        cropOverGO.SetActive(false);
        cropOverBerryGO.SetActive(false);
        enemyVegOverGO.SetActive(false);

        buff1over.SetActive(false);
        buff2over.SetActive(false);
        buff3over.SetActive(false);
        buff4over.SetActive(false);
        
        defender_buff1over.SetActive(false);
        defender_buff2over.SetActive(false);
        defender_buff3over.SetActive(false);
        defender_buff4over.SetActive(false);

        enemySpawnOverGO.SetActive(false);
        enemyVeggieOverGO.SetActive(false);
        bossSpawnOverGO.SetActive(false);
        
        // Clearing these makes ClickMobIfPossible and ClickPlantIfPossible do nothing until a page
        // fill sets them again.
        vegetableClickedInMobPage = null;
        enemyClickedInVegetablePage = null;
    }
    
    /// <summary>
    /// Puts the chosen marker last among its siblings. Each following SetAsFirstSibling moves that
    /// object to index 0, so the last one called, closeButtonGO, ends up first. Only the first true
    /// flag is used, and all false does nothing.
    /// </summary>
    private void SwitchMarkers(bool veg, bool mob, bool boss)
    {
        if (veg)
        {
            veggieMarkerGO.SetAsLastSibling();
            bossesMarkerGO.SetAsFirstSibling();
            mobsMarkerGO.SetAsFirstSibling();
            coverGO.SetAsFirstSibling();
            closeButtonGO.SetAsFirstSibling();
        }
        else if(mob)
        {
            mobsMarkerGO.SetAsLastSibling();
            bossesMarkerGO.SetAsFirstSibling();
            veggieMarkerGO.SetAsFirstSibling();
            coverGO.SetAsFirstSibling();
            closeButtonGO.SetAsFirstSibling();
        }
        else if(boss)
        {
            bossesMarkerGO.SetAsLastSibling();
            mobsMarkerGO.SetAsFirstSibling();
            veggieMarkerGO.SetAsFirstSibling();
            coverGO.SetAsFirstSibling();
            closeButtonGO.SetAsFirstSibling();
        }
    }
    
    /// <summary>
    /// Opens the Over panels that the current page's flags allow. The checks go by which page
    /// object is active in the hierarchy. A defender page opens nothing, and the flag is set to
    /// true in every case.
    /// </summary>
    public void EnableTipsMoreInfo()
    {
        if (infoVegGO.activeInHierarchy)
        {
            if (hasVegCropOver)
            {
                // On, layout pass, off, layout pass, on: the helper runs once in each state and
                // the panel ends visible. The same pattern repeats for every panel below.
                cropOverGO.SetActive(true);
                GameController.Fix_Size_For_Content(cropOverGO);
                
                cropOverGO.SetActive(false);
                GameController.Fix_Size_For_Content(cropOverGO);
                
                cropOverGO.SetActive(true);
            }

            if (hasVegEnemyOver)
            {
                enemyVegOverGO.SetActive(true);
                GameController.Fix_Size_For_Content(enemyVegOverGO);
                
                enemyVegOverGO.SetActive(false);
                GameController.Fix_Size_For_Content(enemyVegOverGO);
                
                enemyVegOverGO.SetActive(true);
            }
        }
        else if (infoDefenderGO.activeInHierarchy)
        {
            
        }
        else if (infoBerryGO.activeInHierarchy)
        {
            if (hasVegCropOver)
            {
                cropOverBerryGO.SetActive(true);
                GameController.Fix_Size_For_Content(cropOverBerryGO);
                
                cropOverBerryGO.SetActive(false);
                GameController.Fix_Size_For_Content(cropOverBerryGO);
                
                cropOverBerryGO.SetActive(true);
            }
        }
        else if (infoEnemyGO.activeInHierarchy)
        {
            if (hasEnemySpawnOver)
            {
                enemySpawnOverGO.SetActive(true);
                GameController.Fix_Size_For_Content(enemySpawnOverGO);
                
                enemySpawnOverGO.SetActive(false);
                GameController.Fix_Size_For_Content(enemySpawnOverGO);
                
                enemySpawnOverGO.SetActive(true);
            }
            
            if (hasEnemyVegetableOver)
            {
                enemyVeggieOverGO.SetActive(true);
                GameController.Fix_Size_For_Content(enemyVeggieOverGO);
                
                enemyVeggieOverGO.SetActive(false);
                GameController.Fix_Size_For_Content(enemyVeggieOverGO);
                
                enemyVeggieOverGO.SetActive(true);
            }
        }
        else if (infoBossGO.activeInHierarchy)
        {
            if (hasBossSpawnOver)
            {
                bossSpawnOverGO.SetActive(true);
                GameController.Fix_Size_For_Content(bossSpawnOverGO);
                
                bossSpawnOverGO.SetActive(false);
                GameController.Fix_Size_For_Content(bossSpawnOverGO);
                
                bossSpawnOverGO.SetActive(true);
            }
        }

        // Marks tips as open, so the next Y press calls DisableTipsMoreInfo.
        tipsOn = true;
    }

    /// <summary>
    /// Public entry that runs the layout helper on the attracted-enemy attack text, its parent and
    /// its grandparent. It does this while they are active, inactive and active again, so all three
    /// end visible.
    /// </summary>
    public void VisualUpdateOver()
    {
        GameController.Fix_Size_For_Content(enemyVegAttackText.gameObject);
        GameController.Fix_Size_For_Content(enemyVegAttackText.transform.parent.gameObject);
        GameController.Fix_Size_For_Content(enemyVegAttackText.transform.parent.parent.gameObject);
        
        enemyVegAttackText.gameObject.SetActive(false);
        enemyVegAttackText.transform.parent.gameObject.SetActive(false);
        enemyVegAttackText.transform.parent.parent.gameObject.SetActive(false);
        
        GameController.Fix_Size_For_Content(enemyVegAttackText.gameObject);
        GameController.Fix_Size_For_Content(enemyVegAttackText.transform.parent.gameObject);
        GameController.Fix_Size_For_Content(enemyVegAttackText.transform.parent.parent.gameObject);
        
        enemyVegAttackText.gameObject.SetActive(true);
        enemyVegAttackText.transform.parent.gameObject.SetActive(true);
        enemyVegAttackText.transform.parent.parent.gameObject.SetActive(true);
        
        GameController.Fix_Size_For_Content(enemyVegAttackText.gameObject);
        GameController.Fix_Size_For_Content(enemyVegAttackText.transform.parent.gameObject);
        GameController.Fix_Size_For_Content(enemyVegAttackText.transform.parent.parent.gameObject);
    }

    /// <summary>
    /// Same active, inactive, active layout sequence for any object a caller passes in. The object
    /// is left active.
    /// </summary>
    public void FixSelfOver(GameObject go)
    {
        GameController.Fix_Size_For_Content(go);
        
        go.SetActive(false);
        
        GameController.Fix_Size_For_Content(go);
        
        go.SetActive(true);
        
        GameController.Fix_Size_For_Content(go);
    }
    
    /// <summary>
    /// Closes all Over panels. Through DisableOversGOs it also drops both cross-link targets.
    /// </summary>
    public void DisableTipsMoreInfo()
    {
        DisableOversGOs();

        tipsOn = false;
    }
    
    /// <summary>
    /// Shows only the plant grid and the empty page. The detail pages stay hidden until the next
    /// SelectSlot.
    /// </summary>
    private void TurnOnObjectsVeg()
    {
        TurnOffAllObjects();
        gridVeggiesGO.SetActive(true);
        emptyPageGO.SetActive(true);
    }
    
    private void TurnOnObjectsMobs()
    {
        TurnOffAllObjects();
        gridEnemiesGO.SetActive(true);
        emptyPageGO.SetActive(true);
    }
    
    private void TurnOnObjectsBosses()
    {
        TurnOffAllObjects();
        gridBossesGO.SetActive(true);
        emptyPageGO.SetActive(true);
    }

    /// <summary>
    /// Jumps from a plant page to its attracted enemy on the mobs tab.
    /// </summary>
    public void ClickMobIfPossible()
    {
        if (hasVegEnemyOver && enemyClickedInVegetablePage != null)
        {
            // The target is copied first because ClickMarkerMobs calls DisableOversGOs, which sets
            // the field to null before the coroutine would read it.
            EnemyDatabaseEntry enemyCopy = enemyClickedInVegetablePage;
            ClickMarkerMobs();
            StartCoroutine(FindAndClickSlot(enemyCopy));
        }
    }
    
    /// <summary>
    /// Reverse jump from an enemy page to its attracted vegetable on the plant tab, copying the
    /// target for the same reason.
    /// </summary>
    public void ClickPlantIfPossible()
    {
        if (hasEnemyVegetableOver && vegetableClickedInMobPage != null)
        {
            VegetableDatabaseEntry vegCopy = vegetableClickedInMobPage;
            ClickMarkerVegetables();
            StartCoroutine(FindAndClickSlot(vegCopy));
        }
    }

    /// <summary>
    /// Selects the slot holding the given enemy in the mobs grid by comparing ids. It stops at the
    /// first match, and no match selects nothing.
    /// </summary>
    private IEnumerator FindAndClickSlot(EnemyDatabaseEntry enemy)
    {
        // A yield resumes no sooner than the next frame, so the slots destroyed by the rebuild
        // have already left the container. Real time is used because scaled time is frozen.
        yield return new WaitForSecondsRealtime(0.01f);
        
        foreach (Transform child in slotsEnemiesContainer)
        {
            var comp = child.gameObject.GetComponent<SlotVeggiepedia>();
            if (comp && comp.enemy.id == enemy.id)
            {
                comp.SelectThisSlot();
                break;
            }
        }
    }
    
    /// <summary>
    /// Vegetable version of FindAndClickSlot, matching by itemID in the plant container.
    /// </summary>
    private IEnumerator FindAndClickSlot(VegetableDatabaseEntry veg)
    {
        yield return new WaitForSecondsRealtime(0.01f);
        
        foreach (Transform child in slotsContainer)
        {
            var comp = child.gameObject.GetComponent<SlotVeggiepedia>();
            if (comp && comp.vegetable.itemID == veg.itemID)
            {
                comp.SelectThisSlot();
                break;
            }
        }
    }
    
    /// <summary>
    /// Selects the slot under the gamepad cursor, which the tab-cycling actions have just reset to
    /// [0,0]. The tab's grid must have at least one slot.
    /// </summary>
    private IEnumerator ClickFirstSlot()
    {
        yield return new WaitForSecondsRealtime(0.01f);
        
        matrix[_currentGamepadPositionRow, _currentGamepadPositionCol].gameObject.GetComponent<SlotVeggiepedia>().SelectThisSlot();
    }

    /// <summary>
    /// Hides all page and grid objects. Callers then show one grid.
    /// </summary>
    private void TurnOffAllObjects()
    {
        lockedVegGO.SetActive(false);
        infoVegGO.SetActive(false);
        infoDefenderGO.SetActive(false);
        infoBerryGO.SetActive(false);
        lockedEnemyGO.SetActive(false);
        infoEnemyGO.SetActive(false);
        lockedBossGO.SetActive(false);
        infoBossGO.SetActive(false);
        gridVeggiesGO.SetActive(false);
        gridEnemiesGO.SetActive(false);
        gridBossesGO.SetActive(false);
    }

    /// <summary>
    /// Handler for both close actions. Presses before _canClick turns true are dropped.
    /// </summary>
    private void CloseAction(InputAction.CallbackContext obj)
    {
        if (!_canClick) return;
        
        CloseVeggiepedia();
    }

    /// <summary>
    /// Brings each HUD back unless its fishing HUD is active, then deactivates this object.
    /// Deactivating runs OnDisable at once, which restores time scale, unbinds input and returns
    /// control.
    /// </summary>
    public void CloseVeggiepedia()
    {
        if (!GameController.HUD_Controller_Player.fishingHud.activeInHierarchy)
        {
            GameController.HUD_Controller_Player.ShowHUD();
        }

        if (GameController.coopPlayer != null && GameController.coopPlayer && !GameController.HUD_Controller_Coop.fishingHud.activeInHierarchy)
        {
            GameController.HUD_Controller_Coop.ShowHUD();
        }

        gameObject.SetActive(false);
        GameController.RegainControl();
    }
    
    /// <summary>
    /// Waits 0.05 s of real time before binding navigation, after Instantiate has built the first
    /// grid.
    /// </summary>
    private IEnumerator WaitForGamepadControls()
    {
        yield return new WaitForSecondsRealtime(0.05f);
        
        SetGamePadControls();
    }
    /// <summary>
    /// Binds the four direction actions, the two tab-cycling actions and the tips action, then
    /// places the cursor on the first slot. It needs matrix[0,0] to exist, so the grid must already
    /// hold a slot.
    /// </summary>
    public void SetGamePadControls()
    {
        _gamepadState = VeggiepediaGamepadState.Veggies;
        _currentGamepadPositionRow = 0;
        _currentGamepadPositionCol = 0;
        
        // Action names must match the player's action asset exactly. A missing action simply
        // leaves that control unbound.
        _upAction = _playerInputActions.actions.FirstOrDefault(x => x.name.Equals("Up"));
        _downAction = _playerInputActions.actions.FirstOrDefault(x => x.name.Equals("Down"));
        _rightAction = _playerInputActions.actions.FirstOrDefault(x => x.name.Equals("Right"));
        _leftAction = _playerInputActions.actions.FirstOrDefault(x => x.name.Equals("Left"));
        _rsAction = _playerInputActions.actions.FirstOrDefault(x => x.name.Equals("RS"));
        _lsAction = _playerInputActions.actions.FirstOrDefault(x => x.name.Equals("LS"));
        _yAction = _playerInputActions.actions.FirstOrDefault(x => x.name.Equals("Y"));

        if (_upAction != null)
        {
            _upAction.performed += UpAction;
            _upAction.Enable();
        }

        if (_downAction != null)
        {
            _downAction.performed += DownAction;
            _downAction.Enable();
        }

        if (_rightAction != null)
        {
            _rightAction.performed += RightAction;
            _rightAction.Enable();
        }

        if (_leftAction != null)
        {
            _leftAction.performed += LeftAction;
            _leftAction.Enable();
        }
        
        if (_rsAction != null)
        {
            _rsAction.performed += RsAction;
            _rsAction.Enable();
        }
        
        if (_lsAction != null)
        {
            _lsAction.performed += LsAction;
            _lsAction.Enable();
        }

        if (_yAction != null)
        {
            _yAction.performed += YAction;
            _yAction.Enable();
        }
        
        _currentGamepadPositionRow = 0;
        _currentGamepadPositionCol = 0;
        // Marks the first slot through the gamepad path and opens the close gate, even if
        // CanClickDelay is still waiting.
        matrix[_currentGamepadPositionRow, _currentGamepadPositionCol].PointerDownGamePad();
        _canClick = true;
    }

    /// <summary>
    /// Moves the cursor one row up with wrap-around and scrolls the list to keep it visible. A
    /// single-row grid ignores the press.
    /// </summary>
    private void UpAction(InputAction.CallbackContext obj)
    {
        if (rows == 1) return;

        matrix[_currentGamepadPositionRow, _currentGamepadPositionCol].gameObject.GetComponent<SlotVeggiepedia>().DeselectThisSlot();
        
        // Row 0 wraps to the last row.
        if (_currentGamepadPositionRow == 0)
        {
            _currentGamepadPositionRow = rows - 1;
        }
        else
        {
            _currentGamepadPositionRow--;
        }

        // Landing on an empty cell, which only happens in the last row, falls back to the row
        // above it, and one more row if that is empty too. For example, with six slots at [0,3],
        // up wraps to [1,3], which is empty, so the cursor returns to row 0.
        if (matrix[_currentGamepadPositionRow, _currentGamepadPositionCol] == null)
        {
            _currentGamepadPositionRow = rows - 2;

            if (matrix[_currentGamepadPositionRow, _currentGamepadPositionCol] == null)
            {
                _currentGamepadPositionRow--;
            }
        }
        matrix[_currentGamepadPositionRow, _currentGamepadPositionCol].PointerDownGamePad();
        tipsOn = false;
        // Only vertical moves scroll; Left and Right do not call this.
        SetPositionScroll(matrix[_currentGamepadPositionRow, _currentGamepadPositionCol].GetComponent<RectTransform>());
    }
    
    /// <summary>
    /// Moves one row down with wrap-around. A single-row grid ignores the press.
    /// </summary>
    private void DownAction(InputAction.CallbackContext obj)
    {
        if (rows == 1) return;
        
        matrix[_currentGamepadPositionRow, _currentGamepadPositionCol].gameObject.GetComponent<SlotVeggiepedia>().DeselectThisSlot();
        
        if (_currentGamepadPositionRow == rows - 1)
        {
            _currentGamepadPositionRow = 0;
        }
        else
        {
            _currentGamepadPositionRow++;
        }

        // An empty cell in the last row sends the cursor back to row 0. For example, with six
        // slots, down from [0,3] reaches the empty cell [1,3] and lands on [0,3].
        if (matrix[_currentGamepadPositionRow, _currentGamepadPositionCol] == null)
        {
            _currentGamepadPositionRow = 0;
        }
        matrix[_currentGamepadPositionRow, _currentGamepadPositionCol].PointerDownGamePad();
        tipsOn = false;
        SetPositionScroll(matrix[_currentGamepadPositionRow, _currentGamepadPositionCol].GetComponent<RectTransform>());
    }
    
    /// <summary>
    /// Moves one column left, wrapping to the last column. A single-column grid ignores the press.
    /// </summary>
    private void LeftAction(InputAction.CallbackContext obj)
    {
        if (cols == 1) return;
        
        matrix[_currentGamepadPositionRow, _currentGamepadPositionCol].gameObject.GetComponent<SlotVeggiepedia>().DeselectThisSlot();
        
        if (_currentGamepadPositionCol == 0)
        {
            _currentGamepadPositionCol = cols - 1;
        }
        else
        {
            _currentGamepadPositionCol--;
        }

        // Counts the filled cells so it can find where the partial last row ends.
        var totalCount = 0;
        foreach (var x in matrix)
        {
            if (x != null)
            {
                totalCount++;
            }
        }
        // An empty landing cell jumps to the last filled column, worked out as (count mod 4) − 1.
        // For example, six slots at [1,0] wrap to [1,3], which is empty, so 6 mod 4 − 1 gives
        // column 1.
        if (matrix[_currentGamepadPositionRow, _currentGamepadPositionCol] == null)
        {
            _currentGamepadPositionCol = (totalCount % 4) - 1;
        }
        
        matrix[_currentGamepadPositionRow, _currentGamepadPositionCol].PointerDownGamePad();
        tipsOn = false;
    }
    
    /// <summary>
    /// Moves one column right with wrap-around. An empty cell in a partial row sends the cursor
    /// back to column 0.
    /// </summary>
    private void RightAction(InputAction.CallbackContext obj)
    {
        if (cols == 1) return;
        
        matrix[_currentGamepadPositionRow, _currentGamepadPositionCol].gameObject.GetComponent<SlotVeggiepedia>().DeselectThisSlot();

        if (_currentGamepadPositionCol == cols - 1)
        {
            _currentGamepadPositionCol = 0;
        }
        else
        {
            _currentGamepadPositionCol++;
        }
        
        if (matrix[_currentGamepadPositionRow, _currentGamepadPositionCol] == null)
        {
            _currentGamepadPositionCol = 0;
        }
        
        matrix[_currentGamepadPositionRow, _currentGamepadPositionCol].PointerDownGamePad();
        tipsOn = false;
    }

    /// <summary>
    /// Right shoulder cycles forward through the tabs: plants, enemies, bosses, then plants again.
    /// Each tab switch rebuilds matrix before the cursor resets.
    /// </summary>
    private void RsAction(InputAction.CallbackContext obj)
    {
        switch (_gamepadState)
        {
            case VeggiepediaGamepadState.Veggies:
                ClickMarkerMobs();
                _gamepadState = VeggiepediaGamepadState.Enemies;
                _contentTransform = enemiesContentTransform;
                _scrollRectTransform = enemiesScrollRectTransform;
                break;
            
            case VeggiepediaGamepadState.Enemies:
                ClickMarkerBosses();
                _gamepadState = VeggiepediaGamepadState.Bosses;
                _contentTransform = bossesContentTransform;
                _scrollRectTransform = bossesScrollRectTransform;
                break;
            
            case VeggiepediaGamepadState.Bosses:
                ClickMarkerVegetables();
                _gamepadState = VeggiepediaGamepadState.Veggies;
                _contentTransform = veggiesContentTransform;
                _scrollRectTransform = veggiesScrollRectTransform;
                break;
        }

        // The cursor goes back to the top-left, and the selection is delayed to a later frame by
        // the coroutine.
        _currentGamepadPositionCol = 0;
        _currentGamepadPositionRow = 0;
        StartCoroutine(ClickFirstSlot());
    }

    /// <summary>
    /// Left shoulder cycles the other way: plants, bosses, enemies, then plants again.
    /// </summary>
    private void LsAction(InputAction.CallbackContext obj)
    {
        switch (_gamepadState)
        {
            case VeggiepediaGamepadState.Veggies:
                _gamepadState = VeggiepediaGamepadState.Bosses;
                _contentTransform = bossesContentTransform;
                _scrollRectTransform = bossesScrollRectTransform;
                ClickMarkerBosses();
                break;
            
            case VeggiepediaGamepadState.Enemies:
                ClickMarkerVegetables();
                _gamepadState = VeggiepediaGamepadState.Veggies;
                _contentTransform = veggiesContentTransform;
                _scrollRectTransform = veggiesScrollRectTransform;
                break;
            
            case VeggiepediaGamepadState.Bosses:
                ClickMarkerMobs();
                _gamepadState = VeggiepediaGamepadState.Enemies;
                _contentTransform = enemiesContentTransform;
                _scrollRectTransform = enemiesScrollRectTransform;
                break;
            
            // Only reachable if _gamepadState holds a value outside the three tabs.
            default:
                throw new ArgumentOutOfRangeException();
        }
        
        _currentGamepadPositionCol = 0;
        _currentGamepadPositionRow = 0;
        StartCoroutine(ClickFirstSlot());
    }

    /// <summary>
    /// Y opens the Over panels for the current page, or closes them if tipsOn says they are open.
    /// </summary>
    private void YAction(InputAction.CallbackContext obj)
    {
        if (tipsOn)
        {
            DisableTipsMoreInfo();
        }
        else
        {
            EnableTipsMoreInfo();
        }
    }

    /// <summary>
    /// Holds the close gate shut for 0.1 s of real time. Unscaled time is needed because
    /// Instantiate sets the time scale to zero.
    /// </summary>
    private IEnumerator CanClickDelay()
    {
        _canClick = false;
        
        yield return new WaitForSecondsRealtime(0.1f);
        
        _canClick = true;
    }

    /// <summary>
    /// Adjusts the active content rect's vertical offset so the newly selected slot stays in the
    /// viewport. Row 0 goes to the top, the last row jumps down by three slot heights, and other
    /// rows scroll by one step only when the slot falls outside the view.
    /// </summary>
    private void SetPositionScroll(RectTransform selectedRectTransform)
    {
        // The first row always resets the scroll to the top.
        if (_currentGamepadPositionRow == 0)
        {
            _contentTransform.anchoredPosition = new Vector2(_contentTransform.anchoredPosition.x, 0);
            return;
        }

        // The last row adds three slot heights to the current offset. For example, an offset of
        // 220 with 100-high slots becomes 520.
        if (_currentGamepadPositionRow == rows - 1)
        {
            _contentTransform.anchoredPosition = new Vector2(_contentTransform.anchoredPosition.x, (int) (_contentTransform.anchoredPosition.y + selectedRectTransform.rect.height * 3));
            return;
        }

        float selectedYPosition = Mathf.Abs(selectedRectTransform.anchoredPosition.y); // Is negative value
        float height = selectedRectTransform.rect.height; // Height of the selected rectTransform
        float maxSelectedYPosition = selectedYPosition + height; // Biggest possible value of the y position, the lowest point of the selected rectTransform.
        float currentYPosition = _contentTransform.anchoredPosition.y; // Position of the content rect transform in y axis to limitate the movement of the scroll rect.
        float maxYPosition = _contentTransform.anchoredPosition.y + _scrollRectTransform.rect.height; // Biggest possible value of the y position, the lowest point of the scroll rect.

        // Scroll down one step when the slot's lower edge passes the viewport's. For example, a
        // slot at y −300 and 100 high gives 400; an offset of 100 with a 250-high viewport gives
        // 350, so the offset becomes 100 + 100 + spacing 20 = 220.
        if (maxSelectedYPosition > maxYPosition)
        {
            _contentTransform.anchoredPosition = new Vector2(_contentTransform.anchoredPosition.x, (int)(_contentTransform.anchoredPosition.y + selectedRectTransform.rect.height + _contentTransform.GetComponent<UnityEngine.UI.GridLayoutGroup>().spacing.y));
        }
        else
        {
            // Scroll up only when the computed position is above the current offset. For example,
            // a slot at y −100 that is 100 high, with spacing 20, gives |−100 + 120| = 20, and an
            // offset of 220 is then lowered to 20.
            float verticalPosition = Mathf.Abs(selectedRectTransform.anchoredPosition.y +
                (selectedRectTransform.rect.height + _contentTransform.GetComponent<UnityEngine.UI.GridLayoutGroup>().spacing.y));

            if (verticalPosition < currentYPosition)
            {
                _contentTransform.anchoredPosition = new Vector2(_contentTransform.anchoredPosition.x, verticalPosition);
            }
        }
    }

    /// <summary>
    /// Returns whichever content rect _contentTransform points at to the top. Callers change that
    /// field themselves when they switch tabs.
    /// </summary>
    private void ResetScroll()
    {
        _contentTransform.anchoredPosition = new Vector2(_contentTransform.anchoredPosition.x, 0);
    }
}
