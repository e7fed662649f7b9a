/*
 * Drives one player's on-screen HUD. Each player, main or coop, owns one instance, which registers
 * itself on GameController; gameplay code then calls it to refresh bars, counters, notifications
 * and windows. Per-frame work happens only in Update, which counts down the dash and
 * secondary-attack overlays and runs a two-slider thirst/debt animation whose targets and
 * durations are set by UpdateThirstBar(int, bool). Short on-screen messages share one pattern: an
 * Enable method clears every running message through StopAllTextCoroutines, shows its own object,
 * and a coroutine hides it after SECONDS_TEXT_ON_SCREEN seconds. Opening a window or carnival
 * minigame hides the HUD holders, often removing player control, and the matching Close method
 * restores them; the day/night hold bar coordinates with the other player's HUD through
 * GameController.
 */
using System;
using System.Collections;
using System.Linq;
using System.Collections.Generic;
using Player;
using TMPro;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.InputSystem.Utilities;
using UnityEngine.SceneManagement;
using UnityEngine.Serialization;
using UnityEngine.UI;
using Database.Scripts;
using UnityEngine.EventSystems;
using static PlayerControls;
using ColorUtility = UnityEngine.ColorUtility;


/// <summary>
/// The serialized references are wired in the Unity inspector, and most methods dereference them
/// directly. Every field used by a method that gets called must therefore be assigned on the
/// prefab, or that call throws.
/// </summary>
public class HUD_Controller : MonoBehaviour
{
    /// <summary>
    /// seedContentGO is shown only while UpdateDayWeek sees day and is hidden at night. trapIcon
    /// replaces the secondary attack icon during the day.
    /// </summary>
    [Header("Day Only Objects")] 
    [SerializeField] public GameObject seedContentGO; 
    [SerializeField] public Sprite trapIcon;

    [Header("Night Only Objects")] 
    [SerializeField] public GameObject enemiesRemainingGO; 
    /// <summary>
    /// Toggled on by EnableAndPopulateBossBar and off by TurnOffAndResetBossBar; the boss rush bars
    /// use their own container instead.
    /// </summary>
    [SerializeField] public GameObject bossHPbarGO; 
    /// <summary>
    /// UpdateDayWeek activates this in both periods; only the icon on secondaryAttack changes
    /// between the trap icon and the attack sprite.
    /// </summary>
    [SerializeField] public GameObject secondaryAttackGO; 
    [SerializeField] public Sprite skillIcon;

    [Header("Level and XP Bar")] 
    public TextMeshProUGUI levelText; 
    /// <summary>
    /// UpdateXPbar writes a fraction of the current level here, 0 for an empty bar and 1 for a full
    /// one, rather than raw XP.
    /// </summary>
    public Slider xpBarSlider; 
    /// <summary>
    /// Parent for the '+N' labels created by PopupXPIncrease; each label destroys itself two
    /// seconds after it appears, so several can stack here.
    /// </summary>
    public Transform xpAmountContainer; 
    public TextMeshProUGUI xpAmountPFB; 
    
    [Header("Day and Week")] 
    public TextMeshProUGUI dayText; 
    public Image dayNightImage; 
    public GameObject goToNightGO; 
    /// <summary>
    /// UpdateDayWeek sets this to the go-to-night string during the day and the go-to-day string at
    /// night.
    /// </summary>
    public TextMeshProUGUI goToNightText;
    public Sprite daySprite; 
    public Sprite nightSprite;
    /// <summary>
    /// Its isHolding bool is true while the change-time button is held and goes false on cancel,
    /// completion or ResetHold.
    /// </summary>
    public Animator holdButton; 
    /// <summary>
    /// Progress of the change-time hold from 0 to 1. Both the forward and reverse coroutines start
    /// from its current value, so an interrupted hold resumes where it stopped instead of
    /// restarting.
    /// </summary>
    public Slider holdSlider; 
    /// <summary>
    /// In coop, this shows either the waiting message for the player who finished holding or the
    /// prompt telling this player which button to hold.
    /// </summary>
    public TextMeshProUGUI coopChangeTimeText;
    
    [Header("Thirst Bar")] 
    public GameObject thirstContainer; 
    public TextMeshProUGUI thirstText; 
    public TextMeshProUGUI debtText; 
    /// <summary>
    /// The thirst and debt bars each use two stacked sliders. On increases the Dark slider jumps to
    /// the target and the Anim slider climbs after it; on decreases the Anim slider drops and the
    /// Dark slider slides down after it, so the gap shows as an animated band. Thirst runs to 100,
    /// and the amount above 100 shows on the debt bar, written out of 20.
    /// </summary>
    public Slider thirstBarSliderAnim; 
    public Slider debtBarSliderAnim;
    /// <summary>
    /// Lit when thirst is 90 or more, which includes every value in debt.
    /// </summary>
    public GameObject debtGlowObject;
    /// <summary>
    /// The increase and decrease containers hold the '+N' and '-N' thirst popups;
    /// DestroyPopupThirst removes each one after two seconds.
    /// </summary>
    public Transform increaseThirstContainer; 
    public Transform decreaseThirstContainer; 
    public TextMeshProUGUI increaseThirstPFB; 
    public TextMeshProUGUI decreaseThirstPFB;
    public Slider thirstBarSliderDark;
    public Slider debtBarSliderDark;
    /// <summary>
    /// At most one of these flags is true at a time: each branch of UpdateThirstBar(int, bool) sets
    /// one and clears the other, and Update clears the active one once both bars land on their
    /// targets.
    /// </summary>
    private bool thirstIsGrowing = false;
    private bool thirstIsDecreasing = false;
    /// <summary>
    /// These fields mirror what the sliders should show, and Update compares them after truncating
    /// to int. All four start at 0, and UpdateThirstBar() treats that state, with no flag set, as
    /// never animated and copies the player's value straight into the sliders.
    /// </summary>
    private float currentSliderThirstAnimValue = 0f;
    private float currentSliderThirstDarkValue = 0f;
    
    private float currentSliderDebtAnimValue = 0f;
    private float currentSliderDebtDarkValue = 0f;
    
    [Header("UI Missions")] 
    public UIMissions uiMissions;
    
    [Header("Player")] 
    public PlayerController playerAssociated; 
    
    [Header("Cooldowns")] 
    public Image secondaryAttack; 
    public TextMeshProUGUI secondaryAttackText; 
    public GameObject secondaryAttackOverlay; 

    public Image dash; 
    public GameObject dashOverlay; 
    public TextMeshProUGUI dashText; 

    /// <summary>
    /// Remaining seconds on each cooldown. At 0, the default, Update takes the else branch every
    /// frame and keeps the overlay and text hidden.
    /// </summary>
    private float secondaryCooldown;
    private float dashCooldown;
    /// <summary>
    /// These flags are raised by UsedSecondaryAttack and UsedDash and cleared by Update when the
    /// countdown reaches 0.
    /// </summary>
    private bool startSecondaryCooldown = false;
    private bool startDashCooldown = false;
    
    public GameObject trapsLayoutGO;
    /// <summary>
    /// One square per possible trap slot. UpdateTrapsLayout shows as many squares as the player's
    /// trap limit and tints as many as there are placed traps.
    /// </summary>
    public List<Image> trap_squares;
    public Color trapPlacedColor;
    
    [Header("Enemies Remaining")] 
    public TextMeshProUGUI enemiesRemainingText;

    [Header("Boss HP Bar")] 
    public TextMeshProUGUI bossNameText;
    public Slider bossHPbarSlider;
    /// <summary>
    /// Holds the '-1' popups from DecreaseBossBarPopup, which reuses the thirst decrease prefab for
    /// them.
    /// </summary>
    public Transform decreaseBossHPContainer; 
    public Image bossCharImage;
    
    [Header("Boss Rush HP Bars")]
    public GameObject bossRush_barsContainer_GO;
    public GameObject bossRush_row2_GO;
    public GameObject bossRush_bar1_GO; 
    public TextMeshProUGUI bossRush_bar1_NameText; 
    public Slider bossRush_bar1_bossHPbarSlider;
    public Image bossRush_bar1_bossImage;
    
    public GameObject bossRush_bar2_GO; 
    public TextMeshProUGUI bossRush_bar2_NameText; 
    public Slider bossRush_bar2_bossHPbarSlider;
    public Image bossRush_bar2_bossImage;
    
    public GameObject bossRush_bar3_GO; 
    public TextMeshProUGUI bossRush_bar3_NameText; 
    public Slider bossRush_bar3_bossHPbarSlider;
    public Image bossRush_bar3_bossImage;
    
    public GameObject bossRush_bar4_GO; 
    public TextMeshProUGUI bossRush_bar4_NameText; 
    public Slider bossRush_bar4_bossHPbarSlider;
    public Image bossRush_bar4_bossImage;

    [Header("Item Collected Notification")] 
    public GameObject itemCollectedNotificationContainer;
    public GameObject itemCollectedNotificationPrefab;
    
    [Header("Quest Completed Notification")] 
    public GameObject questCompletedNotificationContainer;
    public GameObject questCompletedNotificationPrefab;
    public GameObject newQuestNotificationPrefab;
    public GameObject questUpdatedNotificationPrefab;
    
    [Header("Quests Window")] 
    public GameObject questOpenWindowTipGO;
    public Animator questWindowAnimator;
    public TextMeshProUGUI NoQuestsText;
    /// <summary>
    /// Five fixed quest slots, each with a goal, reward item and reward XP text. UpdateQuestWindow
    /// fills them in order and shows only as many slots as there are unfinished missions, at most
    /// five.
    /// </summary>
    public GameObject Quest01GO;  
    public TextMeshProUGUI QuestGoal01Text;  
    public TextMeshProUGUI QuestRewardItem01Text;
    public TextMeshProUGUI QuestRewardXP01Text;  

    public GameObject Quest02GO;  
    public TextMeshProUGUI QuestGoal02Text;  
    public TextMeshProUGUI QuestRewardItem02Text; 
    public TextMeshProUGUI QuestRewardXP02Text; 

    public GameObject Quest03GO; 
    public TextMeshProUGUI QuestGoal03Text;  
    public TextMeshProUGUI QuestRewardItem03Text;  
    public TextMeshProUGUI QuestRewardXP03Text; 

    public GameObject Quest04GO; 
    public TextMeshProUGUI QuestGoal04Text;  
    public TextMeshProUGUI QuestRewardItem04Text; 
    public TextMeshProUGUI QuestRewardXP04Text;  

    public GameObject Quest05GO;
    public TextMeshProUGUI QuestGoal05Text;  
    public TextMeshProUGUI QuestRewardItem05Text;
    public TextMeshProUGUI QuestRewardXP05Text;

    /// <summary>
    /// Mirrors the animator state so ToggleQuestWindow knows whether to set Show or Hide;
    /// CheckIfPlayerHasMissionsAndOpenQuestLog and CloseWithDelay keep it in step.
    /// </summary>
    public bool questWindowisOpen = false;

    /// <summary>
    /// Color for finished quest requirements. It is written into a TMP color tag through
    /// ToHtmlStringRGB, so only its RGB part is used and alpha is dropped.
    /// </summary>
    public Color questCompletedColor;

    [Header("Skill Tree")] 
    [SerializeField] public SkillTree skillTree;
    [SerializeField] public GameObject skillTreeNotif;
    [SerializeField] public LevelUpPopUp levelUpPopUp;

    [Header("Too Hungry Text")] 
    public GameObject tooHungryForActionText;
    /// <summary>
    /// Each message object is paired with a coroutine field. Non-null means the message is on
    /// screen and its hide timer is running; the Disable coroutine clears the field when the timer
    /// ends, and StopAllTextCoroutines stops and clears it early.
    /// </summary>
    private Coroutine tooHungryDisableCoroutine = null;

    [Header("No Water Icon")] 
    public GameObject noWaterIcon;
    private Coroutine noWaterDisableCoroutine = null;
    
    [Header("No Seeds Text")] 
    public GameObject noSeedsText;
    private Coroutine noSeedsDisableCoroutine = null;

    [Header("No More Drops Text")] 
    public GameObject noMoreDropsText;
    private Coroutine noMoreDropsDisableCoroutine = null;
    
    [Header("No More Enemies")] 
    public GameObject noMoreEnemiesText;
    private Coroutine noMoreEnemiesCoroutine = null;
    
    [Header("Cant Do That Yet")] 
    public GameObject cantdoThatYetText;
    private Coroutine cantDoThatYetCoroutine = null;
    
    [Header("House Bar")]
    public Slider houseHp;
    public Transform increaseHPhouseContainer;
    public TextMeshProUGUI increaseHPhousePFB;
    public TextMeshProUGUI decreaseHPhousePFB;
    
    [Header("Skill Points To Use")]
    public GameObject notificationSkill;
    /// <summary>
    /// Its isOn bool drives the unused-skill-point animation on the level display, set through
    /// AnimationSkillPointOnLevel.
    /// </summary>
    public Animator animatorLevel;
    
    [Header("New Items on Veggiepedia")]
    public GameObject notificationVeggiepedia;
    
    [Header("Alchemy Window")]
    public GameObject alchemyWindow;
    
    [Header("Boons Window")]
    public GameObject boonsWindow;
    
    [Header("Wardrobe Window")]
    public GameObject wardrobeWindow;
    
    [Header("Constructibles Window")]
    public ConstructibleWindow_Controller constructiblesWindow;
    
    [Header("Merchant Window")]
    public MerchantWindowController merchantWindow;

    /// <summary>
    /// This object must carry a FishingController; EnableFishingGame hands that controller the
    /// acting player and water orbit before activating the object.
    /// </summary>
    [Header("Fishing Game")]
    public GameObject fishingHud;
    /// <summary>
    /// Hidden while the fishing minigame runs and reactivated by DisableFishingGame.
    /// </summary>
    public List<GameObject> objectsToHideInFishingMinigame;
    
    [Header("Treasure Indicator")]
    public TreasureIndicator treasureIndicator;
    
    /// <summary>
    /// Handle of whichever hold coroutine is running, forward or reverse. Each starter stops it
    /// first, so the two never write the slider and the camera zoom in the same frame.
    /// </summary>
    public Coroutine holdDayNight;
    /// <summary>
    /// Last slider value written by the hold coroutines. In coop the other player's HUD reads it to
    /// tell whether both players have held to 1.
    /// </summary>
    private float valorHolded;
    
    [Header("Inv Full Text")] 
    public GameObject invFullText;
    private Coroutine invFullCoroutine = null;
    
    [Header("Composting Text")] 
    public GameObject compostText;
    private Coroutine compostCoroutine = null;
    
    [Header("No Materials Text")] 
    public GameObject noMaterialsText;
    private Coroutine noMaterialsCoroutine = null;
    
    [Header("Locked Text")] 
    public GameObject lockedText;
    private Coroutine lockedCoroutine = null;
    
    [Header("No More Soulstones")] 
    public GameObject noMoreSoulstonesText;
    private Coroutine noMoreSoulstonesCoroutine = null;
    
    [Header("Not Enough Tickets")] 
    public GameObject noCarnivalTicketsText;
    private Coroutine noCarnivalTicketsCoroutine = null;
    
    [Header("Not Enough Dark Crystals")] 
    public GameObject noDarkCrystalsText;
    private Coroutine noDarkCrystalsCoroutine = null;
    
    [Header("Carnival Boss Text")] 
    public GameObject carnivalBossText;
    private Coroutine carnivalBossCoroutine = null;
    
    [Header("Carnival Invite Wrong Day Text")] 
    public GameObject carnivalInviteWrongDayText;
    private Coroutine carnivalInviteWrongDayCoroutine = null;
    
    [Header("Carnival Invite Night Text")] 
    public GameObject carnivalInviteNightText;
    private Coroutine carnivalInviteNightCoroutine = null;
    
    [Header("Carnival Invite Already Has Portal Text")] 
    public GameObject carnivalInviteAlreadyHasPortalText;
    public GameObject carnivalInviteAlreadyHasBiomePortalText;
    /// <summary>
    /// Shared by the portal and biome portal messages, so only one timer for the two can run at
    /// once.
    /// </summary>
    private Coroutine carnivalInviteAlreadyHasPortalCoroutine = null;

    [Header("Hungry Warnings")] 
    public GameObject gettingHungryText;
    public GameObject gettingReallyHungryText;
    public GameObject gettingExtremelyHungryText;
    public GameObject almostFainted;
    public GameObject fainted;
    /// <summary>
    /// One coroutine covers all five hunger warnings. The phase passed to EnableHungryWarningText
    /// picks which warning is shown, and the same phase picks which one is hidden later.
    /// </summary>
    private Coroutine hungryWarningCoroutine = null;
    
    [Header("CantConsume")] 
    public GameObject cantConsumeText;
    private Coroutine cantConsumeCoroutine = null;
    
    [Header("Sun Rising")] 
    public GameObject sunRisingText;
    private Coroutine sunRisingCoroutine = null;
    
    [Header("GOs to Scale")] 
    public GameObject holderThirstGO;
    public GameObject holderHPBossGO;
    public GameObject holderSeedsGO;
    public GameObject holderLevelGO;
    public GameObject holderDayWeekGO;
    public GameObject holderTipsGO;
    public GameObject holderIconsCooldownsGO;
    public GameObject holderQuestsGO;
    
    [Header("Carnival MiniGames etc")] 
    public WheelOfFortuneController wheelOfFortune;
    public BroomRace broomRace;
    public CupMixer cupMixer;
    public Alpinista_Controller alpinista;
    public WackOmole wackOmole;
    public PlinkoController plinko;
    public TicketTradeWindow_Controller ticketTrade;
    public CarnivalBoxOpenRewards carnivalBoxOpenRewards;
    
    /// <summary>
    /// Control path endings that are drawn as TMP sprites. ActivateHoldingText takes the part of a
    /// binding path after '&gt;' (for '&lt;Gamepad&gt;/buttonSouth' that is '/buttonSouth'). When
    /// that part is listed here, it writes a sprite tag with that exact name; otherwise it uses the
    /// Input System display string.
    /// </summary>
    List<string> bindswithSprite = new List<string>()
    {
        "/buttonSouth",
        "/buttonWest",
        "/buttonNorth",
        "/buttonEast",
        "/leftShoulder",
        "/rightShoulder",
        "/leftTrigger",
        "/rightTrigger",
        "/rightStickPress",
        "/leftStickPress",
        "/dpad/down",
        "/dpad/left",
        "/dpad/right",
        "/dpad/up",
        "/select",
        "/start"
        
        
    };
    
