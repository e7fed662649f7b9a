/*
 * Runs a timed fishing minigame in which a circle and a pointer rotate in opposite directions. On
 * each press of the fishing input, the bait area the pointer touches (as reported by fishCatcher)
 * decides which weighted reward list of the current biome is rolled, which bait is spent, and
 * whether an extra bait, soul resource or currency drop is added. OnEnable resets the round state,
 * shows one area per bait type the player owns, hooks the input action and precomputes the weight
 * totals through Initialize. Fish then alternates between resolving a catch and starting a new
 * turn through NewTurn until three catches have been made, after which CloseFishingMinigame
 * restores the player and deactivates the object, which unhooks input in OnDisable. Rewards go
 * into the player's inventory when it accepts them and are otherwise spawned as physical drops
 * around the player.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.UI;

using TMPro;

public class FishingController : MonoBehaviour
{
    /// <summary>
    /// One entry per biome. OnEnable picks the entry whose biomeType matches the current biome and
    /// Initialize then reads its lists, so the list needs an entry for every biome where fishing
    /// can start.
    /// </summary>
    [SerializeField]
    public List<BiomeRewards> biome_items;
    [NonSerialized]
    private bool isInitialized;
    
    /// <summary>
    /// Cached sums of the weights in each reward list of the current biome. Initialize fills them
    /// on every enable and GetRandomItem reads them as the upper bound of its roll, so a change to
    /// a list during a session is not reflected in these totals.
    /// </summary>
    private float _totalWeight_Common;
    private float _totalWeight_Uncommon;
    private float _totalWeight_Rare;
    private float _totalWeight_Rare_Special;
    private float _totalWeight_None;

    public Player.PlayerController player;
    public WaterOrbit waterOrbit;

    /// <summary>
    /// Bounds of the circle's rotation speed in degrees per second. Each turn draws a speed between
    /// them and may then negate it, so with the defaults accelCircle ends up in [-150, -50] or [50,
    /// 150].
    /// </summary>
    public float minAccelCircle = 50f;
    public float maxAccelCircle = 150f;
    public float accelCircle = -50f;
    public GameObject circle;
    /// <summary>
    /// Fixed magnitude of the pointer's rotation speed; each turn sets accelPointer to plus or
    /// minus this value, opposite in sign to the circle.
    /// </summary>
    public float constAccelPointer = 100f;
    public float accelPointer = 100f;
    public GameObject pointer;

    public GameObject randomArea;
    public GameObject commonArea;
    public GameObject uncommonArea;
    public GameObject rareArea;

    public FishCatcher fishCatcher;

    /// <summary>
    /// spin and catchedSomething together gate the rotation in FixedUpdate. Fish clears spin and
    /// sets catchedSomething when it resolves a catch, and NewTurn restores both.
    /// </summary>
    public bool spin = true;
    public bool catchedSomething;
    /// <summary>
    /// Cleared for 0.3 seconds by CanClickDelay after each accepted press, so repeated presses in
    /// quick succession cannot both resolve a catch and skip past its result.
    /// </summary>
    private bool canClick = true;

    public GameObject rewardView;
    public Image imageReward;
    public TextMeshProUGUI textReward;

    public GameObject continueGO;
    public GameObject fishingTip;

    public Image imageBaitReward;
    public TextMeshProUGUI textBaitReward;

    /// <summary>
    /// Catches made in this session; Fish closes the minigame on the press after the third catch.
    /// </summary>
    private int _timesFished;

    public Animator animator;
    /// <summary>
    /// Holds 0 or 1 and chooses which of the circle and pointer turns with a negative speed.
    /// NewTurn flips it, so the spin sense alternates between turns.
    /// </summary>
    private int direction;
    private BiomeRewards currentBiomeRewards;
    private PlayerInput _playerInputActions;
    private InputAction _fishingAction;

    /// <summary>
    /// Prepares a fresh session each time the object is activated: picks the biome rewards, resets
    /// counters and flags, randomizes speeds, directions and starting angles, and shows the bait
    /// areas.
    /// </summary>
    private void OnEnable()
    {
        // Find returns null when no entry matches, and Initialize below dereferences the result.
        currentBiomeRewards = biome_items.Find(x => x.biomeType == GameController.currentBiome.type);
        this.canClick = true;
        spin = true;
        catchedSomething = false;
        _timesFished = 0;
        // Example: a draw of 80 with direction 0 gives the circle -80 and the pointer +100 degrees
        // per second; direction 1 leaves the circle at +80 and sets the pointer to -100.
        accelCircle = UnityEngine.Random.Range(minAccelCircle, maxAccelCircle);
        direction = UnityEngine.Random.Range(0, 2);
        if (direction == 0)
        {
            accelCircle = -accelCircle;
            accelPointer = constAccelPointer;
        }
        else
        {
            accelPointer = -constAccelPointer;
        }

        // Random starting angles make the area under the pointer at the start differ from session
        // to session.
        Vector3 rot = circle.transform.eulerAngles;
        rot.z = UnityEngine.Random.Range(0f, 360f);
        circle.transform.eulerAngles = rot;

        Vector3 pointerRot = pointer.transform.eulerAngles;
        pointerRot.z = UnityEngine.Random.Range(0f, 360f);
        pointer.transform.eulerAngles = pointerRot;

        // Each bait area is shown only while the player holds that bait, and the random area only
        // when the player holds none. NewTurn repeats the same checks because a catch can use up
        // the last unit.
        if (player.inventory.HasCommonBait())
        {
            commonArea.SetActive(true);
        }
        else
        {
            commonArea.SetActive(false);
        }

        if (player.inventory.HasUncommonBait())
        {
            uncommonArea.SetActive(true);
        }
        else
        {
            uncommonArea.SetActive(false);
        }

        if (player.inventory.HasRareBait())
        {
            rareArea.SetActive(true);
        }
        else
        {
            rareArea.SetActive(false);
        }

        if (!player.inventory.HasCommonBait() && !player.inventory.HasUncommonBait() && !player.inventory.HasRareBait())
        {
            randomArea.SetActive(true);
        }
        else
        {
            randomArea.SetActive(false);
        }

        fishCatcher.ResetAreas();

        _playerInputActions = player.GetComponent<PlayerInput>();
        // The action is looked up by name on the player's PlayerInput. If no action has that name,
        // Fish is never subscribed and presses do nothing.
        _fishingAction = _playerInputActions.actions.FirstOrDefault(x => x.name.Equals("FishingAction"));
        if (_fishingAction != null)
        {
            _fishingAction.performed += Fish;
            _fishingAction.Enable();
        }
        
        // A daytime change ends the session early through CloseFishingMinigame with fainted set to
        // true; OnDisable removes the subscription again.
        GameController.OnDaytimeChanged += ChangeDaytime;
        // Must run after currentBiomeRewards is assigned above, since it sums that entry's lists.
        Initialize();
    }

    private void ChangeDaytime(int time)
    {
        CloseFishingMinigame(true);
    }

    /// <summary>
    /// Undoes the subscriptions made in OnEnable. CloseFishingMinigame reaches this by deactivating
    /// the object, so a later reactivation subscribes Fish once again rather than twice.
    /// </summary>
    private void OnDisable()
    {
        if (_fishingAction != null)
        {
            _fishingAction.performed -= Fish;
        }
        _fishingAction?.Disable();
        GameController.OnDaytimeChanged -= ChangeDaytime;
    }
    
    /// <summary>
    /// Handles every press of the fishing action as a two-step cycle. While spinning, a press
    /// resolves a catch from the area under the pointer; after a catch, a press starts a new turn
    /// or, after the third catch, closes the minigame. Trace: presses 1, 3 and 5 catch (counter 1,
    /// 2, 3), presses 2 and 4 call NewTurn, and press 6 closes.
    /// </summary>
    private void Fish(InputAction.CallbackContext obj)
    {
        // Presses while the time scale is zero are ignored, and they do not start the click
        // cooldown.
        if (Time.timeScale == 0)
            return;

        if (canClick)
        {
            // The coroutine starts before the press is handled, so the cooldown applies whichever
            // branch runs.
            StartCoroutine(CanClickDelay());
            if (catchedSomething)
            {
                if (_timesFished < 3)
                {
                    NewTurn();
                }
                else
                {
                    CloseFishingMinigame();
                }
            }
            else
            {
                // Clearing spin freezes the circle and pointer at the angle that decided the
                // catch. The bait reward label is hidden until CatchBait or CatchSoulPart shows it
                // again.
                spin = false;
                catchedSomething = true;
                _timesFished++;
                textBaitReward.gameObject.SetActive(false);
                imageBaitReward.gameObject.SetActive(false);

                switch (fishCatcher.isCurrentTouching())
                {
                    // No bait area touched: a roll from the None list with no bait spent and no
                    // extra drop.
                    case BaitArea.None:
                        {
                            this.CatchItem(player, this.GetRandomItem(BaitArea.None));
                            break;
                        }
                    // Common bait spends one unit and rolls the Common list.
                    // WillDropBaitOrSoulparts gives a 1 in 10 chance of an extra, split evenly
                    // between one common bait and 1 to 25 soul dust.
                    case BaitArea.Common:
                        {
                            player.inventory.UseOneUnitBait(InventoryItem.ResourceType.CommonBait);
                            
                            this.CatchItem(player, this.GetRandomItem(BaitArea.Common));

                            if (WillDropBaitOrSoulparts())
                            {
                                if (WillGiveBaitDrop())
                                {
                                    this.CatchBait(player, InventoryItem.ResourceType.CommonBait);
                                }
                                else
                                {
                                    this.CatchSoulPart(player, InventoryItem.ResourceType.SoulDust, false);
                                }
                            }
                            GameController.PlayerDidAnAction(MissionActionType.FishingUsingBait,player,InventoryItem.ResourceType.CommonBait);
                            break;
                        }
                    // Special areas roll one tier above their bait. The common special area draws
                    // from the Uncommon list, uses the boosted 1 in 5 chance, and drops an
                    // uncommon bait rather than a common one. It reports both the bait use and the
                    // special-area action to the missions.
                    case BaitArea.CommonSpecial:
                        {
                            player.inventory.UseOneUnitBait(InventoryItem.ResourceType.CommonBait);


                            if (WillDropBaitOrSoulpartsBoosted())
                            {
                                if (WillGiveBaitDrop())
                                {
                                    this.CatchBait(player, InventoryItem.ResourceType.UncommonBait);
                                }
                                else
                                {
                                    this.CatchSoulPart(player, InventoryItem.ResourceType.SoulDust, true);
                                }
                            }
                            this.CatchItem(player, this.GetRandomItem(BaitArea.CommonSpecial));

                            GameController.PlayerDidAnAction(MissionActionType.FishingUsingBait, player, InventoryItem.ResourceType.CommonBait);
                            GameController.PlayerDidAnAction(MissionActionType.FishingSpecialArea, player, InventoryItem.ResourceType.CommonBait);
                            break;
                        }
                    // Uncommon bait has a 1 in 10 chance of an extra: half the time an uncommon
                    // bait and half the time 1 to 5 soul scrap.
                    case BaitArea.Uncommon:
                        {
                            player.inventory.UseOneUnitBait(InventoryItem.ResourceType.UncommonBait);

                            this.CatchItem(player ,this.GetRandomItem(BaitArea.Uncommon));

                            if (WillDropBaitOrSoulparts())
                            {
                                if (WillGiveBaitDrop())
                                {
                                    this.CatchBait(player, InventoryItem.ResourceType.UncommonBait);
                                }
                                else
                                {
                                    this.CatchSoulPart(player, InventoryItem.ResourceType.SoulScrap, false);
                                }
                            }
                            GameController.PlayerDidAnAction(MissionActionType.FishingUsingBait, player, InventoryItem.ResourceType.UncommonBait);
                            break;
                        }
                    // Draws from the Rare list; the boosted extra is either a rare bait or 6 to 9
                    // soul scrap.
                    case BaitArea.UncommonSpecial:
                        {
                            player.inventory.UseOneUnitBait(InventoryItem.ResourceType.UncommonBait);


                            if (WillDropBaitOrSoulpartsBoosted())
                            {
                                if (WillGiveBaitDrop())
                                {
                                    this.CatchBait(player, InventoryItem.ResourceType.RareBait);
                                }
                                else
                                {
                                    this.CatchSoulPart(player, InventoryItem.ResourceType.SoulScrap, true);
                                }
                            }
                            this.CatchItem(player, this.GetRandomItem(BaitArea.UncommonSpecial));

                            GameController.PlayerDidAnAction(MissionActionType.FishingUsingBait, player, InventoryItem.ResourceType.UncommonBait);
                            GameController.PlayerDidAnAction(MissionActionType.FishingSpecialArea, player, InventoryItem.ResourceType.UncommonBait);
                            break;
                        }
                    // Rare bait uses the boosted 1 in 5 chance even outside the special area.
                    case BaitArea.Rare:
                        {
                            player.inventory.UseOneUnitBait(InventoryItem.ResourceType.RareBait);

                            this.CatchItem(player, this.GetRandomItem(BaitArea.Rare));

                            if (WillDropBaitOrSoulpartsBoosted())
                            {
                                if (WillGiveBaitDrop())
                                {
                                    this.CatchBait(player, InventoryItem.ResourceType.RareBait);
                                }
                                else
                                {
                                    this.CatchSoulPart(player, InventoryItem.ResourceType.SoulScrap, true);
                                }
                            }
                            GameController.PlayerDidAnAction(MissionActionType.FishingUsingBait, player, InventoryItem.ResourceType.RareBait);
                            break;
                        }
                    // Rare special draws from the Rare_Special list. When the extra triggers, each
                    // branch is decided by a fresh coin flip, so the split is one half rare bait,
                    // one quarter soul scrap and one quarter 1 to 2 currency.
                    case BaitArea.RareSpecial:
                        {
                            player.inventory.UseOneUnitBait(InventoryItem.ResourceType.RareBait);

                            this.CatchItem(player, this.GetRandomItem(BaitArea.RareSpecial));


                            if (WillDropBaitOrSoulpartsBoosted())
                            {
                                if (WillGiveBaitDrop())
                                {
                                    this.CatchBait(player, InventoryItem.ResourceType.RareBait);
                                }
                                else if (WillGiveBaitDrop())
                                {
                                    this.CatchSoulPart(player, InventoryItem.ResourceType.SoulScrap, true);
                                }
                                else
                                {
                                    this.CatchSoulPart(player, InventoryItem.ResourceType.Currency, true);
                                }
                            }
                            GameController.PlayerDidAnAction(MissionActionType.FishingUsingBait, player, InventoryItem.ResourceType.RareBait);
                            GameController.PlayerDidAnAction(MissionActionType.FishingSpecialArea, player, InventoryItem.ResourceType.RareBait);
                            break;
                        }
                    // No bait held: nothing is spent, a 1 in 12 chance gives a common bait, and
                    // the item comes from the Common list. No FishingUsingBait action is reported.
                    case BaitArea.Random:
                        {
                            if (WillDropBait())
                            {
                                this.CatchBait(player, InventoryItem.ResourceType.CommonBait);
                            }
                            this.CatchItem(player, this.GetRandomItem(BaitArea.Random));
                            break;
                        }
                }

                // Reported for every resolved catch, whichever area was touched.
                GameController.PlayerDidAnAction(MissionActionType.FishSomething, player);

            }


        }
    }

    /// <summary>
    /// Started only from Fish after canClick has been checked, so at most one instance runs at a
    /// time.
    /// </summary>
    public IEnumerator CanClickDelay()
    {
        this.canClick = false;
        yield return new WaitForSeconds(0.3f);
        this.canClick = true;
    }

    /// <summary>
    /// Time.deltaTime inside FixedUpdate returns the fixed timestep, so the speeds act as degrees
    /// per second regardless of frame rate.
    /// </summary>
    void FixedUpdate()
    {
        if (this.spin)
        {
            if (!this.catchedSomething)
            {
                this.circle.transform.Rotate(0f, 0f, this.accelCircle * Time.deltaTime);
                this.pointer.transform.Rotate(0f, 0f, this.accelPointer * Time.deltaTime);
            }
        }
    }

    /// <summary>
    /// Sums each list's weights once per session for GetRandomItem and records on the game
    /// controller that the player has fished.
    /// </summary>
    void Initialize()
    {
        _totalWeight_Common = this.currentBiomeRewards._items_Common.Sum(item => item.weight);
        _totalWeight_Uncommon = this.currentBiomeRewards._items_Uncommon.Sum(item => item.weight);
        _totalWeight_Rare = this.currentBiomeRewards._items_Rare.Sum(item => item.weight);
        _totalWeight_Rare_Special = this.currentBiomeRewards._items_Rare_Special.Sum(item => item.weight);
        _totalWeight_None = this.currentBiomeRewards._items_None.Sum(item => item.weight);        
        GameController.gameControllerBehaviour.hasAlreadyFished = true;
    }
    
    /// <summary>
    /// Weighted pick: draws a value between 0 and the list's cached total, then walks the list
    /// subtracting each weight until the value fits inside one. Example with weights 5, 3 and 2
    /// (total 10) and a draw of 6.5: 6.5 exceeds 5, leaving 1.5, which fits within 3, so the second
    /// item is returned. Items with weight 0 are skipped, and an empty list or one whose weights
    /// are all 0 ends in the exception.
    /// </summary>
    public RewardItemDatabaseEntry GetRandomItem(BaitArea baitArea)
    {
        float totalWeight = 0f;
        List<WeightedRewardItem> list = null;
        // Areas map onto tiers: CommonSpecial shares the Uncommon list, UncommonSpecial shares the
        // Rare list, and Random shares the Common list.
        switch (baitArea)
        {
            case BaitArea.Common: 
                totalWeight = this._totalWeight_Common;
                list = currentBiomeRewards._items_Common;
                break;
            case BaitArea.None:
                totalWeight = this._totalWeight_None;
                list = currentBiomeRewards._items_None;
                break;
            case BaitArea.CommonSpecial:
                totalWeight = this._totalWeight_Uncommon;
                list = currentBiomeRewards._items_Uncommon;
                break;
            case BaitArea.Uncommon:
                totalWeight = this._totalWeight_Uncommon;
                list = currentBiomeRewards._items_Uncommon;
                break;
            case BaitArea.UncommonSpecial:
                totalWeight = this._totalWeight_Rare;
                list = currentBiomeRewards._items_Rare;
                break;
            case BaitArea.Rare:
                totalWeight = this._totalWeight_Rare;
                list = currentBiomeRewards._items_Rare;
                break;
            case BaitArea.RareSpecial:
                totalWeight = this._totalWeight_Rare_Special;
                list = currentBiomeRewards._items_Rare_Special;
                break;
            case BaitArea.Random:
                totalWeight = this._totalWeight_Common;
                list = currentBiomeRewards._items_Common;
                break;
        }

        float value = UnityEngine.Random.Range(0f, totalWeight);
        foreach (WeightedRewardItem item in list)
        {
            if (item.weight != 0)
            {
                if (value <= item.weight)
                {
                    return item.item;
                }
                else
                {
                    value -= item.weight;
                }
            }
        }
        throw new Exception("Reward generation failed!");
    }

    /// <summary>
    /// Shows the caught item in the reward panel and hands over each Reward it lists. Currency is
    /// added straight to the game's currency, anything else goes to the inventory, and whatever the
    /// inventory refuses is dropped into the world next to the player.
    /// </summary>
    void CatchItem(Player.PlayerController playerController, RewardItemDatabaseEntry item)
    {
        //ui
        textReward.text = GameStrings.GetUIString(item.nameReward);
        imageReward.sprite = item.imageReward;
        animator.SetBool("Show", true);
        waterOrbit.animator.SetBool("Kraken", true);
        continueGO.SetActive(true);
        fishingTip.SetActive(false);

        //colocar item no inventário

        foreach (Reward itemToGive in item.itemsToGive)
        {
            InventoryItem newItem = new InventoryItem();
            int amountReward = itemToGive.amount;
            if(itemToGive.amountIsMaxForRandom)
            {
                // Next's upper bound is exclusive, so adding 1 makes amount itself reachable:
                // MinAmount 2 and amount 5 give 2, 3, 4 or 5.
                amountReward = new System.Random().Next(itemToGive.MinAmount, itemToGive.amount + 1);
            }
            // Type, vegetable and resource are copied from the Reward, so the same item can be
            // added, announced or spawned below.
            newItem = new InventoryItem()
            {
                itemType = itemToGive.inventoryType,
                vegetable = itemToGive.vegetable,
                resourceType = itemToGive.resourceType,
                amount = amountReward,
            };

            if(itemToGive.inventoryType == InventoryItem.ItemType.Currency)
            {
                GameController.AddCurrency(amountReward);
                // The notification goes to the HUD of whichever player is fishing, the co-op one
                // or the main one.
                if (playerController.isCoopPlayer)
                {
                    GameController.HUD_Controller_Coop.AddItemNotification(newItem);                    
                }
                else
                {
                    GameController.HUD_Controller_Player.AddItemNotification(newItem);                    
                }
            }
            else if (playerController.inventory.AddItem(newItem, false))
            {
                if (playerController.isCoopPlayer)
                {
                    GameController.HUD_Controller_Coop.AddItemNotification(newItem);                    
                }
                else
                {
                    GameController.HUD_Controller_Player.AddItemNotification(newItem);                    
                }
            }
            else
            {
                this.InstantiateInventoryItem(newItem);
            }
        }
    }

    /// <summary>
    /// Grants the extra drop rolled in Fish: picks an amount by type and special flag, shows it in
    /// the bait reward label with the resource's image, then adds it to the inventory or the world.
    /// The int overload of Random.Range excludes its maximum, so currency gives 1 to 2, soul dust 1
    /// to 25 or 26 to 50 when special, and soul scrap 1 to 5 or 6 to 9 when special.
    /// </summary>
    void CatchSoulPart(Player.PlayerController playerController, InventoryItem.ResourceType soulPart, bool isSpecial = true)
    {
        textBaitReward.gameObject.SetActive(true);
        imageBaitReward.gameObject.SetActive(true);
        int amount = 0;
        switch (soulPart)
        {
            case InventoryItem.ResourceType.Currency:
                amount = UnityEngine.Random.Range(1, 3);
                textBaitReward.text = "+" + amount.ToString() + " " + GameStrings.GetUIString("CurrencyItem");
                break;
            case InventoryItem.ResourceType.SoulDust:
                if (isSpecial)
                {
                    amount = UnityEngine.Random.Range(26, 51);
                } else
                {
                    amount = UnityEngine.Random.Range(1, 26);
                }
                textBaitReward.text = "+" + amount.ToString() + " " + GameStrings.GetUIString("SoulDustItem");
                break;
            case InventoryItem.ResourceType.SoulScrap:
                if (isSpecial)
                {
                    amount = UnityEngine.Random.Range(6, 10);                
                } else
                {
                    amount = UnityEngine.Random.Range(1, 6);
                }
                textBaitReward.text = "+" + amount.ToString() + " " + GameStrings.GetUIString("SoulScrapItem");
                break;
        }
        // The image is looked up in the resources database by type, so every type passed here
        // needs an entry there.
        imageBaitReward.sprite = GameController.databasesController.resourcesDatabase.resources.Find(x => x.resourceType == soulPart).image;
        GameController.Fix_Size_For_Content(textBaitReward.gameObject);
        textBaitReward.gameObject.SetActive(false);
        GameController.Fix_Size_For_Content(textBaitReward.gameObject);
        textBaitReward.gameObject.SetActive(true);
        InventoryItem itemSoulPart;
        // Currency is built as a Currency item without a resource type; the soul resources are
        // built as Resource items.
        if (soulPart == InventoryItem.ResourceType.Currency)
        {
            itemSoulPart = new InventoryItem()
            {
                itemType = InventoryItem.ItemType.Currency,
                amount = amount,
            };
        }
        else
        {
            itemSoulPart = new InventoryItem()
            {
                itemType = InventoryItem.ItemType.Resource,
                resourceType = soulPart,
                amount = amount,
            };
        }
        if (playerController.inventory.AddItem(itemSoulPart, false))
        {
            if (playerController.isCoopPlayer)
            {
                GameController.HUD_Controller_Coop.AddItemNotification(itemSoulPart);                
            }
            else
            {
                GameController.HUD_Controller_Player.AddItemNotification(itemSoulPart);                
            }
        }
        else
        {
            this.InstantiateInventoryItem(itemSoulPart);
        }
    }

    /// <summary>
    /// Grants exactly one unit of the given bait type, labelled "+1" with the bait's image, and
    /// falls back to a world drop when the inventory does not take it.
    /// </summary>
    void CatchBait(Player.PlayerController playerController, InventoryItem.ResourceType typeBait)
    {
        textBaitReward.gameObject.SetActive(true);
        imageBaitReward.gameObject.SetActive(true);
        switch (typeBait)
        {
            case InventoryItem.ResourceType.CommonBait:
                textBaitReward.text = "+1 " + GameStrings.GetUIString("BaitItemCommon");
                break;
            case InventoryItem.ResourceType.UncommonBait:
                textBaitReward.text = "+1 " + GameStrings.GetUIString("BaitItemUncommon");
                break;
            case InventoryItem.ResourceType.RareBait:
                textBaitReward.text = "+1 " + GameStrings.GetUIString("BaitItemRare");
                break;
        }
        imageBaitReward.sprite = GameController.databasesController.resourcesDatabase.resources.Find(x => x.resourceType == typeBait).image;
        GameController.Fix_Size_For_Content(textBaitReward.gameObject);
        textBaitReward.gameObject.SetActive(false);
        GameController.Fix_Size_For_Content(textBaitReward.gameObject);
        textBaitReward.gameObject.SetActive(true);
        InventoryItem item = new InventoryItem()
        {
            itemType = InventoryItem.ItemType.Bait,
            resourceType = typeBait,
            amount = 1,
        };
        if (playerController.inventory.AddItem(item, false))
        {
            if (playerController.isCoopPlayer)
            {
                GameController.HUD_Controller_Coop.AddItemNotification(item);                
            }
            else
            {
                GameController.HUD_Controller_Player.AddItemNotification(item);               
            }
        }
        else
        {
            this.InstantiateInventoryItem(item);
        }
    }

    /// <summary>
    /// Weighted boolean roll over {9, 1}. A float in [0, 10] up to 9 gives false and anything above
    /// 9 gives true, so about 1 in 10 calls return true.
    /// </summary>
    public bool WillDropBaitOrSoulparts()
    {
        List<int> probabilityList = new List<int>() { 9, 1 };
        int total = 0;
        foreach (int item in probabilityList)
        {
            total += item;
        }
        float value = UnityEngine.Random.Range(0f, total);
        foreach (int item in probabilityList)
        {
            if (item >= value)
            {
                if (probabilityList.IndexOf(item) == 0)
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
            else
            {
                value -= item;
            }
        }
        throw new Exception("Reward generation failed!");
    }

    /// <summary>
    /// Same roll over {4, 1}: the total is 5 and values up to 4 give false, so about 1 in 5 calls
    /// return true.
    /// </summary>
    public bool WillDropBaitOrSoulpartsBoosted()
    {
        List<int> probabilityList = new List<int>() { 4, 1 };
        int total = 0;
        foreach (int item in probabilityList)
        {
            total += item;
        }
        float value = UnityEngine.Random.Range(0f, total);
        foreach (int item in probabilityList)
        {
            if (item >= value)
            {
                if (probabilityList.IndexOf(item) == 0)
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
            else
            {
                value -= item;
            }
        }
        throw new Exception("Reward generation failed!");
    }

    /// <summary>
    /// Random.Range(0, 2) with ints yields 0 or 1, so this is an even coin flip.
    /// </summary>
    public bool WillGiveBaitDrop()
    {
        var probability = UnityEngine.Random.Range(0, 2);
        if (probability == 0)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// Same roll over {11, 1}: the total is 12, so about 1 in 12 calls return true.
    /// </summary>
    public bool WillDropBait()
    {
        List<int> probabilityList = new List<int>() { 11, 1 };
        int total = 0;
        foreach (int item in probabilityList)
        {
            total += item;
        }
        float value = UnityEngine.Random.Range(0f, total);
        foreach (int item in probabilityList)
        {
            if (item >= value)
            {
                if (probabilityList.IndexOf(item) == 0)
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
            else
            {
                value -= item;
            }
        }
        throw new Exception("Reward generation failed!");
    }

    /// <summary>
    /// Same 1 in 12 roll over {11, 1} as WillDropBait.
    /// </summary>
    public bool WillDropSoulDustOrFrag()
    {
        List<int> probabilityList = new List<int>() { 11, 1 };
        int total = 0;
        foreach (int item in probabilityList)
        {
            total += item;
        }
        float value = UnityEngine.Random.Range(0f, total);
        foreach (int item in probabilityList)
        {
            if (item >= value)
            {
                if (probabilityList.IndexOf(item) == 0)
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
            else
            {
                value -= item;
            }
        }
        throw new Exception("Reward generation failed!");
    }

    /// <summary>
    /// Prepares the next catch after the result has been seen. It re-checks the bait areas,
    /// restarts the spin with a new circle speed and flipped direction, and hides the reward panel.
    /// Unlike OnEnable, it keeps the current angles, so the next spin starts where the last one
    /// stopped.
    /// </summary>
    public void NewTurn()
    {
        if (player.inventory.HasCommonBait())
        {
            commonArea.SetActive(true);
        }
        else
        {
            commonArea.SetActive(false);
        }

        if (player.inventory.HasUncommonBait())
        {
            uncommonArea.SetActive(true);
        }
        else
        {
            uncommonArea.SetActive(false);
        }

        if (player.inventory.HasRareBait())
        {
            rareArea.SetActive(true);
        }
        else
        {
            rareArea.SetActive(false);
        }

        if (!player.inventory.HasCommonBait() && !player.inventory.HasUncommonBait() && !player.inventory.HasRareBait())
        {
            randomArea.SetActive(true);
        }
        else
        {
            randomArea.SetActive(false);
        }

        fishCatcher.ResetAreas();
        spin = true;
        catchedSomething = false;
        accelCircle = UnityEngine.Random.Range(minAccelCircle, maxAccelCircle);
        // Example: direction 0 becomes 1, so the circle keeps a positive speed and the pointer
        // gets -constAccelPointer. From 1 it becomes 0, so the circle's speed is negated and the
        // pointer gets +constAccelPointer.
        if (direction == 0)
        {
            direction = 1;
            accelPointer = -constAccelPointer;
        }
        else
        {
            direction = 0;
            accelCircle = -accelCircle;
            accelPointer = constAccelPointer;
        }

        animator.SetBool("Show", false);
        waterOrbit.animator.SetBool("Kraken", false);
        continueGO.SetActive(false);
        fishingTip.SetActive(true);
    }

    /// <summary>
    /// Ends the session, either after the third catch or early from ChangeDaytime with fainted set.
    /// fainted only changes the argument passed to waterOrbit.CoroutineShrink; every other step
    /// runs in both cases.
    /// </summary>
    public void CloseFishingMinigame(bool fainted = false)
    {
        animator.SetBool("Show", false);
        waterOrbit.animator.SetBool("Kraken", false);
        continueGO.SetActive(false);
        fishingTip.SetActive(true);

        // Control returns to the player and the HUD leaves fishing mode before the camera is
        // released.
        GameController.RegainPlayerControl(player);

        if (player.isCoopPlayer)
        {
            GameController.HUD_Controller_Coop.DisableFishingGame();
        }
        else
        {
            GameController.HUD_Controller_Player.DisableFishingGame();
        }
        if (fainted)
        {
            waterOrbit.CoroutineShrink(false);
        } else
        {
            waterOrbit.CoroutineShrink(true);
        }

        player.playerCameraFollow.UnfocusFishing(player.transform, player);
        // Thirst, the Fishing mission action and the stat update are applied once per session, not
        // once per catch.
        player.ConsumeThirstOnAction(Player.PlayerActions.Fishing, player.transform.position);

        GameController.PlayerDidAnAction(MissionActionType.Fishing, player);
        SteamScript.instanceSteamScript.UpdateStat(SteamScript.Achievement.FISH, 3);

        // Deactivation triggers OnDisable, which unhooks the input action and the daytime event;
        // enabling the object again runs OnEnable for a fresh session.
        this.gameObject.SetActive(false);
    }

    /// <summary>
    /// Turns an item the inventory refused into physical drops, one world object per unit of
    /// amount. Item types outside the cases below spawn nothing.
    /// </summary>
    public void InstantiateInventoryItem(InventoryItem inventoryItem)
    {
        ResourceDatabaseEntry resourceDatabaseEntry;

        switch (inventoryItem.itemType)
        {
            case InventoryItem.ItemType.Seed:
                for (int i = 0; i < inventoryItem.amount; i++)
                {
                    this.InstantiateWorldItem(inventoryItem.vegetable.seedPrefab);
                }
                break;
            case InventoryItem.ItemType.Vegetable:
                for (int i = 0; i < inventoryItem.amount; i++)
                {
                    this.InstantiateVegetable(inventoryItem.vegetable);
                }
                break;
            case InventoryItem.ItemType.Currency:
                for (int i = 0; i < inventoryItem.amount; i++)
                {
                    this.InstantiateCurrency();
                }
                break;
            // Resources, seeds, vegetables, currency and bait all drop one object per unit.
            case InventoryItem.ItemType.Resource:
                // A resource type without a database entry spawns nothing.
                resourceDatabaseEntry = GameController.databasesController.resourcesDatabase.resources.FirstOrDefault(x => x.resourceType == inventoryItem.resourceType);
                if (resourceDatabaseEntry != null)
                {
                    for (int i = 0; i < inventoryItem.amount; i++)
                    {
                        this.InstantiateWorldItem(resourceDatabaseEntry.resourcePrefab);
                    }
                }
                break;
            case InventoryItem.ItemType.Bait:
                for (int i = 0; i < inventoryItem.amount; i++)
                {
                    // The bait entry is looked up again for every unit, and a missing entry skips
                    // that unit.
                    resourceDatabaseEntry = GameController.databasesController.resourcesDatabase.resources.FirstOrDefault(x => x.resourceType == inventoryItem.resourceType);
                    if (resourceDatabaseEntry != null)
                    {
                        this.InstantiateWorldItem(resourceDatabaseEntry.resourcePrefab);
                    }
                }
                break;
        }
    }

    /// <summary>
    /// Spawns one prefab instance 3 units above the player and scatters it. The prefab's first
    /// child must carry an ItemWorld, which is set to a count of 1.
    /// </summary>
    void InstantiateWorldItem(GameObject worldItemPrefab)
    {
        GameObject worldItem = Instantiate(worldItemPrefab);
        worldItem.transform.GetChild(0).GetComponent<ItemWorld>().SetItem(1);
        Vector3 spawnPos = player.transform.position;
        worldItem.transform.position = new Vector3(spawnPos.x, spawnPos.y + 3f, spawnPos.z);
        RandomizeSpawnPos(worldItem);
    }

    /// <summary>
    /// Uses the game controller's shared vegetable drop prefab and assigns the vegetable to its
    /// ItemWorld before setting the count.
    /// </summary>
    void InstantiateVegetable(Database.Scripts.VegetableDatabaseEntry vegetable)
    {
        GameObject vegetableDropGO = Instantiate(GameController.gameControllerBehaviour.vegetableDropPrefab);
        ItemWorld itemWorld = vegetableDropGO.transform.GetChild(0).GetComponent<ItemWorld>();
        itemWorld.vegetableDatabaseEntry = vegetable;
        itemWorld.SetItem(1);
        Vector3 spawnPos = player.transform.position;
        vegetableDropGO.transform.position = new Vector3(spawnPos.x, spawnPos.y + 3f, spawnPos.z);
        RandomizeSpawnPos(vegetableDropGO);
    }
    
    /// <summary>
    /// Reuses the vegetable drop prefab and switches its ItemWorld to the Currency item type, so
    /// each unit of currency becomes one pickup.
    /// </summary>
    void InstantiateCurrency()
    {
        GameObject currencyDropGO = Instantiate(GameController.gameControllerBehaviour.vegetableDropPrefab);
        ItemWorld itemWorld = currencyDropGO.transform.GetChild(0).GetComponent<ItemWorld>();
        itemWorld.itemType = InventoryItem.ItemType.Currency;
        itemWorld.SetItem(1);
        Vector3 spawnPos = player.transform.position;
        currencyDropGO.transform.position = new Vector3(spawnPos.x, spawnPos.y + 3f, spawnPos.z);
        RandomizeSpawnPos(currencyDropGO);
    }

    /// <summary>
    /// The object has no parent after Instantiate, so its local position is its world position.
    /// This adds up to 5 units of random offset on x and z, lifts it 1 unit, and pushes it with an
    /// upward force of 1600 plus a sideways force between -200 and 200, both along this
    /// controller's axes. The object needs a Rigidbody on its root.
    /// </summary>
    void RandomizeSpawnPos(GameObject obj)
    {
        float x = UnityEngine.Random.Range(obj.transform.localPosition.x - 5f, obj.transform.localPosition.x + 5f);
        float z = UnityEngine.Random.Range(obj.transform.localPosition.z - 5f, obj.transform.localPosition.z + 5f);
        obj.transform.localPosition = new Vector3(x, obj.transform.localPosition.y + 1f, z);

        //Add force upwards
        float addX = UnityEngine.Random.Range(-200f, 200f);
        Rigidbody rigidbody = obj.GetComponent<Rigidbody>();
        rigidbody.AddForce(this.transform.up * 1600f);
        rigidbody.AddForce(-this.transform.right * addX);
    }
}

/// <summary>
/// One biome's catch tables: each list holds weighted rewards for one tier. GetRandomItem maps the
/// bait areas onto these lists and uses the None list when no area is touched.
/// </summary>
[Serializable]
public class BiomeRewards
{
    public BiomeType biomeType;

    public List<WeightedRewardItem> _items_None;
    public List<WeightedRewardItem> _items_Common;
    public List<WeightedRewardItem> _items_Uncommon;
    public List<WeightedRewardItem> _items_Rare;
    public List<WeightedRewardItem> _items_Rare_Special;
}