    /// <summary>
    /// How long each on-screen message stays before its Disable coroutine hides it, in seconds.
    /// </summary>
    private const float SECONDS_TEXT_ON_SCREEN = 4.1f;

    //TO CONTROL THE THIRST
    private float pctTHIRST = -1f;
    /// <summary>
    /// Lerp endpoints and progress for the thirst leg of the animation. The -1 values only hold
    /// until UpdateThirstBar(int, bool) sets them; increases run pct up from 0 and decreases run it
    /// down from 1.
    /// </summary>
    private float startTHIRST = -1f;
    private float endTHIRST = -1f;
    
    //TO CONTROL THE DEBT
    private float pctDEBT = -1f;
    /// <summary>
    /// The same three values for the debt leg, set together with the thirst ones by
    /// UpdateThirstBar(int, bool).
    /// </summary>
    private float startDEBT = -1f;
    private float endDEBT = -1f;
    
    /// <summary>
    /// Seconds each leg takes for a full sweep of its pct, since Update adds or subtracts deltaTime
    /// divided by these. Both are reset to 1 when an animation finishes.
    /// </summary>
    private float timeTHIRST = 1f;
    private float timeDEBT;
    
    /// <summary>
    /// Item notifications on screen, oldest first. AddItemNotification and
    /// AddVeggiepediaNotification both add to this list and share its limit of three.
    /// </summary>
    [HideInInspector] public List<ItemNotification> listCurrentItems = new List<ItemNotification>();
    /// <summary>
    /// Quest notifications on screen, oldest first, capped at three by AddQuestNotification.
    /// </summary>
    [HideInInspector] public List<QuestNotification> listCurrentQuests = new List<QuestNotification>();

    /// <summary>
    /// Subscribes while enabled and unsubscribes in OnDisable, so a disabled or destroyed HUD is
    /// not called when GameController raises OnClassChanged.
    /// </summary>
    private void OnEnable()
    {
        GameController.OnClassChanged += ClassChanged;
    }

    private void OnDisable()
    {
        GameController.OnClassChanged -= ClassChanged;
    }

    private void Awake()
    {
        // Registers on GameController by role so the other HUD and gameplay code can reach it. The
        // coop HUD also fills its bars right away; for the main HUD, InitializeHUD is left to its
        // player's Start, as that method's summary states.
        if (playerAssociated.isCoopPlayer)
        {
            GameController.HUD_Controller_Coop = this;
            InitializeHUD();
        }
        else
            GameController.HUD_Controller_Player = this;
    }
    

    private void Start()
    {
       // The coop HUD initializes again and takes house HP from GameController.house. The main HUD
       // applies the saved HUD scale instead.
       if (playerAssociated.isCoopPlayer)
       {
           InitializeHUD();
           SetHouseBar(GameController.house.hp);
       }     
       else 
           SetSavedScaleHUD();
       
       // Invoke looks the method up by its name string, so renaming
       // CheckIfPlayerHasMissionsAndOpenQuestLog without changing this string makes the call do
       // nothing, with no compile error. The call runs one second after Start.
       Invoke("CheckIfPlayerHasMissionsAndOpenQuestLog", 1f);
    }

    void CheckIfPlayerHasMissionsAndOpenQuestLog()
    {
        // Opens the quest log only when GameController's mission list has entries. The content is
        // refreshed before the Show animation starts, so the window never appears with stale
        // slots.
        if (GameController.currentMissionsList.Count != 0)
        {
            UpdateQuestWindow();
            questWindowAnimator.SetBool("Hide", false);
            questWindowAnimator.SetBool("Show", true);
            questWindowisOpen = true;
        }
    }
    
    

    private void Update()
    {
        // The text shows the ceiling of the remaining time before the decrement, so 2.3 seconds
        // left reads '3'. Once the cooldown drops to 0 or below, the else branch hides overlay and
        // text and clears the start flag.
        if (startSecondaryCooldown && secondaryCooldown > 0)
        {
            secondaryAttackText.text = Math.Ceiling(secondaryCooldown).ToString();
            secondaryCooldown -= Time.deltaTime;
        } else if (secondaryCooldown <= 0)
        {
            startSecondaryCooldown = false;
            secondaryAttackOverlay.SetActive(false);
            secondaryAttackText.gameObject.SetActive(false);
            secondaryAttackText.text = "";
        }

        // Same countdown as the secondary attack, driven by UsedDash.
        if (startDashCooldown && dashCooldown > 0)
        {
            dashText.text = Math.Ceiling(dashCooldown).ToString();
            dashCooldown -= Time.deltaTime;
        }
        else if (dashCooldown <= 0)
        {
            startDashCooldown = false;
            dashOverlay.SetActive(false);
            dashText.gameObject.SetActive(false);
            dashText.text = "";
        }
        
        // Growing animation: the Anim sliders climb toward the Dark sliders, which
        // UpdateThirstBar(int, bool) already moved to the target. Thirst fills first; debt only
        // starts once the two thirst values match after truncation to int.
        if (thirstIsGrowing)
        {
            //For Thirst Value
            if((int)currentSliderThirstAnimValue < (int)currentSliderThirstDarkValue)
            {
                // pct advances by deltaTime/timeTHIRST, so with timeTHIRST at 0.5 this leg takes
                // half a second. Mathf.Lerp clamps pct to 0..1, so frames that overshoot stay
                // exactly at endTHIRST.
                pctTHIRST += Time.deltaTime / timeTHIRST;
                currentSliderThirstAnimValue = Mathf.Lerp(startTHIRST, endTHIRST, pctTHIRST);
                thirstBarSliderAnim.value = currentSliderThirstAnimValue;

                
                // When both bars have reached their targets, thirst snaps to the whole number and
                // the animation stops. When only thirst has arrived, both durations are set back
                // to one second and the debt leg runs on later frames.
                if ((int)currentSliderThirstAnimValue == (int)currentSliderThirstDarkValue &&
                    (int)currentSliderDebtAnimValue == (int)currentSliderDebtDarkValue)
                {
                    currentSliderThirstAnimValue = (int)currentSliderThirstDarkValue;
                    thirstIsGrowing = false;
                }
                else if((int)currentSliderThirstAnimValue == (int)currentSliderThirstDarkValue)
                {
                    currentSliderThirstAnimValue = (int)currentSliderThirstDarkValue;
                    timeDEBT = 1;
                    timeTHIRST = 1;
                }
            }
            //For Debt Value
            else if((int)currentSliderThirstAnimValue == (int)currentSliderThirstDarkValue 
                    && (int)currentSliderDebtAnimValue < (int)currentSliderDebtDarkValue)
            {
                // Debt leg, entered only after the thirst values match. It moves the debt Anim
                // slider from startDEBT toward endDEBT at deltaTime/timeDEBT per frame.
                pctDEBT += Time.deltaTime / timeDEBT;
                currentSliderDebtAnimValue = Mathf.Lerp(startDEBT, endDEBT, pctDEBT);
                debtBarSliderAnim.value = currentSliderDebtAnimValue;
                
                // Finished: the tracked debt value snaps to the whole target, growing stops, and
                // both durations return to 1.
                if((int)currentSliderDebtAnimValue == (int)currentSliderDebtDarkValue)
                {
                    currentSliderDebtAnimValue = (int)currentSliderDebtDarkValue;
                    thirstIsGrowing = false;
                    timeDEBT = 1;
                    timeTHIRST = 1;
                }
            }
        }
        else if (thirstIsDecreasing)
        {
            //For Debt Value
            if (Math.Floor(currentSliderDebtAnimValue) < Math.Floor(currentSliderDebtDarkValue))
            {
                // Decreasing animation: the Anim sliders were already dropped to the new value,
                // and the Dark sliders slide down to them, debt first and then thirst. pct runs
                // from 1 toward 0, and since start holds the new value and end the old one, the
                // Lerp walks from old to new.
                pctDEBT -= Time.deltaTime / timeDEBT;
                currentSliderDebtDarkValue = Mathf.Lerp(startDEBT, endDEBT, pctDEBT);
                // Below 1 the dark debt value snaps to 0, so the bar never ends on a sliver.
                if(currentSliderDebtDarkValue < 1)
                    currentSliderDebtDarkValue = 0;
                debtBarSliderDark.value = currentSliderDebtDarkValue;


                // The animation ends here only when thirst needs no change. Otherwise later frames
                // fall through to the thirst leg below once the debt values match.
                if (Math.Floor(currentSliderDebtAnimValue) == Math.Floor(currentSliderDebtDarkValue) &&
                    Math.Floor(currentSliderThirstAnimValue) == Math.Floor(currentSliderThirstDarkValue))
                {
                    debtBarSliderDark.value = (int)Math.Floor(currentSliderDebtDarkValue);
                    thirstIsDecreasing = false;
                    timeDEBT = 1;
                    timeTHIRST = 1;
                }
            }
            //For Thirst Value
            else if (Math.Floor(currentSliderThirstDarkValue) > Math.Floor(currentSliderThirstAnimValue))
            {
                // Example: startTHIRST 85, endTHIRST 100 and timeTHIRST 0.6. After 0.3 s, pct has
                // dropped from 1 to 0.5 and the dark bar sits at 92.5.
                pctTHIRST -= Time.deltaTime / timeTHIRST;
                currentSliderThirstDarkValue = Mathf.Lerp(startTHIRST, endTHIRST, pctTHIRST);
                thirstBarSliderDark.value = currentSliderThirstDarkValue;

                
                // Done: the dark thirst value and slider are floored to whole numbers to match the
                // Anim slider, the flag clears, and both durations return to 1.
                if (Math.Floor(currentSliderThirstAnimValue) == Math.Floor(currentSliderThirstDarkValue))
                {
                    currentSliderThirstDarkValue = (int)Math.Floor(currentSliderThirstAnimValue);
                    thirstBarSliderDark.value = (int)Math.Floor(currentSliderThirstDarkValue);
                    thirstIsDecreasing = false;
                    timeDEBT = 1;
                    timeTHIRST = 1;
                }
                
            }
            
        }
    }
    #region HUD Methods

    /// <summary>
    /// Public method just to call in the start <b>Start()</b> of the associated Player
    /// </summary>
    public void InitializeHUD()
    {
        // Pulls every bar and panel from current game state at once. The coop HUD runs this from
        // both Awake and Start; each step overwrites its UI rather than adding to it, so the
        // repeat leaves the same result.
        UpdateXPbar();
        UpdateDayWeek();
        UpdateThirstBar();
        UpdateQuestWindow();
        UpdateVeggiepediaNotif();

        // House HP maximum is 16 in Normal and 32 in any other mode. The current value is read
        // from the save.
        if (GameController.GameMode != GameMode.Normal)
        {
            houseHp.maxValue = 32;
            // The saved HP is written as is; a Unity Slider clamps its value to the 0..maxValue
            // range just set.
            houseHp.value = SaveStateBehaviour.instance.gameStateSave.gameStateSerializable.houseHp;
        }
        else
        {
            houseHp.maxValue = 16;
            houseHp.value = SaveStateBehaviour.instance.gameStateSave.gameStateSerializable.houseHp;
        }
    }

    /// <summary>
    /// HUD Method to run when the Class of the Player is updated in the GameController
    /// </summary>
    /// <param name="unlockedClass"></param>
    private void ClassChanged(bool unlockedClass)
    {
        // Runs on GameController.OnClassChanged; the bool argument is not read here. It redraws
        // the trap squares and the XP bar, which switches between player level and class level.
        UpdateTrapsLayout();
        UpdateXPbar();

        // Only the default class reports skill points to GameController. Any other class hides the
        // skill-point arrow and stops its animation.
        if (playerAssociated.playerInformation.currentClassType == ClassType.Default)
        {
            GameController.PlayerHasSkillPointToUse(playerAssociated.playerInformation.skillPoints != 0, playerAssociated.playerInformation);
        }
        else
        {
            NotificationSkillPoint(false);
            AnimationSkillPointOnLevel(false);
        }

        // At night the secondary slot shows the current attack's sprite, so a class switch at
        // night swaps it immediately. By day the slot keeps the trap icon set by UpdateDayWeek.
        if (GameController.currentTime == (int)TimePeriod.Night)
        {
            secondaryAttack.GetComponent<Image>().sprite = playerAssociated.playerCurrentSecondaryAttack.attackSprite;
        }
    }

    /// <summary>
    /// Update the XP bar considering the class
    /// </summary>
    public void UpdateXPbar()
    {
        if (playerAssociated.playerInformation.currentClassType == ClassType.Default)
        {
            // Default stores the remaining XP, so the level's total is remaining plus already
            // earned.
            int xpNextLevel = playerAssociated.playerInformation.experienceToNextLevel +
                              playerAssociated.playerInformation.experienceCurrentLevel;
            float currentXP = playerAssociated.playerInformation.experienceCurrentLevel;
            float currentXPNextLevel = xpNextLevel;

            levelText.text = playerAssociated.playerInformation.playerLevel.ToString();

            if (currentXPNextLevel == 0)
            {
                xpBarSlider.value = 0;
                return;
            }

            // Example: 70 earned and 30 to go gives 70 / 100 = 0.7. A zero total returns above
            // with an empty bar, so this division never sees 0.
            float pctToSlider = currentXP / currentXPNextLevel;

            xpBarSlider.value = pctToSlider;
        }
        else
        {
            // Other classes read level and XP from GameController and the per-level requirement
            // from the databases controller, keyed by class and current class level.
            int currentClassLevel =
                GameController.GetCurrentClassLevel(playerAssociated.playerInformation.currentClassType);
            int currentClassXp =
                GameController.GetCurrentClassCurrentExperience(playerAssociated.playerInformation.currentClassType);
            float xpNextLevel = GameController.databasesController.GetClassExperienceToNextLevel(
                playerAssociated.playerInformation.currentClassType, currentClassLevel);

            levelText.text = currentClassLevel.ToString();

            if (xpNextLevel == 0)
            {
                xpBarSlider.value = 0;
                return;
            }

            // currentClassXp is an int but xpNextLevel is a float, so this is float division: 45
            // of 150 gives 0.3, not 0.
            float pctToSlider = currentClassXp / xpNextLevel;

            xpBarSlider.value = pctToSlider;
        }
    }

    /// <summary>
    /// When player wins XP Animate the winning, this method increase the XP bar
    /// </summary>
    /// <param name="amount"></param>
    public void PopupXPIncrease(int amount)
    {
        // Each call spawns its own label, '+25' for an amount of 25, and a coroutine destroys it
        // after two seconds. Rapid gains stack several labels in the container.
        TextMeshProUGUI xpIncrease = Instantiate(xpAmountPFB, xpAmountContainer);
        xpIncrease.text = "+" + amount.ToString();
        StartCoroutine(DestroyPopupXPamount(xpIncrease.gameObject));
    }

    /// <summary>
    /// Destroys the Popup that shows XP +X
    /// </summary>
    /// <param name="go"></param>
    /// <returns></returns>
    private IEnumerator DestroyPopupXPamount(GameObject go)
    {
        yield return new WaitForSeconds(2f);
        Destroy(go);
    }

    /// <summary>
    /// Update the day and week in the UI
    /// </summary>
    public void UpdateDayWeek()
    {
        // Day within the week: day 10 in week 2 with DAYS_OF_THE_WEEK at 7 gives 10 - 7 = 3. The
        // [D] and [W] placeholders of the localized string receive the two numbers.
        int dayCounter = GameController.GetCurrentDay() - ((GameController.GetCurrentWeek() - 1) * GameController.DAYS_OF_THE_WEEK);
        dayText.text = GameStrings.GetUIString("HUD_DayWeek")
            .Replace("[D]", dayCounter.ToString())
            .Replace("[W]", GameController.GetCurrentWeek().ToString());
        
        // A currentTime of 0 is treated as day, and any other value as night.
        if (GameController.currentTime == 0)
        {
            dayNightImage.sprite = daySprite;
            goToNightText.text = GameStrings.GetUIString("HUD_GoNight");
            seedContentGO.SetActive(true);
            secondaryAttackGO.SetActive(true); 
            enemiesRemainingGO.SetActive(false);
            
            // By day the secondary slot shows the trap icon and the trap squares are visible. At
            // night the attack sprite takes the slot and the squares are hidden.
            secondaryAttack.GetComponent<Image>().sprite = trapIcon;
            trapsLayoutGO.SetActive(true);
        }
        else
        {
            dayNightImage.sprite = nightSprite;
            goToNightText.text = GameStrings.GetUIString("HUD_GoDay");
            seedContentGO.SetActive(false);
            secondaryAttackGO.SetActive(true);
            // The enemies counter is enabled at night only when enemies are scheduled. The day
            // branch always hides it.
            if (GameController.gameControllerBehaviour.enemiesForThisNight.Count != 0) enemiesRemainingGO.SetActive(true);
            
            secondaryAttack.GetComponent<Image>().sprite = playerAssociated.playerCurrentSecondaryAttack.attackSprite;
            trapsLayoutGO.SetActive(false);
        }
    }

    /// <summary>
    /// Starts the change day or night hold animation
    /// </summary>
    public void StartHoldAnimation()
    {
        // Stops whichever hold coroutine is running, including a reverse in progress, then starts
        // the forward one, which continues from the slider's current value.
        holdButton.SetBool("isHolding", true);
        
        if(holdDayNight!=null)
            StopCoroutine(holdDayNight);
        holdDayNight = StartCoroutine(DayHoldAnimation(GameController.holdTimeChangeTime));
    }

    /// <summary>
    /// Hold animation to present when player wants to cahnge day or night.
    /// Also supports coop, checks if the other player is doing the same thing
    /// To continue with the animation.
    /// </summary>
    /// <param name="time"></param>
    /// <returns></returns>
    private IEnumerator DayHoldAnimation(float time)

    {
        // pct starts at the slider's current value, so releasing and pressing again resumes
        // instead of restarting. It grows by deltaTime/time, so with a time of 2 a full hold from
        // empty takes two seconds.
        float pct = holdSlider.value;
        float start = 0;
        float end = 1;
        
        // Both cameras zoom from 30, or 40 at night, down to 15 in step with the slider, sharing
        // the same pct.
        float startCameraZoom = 30f;
        float endCameraZoom = 15f;
        
        if(GameController.currentTime == (int)TimePeriod.Night)
            startCameraZoom = 40f;
        
        // Loops until the slider reaches 1. Mathf.Lerp clamps pct, so the last frame writes
        // exactly 1 and the == 1 check below holds.
        while (holdSlider.value< 1)
        {
            pct += Time.deltaTime / time;
            holdSlider.value = Mathf.Lerp(start, end, pct);

            
            valorHolded = holdSlider.value;
            
            playerAssociated.playerCamera.orthographicSize = Mathf.Lerp(startCameraZoom, endCameraZoom, pct);
            playerAssociated.playerUICamera.orthographicSize = Mathf.Lerp(startCameraZoom, endCameraZoom, pct);

            yield return null;
        }

        // Alone, a full hold changes the time at once. In coop, the HUD that finishes second sees
        // the other's valorHolded at 1, changes the time and resets the partner's hold; the one
        // that finishes first shows the waiting text and asks the partner HUD to show its hold
        // prompt.
        if (valorHolded == 1)
        {
            if (GameController.coopPlayer == null)
            {
                ChangeTime();
            }
            else
            {
                if (playerAssociated.isCoopPlayer == true)
                {
                    if (GameController.HUD_Controller_Player.valorHolded == 1)
                    {
                        coopChangeTimeText.gameObject.SetActive(false);
                        ChangeTime();
                        GameController.HUD_Controller_Player.ResetHold();
                    }
                    else
                    {
                        coopChangeTimeText.text = GameStrings.GetUIString("HUD_Coop_ChangeTime_Waiting");
                        coopChangeTimeText.gameObject.SetActive(true);
                        GameController.HUD_Controller_Player.ActivateHoldingText();
                    }
                }
                else
                {
                    if (GameController.HUD_Controller_Coop.valorHolded == 1)
                    {
                        coopChangeTimeText.gameObject.SetActive(false);
                        ChangeTime();
                        GameController.HUD_Controller_Coop.ResetHold();
                    }
                    else
                    {
                        coopChangeTimeText.text = GameStrings.GetUIString("HUD_Coop_ChangeTime_Waiting");
                        coopChangeTimeText.gameObject.SetActive(true);
                        GameController.HUD_Controller_Coop.ActivateHoldingText();
                    }
                }

            }
        }
    }

    /// <summary>
    /// Clears this HUD's hold state through ResetHold. By the time this runs, the forward coroutine
    /// has already left its loop.
    /// </summary>
    private void ChangeTime()
    {
        ResetHold();
    }

    /// <summary>
    /// Reset the hold
    /// </summary>
    public void ResetHold()
    {
        // Called on this HUD and, in coop, on the partner's by DayHoldAnimation, so both sliders
        // and both valorHolded values return to 0 together.
        holdButton.SetBool("isHolding", false);
        holdSlider.value = 0;
        valorHolded = 0;
    }


    /// <summary>
    /// Activated the text for the gamepad in coop
    /// </summary>
    public void ActivateHoldingText()
    {
        // Finds the ChangeTime action on this player's PlayerInput and returns without changing
        // the text if no such action exists.
        var actionBtn = playerAssociated.GetComponent<PlayerInput>().actions.FirstOrDefault(x => x.name.Equals("ChangeTime"));

        if (actionBtn == null) return;

        var bindString = "";

        // Binding index 1 is read for gamepad players and index 0 otherwise, so the ChangeTime
        // action's bindings must keep that order.
        if (GameController.IsThisPlayerPlayingWithGamepad(playerAssociated))
        {
            // effectivePath.Split('>')[1] turns '<Gamepad>/dpad/up' into '/dpad/up', which is then
            // matched against bindswithSprite.
            if (bindswithSprite.Contains(actionBtn.bindings[1].effectivePath.Split('>')[1]))
            {
                bindString = "<sprite name=\"" + actionBtn.bindings[1].effectivePath.Split('>')[1] + "\">";
            }
            else
            {
                bindString = actionBtn.GetBindingDisplayString(1, out string device, out string controlPath,
                    InputBinding.DisplayStringOptions.DontIncludeInteractions);
            }
        }
        else
        {
            if (bindswithSprite.Contains(actionBtn.bindings[0].effectivePath.Split('>')[1]))
            {
                bindString = "<sprite name=\"" + actionBtn.bindings[0].effectivePath.Split('>')[1] + "\">";
            }
            else
            {
                bindString = actionBtn.GetBindingDisplayString(0, out string device, out string controlPath,
                    InputBinding.DisplayStringOptions.DontIncludeInteractions);
            }
        }

        // The prompt names the period to switch to: the night string while it is day, the day
        // string otherwise, with [X] replaced by the button text or sprite tag.
        coopChangeTimeText.text = GameController.currentTime == 0
            ? GameStrings.GetUIString("HUD_Coop_ChangeTime_Hold_Night").Replace("[X]", bindString)
            : GameStrings.GetUIString("HUD_Coop_ChangeTime_Hold_Day").Replace("[X]", bindString);
        coopChangeTimeText.gameObject.SetActive(true);
    }

    /// <summary>
    /// If the player doesnt complete the hold time, this coroutine will reverse the animation
    /// </summary>
    /// <param name="time"></param>
    /// <returns></returns>
    private IEnumerator DayHoldAnimationReturn(float time)
    {
        // Reverses from the current slider value at half speed. pct drops by deltaTime/(time*2),
        // so with a time of 2 a full bar takes four seconds to empty.
        float pct = holdSlider.value;
        float start = 0;
        float end = 1;
        
        // The zoom arguments are swapped in the Lerp below, so pct 1 still gives 15 and pct 0
        // gives 30, or 40 at night. The camera stays matched to the slider in both directions.
        float startCameraZoom = 15f;
        float endCameraZoom = 30f;
        
        if(GameController.currentTime == (int)TimePeriod.Night)
            endCameraZoom = 40f;
        
        while (holdSlider.value > 0)
        {
            pct -= Time.deltaTime /(time* 2);
            holdSlider.value = Mathf.Lerp(start, end, pct);
            
            valorHolded = holdSlider.value;
            
            
            playerAssociated.playerCamera.orthographicSize = Mathf.Lerp(endCameraZoom, startCameraZoom, pct);
            playerAssociated.playerUICamera.orthographicSize = Mathf.Lerp(endCameraZoom, startCameraZoom, pct);
            
            yield return null;
        }
    }

    /// <summary>
    /// Cancel the hold, starting the reverse animation
    /// </summary>
    public void CancelHoldAnimation()
    {
        // Starts the reverse from wherever the forward hold stopped. It clears the coop prompt on
        // this HUD and, in coop, on the partner's, since either could be showing one.
        holdButton.SetBool("isHolding", false);
     
        if(holdDayNight!=null)
            StopCoroutine(holdDayNight);
        holdDayNight = StartCoroutine(DayHoldAnimationReturn(GameController.holdTimeChangeTime));
        
        coopChangeTimeText.gameObject.SetActive(false);
        if (GameController.coopPlayer == null) return;
        if (playerAssociated.isCoopPlayer == true)
        {
            GameController.HUD_Controller_Player.coopChangeTimeText.gameObject.SetActive(false);
        }
        else
        {
            GameController.HUD_Controller_Coop.coopChangeTimeText.gameObject.SetActive(false);
        }
        
    }

    /// <summary>
    /// Animates the zoom to night or day
    /// </summary>
    public void CompletedHoldAnimation()
    {
        // Hands the camera to its Animator and sets GoToNight true when the current period is
        // night and false otherwise. The hold coroutine is stopped so it no longer writes
        // orthographicSize.
        playerAssociated.playerCamera.GetComponent<Animator>().enabled = true;
        holdButton.SetBool("isHolding", false);
     
        if(holdDayNight!=null)
            StopCoroutine(holdDayNight);

        if (GameController.currentTime == (int)TimePeriod.Night)
        {
            playerAssociated.playerCamera.GetComponent<Animator>().SetBool("GoToNight", true);
        }
        else
        {
            playerAssociated.playerCamera.GetComponent<Animator>().SetBool("GoToNight", false);
        }
        
        coopChangeTimeText.gameObject.SetActive(false);
        if (GameController.coopPlayer == null) return;
        if (playerAssociated.isCoopPlayer == true)
        {
            GameController.HUD_Controller_Player.coopChangeTimeText.gameObject.SetActive(false);
        }
        else
        {
            GameController.HUD_Controller_Coop.coopChangeTimeText.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Update the thirst
    /// </summary>
    public void UpdateThirstBar()
    {
        // Refreshes texts and glow on every call. The sliders are written only when all four
        // tracked values are 0 and no animation flag is set, which is the state before the first
        // animated update; otherwise Update owns the sliders.
        if (playerAssociated.playerInformation.GetCurrentThirstForBlood() > 100)
        {
            // Example: thirst 115 shows '100/100' and '15/20', with the glow on.
            int valueDebt = playerAssociated.playerInformation.GetCurrentThirstForBlood() - 100;
            
            debtGlowObject.SetActive(true);

            thirstText.text = "100/100";
            debtText.text = valueDebt + "/20";
            
            
            
            if (currentSliderThirstAnimValue == 0 && currentSliderThirstDarkValue == 0 &&
                currentSliderDebtAnimValue == 0 && currentSliderDebtDarkValue == 0 &&
                !thirstIsDecreasing && !thirstIsGrowing)
            {
                thirstBarSliderAnim.value = 100;
                thirstBarSliderDark.value = 100;
                    
                debtBarSliderAnim.value = valueDebt;
                debtBarSliderDark.value = valueDebt;
            }
        }
        else
        {
            // At 100 or below, the glow switches on from 90 and the debt text reads '0/20'.
            if (playerAssociated.playerInformation.GetCurrentThirstForBlood() >= 90)
            {
                debtGlowObject.SetActive(true);
            }
            else
            {
                debtGlowObject.SetActive(false);
            }
            
            thirstText.text = playerAssociated.playerInformation.GetCurrentThirstForBlood().ToString() + "/100";
            debtText.text = "0/20";

            
            if (currentSliderThirstAnimValue == 0 && currentSliderThirstDarkValue == 0 &&
                currentSliderDebtAnimValue == 0 && currentSliderDebtDarkValue == 0 &&
                !thirstIsDecreasing && !thirstIsGrowing)
            {
                thirstBarSliderAnim.value = playerAssociated.playerInformation.GetCurrentThirstForBlood();
                thirstBarSliderDark.value = playerAssociated.playerInformation.GetCurrentThirstForBlood();
                    
                debtBarSliderAnim.value = 0;
                debtBarSliderDark.value = 0;
            }
            
            
            
            
        }
    }

    /// <summary>
    /// Update the thirst with an animation
    /// </summary>
    /// <param name="value"></param>
    /// <param name="isIncreasing"></param>
    public void UpdateThirstBar(int value, bool isIncreasing)
    {
        // A zero or negative value skips the animation and popup; the texts are still refreshed by
        // the call at the end. The player's thirst must already hold the new total, since every
        // branch reads it as the target.
        if (value > 0)
        {
            if (isIncreasing)
            {
                // An increase that reaches debt: the Dark sliders jump to 100 and to the debt
                // amount, the Anim sliders keep their on-screen values, and Update fills thirst
                // and then debt.
                if (playerAssociated.playerInformation.GetCurrentThirstForBlood() > 100)
                {
                    thirstBarSliderDark.value = 100;
                    currentSliderThirstDarkValue = 100;
                    
                    int valueDebt =  playerAssociated.playerInformation.GetCurrentThirstForBlood() - 100;
                    debtBarSliderDark.value = valueDebt;
                    currentSliderDebtDarkValue = valueDebt;
                    
                    
                    #region Thirst Values
                    currentSliderDebtAnimValue = debtBarSliderAnim.value;
                    currentSliderThirstAnimValue = thirstBarSliderAnim.value;

                    pctDEBT = 0;
                    startDEBT = currentSliderDebtAnimValue;
                    endDEBT = valueDebt;

                    pctTHIRST = 0;
                    startTHIRST = currentSliderThirstAnimValue;
                    endTHIRST = 100;

                    // Time split: with Anim thirst at 80 and new thirst 110, valueDebt is 10 over
                    // a 30-point climb, so timeDEBT = 10/30 ≈ 0.33 and timeTHIRST ≈ 0.67. When
                    // thirst is already full, only the debt leg runs, with timeDEBT 1.
                    if (currentSliderThirstAnimValue == 100)
                    {
                        timeDEBT = 1;
                    }
                    else
                    {
                        float timeCalculateDEBT =
                            valueDebt / (playerAssociated.playerInformation.GetCurrentThirstForBlood() -
                                         currentSliderThirstAnimValue);
                        timeDEBT = timeCalculateDEBT;
                        timeTHIRST = 1 - timeCalculateDEBT;
                    }
                    #endregion
                    
                    thirstIsDecreasing = false;
                    thirstIsGrowing = true;
                }
                else
                {
                    // An increase that stays at 100 or below: only the thirst leg runs, from the
                    // Anim slider's position to the new value in one second, and both debt sliders
                    // and their tracked values are cleared.
                    thirstBarSliderDark.value =  playerAssociated.playerInformation.GetCurrentThirstForBlood();
                    currentSliderThirstDarkValue = playerAssociated.playerInformation.GetCurrentThirstForBlood();

                    currentSliderThirstAnimValue = thirstBarSliderAnim.value;
                    currentSliderDebtAnimValue = debtBarSliderAnim.value;
                    

                    debtBarSliderAnim.value = 0;
                    debtBarSliderDark.value = 0;
                    
                    currentSliderDebtAnimValue = 0;
                    currentSliderDebtDarkValue = 0;
                    
                    #region Thirst Values

                    pctTHIRST = 0;
                    startTHIRST = currentSliderThirstAnimValue;
                    endTHIRST = currentSliderThirstDarkValue;
                    
                    timeTHIRST = 1;
                    #endregion
                    
                    thirstIsDecreasing = false;
                    thirstIsGrowing = true;
                }
                
                // The popup shows the amount passed in, '+5' for a value of 5, not the resulting
                // total.
                TextMeshProUGUI thirstIncrease = Instantiate(increaseThirstPFB, increaseThirstContainer);
                thirstIncrease.text = "+" + value.ToString();
                StartCoroutine(DestroyPopupThirst(thirstIncrease.gameObject));
            }
            else
            {
                // A decrease while still in debt: thirst stays full, the debt Anim slider drops to
                // the new amount at once, and the debt Dark slider slides down from its old value
                // over one second.
                if (playerAssociated.playerInformation.GetCurrentThirstForBlood() > 100)
                {
                    thirstBarSliderAnim.value = 100;
                    thirstBarSliderDark.value = 100;
                    currentSliderThirstAnimValue = 100;
                    currentSliderThirstDarkValue = 100;

                    int valueDebt =  playerAssociated.playerInformation.GetCurrentThirstForBlood() - 100;
                    debtBarSliderAnim.value = valueDebt;
                    currentSliderDebtAnimValue = valueDebt;
                    currentSliderDebtDarkValue = debtBarSliderDark.value;
                    
                    #region DEbt Values

                    pctDEBT = 1;
                    startDEBT = valueDebt;
                    endDEBT = currentSliderDebtDarkValue;
                    timeDEBT = 1;
                    
                    #endregion
                    thirstIsGrowing = false;
                    thirstIsDecreasing = true;
                }
                else
                {
                    // A decrease to 100 or below: the Anim sliders drop at once, with debt going
                    // to 0, and the Dark sliders drain from their old values, debt first.
                    thirstBarSliderAnim.value = playerAssociated.playerInformation.GetCurrentThirstForBlood();
                    currentSliderThirstAnimValue = playerAssociated.playerInformation.GetCurrentThirstForBlood();
                    currentSliderThirstDarkValue = thirstBarSliderDark.value;
                    currentSliderDebtDarkValue = debtBarSliderDark.value;
                    
                    debtBarSliderAnim.value = 0;
                    currentSliderDebtAnimValue = 0;

                    #region Debt Values
                    pctDEBT = 1;
                    startDEBT = 0;
                    endDEBT = currentSliderDebtDarkValue;
                    #endregion

                    #region Thirst Animation
                    pctTHIRST = 1;
                    startTHIRST = currentSliderThirstAnimValue;
                    endTHIRST = currentSliderThirstDarkValue;
                    
                    // Example: with old debt 10 and new thirst 85, timeTHIRST = 15/25 = 0.6 and
                    // timeDEBT = 0.4, so debt drains in 0.4 s and thirst then in 0.6 s. With no
                    // old debt, the thirst leg gets the whole second.
                    if (currentSliderDebtDarkValue == 0)
                    {
                        timeTHIRST = 1;
                    }
                    else
                    {
                        float timeCalculateTHIRST =
                            (100 - playerAssociated.playerInformation.GetCurrentThirstForBlood()) /
                            (currentSliderDebtDarkValue + 100f - playerAssociated.playerInformation.GetCurrentThirstForBlood());
                            
                        
                        timeTHIRST = timeCalculateTHIRST;
                        timeDEBT = 1 - timeCalculateTHIRST;
                    }
                    #endregion

                    thirstIsGrowing = false;
                    thirstIsDecreasing = true;
                }
                
                TextMeshProUGUI thirstdecrease = Instantiate(decreaseThirstPFB, decreaseThirstContainer);
                thirstdecrease.text = "-" + value.ToString();
                StartCoroutine(DestroyPopupThirst(thirstdecrease.gameObject));
            }
        }

        // Refreshes texts and glow in every case. Its slider writes are skipped while an animation
        // flag is set, so this call does not disturb the animation just started.
        UpdateThirstBar();
    }

    /// <summary>
    /// Destroys the popups that show Health Changed
    /// </summary>
    /// <param name="go"></param>
    /// <returns></returns>
    private IEnumerator DestroyPopupThirst(GameObject go)
    {
        yield return new WaitForSeconds(2f);
        Destroy(go);
    }

    /// <summary>
    /// Creates a item notification
    /// </summary>
    /// <param name="item"></param>
    public void AddItemNotification(InventoryItem item)
    {
        // Entries without an item are left out of the search, and the list is reversed so the
        // newest notification of a matching kind is found first.
        var itemNotifications = listCurrentItems.FindAll(x => x.item != null);

        itemNotifications.Reverse();
        
        // A match needs the same item type plus, for currencies, dark crystals, resources and
        // bait, the same resource type, or for vegetables and seeds, the same vegetable. Loot
        // boxes, carnival invitations, boxes and tickets match on type alone. Any other type never
        // matches and always gets a new notification.
        var notFound =  itemNotifications.Find(x => x.item.itemType == item.itemType &&
            ((x.item.itemType == InventoryItem.ItemType.Currency &&
              x.item.resourceType == item.resourceType)
            || (x.item.itemType == InventoryItem.ItemType.DarkCrystal &&
                x.item.resourceType == item.resourceType)
            || (x.item.itemType == InventoryItem.ItemType.Resource &&
                x.item.resourceType == item.resourceType)
            || (x.item.itemType == InventoryItem.ItemType.Vegetable &&
                x.item.vegetable == item.vegetable)
            || (x.item.itemType == InventoryItem.ItemType.Seed &&
                x.item.vegetable == item.vegetable)
            || (x.item.itemType == InventoryItem.ItemType.Bait &&
                x.item.resourceType == item.resourceType)
            || x.item.itemType == InventoryItem.ItemType.LootBox
            || x.item.itemType == InventoryItem.ItemType.CarnivalInvitation
            || x.item.itemType == InventoryItem.ItemType.CarnivalBox
            || x.item.itemType == InventoryItem.ItemType.CarnivalTicket));

        // The test on notFound is false when Find returned nothing. A match that has already
        // started hiding is not reused, and a new notification is created instead.
        if (notFound && !notFound.isAlreadyHiding)
        {
            notFound.IncreaseAmount(item.amount);
        }
        else
        {
            //ONLY SHOWS 3 NOTIFICATIONS AT TIME
            if (listCurrentItems.Count == 3)
            {
                // At three entries, the oldest is told to destroy itself and removed from the list
                // before the new one is added, so no more than three are listed.
                StartCoroutine(listCurrentItems[0].DestroyNow());
                listCurrentItems.RemoveAt(0);
            }

            GameObject notificationGO =
                Instantiate(itemCollectedNotificationPrefab, itemCollectedNotificationContainer.transform);

            // PopulateInfo receives this HUD along with the item, so the notification can call
            // back into it.
            notificationGO.GetComponent<ItemNotification>().PopulateInfo(item, this);

            listCurrentItems.Add(notificationGO.GetComponent<ItemNotification>());
        }
    }

    /// <summary>
    /// Diferrent function from item notification buut also loads a single notificaion
    /// </summary>
    public void AddVeggiepediaNotification()
    {
        //ONLY SHOWS 3 NOTIFICATIONS AT TIME
        if (listCurrentItems.Count == 3)
        {
            // Same three-entry limit as item notifications, using the same list and prefab; only
            // the content comes from PopulateInfoVeggiepedia.
            StartCoroutine(listCurrentItems[0].DestroyNow());
            listCurrentItems.RemoveAt(0);
        }

        GameObject notificationGO =
        Instantiate(itemCollectedNotificationPrefab, itemCollectedNotificationContainer.transform);

        notificationGO.GetComponent<ItemNotification>().PopulateInfoVeggiepedia(this);

        listCurrentItems.Add(notificationGO.GetComponent<ItemNotification>());
    }

    /// <summary>
    /// Update quest , New Quest, or Quest completed
    /// </summary>
    /// <param name="id_Quest"></param>
    /// <param name="state"></param> 1 - New Quest , 3 - Quest completed, 2 - Quest updated
    public void AddQuestNotification(int id_Quest, int state)
    {
        //ONLY SHOWS 3 NOTIFICATIONS AT TIME
        if (listCurrentQuests.Count == 3)
        {
            // The oldest notification is evicted even when state matches none of the cases below,
            // in which case nothing new is added.
            StartCoroutine(listCurrentQuests[0].DestroyNow());
            listCurrentQuests.RemoveAt(0);
        }

        GameObject notificationGO;

        // States 1, 2 and 3 select the new, updated and completed prefabs. All three share one
        // container and the same list.
        switch (state)
        {
            default://DefaultMission
                break;
            case 1://New Mission
                notificationGO =
                    Instantiate(newQuestNotificationPrefab, questCompletedNotificationContainer.transform);
                notificationGO.GetComponent<QuestNotification>().PopulateInfo(id_Quest, this);
                listCurrentQuests.Add(notificationGO.GetComponent<QuestNotification>());
                break;
            case 2://Quest Updated
                notificationGO =
                    Instantiate(questUpdatedNotificationPrefab, questCompletedNotificationContainer.transform);
                notificationGO.GetComponent<QuestNotification>().PopulateInfo(id_Quest, this);
                listCurrentQuests.Add(notificationGO.GetComponent<QuestNotification>());
                break;
            case 3://Mission completed
                notificationGO =
                    Instantiate(questCompletedNotificationPrefab, questCompletedNotificationContainer.transform);
                notificationGO.GetComponent<QuestNotification>().PopulateInfo(id_Quest, this);
                listCurrentQuests.Add(notificationGO.GetComponent<QuestNotification>());
                break;
        }
    }

    /// <summary>
    /// Toggle the quest window
    /// </summary>
    public void ToggleQuestWindow()
    {
        // Content is refreshed only when opening, so the list is current each time the window
        // becomes visible.
        if (questWindowisOpen == true)
        {
            questWindowAnimator.SetBool("Show", false);
            questWindowAnimator.SetBool("Hide", true);
            questWindowisOpen = false;
        }
        else
        {
            UpdateQuestWindow();
            questWindowAnimator.SetBool("Hide", false);
            questWindowAnimator.SetBool("Show", true);
            questWindowisOpen = true;
        }
    }

    /// <summary>
    /// Forcing close of the quest window when content updates
    /// </summary>
    public void ForceCloseQuestWindow()
    {
        StartCoroutine(CloseWithDelay());
    }

    private IEnumerator CloseWithDelay()
    {
        // After 0.1 s, resets the window's first child to its local origin, plays Hide, and
        // refreshes the content while the window is closed.
        yield return new WaitForSeconds(0.1f);
        questWindowAnimator.gameObject.transform.GetChild(0).GetComponent<RectTransform>().localPosition = Vector3.zero;
        questWindowAnimator.SetBool("Show", false);
        questWindowAnimator.SetBool("Hide", true);
        
        
        questWindowisOpen = false;
        UpdateQuestWindow();
    }

    /// <summary>
    /// Update the quest window, also resizes the UI
    /// </summary>
    public void UpdateQuestWindow()
    {
        // Lists only the missions GameController reports as not completed. With none, the
        // no-quests text is shown and sized, and all five slots are hidden.
        var currentMissions = GameController.GetMissionsNotCompleted();

        if (currentMissions.Count == 0)
        {
            NoQuestsText.gameObject.SetActive(true);
            GameController.Fix_Size_For_Content(NoQuestsText.gameObject);
            
            Quest01GO.SetActive(false);
            Quest02GO.SetActive(false);
            Quest03GO.SetActive(false);
            Quest04GO.SetActive(false);
            Quest05GO.SetActive(false);
        }
        else
        {
            NoQuestsText.gameObject.SetActive(false);

            // Each pass fills slot i+1, shows slots 1 to i+1 and hides the rest, so the final pass
            // leaves exactly as many slots visible as there are missions. With more than five
            // missions, indexes 5 and above match no case and only five are shown.
            for (int i = 0; i < currentMissions.Count; i++)
            {
                switch (i)
                {
                    case 0:
                        UpdateUiTexts(QuestGoal01Text, QuestRewardItem01Text, QuestRewardXP01Text, currentMissions,
                            i);
                        GameController.Fix_Size_For_Content(QuestGoal01Text.gameObject);
                        GameController.Fix_Size_For_Content(Quest01GO.gameObject);
                        Quest01GO.SetActive(true);
                        Quest02GO.SetActive(false);
                        Quest03GO.SetActive(false);
                        Quest04GO.SetActive(false);
                        Quest05GO.SetActive(false);
                        break;
                    case 1:
                        UpdateUiTexts(QuestGoal02Text, QuestRewardItem02Text, QuestRewardXP02Text, currentMissions,
                            i);
                        GameController.Fix_Size_For_Content(QuestGoal02Text.gameObject);
                        GameController.Fix_Size_For_Content(Quest02GO.gameObject);
                        Quest01GO.SetActive(true);
                        Quest02GO.SetActive(true);
                        Quest03GO.SetActive(false);
                        Quest04GO.SetActive(false);
                        Quest05GO.SetActive(false);
                        break;
                    case 2:
                        UpdateUiTexts(QuestGoal03Text, QuestRewardItem03Text, QuestRewardXP03Text, currentMissions,
                            i);
                        GameController.Fix_Size_For_Content(QuestGoal03Text.gameObject);
                        GameController.Fix_Size_For_Content(Quest03GO.gameObject);
                        Quest01GO.SetActive(true);
                        Quest02GO.SetActive(true);
                        Quest03GO.SetActive(true);
                        Quest04GO.SetActive(false);
                        Quest05GO.SetActive(false);
                        break;
                    case 3:
                        UpdateUiTexts(QuestGoal04Text, QuestRewardItem04Text, QuestRewardXP04Text, currentMissions,
                            i);
                        GameController.Fix_Size_For_Content(QuestGoal04Text.gameObject);
                        GameController.Fix_Size_For_Content(Quest04GO.gameObject);
                        Quest01GO.SetActive(true);
                        Quest02GO.SetActive(true);
                        Quest03GO.SetActive(true);
                        Quest04GO.SetActive(true);
                        Quest05GO.SetActive(false);
                        break;
                    case 4:
                        UpdateUiTexts(QuestGoal05Text, QuestRewardItem05Text, QuestRewardXP05Text, currentMissions,
                            i);
                        GameController.Fix_Size_For_Content(QuestGoal05Text.gameObject);
                        GameController.Fix_Size_For_Content(Quest05GO.gameObject);
                        Quest01GO.SetActive(true);
                        Quest02GO.SetActive(true);
                        Quest03GO.SetActive(true);
                        Quest04GO.SetActive(true);
                        Quest05GO.SetActive(true);
                        break;
                }
            }
        }
    }

    /// <summary>
    /// Update all the UI components in the quest window, runs through a copy of the Quest save
    /// </summary>
    /// <param name="questGoal"></param>
    /// <param name="questRewardItem"></param>
    /// <param name="questRewardXp"></param>
    /// <param name="currentMissions"></param>
    /// <param name="position"></param>
    private void UpdateUiTexts(TextMeshProUGUI questGoal, TextMeshProUGUI questRewardItem, TextMeshProUGUI questRewardXp,
        List<MissionSerializable> currentMissions, int position)
    {
        // Looks the mission up by id and leaves all three texts untouched if the database has no
        // entry.
        var missionInfo = GameController.databasesController.GetMissionById(currentMissions[position].id);

        if (missionInfo == null) return;
        // The goal text is rebuilt from scratch, one line per request, with "\r\n" before every
        // request after the first.
        questGoal.text = "";

        // Tutorial missions use each request's own localized string, with [X] replaced by the
        // progress as '(c/n) '. Other missions build the sentence from the action type below.
        if (missionInfo.tutorialMission)
        {

            foreach (var request in missionInfo.missionRequest)
            {
                // Requests are skipped entirely when the save holds no countAction list. When it
                // holds fewer counts than requests, the extra requests add only their line break.
                if (currentMissions[position].countAction != null)
                {
                    if (missionInfo.missionRequest.IndexOf(request) != 0)
                        questGoal.text += "\r\n";

                    // Progress for request k is countAction[k]. The request counts as done once
                    // the count reaches the amount asked, for example 3 of 3.
                    if (currentMissions[position].countAction.Count > missionInfo.missionRequest.IndexOf(request))
                    {
                        int currentCount = currentMissions[position].countAction[missionInfo.missionRequest.IndexOf(request)];
                        int neededCount = request.amountRequested;
                        bool isMissionDone = currentCount >= neededCount;

                        if (isMissionDone)
                        {
                            // Finished requests are wrapped in a TMP tag like <color=#RRGGBB>,
                            // closed after the line's text.
                            questGoal.text += "<color="+"#" + ColorUtility.ToHtmlStringRGB(questCompletedColor)+">";
                        }

                        var stringKey = GameStrings.GetUIString(request.questStringIdentifier);
                    
                        questGoal.text += "> " + (stringKey.Replace("[X]",
                            "(" + currentCount + "/" + neededCount + ") "));

                        if (isMissionDone)
                        {
                            questGoal.text += "</color>";
                        }
                    }   
                }
            }
        }
        else
        {
            foreach (var request in missionInfo.missionRequest)
            {
                if (currentMissions[position].countAction != null)
                {
                    if (missionInfo.missionRequest.IndexOf(request) != 0)
                        questGoal.text += "\r\n";

                    if (currentMissions[position].countAction.Count > missionInfo.missionRequest.IndexOf(request))
                    {
                        int currentCount = currentMissions[position].countAction[missionInfo.missionRequest.IndexOf(request)];
                        int neededCount = request.amountRequested;
                        bool isMissionDone = currentCount >= neededCount;

                        if (isMissionDone)
                        {
                            questGoal.text += "<color="+"#" + ColorUtility.ToHtmlStringRGB(questCompletedColor)+">";
                        }
                            

                        var actionString = "";

                        // Maps the action type to a localized sentence. For actions tied to a
                        // vegetable, the [X] placeholder receives its localized name; Deliver also
                        // fills [Y] with a character name.
                        switch (request.missionActionType)
                        {
                            case MissionActionType.Plant:
                                if (request.vegetablesRequested)
                                    actionString = GameStrings.GetUIString("QuestRequirementPlantWithVeg")
                                        .Replace("[X]", GameStrings.GetUIString(request.vegetablesRequested.itemName));
                                else
                                    actionString = GameStrings.GetUIString("QuestRequirementPlantNoVeg");
                                break;
                            case MissionActionType.Water:
                                if (request.vegetablesRequested)
                                    actionString = GameStrings.GetUIString("QuestRequirementWaterWithVeg")
                                        .Replace("[X]", GameStrings.GetUIString(request.vegetablesRequested.itemName));
                                else
                                    actionString = GameStrings.GetUIString("QuestRequirementWaterNoVeg");
                                break;
                            case MissionActionType.Harvest:
                                if (request.vegetablesRequested)
                                    actionString = GameStrings.GetUIString("QuestRequirementHarvestWithVeg")
                                        .Replace("[X]", GameStrings.GetUIString(request.vegetablesRequested.itemName));
                                else
                                    actionString = GameStrings.GetUIString("QuestRequirementHarvestNoVeg");
                                break;
                            // Gather looks up the plant's name by appending 'Plant' to the
                            // vegetable's item name key.
                            case MissionActionType.GatherSeedFromBush:
                                if (request.vegetablesRequested)
                                    actionString = GameStrings.GetUIString("QuestRequirementGatherWithVeg")
                                        .Replace("[X]",
                                            GameStrings.GetUIString(request.vegetablesRequested.itemName + "Plant"));
                                else
                                    actionString = GameStrings.GetUIString("QuestRequirementGatherNoVeg");
                                break;
                            case MissionActionType.PrepareField:
                                actionString = GameStrings.GetUIString("QuestRequirementPrepare");
                                break;
                            case MissionActionType.CleanField:
                                actionString = GameStrings.GetUIString("QuestRequirementClean");
                                break;
                            case MissionActionType.Deliver:
                                if (request.vegetablesRequested)
                                    actionString = GameStrings.GetUIString("QuestRequirementDeliverWithVeg")
                                        .Replace("[X]", GameStrings.GetUIString(request.vegetablesRequested.itemName))
                                        .Replace("[Y]", GameStrings.GetCharacterName("FrankandSteinName"));
                                else
                                    actionString = GameStrings.GetUIString("QuestRequirementDeliverNoVeg")
                                        .Replace("[Y]", GameStrings.GetCharacterName("FrankandSteinName"));
                                break;
                            case MissionActionType.CollectWater:
                                actionString = GameStrings.GetUIString("QuestRequirementCollectWater");
                                break;
                            case MissionActionType.EmbraceTheNight:
                                actionString = GameStrings.GetUIString("QuestRequirementEmbraceTheNight");
                                break;
                            case MissionActionType.ConsumeAVegetable:
                                if (request.vegetablesRequested)
                                    actionString = GameStrings.GetUIString("QuestRequirementConsumeWithVeg")
                                        .Replace("[X]", GameStrings.GetUIString(request.vegetablesRequested.itemName));
                                else
                                    actionString = GameStrings.GetUIString("QuestRequirementConsumeNoVeg");
                                break;
                            case MissionActionType.EmbraceTheDay:
                                actionString = GameStrings.GetUIString("QuestRequirementEmbraceTheDay");
                                break;
                            // Collect names the requested item by its type: seeds append 'Seed' to
                            // the vegetable key, and resources and bait pick a fixed key per kind.
                            // Any kind not listed leaves itemName empty, so [X] is replaced by
                            // nothing.
                            case MissionActionType.Collect:
                                var itemName = "";
                                switch (request.item.itemType)
                                {
                                    case InventoryItem.ItemType.Seed:
                                        itemName = GameStrings.GetUIString(request.item.vegetable.itemName + "Seed");
                                        break;
                                    case InventoryItem.ItemType.Vegetable:
                                        itemName = GameStrings.GetUIString(request.item.vegetable.itemName);
                                        break;
                                    case InventoryItem.ItemType.Resource:
                                        switch (request.item.resourceType)
                                        {
                                            case InventoryItem.ResourceType.Water:
                                                itemName = GameStrings.GetUIString("WaterItem");
                                                break;
                                            case InventoryItem.ResourceType.Wood:
                                                itemName = GameStrings.GetUIString("WoodItem");
                                                break;
                                            case InventoryItem.ResourceType.Plank:
                                                itemName = GameStrings.GetUIString("PlankItem");
                                                break;
                                            case InventoryItem.ResourceType.SoulPlank:
                                                itemName = GameStrings.GetUIString("SoulPlankItem");
                                                break;
                                            case InventoryItem.ResourceType.Stone:
                                                itemName = GameStrings.GetUIString("StoneItem");
                                                break;
                                            case InventoryItem.ResourceType.Brick:
                                                itemName = GameStrings.GetUIString("BrickItem");
                                                break;
                                            case InventoryItem.ResourceType.SoulBrick:
                                                itemName = GameStrings.GetUIString("SoulBrickItem");
                                                break;
                                            case InventoryItem.ResourceType.SoulDust:
                                                itemName = GameStrings.GetUIString("SoulDustItem");
                                                break;
                                            case InventoryItem.ResourceType.SoulScrap:
                                                itemName = GameStrings.GetUIString("SoulScrapItem");
                                                break;
                                        }

                                        break;
                                    case InventoryItem.ItemType.Currency:
                                        itemName = GameStrings.GetUIString("CurrencyItem");
                                        break;
                                    case InventoryItem.ItemType.Bait:
                                        switch (request.item.resourceType)
                                        {
                                            case InventoryItem.ResourceType.CommonBait:
                                                itemName = GameStrings.GetUIString("BaitItemCommon");
                                                break;
                                            case InventoryItem.ResourceType.UncommonBait:
                                                itemName = GameStrings.GetUIString("BaitItemUncommon");
                                                break;
                                            case InventoryItem.ResourceType.RareBait:
                                                itemName = GameStrings.GetUIString("BaitItemRare");
                                                break;
                                        }

                                        break;
                                }

                                actionString = GameStrings.GetUIString("QuestRequirementCollectItem")
                                    .Replace("[X]", itemName);
                                break;
                            case MissionActionType.OpenChest:
                                actionString = GameStrings.GetUIString("QuestRequirementOpenChest");
                                break;
                            case MissionActionType.ReleaseSouls:
                                actionString = GameStrings.GetUIString("QuestRequirementReleaseSoulsNoEnemy");
                                break;
                            case MissionActionType.FishSomething:
                                actionString = GameStrings.GetUIString("QuestRequirementFish");
                                break;
                            case MissionActionType.Dig:
                                actionString = GameStrings.GetUIString("QuestRequirementDig");
                                break;
                            case MissionActionType.HarvestAnything:
                                actionString = GameStrings.GetUIString("QuestRequirementHarvestNoVeg");
                                break;
                            case MissionActionType.PlantAnything:
                                actionString = GameStrings.GetUIString("QuestRequirementPlantNoVeg");
                                break;
                            case MissionActionType.Survive7Days:
                                actionString = GameStrings.GetUIString("QuestRequirementSurvive7Days");
                                break;
                            case MissionActionType.Survive3Days:
                                actionString = GameStrings.GetUIString("QuestRequirementSurvive3Days");
                                break;
                            case MissionActionType.Craft:
                                actionString = GameStrings.GetUIString("QuestRequirementCraftItem")
                                    .Replace("[X]", request.item.GetName());
                                break;
                            case MissionActionType.BuildBlueprint:
                                actionString = GameStrings.GetUIString("QuestRequirementBuildBlueprints");
                                break;
                        }

                        // Non-tutorial lines always end with the progress after the sentence, so a
                        // request at 2 of 5 ends in ' (2/5) '.
                        questGoal.text +=
                            "> " + actionString + " (" + currentCount + "/" + neededCount + ") ";
                        
                        if (isMissionDone)
                        {
                            questGoal.text += "</color>";
                        }
                    }
                }
            }
        }

        // The reward text is rebuilt on each call; only InventoryItem and Experience rewards are
        // written, and other reward types add nothing.
        questRewardItem.text = "";

        foreach (var reward in missionInfo.rewards)
        {
            if (reward.rewardType == RewardType.InventoryItem)
            {
                // The inventory reward at list position 1 gets the prefix '- ', and inventory
                // rewards at any other position get ' + '.
                if (missionInfo.rewards.IndexOf(reward) == 1)
                {
                    questRewardItem.text += "- ";
                }
                else
                {
                    questRewardItem.text += " + ";
                }

                // Each entry is the localized name plus ' x' and the amount, such as ' x4'.
                // Resource or bait kinds not listed append nothing after the prefix.
                switch (reward.inventoryType)
                {
                    case InventoryItem.ItemType.Seed:
                        questRewardItem.text += GameStrings.GetUIString(reward.vegetable.itemName + "Seed") + " x" +
                                                reward.amount;
                        break;
                    case InventoryItem.ItemType.Vegetable:
                        questRewardItem.text += GameStrings.GetUIString(reward.vegetable.itemName) + " x" + reward.amount;
                        break;
                    case InventoryItem.ItemType.Resource:
                        if (reward.resourceType == InventoryItem.ResourceType.Water)
                            questRewardItem.text += GameStrings.GetUIString("WaterItem") + " x" + reward.amount;
                        else if (reward.resourceType == InventoryItem.ResourceType.Wood)
                            questRewardItem.text += GameStrings.GetUIString("WoodItem") + " x" + reward.amount;
                        else if (reward.resourceType == InventoryItem.ResourceType.Stone)
                            questRewardItem.text += GameStrings.GetUIString("StoneItem") + " x" + reward.amount;
                        else if (reward.resourceType == InventoryItem.ResourceType.Plank)
                            questRewardItem.text += GameStrings.GetUIString("PlankItem") + " x" + reward.amount;
                        else if (reward.resourceType == InventoryItem.ResourceType.SoulPlank)
                            questRewardItem.text += GameStrings.GetUIString("SoulPlankItem") + " x" + reward.amount;
                        else if (reward.resourceType == InventoryItem.ResourceType.Brick)
                            questRewardItem.text += GameStrings.GetUIString("BrickItem") + " x" + reward.amount;
                        else if (reward.resourceType == InventoryItem.ResourceType.SoulBrick)
                            questRewardItem.text += GameStrings.GetUIString("SoulBrickItem") + " x" + reward.amount;
                        else if (reward.resourceType == InventoryItem.ResourceType.SoulDust)
                            questRewardItem.text += GameStrings.GetUIString("SoulDustItem") + " x" + reward.amount;
                        else if (reward.resourceType == InventoryItem.ResourceType.SoulScrap)
                            questRewardItem.text += GameStrings.GetUIString("SoulScrapItem") + " x" + reward.amount;
                        break;
                    case InventoryItem.ItemType.Currency:
                        questRewardItem.text += GameStrings.GetUIString("CurrencyItem") + " x" + reward.amount;
                        break;
                    case InventoryItem.ItemType.DarkCrystal:
                        questRewardItem.text += GameStrings.GetUIString("DarkCrystalItem") + " x" + reward.amount;
                        break;
                    case InventoryItem.ItemType.Bait:
                        if (reward.resourceType == InventoryItem.ResourceType.CommonBait)
                            questRewardItem.text += GameStrings.GetUIString("BaitItemCommon") +
                                                    " x" + reward.amount;
                        else if (reward.resourceType == InventoryItem.ResourceType.UncommonBait)
                            questRewardItem.text += GameStrings.GetUIString("BaitItemUncommon") +
                                                    " x" + reward.amount;
                        else if (reward.resourceType == InventoryItem.ResourceType.RareBait)
                            questRewardItem.text += GameStrings.GetUIString("BaitItemRare") +
                                                    " x" + reward.amount;

                        break;
                }
            }
            else if (reward.rewardType == RewardType.Experience)
            {
                // Written only when the mission has an Experience reward; the text reads '- ', the
                // amount and the localized XP label.
                questRewardXp.text = "- " + reward.amount + GameStrings.GetUIString("HUD_XP");
            }
        }
    }

    /// <summary>
    /// Activate and populate the Enemies remaining section
    /// </summary>
    /// <param name="maxEnemies"></param>
    public void EnableAndPopulateEnemiesRemaining(int maxEnemies)
    {
        // A count of 0 leaves the counter hidden and its text unchanged.
        if(maxEnemies == 0)
            return;
        
        enemiesRemainingText.text = GameStrings.GetUIString("HUD_EnemiesRemaining") + ": " + maxEnemies.ToString();
        enemiesRemainingGO.SetActive(true);
    }

    /// <summary>
    /// Update the enemies remaining
    /// </summary>
    /// <param name="currentKilled"></param>
    /// <param name="maxEnemies"></param>
    public void UpdateEnemiesRemaining(int currentKilled, int maxEnemies, bool sandrhinoIsAlive)
    {
        // Example: with 10 enemies, 10 killed and Sandrhino dead, the count is 0 and the counter
        // hides; with Sandrhino alive it stays up and reads 1. An overkill such as 12 of 10 is
        // clamped to 0 only when Sandrhino is dead; while it lives, the counter still reads 1.
        int enemiesRemaining = maxEnemies - currentKilled;
        if (enemiesRemaining <= 0 && !sandrhinoIsAlive)
        {
            enemiesRemaining = 0;
            HideEnemiesRemainingAndShowGoToDay();
        }

        if (sandrhinoIsAlive && enemiesRemaining <= 0)
            enemiesRemainingText.text = GameStrings.GetUIString("HUD_EnemiesRemaining") + ": " + 1.ToString();
        else
            enemiesRemainingText.text = GameStrings.GetUIString("HUD_EnemiesRemaining") + ": " + enemiesRemaining.ToString();
    }

    /// <summary>
    /// Hides and resets the enemies remaining section
    /// </summary>
    public void HideEnemiesRemainingAndShowGoToDay()
    {
        // Only hides the counter and keeps its text, unlike TurnOffAndResetEnemiesRemaining, which
        // also clears the text.
        enemiesRemainingGO.SetActive(false);
    }

    /// <summary>
    /// Hides and reset the enemies remaining section
    /// </summary>
    public void TurnOffAndResetEnemiesRemaining()
    {
        enemiesRemainingGO.SetActive(false);
        enemiesRemainingText.text = "";
    }

    /// <summary>
    /// Enables and populate the bos hp HUD section for a single boss
    /// </summary>
    /// <param name="boss"></param>
    /// <param name="isHog"></param>
    public void EnableAndPopulateBossBar(EnemyDatabaseEntry boss, bool isHog = false)
    {
        // Works on the single boss bar. The locals alias its slider, name text and holder, so the
        // code below reads the same as the boss rush variant.
        var bossSlider = bossHPbarSlider;
        var bossNameTmp = bossNameText;
        var hpBarGO = bossHPbarGO;

        bossCharImage.sprite = boss.bossBarSprite;
        
        // The HP multiplier grows with the week: half the week number, at least 1, so weeks 1 and
        // 2 give 1 and week 5 gives 2.5. Boss rush uses the full week number instead, so week 3
        // there gives 3.
        float weekCountDynamicHp = GameController.currentWeek / 2f;

        if (weekCountDynamicHp <= 1)
            weekCountDynamicHp = 1;
        
        if (GameController.GameMode == GameMode.BossRush)
            weekCountDynamicHp = GameController.currentWeek;
        

        if (isHog)
        {
            // Hog variants use hogBaseHealth and hogName and skip the Sandrhino and ElCapitan
            // overrides below. Example: hogBaseHealth 30 in week 5 gives CeilToInt(75) = 75.
            bossSlider.maxValue = Mathf.CeilToInt(boss.hogBaseHealth * weekCountDynamicHp);
            bossSlider.minValue = 0;
            bossSlider.value = Mathf.CeilToInt(boss.hogBaseHealth * weekCountDynamicHp);

            bossNameTmp.text = GameStrings.GetCharacterName(boss.hogName);
        }
        else
        {
            bossSlider.maxValue = Mathf.CeilToInt(boss.baseHealth * weekCountDynamicHp);
            bossSlider.minValue = 0;
            bossSlider.value = Mathf.CeilToInt(boss.baseHealth * weekCountDynamicHp);

            bossNameTmp.text = GameStrings.GetCharacterName(boss.enemyName);
            
            if (boss.bossName == Boss.Sandrhino)
            {
                // Sandrhino's total is four tiers of 1, 2, 4 and 8 parts, sized 1/4, 1/8, 1/16 and
                // 1/32 of the scaled health, each part rounded up. With baseHealth 40 and a
                // multiplier of 1, that is 10 + 2·5 + 4·3 + 8·2 = 48, more than the plain 40
                // because of the rounding.
                int calcSandrhinoHP =  Mathf.CeilToInt(0.25f * boss.baseHealth * weekCountDynamicHp) +
                                       (2 * Mathf.CeilToInt(0.125f * boss.baseHealth * weekCountDynamicHp) )+
                                       ( 4 *  Mathf.CeilToInt(0.0625f * boss.baseHealth * weekCountDynamicHp) )+
                                       ( 8 *  Mathf.CeilToInt(0.03125f * boss.baseHealth * weekCountDynamicHp));

                bossSlider.maxValue = calcSandrhinoHP; 
                    
                    
                bossSlider.value = calcSandrhinoHP;
            }
            else if (boss.bossName == Boss.ElCapitan)
            {
                // ElCapitan ignores the week multiplier and shows its base health.
                bossSlider.maxValue = boss.baseHealth; 
                bossSlider.value = boss.baseHealth;
            }
        }

        hpBarGO.SetActive(true);
    }

    /// <summary>
    /// Update Boss hp bar
    /// </summary>
    /// <param name="currentHP"></param>
    public void UpdateBossBar(int currentHP)
    {
        // Writes the raw HP; the slider clamps it to 0..maxValue.
        bossHPbarSlider.value = currentHP;
    }

    /// <summary>
    /// Create a animation of decrease for boss show in the HUD, on the boss bar
    /// </summary>
    public void DecreaseBossBarPopup()
    {
        // Always shows '-1', reusing the thirst decrease prefab in the boss container, and also
        // refreshes the thirst texts.
        TextMeshProUGUI thirstdecrease = Instantiate(decreaseThirstPFB, decreaseBossHPContainer);
        thirstdecrease.text = "-" + 1.ToString();
        StartCoroutine(DestroyPopupBossHP(thirstdecrease.gameObject));
        UpdateThirstBar();
    }

    /// <summary>
    /// Destroys the popups that show Health Changed
    /// </summary>
    /// <param name="go"></param>
    /// <returns></returns>
    private IEnumerator DestroyPopupBossHP(GameObject go)
    {
        yield return new WaitForSeconds(2f);
        Destroy(go);
    }

    /// <summary>
    /// Resets the boss hp bar
    /// </summary>
    public void TurnOffAndResetBossBar()
    {
        // Hides the bar and restores a neutral 0..100 range with value 0 until the next boss
        // populates it.
        bossHPbarGO.SetActive(false);
        bossHPbarSlider.maxValue = 100;
        bossHPbarSlider.minValue = 0;
        bossHPbarSlider.value = 0;
    }

    /// <summary>
    /// Activate and enable boss hp bar for BOSS RUSH
    /// </summary>
    /// <param name="boss1"></param>
    /// <param name="boss2"></param>
    /// <param name="boss3"></param>
    /// <param name="boss4"></param>
    /// <param name="isHog1"></param>
    /// <param name="isHog2"></param>
    /// <param name="isHog3"></param>
    /// <param name="isHog4"></param>
    public void EnableAndPopulateMultipleBossBars(EnemyDatabaseEntry boss1 = null, EnemyDatabaseEntry boss2 = null, EnemyDatabaseEntry boss3 = null,
        EnemyDatabaseEntry boss4 = null, bool isHog1 = false, bool isHog2 = false, bool isHog3 = false, bool isHog4 = false)
    {
        // Null bosses are skipped. Row 2 starts hidden and is shown as soon as boss 2, 3 or 4 is
        // given; the individual bar objects are only switched on here, never off.
        bossRush_barsContainer_GO.SetActive(true);
        bossRush_row2_GO.SetActive(false);
        
        if (boss1 != null)
        {
            bossRush_bar1_GO.SetActive(true);
            PopulateBarBossRush(boss1, 1, isHog1);
        }

        // boss2 goes to bar 3 and boss3 to bar 2. UpdateBossBarMultiple and
        // TurnOffAndResetMultipleBossBars use the same swap, so all three must change together if
        // the layout changes.
        if (boss2 != null)
        {
            bossRush_bar3_GO.SetActive(true);
            PopulateBarBossRush(boss2, 3, isHog2);
            bossRush_row2_GO.SetActive(true);
        }
        
        if (boss3 != null)
        {
            bossRush_bar2_GO.SetActive(true);
            PopulateBarBossRush(boss3, 2, isHog3);
            bossRush_row2_GO.SetActive(true);
        }
        
        if (boss4 != null)
        {
            bossRush_bar4_GO.SetActive(true);
            PopulateBarBossRush(boss4, 4, isHog4);
            bossRush_row2_GO.SetActive(true);
        }
    }

    /// <summary>
    /// Populate the boss bar
    /// </summary>
    /// <param name="boss"></param>
    /// <param name="bar"></param>
    /// <param name="isHog"></param>
    private void PopulateBarBossRush(EnemyDatabaseEntry boss, int bar, bool isHog)
    {
        // Picks the slider, name and image of bar 1 to 4. Any other number leaves them null, and
        // the first write below would then throw.
        Slider bossSlider = null;
        TextMeshProUGUI bossNameTmp = null;
        Image bossBarSpriteImage = null;


        switch (bar)
        {
            case 1:
                bossSlider = bossRush_bar1_bossHPbarSlider;
                bossNameTmp = bossRush_bar1_NameText;
                bossBarSpriteImage = bossRush_bar1_bossImage;
                break;
            case 2:
                bossSlider = bossRush_bar2_bossHPbarSlider;
                bossNameTmp = bossRush_bar2_NameText;
                bossBarSpriteImage = bossRush_bar2_bossImage;
                break;
            case 3:
                bossSlider = bossRush_bar3_bossHPbarSlider;
                bossNameTmp = bossRush_bar3_NameText;
                bossBarSpriteImage = bossRush_bar3_bossImage;
                break;
            case 4:
                bossSlider = bossRush_bar4_bossHPbarSlider;
                bossNameTmp = bossRush_bar4_NameText;
                bossBarSpriteImage = bossRush_bar4_bossImage;
                break;
        }
        
        // Same week multiplier as the single bar: half the week number, at least 1, or the full
        // week number in boss rush.
        float weekCountDynamicHp = GameController.currentWeek / 2f;

        if (weekCountDynamicHp <= 1)
            weekCountDynamicHp = 1;
        
        if (GameController.GameMode == GameMode.BossRush)
            weekCountDynamicHp = GameController.currentWeek;
        

        if (isHog)
        {
            bossSlider.maxValue = Mathf.CeilToInt(boss.hogBaseHealth * weekCountDynamicHp);
            bossSlider.minValue = 0;
            bossSlider.value = Mathf.CeilToInt(boss.hogBaseHealth * weekCountDynamicHp);

            bossNameTmp.text = GameStrings.GetCharacterName(boss.hogName);
        }
        else
        {
            bossSlider.maxValue = Mathf.CeilToInt(boss.baseHealth * weekCountDynamicHp);
            bossSlider.minValue = 0;
            bossSlider.value = Mathf.CeilToInt(boss.baseHealth * weekCountDynamicHp);

            bossNameTmp.text = GameStrings.GetCharacterName(boss.enemyName);
        }

        bossBarSpriteImage.sprite = boss.bossBarSprite;
        
        // Unlike EnableAndPopulateBossBar, the Sandrhino and ElCapitan overrides here apply even
        // when isHog is set.
        if (boss.bossName == Boss.Sandrhino)
        {
            int calcSandrhinoHP =  Mathf.CeilToInt(0.25f * boss.baseHealth * weekCountDynamicHp) +
                                          (2 * Mathf.CeilToInt(0.125f * boss.baseHealth * weekCountDynamicHp) )+
                                          (4 * Mathf.CeilToInt(0.0625f * boss.baseHealth * weekCountDynamicHp) )+
                                          (8 * Mathf.CeilToInt(0.03125f * boss.baseHealth * weekCountDynamicHp));

            bossSlider.maxValue = calcSandrhinoHP; 
                
                
            bossSlider.value = calcSandrhinoHP;            
        }
        else if (boss.bossName == Boss.ElCapitan)
        {
            bossSlider.maxValue = boss.baseHealth; 
            bossSlider.value = boss.baseHealth;
        }
    }

    /// <summary>
    /// Update boss hp in the UI
    /// </summary>
    /// <param name="currentHP"></param>
    /// <param name="currentBoss"></param>
    public void UpdateBossBarMultiple(int currentHP, int currentBoss)
    {
        // Boss ids map to bars as -1 → bar 1, 2 → bar 3, 3 → bar 2 and 4 → bar 4. Any other id
        // leaves bossSlider null and the assignment below throws a NullReferenceException, so
        // callers must pass one of these four.
        Slider bossSlider = null;


        switch (currentBoss)
        {
            case -1:
                bossSlider = bossRush_bar1_bossHPbarSlider;
                break;
            case 2:
                bossSlider = bossRush_bar3_bossHPbarSlider;
                break;
            case 3:
                bossSlider = bossRush_bar2_bossHPbarSlider;
                break;
            case 4:
                bossSlider = bossRush_bar4_bossHPbarSlider;
                break;
        }

        bossSlider.value = currentHP;
    }

    /// <summary>
    /// Turn off and reset boss hp bar
    /// </summary>
    /// <param name="bossNumber"></param>
    public void TurnOffAndResetMultipleBossBars(int bossNumber)
    {
        // Uses the same id-to-bar mapping as UpdateBossBarMultiple. The bar stays active, but its
        // value of 0 marks it as empty for ExtraBossesActive.
        switch (bossNumber)
        {
            case -1:
                bossRush_bar1_bossHPbarSlider.maxValue = 100;
                bossRush_bar1_bossHPbarSlider.minValue = 0;
                bossRush_bar1_bossHPbarSlider.value = 0;
                break;
            case 2:
                bossRush_bar3_bossHPbarSlider.maxValue = 100;
                bossRush_bar3_bossHPbarSlider.minValue = 0;
                bossRush_bar3_bossHPbarSlider.value = 0;
                break;
            case 3:
                bossRush_bar2_bossHPbarSlider.maxValue = 100;
                bossRush_bar2_bossHPbarSlider.minValue = 0;
                bossRush_bar2_bossHPbarSlider.value = 0;
                break;
            case 4:
                bossRush_bar4_bossHPbarSlider.maxValue = 100;
                bossRush_bar4_bossHPbarSlider.minValue = 0;
                bossRush_bar4_bossHPbarSlider.value = 0;
                break;
        }

        // The whole boss rush panel is hidden once no active bar has HP left.
        if (!ExtraBossesActive())
        {
            bossRush_barsContainer_GO.SetActive(false);
        }
    }

    /// <summary>
    /// Check if Extra bosses are alive
    /// </summary>
    /// <returns></returns>
    private bool ExtraBossesActive()
    {
        // True when any of the four bars is active in the hierarchy with a nonzero value. A bar at
        // 0 counts as defeated even while still visible.
        if (bossRush_bar1_GO.activeInHierarchy && bossRush_bar1_bossHPbarSlider.value != 0)
        {
            Debug.Log("HERE");
            return true;
        }
        else if (bossRush_bar2_GO.activeInHierarchy && bossRush_bar2_bossHPbarSlider.value != 0)
        {
            Debug.Log("HERE 2");
            return true;
        }
        else if (bossRush_bar3_GO.activeInHierarchy && bossRush_bar3_bossHPbarSlider.value != 0)
        {
            Debug.Log("HERE 3");
            return true;
        }
        else if (bossRush_bar4_GO.activeInHierarchy && bossRush_bar4_bossHPbarSlider.value != 0)
        {
            Debug.Log("HERE 4");
            return true;
        }

        return false;
    }

    /// <summary>
    /// When player uses the attack, the HUD runs this method
    /// </summary>
    public void UsedAttack()
    {
        
    }

    /// <summary>
    /// Updates the UI components, that represent the traps the player can place at the same time
    /// </summary>
    public void UpdateTrapsLayout()
    {
        // Example: with a limit of 3 and 2 traps placed, squares 0 to 2 are shown, 0 and 1 are
        // tinted trapPlacedColor, and 2 is white. Squares beyond the limit are hidden but still
        // tinted by the second loop.
        for (int i = 0; i < trap_squares.Count; i++)
        {
            if (i < playerAssociated.GetMaxAmountOfTraps())
            {
                trap_squares[i].gameObject.SetActive(true);
            }
            else
            {
                trap_squares[i].gameObject.SetActive(false);
            }
        }
        
        for (int i = 0; i < trap_squares.Count; i++)
        {
            if (i < playerAssociated.playerInformation.playerTraps.Count)
            {
                trap_squares[i].color = trapPlacedColor;
            }
            else
            {
                trap_squares[i].color = Color.white;
            }
        }
    }

    /// <summary>
    /// When player uses the secondary attack, activate the overlay of the HUD, to show cooldown time.
    /// </summary>
    /// <param name="cooldown"></param>
    public void UsedSecondaryAttack(float cooldown)
    {
        // The text starts as the raw cooldown, '2.5' for 2.5 seconds, and Update replaces it the
        // next frame with the rounded-up seconds, '3'.
        secondaryAttackOverlay.SetActive(true);
        secondaryAttackText.gameObject.SetActive(true); 
        secondaryAttackText.text = cooldown.ToString();
        secondaryCooldown = cooldown;
        startSecondaryCooldown = true;
    }
    
    
    /// <summary>
    /// When player uses the dash, activate the overlay of the HUD, to show cooldown time.
    /// </summary>
    /// <param name="cooldown"></param>
    public void UsedDash(float cooldown)
    {
        // Calling again while a countdown runs restarts it from the new value.
        dashOverlay.SetActive(true);
        dashText.gameObject.SetActive(true); 
        dashText.text = cooldown.ToString();
        dashCooldown = cooldown;
        startDashCooldown = true;
    }

    /// <summary>
    /// Opens the level up panel
    /// </summary>
    public void OpenLevelUpPopUp()
    {
        // Activates the popup first and then populates it with this player and HUD.
        levelUpPopUp.gameObject.SetActive(true);
        levelUpPopUp.PopulateSkillsInfo(playerAssociated, this);
    }

    /// <summary>
    /// Enables the too hungry text, also stops other texts that are already active
    /// </summary>
    public void EnableTooHungryText()
    {
        // StopAllTextCoroutines hides any message on screen and clears every coroutine field,
        // including this one. The null check therefore passes, and a repeat call restarts the 4.1
        // s timer.
        StopAllTextCoroutines();
        if (tooHungryDisableCoroutine == null)
        {
            tooHungryForActionText.SetActive(true);
            tooHungryDisableCoroutine = StartCoroutine(DisableTooHungryText());
        }
    }

    /// <summary>
    /// Coroutine to disable the too hungry text.
    /// </summary>
    /// <returns></returns>
    private IEnumerator DisableTooHungryText()
    {
        // Clearing the field after hiding lets the next Enable call start a fresh timer.
        yield return new WaitForSeconds(SECONDS_TEXT_ON_SCREEN);
        tooHungryForActionText.SetActive(false);
        tooHungryDisableCoroutine = null;
    }
    
    /// <summary>
    /// Enables the no water icon, also stops other texts that are already active.
    /// Used when player tries to perform an action that needs water
    /// </summary>
    public void EnableNoWaterIcon()
    {
        StopAllTextCoroutines();
        if (noWaterDisableCoroutine == null)
        {
            noWaterIcon.SetActive(true);
            noWaterDisableCoroutine = StartCoroutine(DisableNoWaterIcon());
        }
    }

    /// <summary>
    /// Coroutine to disable no water icon, if appears when player tries to perform an action that needs water
    /// </summary>
    /// <returns></returns>
    private IEnumerator DisableNoWaterIcon()
    {
        yield return new WaitForSeconds(SECONDS_TEXT_ON_SCREEN);
        noWaterIcon.SetActive(false);
        noWaterDisableCoroutine = null;
    }
    
    /// <summary>
    /// Enables the no seeds text, also stops other texts that are already active.
    /// </summary>
    public void EnableNoSeedsText()
    {
        StopAllTextCoroutines();
        if (noSeedsDisableCoroutine == null)
        {
            noSeedsText.SetActive(true);
            noSeedsDisableCoroutine = StartCoroutine(DisableNoSeedText());
        }
    }

    /// <summary>
    /// Coroutine to disable no seed text
    /// </summary>
    /// <returns></returns>
    private IEnumerator DisableNoSeedText()
    {
        yield return new WaitForSeconds(SECONDS_TEXT_ON_SCREEN);
        noSeedsText.SetActive(false);
        noSeedsDisableCoroutine = null;
    }
    
    /// <summary>
    /// Enables the no more drops text, also stops other texts that are already active.
    /// </summary>
    public void EnableNoMoreDropsText()
    {
        StopAllTextCoroutines();
        if (noMoreDropsDisableCoroutine == null)
        {
            noMoreDropsText.SetActive(true);
            noMoreDropsDisableCoroutine = StartCoroutine(DisableNoMoreDropsText());
        }
    }

    /// <summary>
    /// Coroutine to disable no more drops text
    /// </summary>
    /// <returns></returns>
    private IEnumerator DisableNoMoreDropsText()
    {
        yield return new WaitForSeconds(SECONDS_TEXT_ON_SCREEN);
        noMoreDropsText.SetActive(false);
        noMoreDropsDisableCoroutine = null;
    }

    /// <summary>
    /// Set the base of the house bar
    /// </summary>
    /// <param name="currentHp"></param>
    public void SetHouseBar(int currentHp)
    {
        // Sets the value with no popup; UpdateHouseBar is the variant that also shows one.
        houseHp.value = currentHp;
    }

    /// <summary>
    /// Enables the no more enemies text, also stops other texts that are already active.
    /// </summary>
    public void EnableNoMoreEnemiesIcon()
    {
        StopAllTextCoroutines();
        if (noMoreEnemiesCoroutine == null)
        {
            noMoreEnemiesText.SetActive(true);
            noMoreEnemiesCoroutine = StartCoroutine(DisableNoMoreEnemiesIcon());
        }
    }

    /// <summary>
    /// Coroutine to disable no more enemies text
    /// </summary>
    /// <returns></returns>
    private IEnumerator DisableNoMoreEnemiesIcon()
    {
        yield return new WaitForSeconds(SECONDS_TEXT_ON_SCREEN);
        noMoreEnemiesText.SetActive(false);
        noMoreEnemiesCoroutine = null;
    }
    
    /// <summary>
    /// Update the house hp bar, also shows the different text
    /// </summary>
    /// <param name="currentHp"></param>
    /// <param name="isIncreasing"></param>
    /// <param name="hpToIncrease"></param>
    public void UpdateHouseBar(int currentHp, bool isIncreasing = false, int hpToIncrease = 0)
    {
        // Increases show '+hpToIncrease'. Decreases show the decrease prefab without setting its
        // text, and only while HP stays above 0. Both popups go into the increase container and
        // are destroyed after two seconds.
        houseHp.value = currentHp;

        switch (isIncreasing)
        {
            case true:
                TextMeshProUGUI houseHpIncreased = Instantiate(increaseHPhousePFB, increaseHPhouseContainer);
                houseHpIncreased.text = "+" + hpToIncrease.ToString();
                StartCoroutine(DestroyPopupHPhouse(houseHpIncreased.gameObject));
                break;
            case false:
            {
                if (currentHp > 0)
                {
                    TextMeshProUGUI houseHpdecrease = Instantiate(decreaseHPhousePFB, increaseHPhouseContainer);
                    StartCoroutine(DestroyPopupHPhouse(houseHpdecrease.gameObject));
                }

                break;
            }
        }
    }

    /// <summary>
    /// Destroys the popups for house hp
    /// </summary>
    /// <param name="go"></param>
    /// <returns></returns>
    private IEnumerator DestroyPopupHPhouse(GameObject go)
    {
        yield return new WaitForSeconds(2f);
        Destroy(go);
    }

    /// <summary>
    /// Notification orange arrow shows, when player has unused skill points
    /// </summary>
    /// <param name="setActive"></param>
    public void NotificationSkillPoint(bool setActive)
    {
        notificationSkill.SetActive(setActive);
    }

    /// <summary>
    /// Animation to represent when player has unused skill points, companioned by <b>NotificationSkillPoint</b>
    /// </summary>
    /// <param name="setActive"></param>
    public void AnimationSkillPointOnLevel(bool setActive)
    {
        if (setActive)
            animatorLevel.SetBool("isOn", true);
        else
            animatorLevel.SetBool("isOn", false);
    }

    /// <summary>
    /// Notification arrow to show when player has unseen items in his veggiepedia
    /// </summary>
    /// <param name="setActive"></param>
    public void NotificationVeggiepedia(bool setActive)
    {
        //Notification already disabled
    }

    /// <summary>
    /// Update Veggiepedia notification if player uses or sees a unseen action/item
    /// </summary>
    public void UpdateVeggiepediaNotif()
    {
        var saveInfo = SaveStateBehaviour.instance.gameStateSave;

        // Compares unlocked and seen counts for vegetables and enemies. Equal counts for both mean
        // nothing new; more unlocked than seen in either list means something new.
        if (saveInfo.listVeggiesUnlocked.Count == saveInfo.listVeggiesSeenInVeggiepedia.Count &&
            saveInfo.listEnemiesUnlocked.Count == saveInfo.listEnemiesSeenInVeggiepedia.Count)
        {
            //none to see
            NotificationVeggiepedia(false);
        }
        else if (saveInfo.listVeggiesUnlocked.Count > saveInfo.listVeggiesSeenInVeggiepedia.Count ||
                 saveInfo.listEnemiesUnlocked.Count > saveInfo.listEnemiesSeenInVeggiepedia.Count)
        {
            //some to see
            NotificationVeggiepedia(true);
        }
    }

    /// <summary>
    /// Hides thirst container or quest+boss hp bars
    /// </summary>
    /// <param name="showThirst"></param>
    public void HideHUD(bool showThirst = false)
    {
        // showThirst keeps the thirst group visible; the boss HP holder is left as it is.
        if(!showThirst)
            holderThirstGO.SetActive(false);
        
        holderSeedsGO.SetActive(false);
        holderLevelGO.SetActive(false);
        holderDayWeekGO.SetActive(false);
        holderIconsCooldownsGO.SetActive(false);
        holderTipsGO.SetActive(false);
        holderQuestsGO.SetActive(false);
    }

    /// <summary>
    /// Shows thirst container and the other HUD holders again
    /// </summary>
    public void ShowHUD()
    {
        // Restores all seven groups, including thirst, whatever HideHUD left visible.
        holderThirstGO.SetActive(true);
        holderSeedsGO.SetActive(true);
        holderLevelGO.SetActive(true);
        holderDayWeekGO.SetActive(true);
        holderIconsCooldownsGO.SetActive(true);
        holderTipsGO.SetActive(true);
        holderQuestsGO.SetActive(true);
    }

    /// <summary>
    /// Open alchemy window hiding the HUD
    /// </summary>
    public void OpenAlchemyWindow()
    {
        // Alchemy, boons and wardrobe only swap HUD visibility. Unlike the merchant and carnival
        // windows, they do not remove player control here.
        HideHUD();
        alchemyWindow.SetActive(true);
    }

    /// <summary>
    /// Close alchemy window, showing again the HUD
    /// </summary>
    public void CloseAlchemyWindow()
    {
        ShowHUD();
        alchemyWindow.SetActive(false);
    }

    /// <summary>
    /// Open boons window hiding the HUD
    /// </summary>
    public void OpenBoonsWindow()
    {
        HideHUD();
        boonsWindow.SetActive(true);
    }

    /// <summary>
    /// Close boons window, showing again the HUD
    /// </summary>
    public void CloseBoonsWindow()
    {
        ShowHUD();
        boonsWindow.SetActive(false);
    }

    /// <summary>
    /// Open wardrobe window hiding the HUD
    /// </summary>
    public void OpenWardrobeWindow()
    {
        HideHUD();
        wardrobeWindow.SetActive(true);
    }

    /// <summary>
    /// Close wardrobe window, showing again the HUD
    /// </summary>
    public void CloseWardrobeWindow()
    {
        ShowHUD();
        wardrobeWindow.SetActive(false);
    }

    /// <summary>
    /// Enables Fishing Game in HUD
    /// </summary>
    /// <param name="playerDidAction"></param>
    /// <param name="waterOrbit"></param>
    public void EnableFishingGame(PlayerController playerDidAction, WaterOrbit waterOrbit)
    {
        // The fishing controller gets the acting player and water orbit before its object is
        // activated; then every listed HUD object is hidden.
        fishingHud.GetComponent<FishingController>().player = playerDidAction;
        fishingHud.GetComponent<FishingController>().waterOrbit = waterOrbit;
        fishingHud.SetActive(true);
        
        foreach (var objToHide in objectsToHideInFishingMinigame)
        {
            objToHide.SetActive(false);
        }
    }

    /// <summary>
    /// Disables Fishing game, regains player control and UI
    /// </summary>
    public void DisableFishingGame()
    {
        // Reactivates every object hidden for fishing; fishingHud's own active state is not
        // changed here.
        foreach (var objToHide in objectsToHideInFishingMinigame)
        {
            objToHide.SetActive(true);
        }
    }

    /// <summary>
    /// Enables the inventory full text, also stops other texts that are already active.
    /// Main text for UI.
    /// </summary>
    public void EnableInvFullText()
    {
        StopAllTextCoroutines();
        if (invFullCoroutine == null)
        {
            invFullText.SetActive(true);
            invFullCoroutine = StartCoroutine(DisableInvFullText());
        }
    }

    /// <summary>
    /// Coroutine to disable inventory full text
    /// </summary>
    /// <returns></returns>
    private IEnumerator DisableInvFullText()
    {
        // Hides the text when the timer ends and clears the handle, so the next call starts a new
        // 4.1 s timer.
        yield return new WaitForSeconds(SECONDS_TEXT_ON_SCREEN);
        invFullText.SetActive(false);
        invFullCoroutine = null;
    }
    
    /// <summary>
    /// Enables the soulstone full text, also stops other texts that are already active.
    //// Main text for UI.
    /// </summary>
    public void EnableNoMoreSoulstoneText()
    {
        StopAllTextCoroutines();
        if (noMoreSoulstonesCoroutine == null)
        {
            noMoreSoulstonesText.SetActive(true);
            noMoreSoulstonesCoroutine = StartCoroutine(DisableNoMoreSoulstoneText());
        }
        
        if(noMaterialsCoroutine != null)
        {
            noMaterialsText.SetActive(false);
            StopCoroutine(noMaterialsCoroutine);
            noMaterialsCoroutine = null;
        }
    }

    /// <summary>
    /// Coroutine to disable soulstone full text
    /// </summary>
    /// <returns></returns>
    private IEnumerator DisableNoMoreSoulstoneText()
    {
        yield return new WaitForSeconds(SECONDS_TEXT_ON_SCREEN);
        noMoreSoulstonesText.SetActive(false);
        noMoreSoulstonesCoroutine = null;
    }
    
    /// <summary>
    /// Enables the no dark crystal text, also stops other texts that are already active.
    //// Main text for UI.
    /// </summary>
    public void EnableNoDarkCrystalsText()
    {
        StopAllTextCoroutines();
        if (noDarkCrystalsCoroutine == null)
        {
            noDarkCrystalsText.SetActive(true);
            noDarkCrystalsCoroutine = StartCoroutine(DisableNoDarkCrystalsText());
        }
    }

    /// <summary>
    /// Coroutine to disable the no dark crystal text
    /// </summary>
    /// <returns></returns>
    private IEnumerator DisableNoDarkCrystalsText()
    {
        yield return new WaitForSeconds(SECONDS_TEXT_ON_SCREEN);
        noDarkCrystalsText.SetActive(false);
        noDarkCrystalsCoroutine = null;
    }
    
    /// <summary>
    /// Enables the no carnival ticket text, also stops other texts that are already active.
    //// Main text for UI.
    /// </summary>
    public void EnableNoCarnivalTicketsText()
    {
        StopAllTextCoroutines();
        if (noCarnivalTicketsCoroutine == null)
        {
            noCarnivalTicketsText.SetActive(true);
            noCarnivalTicketsCoroutine = StartCoroutine(DisableNoCarnivalTicketsText());
        }
    }

    /// <summary>
    /// Coroutine to disable the no carnival ticket text
    /// </summary>
    /// <returns></returns>
    private IEnumerator DisableNoCarnivalTicketsText()
    {
        yield return new WaitForSeconds(SECONDS_TEXT_ON_SCREEN);
        noCarnivalTicketsText.SetActive(false);
        noCarnivalTicketsCoroutine = null;
    }
    
    /// <summary>
    /// Called by waves when finishes, just waits 2.5 seconds and then activates the texts for carnival boss
    /// </summary>
    public void EnableCarnivalBossText()
    {
        // Invoke uses the method name as a string, so renaming StartCarnivalBossText breaks this
        // silently. The 2.5 s delay is an Invoke, not a coroutine, so StopAllTextCoroutines does
        // not cancel it.
        Invoke("StartCarnivalBossText", 2.5f);
    }
    
    /// <summary>
    /// Enables the carnival boss text, also stops other texts that are already active.
    //// Main text for UI.
    /// </summary>
    public void StartCarnivalBossText()
    {
        StopAllTextCoroutines();
        if (carnivalBossCoroutine == null)
        {
            carnivalBossText.SetActive(true);
            carnivalBossCoroutine = StartCoroutine(DisableCarnivalBossText());
        }
    }

    /// <summary>
    /// Coroutine to disable the carnival invite boss text
    /// </summary>
    /// <returns></returns>
    private IEnumerator DisableCarnivalBossText()
    {
        yield return new WaitForSeconds(SECONDS_TEXT_ON_SCREEN);
        carnivalBossText.SetActive(false);
        carnivalBossCoroutine = null;
    }
    
    /// <summary>
    /// Enables the carnival wrong day text, also stops other texts that are already active.
    //// Main text for UI.
    /// </summary>
    public void EnableCarnivalInviteWrongDayText()
    {
        StopAllTextCoroutines();
        if (carnivalInviteWrongDayCoroutine == null)
        {
            carnivalInviteWrongDayText.SetActive(true);
            carnivalInviteWrongDayCoroutine = StartCoroutine(DisableCarnivalInviteWrongDayText());
        }
    }

    /// <summary>
    /// Coroutine to disable the carnival wrong day text
    /// </summary>
    /// <returns></returns>
    private IEnumerator DisableCarnivalInviteWrongDayText()
    {
        yield return new WaitForSeconds(SECONDS_TEXT_ON_SCREEN);
        carnivalInviteWrongDayText.SetActive(false);
        carnivalInviteWrongDayCoroutine = null;
    }
    
    /// <summary>
    /// Enables the carnival night text, also stops other texts that are already active.
    //// Main text for UI.
    /// </summary>
    public void EnableCarnivalInviteNightText()
    {
        StopAllTextCoroutines();
        if (carnivalInviteNightCoroutine == null)
        {
            carnivalInviteNightText.SetActive(true);
            carnivalInviteNightCoroutine = StartCoroutine(DisableCarnivalInviteNightText());
        }
    }

    /// <summary>
    /// Coroutine to disable the carnival night text
    /// </summary>
    /// <returns></returns>
    private IEnumerator DisableCarnivalInviteNightText()
    {
        yield return new WaitForSeconds(SECONDS_TEXT_ON_SCREEN);
        carnivalInviteNightText.SetActive(false);
        carnivalInviteNightCoroutine = null;
    }
    
    /// <summary>
    /// Enables the carnival invite Already has portal text, also stops other texts that are already active.
    //// Main text for UI.
    /// </summary>
    public void EnableCarnivalInviteAlreadyHasPortalText()
    {
        StopAllTextCoroutines();
        if (carnivalInviteAlreadyHasPortalCoroutine == null)
        {
            carnivalInviteAlreadyHasPortalText.SetActive(true);
            carnivalInviteAlreadyHasPortalCoroutine = StartCoroutine(DisableCarnivalInviteAlreadyHasPortalText());
        }
    }

    /// <summary>
    /// Coroutine to disable the carnival already has portal text
    /// </summary>
    /// <returns></returns>
    private IEnumerator DisableCarnivalInviteAlreadyHasPortalText()
    {
        yield return new WaitForSeconds(SECONDS_TEXT_ON_SCREEN);
        carnivalInviteAlreadyHasPortalText.SetActive(false);
        carnivalInviteAlreadyHasPortalCoroutine = null;
    }
    
    /// <summary>
    /// Enables the carnival already has biome portal text, also stops other texts that are already active.
    //// Main text for UI.
    /// </summary>
    public void EnableCarnivalInviteAlreadyHasBiomePortalText()
    {
        StopAllTextCoroutines();
        // Shares its coroutine field with EnableCarnivalInviteAlreadyHasPortalText, so either
        // message's timer is stopped by the same block in StopAllTextCoroutines.
        if (carnivalInviteAlreadyHasPortalCoroutine == null)
        {
            carnivalInviteAlreadyHasBiomePortalText.SetActive(true);
            carnivalInviteAlreadyHasPortalCoroutine = StartCoroutine(DisableCarnivalInviteAlreadyHasBiomePortalText());
        }
    }

    /// <summary>
    /// Coroutine to disable the carnival already has portal text
    /// </summary>
    /// <returns></returns>
    private IEnumerator DisableCarnivalInviteAlreadyHasBiomePortalText()
    {
        yield return new WaitForSeconds(SECONDS_TEXT_ON_SCREEN);
        carnivalInviteAlreadyHasBiomePortalText.SetActive(false);
        carnivalInviteAlreadyHasPortalCoroutine = null;
    }

    /// <summary>
    /// Enables the cant consume text, also stops other texts that are already active.
    //// Main text for UI.
    /// </summary>
    public void EnableCantConsumeText()
    {
        StopAllTextCoroutines();
        if (cantConsumeCoroutine == null)
        {
            cantConsumeText.SetActive(true);
            cantConsumeCoroutine = StartCoroutine(DisableCantConsumeText());
        }
    }
    
    /// <summary>
    /// Coroutine to disable cant consume text
    /// </summary>
    /// <returns></returns>
    private IEnumerator DisableCantConsumeText()
    {
        yield return new WaitForSeconds(SECONDS_TEXT_ON_SCREEN);
        cantConsumeText.SetActive(false);
        cantConsumeCoroutine = null;
    }
    
    /// <summary>
    /// Enables and disables the cant do that yet text
    /// </summary>
    public void EnableCantDoThatYetText()
    {
        StopAllTextCoroutines();
        if (cantDoThatYetCoroutine == null)
        {
            cantdoThatYetText.SetActive(true);
            cantDoThatYetCoroutine = StartCoroutine(DisableCantDoThatYetText());
        }
    }
    
    /// <summary>
    /// Coroutine to disable cant do that yet text
    /// </summary>
    /// <returns></returns>
    private IEnumerator DisableCantDoThatYetText()
    {
        yield return new WaitForSeconds(SECONDS_TEXT_ON_SCREEN);
        cantdoThatYetText.SetActive(false);
        cantDoThatYetCoroutine = null;
    }
    
    /// <summary>
    /// Enables and disables the hungry text, also stops other texts that are already active.
    //// Main text for UI.
    ///
    /// Different types of warnings for the hungry status
    /// </summary>
    public void EnableHungryWarningText(int phase)
    {
        // Phases 1 to 5 pick the warning shown; any other phase shows nothing but still starts the
        // timer.
        StopAllTextCoroutines();
        if (hungryWarningCoroutine != null)
        {
            StopCoroutine(hungryWarningCoroutine);
            
            gettingHungryText.SetActive(false);
            gettingReallyHungryText.SetActive(false);
            gettingExtremelyHungryText.SetActive(false);
            almostFainted.SetActive(false);
            fainted.SetActive(false);

            hungryWarningCoroutine = null;
        }
        
        switch (phase)
        {
            case 1:
                gettingHungryText.SetActive(true);
                break;
            case 2:
                gettingReallyHungryText.SetActive(true);
                break;
            case 3:
                gettingExtremelyHungryText.SetActive(true);
                break;
            case 4:
                almostFainted.SetActive(true);
                break;
            case 5:
                fainted.SetActive(true);
                break;
        }
        // The phase is passed to the coroutine so it hides the same warning it showed.
        hungryWarningCoroutine = StartCoroutine(DisableHungryWarningText(phase));
    }
    
    /// <summary>
    /// Coroutine to disable hungry text
    /// </summary>
    /// <returns></returns>
    private IEnumerator DisableHungryWarningText(int phase)
    {
        yield return new WaitForSeconds(SECONDS_TEXT_ON_SCREEN);

        switch (phase)
        {
            case 1:
                gettingHungryText.SetActive(false);
                break;
            case 2:
                gettingReallyHungryText.SetActive(false);
                break;
            case 3:
                gettingExtremelyHungryText.SetActive(false);
                break;
            case 4:
                almostFainted.SetActive(false);
                break;
            case 5:
                fainted.SetActive(false);
                break;
        }
        
        hungryWarningCoroutine = null;
    }

    /// <summary>
    /// Enables the sun rising text, also stops other texts that are already active.
    //// Main text for UI.
    /// </summary>
    public void EnableSunRinsingText()
    {
        // Shows its text unconditionally after clearing, so every call restarts the 4.1 s timer.
        StopAllTextCoroutines();
        if (sunRisingCoroutine != null)
        {
            StopCoroutine(sunRisingCoroutine);
            
            sunRisingText.SetActive(false);

            sunRisingCoroutine = null;
        }
        
        sunRisingText.SetActive(true);
        sunRisingCoroutine = StartCoroutine(DisableSunRisingText());
    }
    
    /// <summary>
    /// Coroutine to disable sun rising text
    /// </summary>
    /// <returns></returns>
    private IEnumerator DisableSunRisingText()
    {
        yield return new WaitForSeconds(SECONDS_TEXT_ON_SCREEN);
        sunRisingText.SetActive(false);
        sunRisingCoroutine = null;
    }
    
    /// <summary>
    /// Enables the compost text, also stops other texts that are already active.
    //// Main text for UI.
    /// </summary>
    public void EnableCompostingText(int amount, VegetableDatabaseEntry vegetable, int xpAmount)
    {
        // Fills [X] with the amount, [Y] with the localized seed name (the vegetable key plus
        // 'Seed') and [W] with the XP before showing the text.
        StopAllTextCoroutines();
        if (compostCoroutine == null)
        {
            compostText.GetComponent<TextMeshProUGUI>().text = 
                GameStrings.GetUIString("Composting_Popup").Replace("[X]", amount.ToString()).Replace("[Y]", GameStrings.GetUIString(vegetable.itemName + "Seed")).Replace("[W]", xpAmount.ToString());
            compostText.SetActive(true);
            compostCoroutine = StartCoroutine(DisableCompostingText());
        }
    }

    /// <summary>
    /// Coroutine to disable compost text
    /// </summary>
    /// <returns></returns>
    private IEnumerator DisableCompostingText()
    {
        yield return new WaitForSeconds(SECONDS_TEXT_ON_SCREEN);
        compostText.SetActive(false);
        compostCoroutine = null;
    }
    
    /// <summary>
    /// Enables the no materials, also stops other texts that are already active.
    /// If running the no more soulstones coroutine, that one is stoped in favor of the no materials coroutine
    /// </summary>
    public void EnableNoMaterialsText()
    {
        StopAllTextCoroutines();
        if (noMaterialsCoroutine == null)
        {
            noMaterialsText.SetActive(true);
            noMaterialsCoroutine = StartCoroutine(DisableNoMaterialsText());
        }
        
        if(noMoreSoulstonesCoroutine != null)
        {
            noMoreSoulstonesText.SetActive(false);
            StopCoroutine(noMoreSoulstonesCoroutine);
            noMoreSoulstonesCoroutine = null;
        }
    }
    
    /// <summary>
    /// Coroutine to disable no materials text
    /// </summary>
    /// <returns></returns>
    private IEnumerator DisableNoMaterialsText()
    {
        yield return new WaitForSeconds(SECONDS_TEXT_ON_SCREEN);
        noMaterialsText.SetActive(false);
        noMaterialsCoroutine = null;
    }
    
    /// <summary>
    /// Enables the locked text, also stops other texts that are already active.
    /// </summary>
    public void EnableLockedText()
    {
        StopAllTextCoroutines();
        if (lockedCoroutine == null)
        {
            lockedText.SetActive(true);
            lockedCoroutine = StartCoroutine(DisableLockedText());
        }
    }
    
    /// <summary>
    /// Coroutine to disable locked text
    /// </summary>
    /// <returns></returns>
    private IEnumerator DisableLockedText()
    {
        yield return new WaitForSeconds(SECONDS_TEXT_ON_SCREEN);
        lockedText.SetActive(false);
        lockedCoroutine = null;
    }

    /// <summary>
    /// Open constructibles window
    /// </summary>
    /// <param name="constructible"></param>
    public void OpenConstructiblesWindow(ConstructibleController constructible)
    {
        // Assigns the constructible to the window before activating it, and hides the HUD holders
        // while the window is open.
        HideHUD();
        constructiblesWindow.currentConstructible = constructible;
        constructiblesWindow.gameObject.SetActive(true);
    }
    
    /// <summary>
    /// Close constructibles window
    /// </summary>
    public void CloseConstructiblesWindow()
    {
        ShowHUD();
        constructiblesWindow.gameObject.SetActive(false);
    }
    
    /// <summary>
    /// Open merchant window and remove player control
    /// </summary>
    /// <param name="merchant"></param>
    public void OpenMerchantWindow(MerchantEvent merchant)
    {
        HideHUD();
        merchantWindow.merchant = merchant;
        // Removes this player's control while the window is open; CloseMerchantWindow gives it
        // back.
        GameController.RemovePlayerControl(playerAssociated);
        merchantWindow.gameObject.SetActive(true);
    }
    
    /// <summary>
    /// Close merchant window and regain player control
    /// </summary>
    public void CloseMerchantWindow()
    {
        ShowHUD();
        GameController.RegainPlayerControl(playerAssociated);
        merchantWindow.gameObject.SetActive(false);
        // Closing also resets the character zoom and refocuses the follow camera on the player
        // with the offset (0, -1, -1).
        playerAssociated.ResetZoomCharacter();
        playerAssociated.playerCameraFollow.ChangeFocus(playerAssociated.gameObject, new Vector3(0, -1, -1));
    }
    
    #endregion

    /// <summary>
    /// Stops all coroutines that deal with HUD texts.
    /// During those coroutines the texts are enables, but not being disables.
    /// Sometimes, when an animation of the UI runs, the texts do not appear correctly
    /// Or the other texts that are already active can cover the new texts that want to enable.
    /// </summary>
    private void StopAllTextCoroutines()
    {
        // For each running message coroutine, this stops the timer, clears its field and hides its
        // object, so at most one message is visible after any Enable call. A new message type
        // needs its own block here, or its text can linger under the next one.
        if (noWaterDisableCoroutine != null)
        {
            StopCoroutine(noWaterDisableCoroutine);
            noWaterDisableCoroutine = null;
            
            noWaterIcon.SetActive(false);
        }

        if (tooHungryDisableCoroutine != null)
        {
            StopCoroutine(tooHungryDisableCoroutine);
            tooHungryDisableCoroutine = null;
            
            tooHungryForActionText.SetActive(false);
        }
        
        if (noSeedsDisableCoroutine != null)
        {
            StopCoroutine(noSeedsDisableCoroutine);
            noSeedsDisableCoroutine = null;
            
            noSeedsText.SetActive(false);
        }
        
        if (noMoreDropsDisableCoroutine != null)
        {
            StopCoroutine(noMoreDropsDisableCoroutine);
            noMoreDropsDisableCoroutine = null;
            
            noMoreDropsText.SetActive(false);
        }
        
        if (noMaterialsCoroutine != null)
        {
            StopCoroutine(noMaterialsCoroutine);
            noMaterialsCoroutine = null;
            
            noMaterialsText.SetActive(false);
        }
        
        if (noMoreEnemiesCoroutine != null)
        {
            StopCoroutine(noMoreEnemiesCoroutine);
            noMoreEnemiesCoroutine = null;
            
            noMoreEnemiesText.SetActive(false);
        }
        
        if (noMoreSoulstonesCoroutine != null)
        {
            StopCoroutine(noMoreSoulstonesCoroutine);
            noMoreSoulstonesCoroutine = null;
            
            noMoreSoulstonesText.SetActive(false);
        }
        
        if (invFullCoroutine != null)
        {
            StopCoroutine(invFullCoroutine);
            invFullCoroutine = null;
            
            invFullText.SetActive(false);
        }
        
        if (lockedCoroutine != null)
        {
            StopCoroutine(lockedCoroutine);
            lockedCoroutine = null;
            
            lockedText.SetActive(false);
        }
        
        if (compostCoroutine != null)
        {
            StopCoroutine(compostCoroutine);
            compostCoroutine = null;
            
            compostText.SetActive(false);
        }
        
        if (hungryWarningCoroutine != null)
        {
            StopCoroutine(hungryWarningCoroutine);
            // All five hunger warnings are hidden because the field does not record which phase is
            // showing.
            gettingHungryText.SetActive(false);
            gettingReallyHungryText.SetActive(false);
            gettingExtremelyHungryText.SetActive(false);
            almostFainted.SetActive(false);
            fainted.SetActive(false);
            hungryWarningCoroutine = null;
        }
        
        if (cantConsumeCoroutine != null)
        {
            StopCoroutine(cantConsumeCoroutine);
            cantConsumeCoroutine = null;
            
            cantConsumeText.SetActive(false);
        }
        
        if (sunRisingCoroutine != null)
        {
            StopCoroutine(sunRisingCoroutine);
            
            sunRisingText.SetActive(false);

            sunRisingCoroutine = null;
        }
        
        if (cantDoThatYetCoroutine != null)
        {
            StopCoroutine(cantDoThatYetCoroutine);
            cantDoThatYetCoroutine = null;
            
            cantdoThatYetText.SetActive(false);
        }
        
        if (noCarnivalTicketsCoroutine != null)
        {
            StopCoroutine(noCarnivalTicketsCoroutine);
            noCarnivalTicketsCoroutine = null;
            
            noCarnivalTicketsText.SetActive(false);
        }
        
        if (noDarkCrystalsCoroutine != null)
        {
            StopCoroutine(noDarkCrystalsCoroutine);
            noDarkCrystalsCoroutine = null;
            
            noDarkCrystalsText.SetActive(false);
        }

        if (carnivalBossCoroutine != null)
        {
            StopCoroutine(carnivalBossCoroutine);
            carnivalBossCoroutine = null;
            
            carnivalBossText.SetActive(false);
        }
        
        if (carnivalInviteWrongDayCoroutine != null)
        {
            StopCoroutine(carnivalInviteWrongDayCoroutine);
            carnivalInviteWrongDayCoroutine = null;
            
            carnivalInviteWrongDayText.SetActive(false);
        }
        
        if (carnivalInviteNightCoroutine != null)
        {
            StopCoroutine(carnivalInviteNightCoroutine);
            carnivalInviteNightCoroutine = null;
            
            carnivalInviteNightText.SetActive(false);
        }
        
        if (carnivalInviteAlreadyHasPortalCoroutine != null)
        {
            StopCoroutine(carnivalInviteAlreadyHasPortalCoroutine);
            carnivalInviteAlreadyHasPortalCoroutine = null;
            
            carnivalInviteAlreadyHasPortalText.SetActive(false);
        }

    }
    
    /// <summary>
    /// Change the scale of the HUD based on the options of the player. 
    /// </summary>
    /// <param name="scale"></param>
    /// <param name="isPlayingWithCoop"></param>
    public void SetScaleHUD(float scale, bool isPlayingWithCoop = false)
    {
        // The parent canvas's CanvasScaler weighs width and height equally (0.5) in coop and
        // matches height only (1) when playing alone.
        if (isPlayingWithCoop)
        {
            transform.parent.GetComponent<CanvasScaler>().matchWidthOrHeight = 0.5f;
        }
        else
        {
            transform.parent.GetComponent<CanvasScaler>().matchWidthOrHeight = 1f;
        }
        
        // Each holder is scaled uniformly. The Unity null checks skip holders that are not
        // assigned.
        Vector3 vectorClass = new Vector3(scale, scale, scale);
        
        if(holderThirstGO)
            holderThirstGO.transform.localScale = vectorClass;
        
        if(holderSeedsGO)
            holderSeedsGO.transform.localScale = vectorClass;
        
        if(holderLevelGO)
            holderLevelGO.transform.localScale = vectorClass;
        
        if(holderDayWeekGO)
            holderDayWeekGO.transform.localScale = vectorClass;
        
        if(holderIconsCooldownsGO)
            holderIconsCooldownsGO.transform.localScale = vectorClass;

        // Tips use their own scale: 0.9 at 1.5, 0.7 in coop or at 1, and 0.5 otherwise, for
        // example at 0.75 alone.
        if (scale == 1.5f)
        {
            if(holderTipsGO)
                holderTipsGO.transform.localScale = new Vector3(0.9f,0.9f,0.9f);
        }else if (isPlayingWithCoop)
        {
            if(holderTipsGO)
                holderTipsGO.transform.localScale = new Vector3(0.7f,0.7f,0.7f);
        }
        else if (scale == 1f)
        {
            if(holderTipsGO)
                holderTipsGO.transform.localScale = new Vector3(0.7f,0.7f,0.7f);
        }
        else
        {
            if(holderTipsGO)
                holderTipsGO.transform.localScale = new Vector3(0.5f,0.5f,0.5f);
        }
        
        // Quests grow to 1.3 rather than 1.5 at the largest setting and follow the chosen scale
        // otherwise.
        if (scale == 1.5f)
        {
            if(holderQuestsGO)
                holderQuestsGO.transform.localScale = new Vector3(1.3f,1.3f,1.3f);
        }else
        {
            if(holderQuestsGO)
                holderQuestsGO.transform.localScale = vectorClass;
        }

        // The boss rush bars get 0.9 at every scale.
        if (scale == 1.5f)
        {
            if (bossRush_barsContainer_GO)
                bossRush_barsContainer_GO.transform.localScale = new Vector3(0.9f, 0.9f, 0.9f);
        }
        else
        {
            if (bossRush_barsContainer_GO)
                bossRush_barsContainer_GO.transform.localScale = new Vector3(0.9f, 0.9f, 0.9f);
        }
    }

    /// <summary>
    /// Change the scale of HUD navigating the options of the player. With 3 diferrent scales.
    /// </summary>
    public void SetSavedScaleHUD()
    {
        // Options index 0, 1 and 2 map to 0.75, 1 and 1.5; any other index leaves the scale
        // unchanged. isPlayingWithCoop is not passed, so the non-coop canvas matching applies.
        switch (SaveStateBehaviour.instance.optionsStateSave.gameOptionsSerializable.scaleIndex)
        {
            case 0:
                SetScaleHUD(0.75f);
                break;
            case 1:
                SetScaleHUD(1);
                break;
            case 2:
                SetScaleHUD(1.5f);
                break;
        }
    }

    /// <summary>
    /// Method to disable the controls of a player that is on the HUD, this happens when the HUD is showing a window,
    /// like alchemy, wardrobe boons, etc..
    /// The player will not be able to perform actions, but he can navigate the UI.
    /// </summary>
    public bool HudWithActiveWindow()
    {
        // True while fishing, alchemy, boons, wardrobe or constructibles is active; merchant and
        // carnival windows are not checked here. constructiblesWindow is the only one of these
        // checked for null before use.
        if(fishingHud.gameObject.activeInHierarchy)
            return true;
        
        if(alchemyWindow.gameObject.activeInHierarchy)
            return true;
        
        if(boonsWindow.gameObject.activeInHierarchy)
            return true;
        
        if(wardrobeWindow.gameObject.activeInHierarchy)
            return true;
        
        if(constructiblesWindow != null && constructiblesWindow.gameObject.activeInHierarchy)
            return true;

        return false;
    }
    
    /// <summary>
    /// Called by the carnival minigames buttons that close the game. 
    /// Returns the player to the game and HUD.
    /// </summary>
    public IEnumerator CloseCarnivalGameFade(GameObject gameToClose)
    {
        // This is a public coroutine, so callers must run it through StartCoroutine, as the Close
        // methods do. BlackOut is looked up by name under the player canvas, and the fade steps
        // are skipped if it is absent.
        var blackOut = playerAssociated.playerCanvas.transform.Find("BlackOut");
        
        if (blackOut != null)
        {
            blackOut.GetComponent<Animator>().SetBool("Close", true);
            blackOut.GetComponent<Animator>().SetBool("Idle", false);    
        }
        
        // Everything below happens 1.5 s later, with BlackOut's Close bool still set until the
        // next line.
        yield return new WaitForSeconds(1.5f);
        
        if (blackOut != null)
        {
            blackOut.GetComponent<Animator>().SetBool("Close", false);
        }
        
        // Restores the canvas matching that the minigame Open methods changed: 0.5 in coop, 1
        // alone.
        if (GameController.coopPlayer != null)
        {
            playerAssociated.playerCanvas.GetComponent<CanvasScaler>().matchWidthOrHeight = 0.5f;
        }
        else
        {
            playerAssociated.playerCanvas.GetComponent<CanvasScaler>().matchWidthOrHeight = 1f;
        }
        ShowHUD();
        GameController.RegainPlayerControl(playerAssociated);
        gameToClose.SetActive(false);
    }

    #region CarnivalGames
    
    /// <summary>
    /// OPEN wheel of fortune
    /// </summary>
    /// <param name="carnivalBoothController"></param>
    public void OpenWheelOfFortune(CarnivalBoothController carnivalBoothController)
    {
        // In coop the canvas matches width (0) for the minigame; alone it matches height (1).
        // CloseCarnivalGameFade later restores 0.5 or 1.
        HideHUD();

        if (GameController.coopPlayer != null)
        {
            playerAssociated.playerCanvas.GetComponent<CanvasScaler>().matchWidthOrHeight = 0;
        }
        else
            playerAssociated.playerCanvas.GetComponent<CanvasScaler>().matchWidthOrHeight = 1f;
            
        wheelOfFortune.player = playerAssociated;
        wheelOfFortune.carnivalBoothController = carnivalBoothController;
        GameController.RemovePlayerControl(playerAssociated);
        wheelOfFortune.gameObject.SetActive(true);
    }

    /// <summary>
    /// CLOSE wheel of fortune
    /// </summary>
    public void CloseWheelOfFortune()
    {
        StartCoroutine(CloseCarnivalGameFade(wheelOfFortune.gameObject));
    }
    
    /// <summary>
    /// Open broom race
    /// </summary>
    /// <param name="carnivalBoothController"></param>
    public void OpenBroomRace(CarnivalBoothController carnivalBoothController)
    {
        HideHUD();
        
        if (GameController.coopPlayer != null)
        {
            playerAssociated.playerCanvas.GetComponent<CanvasScaler>().matchWidthOrHeight = 0;
        }
        else
            playerAssociated.playerCanvas.GetComponent<CanvasScaler>().matchWidthOrHeight = 1;

        broomRace.player = playerAssociated;
        broomRace.carnivalBoothController = carnivalBoothController;
        GameController.RemovePlayerControl(playerAssociated);
        broomRace.gameObject.SetActive(true);
    }

    /// <summary>
    /// CLOSE broom race
    /// </summary>
    public void CloseBroomRace()
    {
        StartCoroutine(CloseCarnivalGameFade(broomRace.gameObject));
    }

    /// <summary>
    /// Open cup mixer
    /// </summary>
    /// <param name="carnivalBoothController"></param>
    public void OpenCupMixer(CarnivalBoothController carnivalBoothController)
    {
        HideHUD();
        
        if (GameController.coopPlayer != null)
        {
            playerAssociated.playerCanvas.GetComponent<CanvasScaler>().matchWidthOrHeight = 0;
        }
        else
            playerAssociated.playerCanvas.GetComponent<CanvasScaler>().matchWidthOrHeight = 1;

        cupMixer.player = playerAssociated;
        cupMixer.carnivalBoothController = carnivalBoothController;
        GameController.RemovePlayerControl(playerAssociated);
        cupMixer.gameObject.SetActive(true);
    }
    
    /// <summary>
    /// Close cup mixer
    /// </summary>
    public void CloseCupMixer()
    {
        StartCoroutine(CloseCarnivalGameFade(cupMixer.gameObject));
    }

    /// <summary>
    /// Open alpinista
    /// </summary>
    /// <param name="carnivalBoothController"></param>
    public void OpenAlpinista(CarnivalBoothController carnivalBoothController)
    {
        HideHUD();
        
        if (GameController.coopPlayer != null)
        {
            playerAssociated.playerCanvas.GetComponent<CanvasScaler>().matchWidthOrHeight = 0;
        }
        else
            playerAssociated.playerCanvas.GetComponent<CanvasScaler>().matchWidthOrHeight = 1;

        // Set after the branch above, so alpinista opens with width matching (0) whether or not a
        // coop player exists.
        playerAssociated.playerCanvas.GetComponent<CanvasScaler>().matchWidthOrHeight = 0;
        alpinista.player = playerAssociated;
        alpinista.carnivalBoothController = carnivalBoothController;
        GameController.RemovePlayerControl(playerAssociated);
        alpinista.gameObject.SetActive(true);
        
    }

    /// <summary>
    /// Close alpinista
    /// </summary>
    public void CloseAlpinista()
    {
        StartCoroutine(CloseCarnivalGameFade(alpinista.gameObject));
    }

    /// <summary>
    /// Open plinko
    /// </summary>
    /// <param name="carnivalBoothController"></param>
    public void OpenPlinko(CarnivalBoothController carnivalBoothController)
    {
        HideHUD();
        
        if (GameController.coopPlayer != null)
        {
            playerAssociated.playerCanvas.GetComponent<CanvasScaler>().matchWidthOrHeight = 0;
        }
        else
            playerAssociated.playerCanvas.GetComponent<CanvasScaler>().matchWidthOrHeight = 1;

        plinko.player = playerAssociated;
        plinko.carnivalBoothController = carnivalBoothController;
        GameController.RemovePlayerControl(playerAssociated);
        plinko.gameObject.SetActive(true);
    }
    
    /// <summary>
    /// Close plinko
    /// </summary>
    public void ClosePlinko()
    {
        StartCoroutine(CloseCarnivalGameFade(plinko.gameObject));
    }
    
    /// <summary>
    /// Open wack-o-mole
    /// </summary>
    /// <param name="carnivalBoothController"></param>
    public void OpenWackomole(CarnivalBoothController carnivalBoothController)
    {
        HideHUD();
        
        if (GameController.coopPlayer != null)
        {
            playerAssociated.playerCanvas.GetComponent<CanvasScaler>().matchWidthOrHeight = 0;
        }
        else
            playerAssociated.playerCanvas.GetComponent<CanvasScaler>().matchWidthOrHeight = 1;

        wackOmole.player = playerAssociated;
        wackOmole.carnivalBoothController = carnivalBoothController;
        GameController.RemovePlayerControl(playerAssociated);
        wackOmole.gameObject.SetActive(true);
    }
    
    /// <summary>
    /// Close wack-o-mole
    /// </summary>
    public void CloseWackomole()
    {
        StartCoroutine(CloseCarnivalGameFade(wackOmole.gameObject));
    }

    /// <summary>
    /// Open ticket trade
    /// </summary>
    public void OpenTicketTrade()
    {
        // Ticket trade does not touch canvas matching and closes at once through CloseTicketTrade,
        // without the fade.
        HideHUD();

        ticketTrade.player = playerAssociated;
        GameController.RemovePlayerControl(playerAssociated);
        ticketTrade.gameObject.SetActive(true);
    }
    
    /// <summary>
    /// Close ticket trade
    /// </summary>
    public void CloseTicketTrade()
    {
        ShowHUD();
        GameController.RegainPlayerControl(playerAssociated);
        ticketTrade.gameObject.SetActive(false);
    }
    
    /// <summary>
    /// Show carnival box rewards
    /// </summary>
    public void ShowCarnivalBoxRewards()
    {
        // Only activates the panel; its contents come from PopulateCarnivalBoxAmounts.
        carnivalBoxOpenRewards.gameObject.SetActive(true);
    }

    /// <summary>
    /// Populate amounts on carnival boxes 
    /// </summary>
    /// <param name="item1"></param>
    /// <param name="amount1"></param>
    /// <param name="item2"></param>
    /// <param name="amount2"></param>
    /// <param name="item3"></param>
    /// <param name="amount3"></param>
    public void PopulateCarnivalBoxAmounts(RewardItemDatabaseEntry item1, int amount1, RewardItemDatabaseEntry item2, int amount2, RewardItemDatabaseEntry item3, int amount3)
    {
        // Forwards the three reward items and their amounts, in order, to the rewards panel.
        carnivalBoxOpenRewards.Populate(item1, amount1, item2, amount2, item3, amount3);
    }
    
    /// <summary>
    /// Close carnival rewards
    /// </summary>
    public void CloseCarnivalBoxRewards()
    {
        carnivalBoxOpenRewards.gameObject.SetActive(false);
    }
    #endregion
}
