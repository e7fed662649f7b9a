/*
 * Runs a merchant shop window. When enabled it subscribes to currency changes, hooks the player's
 * Close input and, for gamepad play, the directional and A inputs. It then builds a grid of
 * MerchantSlot instances for every merchant item that still has stock, or closes when none has.
 * The slots are stored row by row in a matrix of UIElement_Clickable cells, which the directional
 * handlers walk with wrap-around to move a highlighted cursor. The highlighted or hovered slot
 * fills one shared tooltip (overGO) with name, description, growth and nourishment text. Disabling
 * undoes every subscription and resets the cursor.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using MyBox;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.InputSystem;

/// <summary>
/// Public fields are serialized by Unity and can be wired in the inspector. OnEnable and
/// PopulateGrid dereference merchant, prefabSlot, slotsContainer, hud_Controller and the tooltip
/// objects directly, so these must be set before the window is enabled.
/// </summary>
public class MerchantWindowController : MonoBehaviour
{
    /// <summary>
    /// Number of slots per grid row. For example, with 7 stocked items and 3 per line, PopulateGrid
    /// makes ceil(7/3) = 3 rows of 3 columns.
    /// </summary>
    [SerializeField]
    private int _maxPerLine = 3;
    public MerchantEvent merchant;
    public MerchantSlot prefabSlot;
    public Transform slotsContainer;
    public TextMeshProUGUI currencyText;
    public HUD_Controller hud_Controller;
    public GameObject overGO;
    public TextMeshProUGUI over_buyText;
    public GameObject nameSlotOver;
    public GameObject vegetableContainerOver;
    public GameObject defaultInfoContainerOver;
    public TextMeshProUGUI nameSlotText;
    public TextMeshProUGUI restoreAmountSlotText;
    public TextMeshProUGUI defaultText;
    public TextMeshProUGUI daysText;
    public TextMeshProUGUI restoresText;
    /// <summary>
    /// Recreated on every PopulateGrid call. UpdateCurrencyValues walks it to recolor each slot's
    /// cost.
    /// </summary>
    private List<MerchantSlot> _slotsList;
    public Color noCurrencyColor;
    public Animator holdButton;
    public Slider holdSlider;

    /// <summary>
    /// OnDisable stops and clears this when it is set, and also resets holdButton's isHolding flag.
    /// </summary>
    public Coroutine holdCoroutine;
    public float valorHolded;
    /// <summary>
    /// Color used in EnableOver when the predicted nourishment is above the vegetable's base value.
    /// </summary>
    public Color green;
    /// <summary>
    /// Slots are stored row by row in a [_rows, _cols] array. Cells after the last item stay null:
    /// with 5 items and 3 per line, [1,2] is null. Every navigation handler relies on these null
    /// checks.
    /// </summary>
    public UIElement_Clickable[,] matrix;
    private int _rows;
    private int _cols;
    #region Input System
    /// <summary>
    /// Cursor position in matrix. It is reset to (0,0) in OnDisable, in SetGamePadControls, and in
    /// PopulateGrid when a reset is requested.
    /// </summary>
    private int _currentGamepadPositionRow;
    private int _currentGamepadPositionCol;
    /// <summary>
    /// False for 0.1 s of real time after each enable and after each A press. CloseAction ignores
    /// input while it is false.
    /// </summary>
    private bool _canClick;
    /// <summary>
    /// Taken from the HUD's player. Every action below is found in its action asset by exact name.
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
    private InputAction _aAction;
    #endregion
    /// <summary>
    /// The window is drawn at 1.1 scale only when the scale option index is 2 and there is no coop
    /// player. The currency handler is subscribed before the grid is built.
    /// </summary>
    private void OnEnable()
    {
        if (SaveStateBehaviour.instance.optionsStateSave.gameOptionsSerializable.scaleIndex == 2 && GameController.coopPlayer == null)
        {
            transform.localScale = new Vector3(1.1f, 1.1f, 1.1f);
        }
        else
        {
            transform.localScale = new Vector3(1f, 1f, 1f);
        }
        GameController.OnCurrencyChanged += CurrencyChangedEvent;
        
        StartCoroutine(CanClickDelay());
        // The Close action is looked up and subscribed for every player, not just gamepad users.
        // OnDisable removes this handler, so repeated opens do not stack duplicate callbacks.
        _playerInputActions = hud_Controller.playerAssociated.GetComponent<PlayerInput>();
        _closeAction = _playerInputActions.actions.FirstOrDefault(x => x.name.Equals("Close"));
        if (_closeAction != null)
        {
            _closeAction.performed += CloseAction;
            _closeAction.Enable();
        }
        // Gamepad navigation is wired only when the main player is on a gamepad, or always for the
        // coop player. WaitForGamepadControls yields before SetGamePadControls runs, and
        // PopulateGrid runs synchronously later in this method, so matrix already exists when the
        // cursor is placed on [0,0].
        if (hud_Controller.playerAssociated != null)
        {
            if (!hud_Controller.playerAssociated.isCoopPlayer)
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
        
        currencyText.text = GameController.GetCurrencyAmount().ToString();
        // Set to true if at least one merchant item has amountLeft above zero. With none, the
        // window closes here without building the grid.
        bool sobrou = false;
        foreach (MerchantItemSerializable item in merchant.merchantItems.Where(item => item.amountLeft > 0))
        {
            sobrou = true;
        }

        if (sobrou)
        {
            PopulateGrid(true);
        }
        else
        {
            CloseWindow();
        }
    }

    /// <summary>
    /// Each handler added in OnEnable or SetGamePadControls is removed and its action disabled.
    /// Without this, the next enable would add a second delegate and every press would be handled
    /// twice.
    /// </summary>
    private void OnDisable()
    {
        GameController.OnCurrencyChanged -= CurrencyChangedEvent;

        if (holdCoroutine != null)
        {
            StopCoroutine(holdCoroutine);
            holdCoroutine = null;
        }
        holdButton.SetBool("isHolding", false);
            
        if (_closeAction != null)
        {
            _closeAction.performed -= CloseAction;
            _closeAction.Disable();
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
        
        if (_aAction != null)
        {
            _aAction.performed -= AAction;
            _aAction.Disable();
        }
        // Enabling again therefore always starts the cursor at the top-left slot.
        _currentGamepadPositionRow = 0;
        _currentGamepadPositionCol = 0;
    }

    /// <summary>
    /// Hides the tooltip first and then rebuilds every slot from scratch. With
    /// needResetToFirstPosition false, the cursor keeps its previous row and column.
    /// </summary>
    public void PopulateGrid(bool needResetToFirstPosition)
    {
        DisableOver();
        
        if (needResetToFirstPosition)
        {
            _currentGamepadPositionCol = 0;
            _currentGamepadPositionRow = 0;
        }
        int linhas = 0;
        int colunas = 0;
        // Destroy is deferred to the end of the frame, so old slots remain as children this frame
        // while the new ones are added. Deactivating them first runs their OnDisable, which turns
        // off the shared Hold action, before the new slots turn it on.
        foreach (Transform slot in slotsContainer)
        {
            slot.gameObject.SetActive(false);
            Destroy(slot.gameObject);
        }
        // The list and the matrix are replaced rather than edited, so any index held from the
        // previous grid no longer applies.
        _slotsList = new List<MerchantSlot>();
        List<MerchantItemSerializable> itensReadyToSpawn = new List<MerchantItemSerializable>();
        foreach (MerchantItemSerializable item in merchant.merchantItems)
        {
            if (item.amountLeft > 0)
            {
                itensReadyToSpawn.Add(item);
            }
        }
        // When nothing is left in stock, the window closes and the merchant is told everything was
        // bought. The method returns before the grid sizes are computed, so matrix keeps its
        // previous contents.
        if (itensReadyToSpawn.Count == 0)
        {
            CloseWindow();
            merchant.CompleteEventAfterBuyEverything();
            return;
        }
        // Rows round up and columns are min(count, _maxPerLine). For 2 items with 3 per line, 2 >
        // 2 is false, so cols = 2 and rows = ceil(2/3) = 1. For 5 items, cols = 3 and rows = 2.
        _rows = (int)Mathf.Ceil((float)itensReadyToSpawn.Count / (float)_maxPerLine);
        _cols = itensReadyToSpawn.Count > _maxPerLine - 1 ? _maxPerLine : itensReadyToSpawn.Count;
        matrix = new UIElement_Clickable[_rows, _cols];
        // Fills cells left to right and wraps to the next row when colunas reaches _cols. With 5
        // items the cells filled are [0,0], [0,1], [0,2], [1,0] and [1,1].
        foreach (MerchantItemSerializable item in itensReadyToSpawn)
        {
            var slot = Instantiate(prefabSlot, slotsContainer);
            slot.PopulateSlot(item, this);
            _slotsList.Add(slot);
            matrix[linhas, colunas] = slot.GetComponent<UIElement_Clickable>();
            colunas++;
            if (colunas >= _cols)
            {
                colunas = 0;
                linhas++;
            }
        }
        // Invoke finds the method by its string name after 0.2 s of scaled time, so renaming
        // PointerEnteredDelayed would stop this call without a compile error.
        Invoke("PointerEnteredDelayed", 0.2f);
    }

    /// <summary>
    /// Uses the same gamepad condition as OnEnable. It highlights the cursor's slot, then opens the
    /// tooltip for it after a further delay.
    /// </summary>
    public void PointerEnteredDelayed()
    {
        if (hud_Controller.playerAssociated != null)
        {
            if (!hud_Controller.playerAssociated.isCoopPlayer)
            {
                if (GameController.playerIsPlayingWithGamepad)
                {
                    matrix[_currentGamepadPositionRow,_currentGamepadPositionCol].PointerEnterGamePad();
                    StartCoroutine(EnableOverDelayed());
                }
            }
            else
            {
                matrix[_currentGamepadPositionRow,_currentGamepadPositionCol].PointerEnterGamePad();
                StartCoroutine(EnableOverDelayed());
            }
        }
    }

    /// <summary>
    /// The cursor position is read after the 0.2 s wait, so the tooltip shows whichever slot is
    /// selected at that moment, not when the coroutine started.
    /// </summary>
    public IEnumerator EnableOverDelayed()
    {
        yield return new WaitForSeconds(0.2f);
        EnableOver(matrix[_currentGamepadPositionRow,_currentGamepadPositionCol].GetComponent<MerchantSlot>()); 
    }
    
    /// <summary>
    /// Places the tooltip on the slot and fills it according to item type. Each branch only
    /// switches on the parts it needs. DisableOver is what switches every part back off and resets
    /// the buy text color.
    /// </summary>
    public void EnableOver(MerchantSlot slot)
    {
        overGO.transform.position = slot.transform.position;
        // Uses the same option check as OnEnable but a larger 1.4 scale for the tooltip.
        if (SaveStateBehaviour.instance.optionsStateSave.gameOptionsSerializable.scaleIndex == 2 &&
            GameController.coopPlayer == null)
        {
            overGO.transform.localScale = new Vector3(1.4f, 1.4f, 1.4f);
        }
        else
        {
            overGO.transform.localScale = new Vector3(1f, 1f, 1f);
        }
        nameSlotText.text = slot.merchantItem.item.GetName();
        // Resource, Bait and Currency items share one branch keyed on resourceType. The three bait
        // grades get a localized name and description. Any other resource type shows only the item
        // name, with the description box hidden.
        if (slot.merchantItem.item.itemType == InventoryItem.ItemType.Resource ||
            slot.merchantItem.item.itemType == InventoryItem.ItemType.Bait || 
            slot.merchantItem.item.itemType == InventoryItem.ItemType.Currency)
        {
            switch (slot.merchantItem.item.resourceType)
            {
                case InventoryItem.ResourceType.CommonBait :
                {
                    nameSlotText.text = GameStrings.GetUIString("BaitItemCommon");
                    defaultText.text = GameStrings.GetUIString("BaitItemCommonDesc");
                    defaultInfoContainerOver.SetActive(true);
                }
                break;
                case InventoryItem.ResourceType.UncommonBait :
                {
                    nameSlotText.text = GameStrings.GetUIString("BaitItemUncommon");
                    defaultText.text = GameStrings.GetUIString("BaitItemUncommonDesc");
                    defaultInfoContainerOver.SetActive(true);
                }
                break;
                case InventoryItem.ResourceType.RareBait :
                {
                    nameSlotText.text = GameStrings.GetUIString("BaitItemRare");
                    defaultText.text = GameStrings.GetUIString("BaitItemRareDesc");
                    defaultInfoContainerOver.SetActive(true);
                }
                break;
                default:
                {
                    nameSlotText.text = slot.merchantItem.item.GetName();
                    defaultInfoContainerOver.SetActive(false);
                }
                break;
            }
        }
        else if (slot.merchantItem.item.itemType == InventoryItem.ItemType.Seed && slot.merchantItem.item.vegetable.defenderPlant)
        {
            nameSlotText.text = GameStrings.GetUIString(slot.merchantItem.item.vegetable.itemName + "Seed");
            defaultInfoContainerOver.SetActive(true);
            defaultText.text = GameStrings.GetUIString(slot.merchantItem.item.vegetable.itemName + "Desc");
            GameController.Fix_Size_For_Content(defaultText.gameObject);
        }
        else if (slot.merchantItem.item.itemType == InventoryItem.ItemType.Seed)
        {
            nameSlotText.text = GameStrings.GetUIString(slot.merchantItem.item.vegetable.itemName + "Seed");
            defaultInfoContainerOver.SetActive(true);
            // Water need and days to harvest are written by replacing the [X] placeholder in the
            // localized templates.
            defaultText.text = GameStrings.GetUIString("OverInventory_WaterNeeds").Replace("[X]",slot.merchantItem.item.vegetable.waterAmount.ToString() ?? "");
            daysText.gameObject.SetActive(true);
            daysText.text = GameStrings.GetUIString("OverInventory_ReadyDay").Replace("[X]",slot.merchantItem.item.vegetable.daysToBeReady.ToString() ?? "");
            restoresText.gameObject.SetActive(true);
            // For a currency vegetable the plain vegetable name replaces the seed name and the
            // description box is hidden. The days and restores texts stay visible.
            if (slot.merchantItem.item.vegetable.isCurrency)
            {
                nameSlotText.text = GameStrings.GetUIString(slot.merchantItem.item.vegetable.itemName);
                defaultInfoContainerOver.SetActive(false);
            }
            if (slot.merchantItem.item.vegetable.givesRandomVegetableWhenHarvest)
            {
                restoresText.gameObject.SetActive(true);
                restoresText.text = GameStrings.GetUIString("RootyFrootyInventoryDesc");
            }
            if (slot.merchantItem.item.vegetable.consumeEffects.Contains(VegetableConsumeEffect.Nourishment))
            {
                restoresText.gameObject.SetActive(true);

                // Trees show double the drop count. For example, nourishValue 5 and dropNumber 3
                // become "5x6" on a tree and "5x3" otherwise.
                if (slot.merchantItem.item.vegetable.isATree)
                {
                    restoresText.text = GameStrings.GetUIString("OverInventory_Nourishment").Replace("[X]",
                        slot.merchantItem.item.vegetable.nourishValue.ToString() + "x" +
                        (slot.merchantItem.item.vegetable.dropNumber * 2).ToString());
                }
                else
                {
                    restoresText.text = GameStrings.GetUIString("OverInventory_Nourishment").Replace("[X]",
                        slot.merchantItem.item.vegetable.nourishValue.ToString() + "x" +
                        slot.merchantItem.item.vegetable.dropNumber.ToString());
                }

                // This is an else-if chain, so at most one of the attack, speed, melee pet or
                // ranged pet lines is appended to a seed's tooltip.
                if (slot.merchantItem.item.vegetable.consumeEffects.Contains(VegetableConsumeEffect.AttackBuff))
                {
                    restoresText.text += "\r\n" + GameStrings.GetUIString("OverInventory_AttackBuff");
                }
                else if (slot.merchantItem.item.vegetable.consumeEffects.Contains(VegetableConsumeEffect
                             .MovementSpeedBuff))
                {
                    restoresText.text += "\r\n" +
                                         GameStrings.GetUIString("OverInventory_MovementSpeedBuff");
                }
                else if (slot.merchantItem.item.vegetable.consumeEffects.Contains(VegetableConsumeEffect
                             .ActivateMeleePet))
                {
                    restoresText.text += "\r\n" +
                                         GameStrings.GetUIString("OverInventory_ActivateMeleePet").Replace("[X]",
                                             GameStrings.GetCharacterName("CornpopName"));
                }
                else if (slot.merchantItem.item.vegetable.consumeEffects.Contains(VegetableConsumeEffect
                             .ActivateRangedPet))
                {
                    restoresText.text += "\r\n" +
                                         GameStrings.GetUIString("OverInventory_ActivateRangedPet").Replace("[X]",
                                             GameStrings.GetCharacterName("MellowName"));
                }
            }

            // The experience line is appended independently of the nourishment block, on its own
            // line.
            if (slot.merchantItem.item.vegetable.consumeEffects.Contains(VegetableConsumeEffect.AddExperience))
            {
                restoresText.gameObject.SetActive(true);
                restoresText.text += "\r\n" + GameStrings.GetUIString("OverInventory_AddExperience").Replace("[X]",
                    slot.merchantItem.item.vegetable.valueExperience.ToString() ?? "");
            }
            GameController.Fix_Size_For_Content(defaultText.gameObject);
            GameController.Fix_Size_For_Content(daysText.gameObject);
            GameController.Fix_Size_For_Content(restoresText.gameObject);
        }
        else if (slot.merchantItem.item.itemType == InventoryItem.ItemType.Vegetable)
        {
            nameSlotText.text = GameStrings.GetUIString(slot.merchantItem.item.vegetable.itemName);
            vegetableContainerOver.SetActive(true);
            
            if (slot.merchantItem.item.vegetable.consumeEffects.Contains(VegetableConsumeEffect.Nourishment))
            {
                // Both initial values are overwritten below. Black is kept only when the
                // prediction equals the base value.
                int valorRestaurado = slot.merchantItem.item.vegetable.nourishValue;
                Color corValor = Color.black;
                Player.Player player = hud_Controller.playerAssociated.playerInformation;
                valorRestaurado = RestoreThirstValue(slot.merchantItem.item.vegetable,player);
                if (valorRestaurado < slot.merchantItem.item.vegetable.nourishValue)
                {
                    corValor = Color.red;
                } else if (valorRestaurado > slot.merchantItem.item.vegetable.nourishValue)
                {
                    corValor = green;
                }

                // The number is wrapped in a rich-text color tag: red below the base value, green
                // above it.
                restoreAmountSlotText.text = GameStrings.GetUIString("OverInventory_Nourishment").Replace("[X]", "<color=" + corValor.ToHex() +">"+valorRestaurado.ToString()+"</color>");

                // Only one of the attack and speed lines can appear. The pet lines below are
                // separate ifs, so both pet lines can be added.
                if (slot.merchantItem.item.vegetable.consumeEffects.Contains(VegetableConsumeEffect.AttackBuff))
                {
                    restoreAmountSlotText.text += "\r\n" + GameStrings.GetUIString("OverInventory_AttackBuff");
                }
                else if (slot.merchantItem.item.vegetable.consumeEffects.Contains(VegetableConsumeEffect
                             .MovementSpeedBuff))
                {
                    restoreAmountSlotText.text += "\r\n" +
                                                  GameStrings.GetUIString("OverInventory_MovementSpeedBuff");
                }
            }
            if (slot.merchantItem.item.vegetable.consumeEffects.Contains(VegetableConsumeEffect.AddExperience))
            {
                restoreAmountSlotText.text += "\r\n" + GameStrings.GetUIString("OverInventory_AddExperience").Replace("[X]", slot.merchantItem.item.vegetable.valueExperience.ToString() ?? "");
            }
            if (slot.merchantItem.item.vegetable.consumeEffects.Contains(VegetableConsumeEffect
                    .ActivateMeleePet))
            {
                restoreAmountSlotText.text += "\r\n" +
                                              GameStrings.GetUIString("OverInventory_ActivateMeleePet").Replace("[X]",
                                                  GameStrings.GetCharacterName(
                                                      "CornpopName"));
            }
            if (slot.merchantItem.item.vegetable.consumeEffects.Contains(VegetableConsumeEffect
                    .ActivateRangedPet))
            {
                restoreAmountSlotText.text += "\r\n" +
                                              GameStrings.GetUIString("OverInventory_ActivateRangedPet")
                                                  .Replace("[X]",
                                                      GameStrings.GetCharacterName(
                                                          "MellowName"));
            }
            
            // The description box and the days line are hidden for plain vegetables, while
            // restoresText is shown.
            defaultInfoContainerOver.SetActive(false);
            daysText.gameObject.SetActive(false);
            restoresText.gameObject.SetActive(true);
            GameController.Fix_Size_For_Content(defaultText.gameObject);
            GameController.Fix_Size_For_Content(daysText.gameObject);
            GameController.Fix_Size_For_Content(restoresText.gameObject);
        }
        // Only the first cost entry is checked. The color set here stays until DisableOver sets it
        // back to white.
        if (!GameController.HasEnoughCurrency(slot.merchantItem.cost[0].amount))
        {
            over_buyText.color = noCurrencyColor;

        }
        // The three texts are resized while the tooltip is active and again after it is hidden.
        // The method always leaves overGO active.
        overGO.SetActive(true);
        GameController.Fix_Size_For_Content(defaultText.gameObject);
        GameController.Fix_Size_For_Content(daysText.gameObject);
        GameController.Fix_Size_For_Content(restoresText.gameObject);
        overGO.SetActive(false);
        GameController.Fix_Size_For_Content(defaultText.gameObject);
        GameController.Fix_Size_For_Content(daysText.gameObject);
        GameController.Fix_Size_For_Content(restoresText.gameObject);
        overGO.SetActive(true);
    }

    /// <summary>
    /// Turns off every element EnableOver can turn on and restores the buy text to white, so the
    /// next item starts from a blank tooltip.
    /// </summary>
    public void DisableOver()
    {
        overGO.SetActive(false);
        over_buyText.color = Color.white;
        vegetableContainerOver.SetActive(false);
        defaultInfoContainerOver.SetActive(false);
        daysText.gameObject.SetActive(false);
        restoresText.gameObject.SetActive(false);
    }
    
    
    /// <summary>
    /// Predicts how much eating this vegetable would restore for the given player, without changing
    /// any state.
    /// </summary>
    private int RestoreThirstValue(Database.Scripts.VegetableDatabaseEntry vegetable, Player.Player player)
    {
        int restoredThirst = vegetable.nourishValue;
        int quantidade = 0;

        // The berry bonus is truncated to int and added before the perk, so the perk's 10% also
        // applies to it.
        if (vegetable.isABerry)
        {
            // Sum the value of restoration by berries
            restoredThirst += (int)(GameController.berryHungerRestoreModifier);
        }
        if (player.veggieLover)
        {
            // Sum the value of restoration by perk 
            int extraVeggie = (int)(restoredThirst * 0.1f);
            // Truncating 10% can give zero for small values. For example, base 5 gives 0, which is
            // raised to 1, so the result is 6. Base 25 gives 2, so the result is 27.
            if (extraVeggie < 1)
            {
                extraVeggie = 1;
            }
            restoredThirst += extraVeggie;
        }
        // If the same vegetable was eaten, decrease
        if (player.lastEatenVegetable == vegetable.itemID)
        {
            // Counts this upcoming meal, so a vegetable eaten twice in a row is evaluated as the
            // third consecutive time.
            quantidade = player.consecutiveTimesEatingTheSameVegetable + 1;
            if (quantidade >= vegetable.nourishmentDecayStartAfterConsecutiveTimes)
            {
                // Subtracts (quantidade - nourishmentDecayIfEatenConsecutively) but never goes
                // below the minimum. For example, 10 with quantidade 4 and a decay field of 1
                // becomes 7 when the minimum is 2. If the subtraction would land on or under the
                // minimum, the minimum is returned.
                if (restoredThirst - (quantidade - vegetable.nourishmentDecayIfEatenConsecutively) > vegetable.minimumNourishmentValue)
                {
                    restoredThirst -= (quantidade - vegetable.nourishmentDecayIfEatenConsecutively);
                }
                else
                {
                    restoredThirst = vegetable.minimumNourishmentValue;
                }
            }
        }

        return restoredThirst;
    }
    
    /// <summary>
    /// Refreshes the currency label and lets each slot recolor its own cost against the new amount.
    /// </summary>
    public void UpdateCurrencyValues()
    {
        currencyText.text = GameController.GetCurrencyAmount().ToString();
        foreach (var slot in _slotsList)
        {
            slot.UpdateCostColor();
        }
    }
    
    /// <summary>
    /// The tooltip is hidden first because its buy-text color was computed from the old amount.
    /// DisableOver also resets that color to white.
    /// </summary>
    private void CurrencyChangedEvent()
    {
        DisableOver();
        UpdateCurrencyValues();
    }

    /// <summary>
    /// Closing goes through the HUD controller. The merchant's hiddenUI flag is then cleared.
    /// </summary>
    public void CloseWindow()
    {
        hud_Controller.CloseMerchantWindow();
        merchant.hiddenUI = false;
    }
    
    /// <summary>
    /// WaitForSecondsRealtime ignores Time.timeScale, so this delay also ends while the game is
    /// paused.
    /// </summary>
    private IEnumerator WaitForGamepadControls()
    {
        yield return new WaitForSecondsRealtime(0.05F);
        SetGamePadControls();

    }

    /// <summary>
    /// Uses real time for the same reason as WaitForGamepadControls. Restarting the coroutine sets
    /// the flag back to false.
    /// </summary>
    private IEnumerator CanClickDelay()
    {
        _canClick = false;
        yield return new WaitForSecondsRealtime(0.1F);
        _canClick = true;
    }
    
    /// <summary>
    /// Looks up the navigation and A actions by name and subscribes to each one that exists. It
    /// then highlights matrix[0,0], so it must run after PopulateGrid has built a non-empty matrix.
    /// </summary>
    public void SetGamePadControls()
    {
        _currentGamepadPositionRow = 0;
        _currentGamepadPositionCol = 0;
        _upAction = _playerInputActions.actions.FirstOrDefault(x => x.name.Equals("Up"));
        _downAction = _playerInputActions.actions.FirstOrDefault(x => x.name.Equals("Down"));
        _rightAction = _playerInputActions.actions.FirstOrDefault(x => x.name.Equals("Right"));
        _leftAction = _playerInputActions.actions.FirstOrDefault(x => x.name.Equals("Left"));
        _rsAction = _playerInputActions.actions.FirstOrDefault(x => x.name.Equals("RS"));
        _lsAction = _playerInputActions.actions.FirstOrDefault(x => x.name.Equals("LS"));
        _aAction = _playerInputActions.actions.FirstOrDefault(x => x.name.Equals("A"));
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

        if (_aAction != null)
        {
            _aAction.performed += AAction;
            _aAction.Enable();
        }
        _currentGamepadPositionRow = 0;
        _currentGamepadPositionCol = 0;
        matrix[_currentGamepadPositionRow,_currentGamepadPositionCol].PointerEnterGamePad();
        _canClick = true;
    }

    /// <summary>
    /// Moves up one row, wrapping from the top to the last row. A partial last row can leave the
    /// target empty. For example, with 5 items, up from [0,2] reaches the null [1,2] and falls back
    /// to row _rows - 2, which is row 0.
    /// </summary>
    private void UpAction(InputAction.CallbackContext obj)
    {
        matrix[_currentGamepadPositionRow,_currentGamepadPositionCol].PointerExitGamePad();
        if (_currentGamepadPositionRow == 0)
        {
            _currentGamepadPositionRow = _rows-1;
            
        }
        else
        {
            _currentGamepadPositionRow--;
        }

        if (matrix[_currentGamepadPositionRow,_currentGamepadPositionCol] == null)
        {
            _currentGamepadPositionRow = _rows - 2;
        }
        matrix[_currentGamepadPositionRow,_currentGamepadPositionCol].PointerEnterGamePad();
    }
    
    /// <summary>
    /// Moves down one row, wrapping to row 0. If the target cell is empty, as when moving from
    /// [0,2] to [1,2] with 5 items, the cursor returns to row 0.
    /// </summary>
    private void DownAction(InputAction.CallbackContext obj)
    {
        matrix[_currentGamepadPositionRow,_currentGamepadPositionCol].PointerExitGamePad();
        if (_currentGamepadPositionRow == _rows-1)
        {
            _currentGamepadPositionRow = 0;
            
        }
        else
        {
            _currentGamepadPositionRow++;
        }
        if (matrix[_currentGamepadPositionRow,_currentGamepadPositionCol] == null)
        {
            _currentGamepadPositionRow = 0;
        }
        matrix[_currentGamepadPositionRow,_currentGamepadPositionCol].PointerEnterGamePad();
    }

    /// <summary>
    /// Moves left, wrapping to the last column. ultimaCol counts every non-null cell and picks the
    /// column of the last item when the target is empty. For example, with 5 items, left from [1,0]
    /// reaches the null [1,2], and 5 % 3 - 1 = 1 gives [1,1].
    /// </summary>
    private void LeftAction(InputAction.CallbackContext obj)
    {
        matrix[_currentGamepadPositionRow,_currentGamepadPositionCol].PointerExitGamePad();
        if (_currentGamepadPositionCol == 0)
        {
            _currentGamepadPositionCol = _cols-1;
            
        }
        else
        {
            _currentGamepadPositionCol--;
        }
        int ultimaCol = 0;
            
        for (var i = matrix.GetLowerBound(0); i <= matrix.GetUpperBound(0); i++)
            for (var j = matrix.GetLowerBound(1); j <= matrix.GetUpperBound(1); j++)
                if (matrix[i,j] != null)
                    ultimaCol++;
        if (matrix[_currentGamepadPositionRow,_currentGamepadPositionCol] == null)
        {
            _currentGamepadPositionCol = (ultimaCol % 3) - 1;
        }
        matrix[_currentGamepadPositionRow,_currentGamepadPositionCol].PointerEnterGamePad();
    }

    /// <summary>
    /// Moves right, wrapping to column 0. From [1,1] with 5 items, the null [1,2] sends the cursor
    /// to [1,0].
    /// </summary>
    private void RightAction(InputAction.CallbackContext obj)
    {
        matrix[_currentGamepadPositionRow,_currentGamepadPositionCol].PointerExitGamePad();
        if (_currentGamepadPositionCol == _cols-1)
        {
            _currentGamepadPositionCol = 0;
            
        }
        else
        {
            _currentGamepadPositionCol++;
        }

        if (matrix[_currentGamepadPositionRow,_currentGamepadPositionCol] == null)
        {
            _currentGamepadPositionCol = 0;
        }
        matrix[_currentGamepadPositionRow,_currentGamepadPositionCol].PointerEnterGamePad();
    }
    /// <summary>
    /// Presses that arrive while _canClick is false are dropped, not queued.
    /// </summary>
    private void CloseAction(InputAction.CallbackContext obj)
    {
        if (_canClick)
        {
            CloseWindow();
        }

    }
    
    /// <summary>
    /// Sends a gamepad press to the highlighted slot, then blocks Close for 0.1 s of real time.
    /// </summary>
    private void AAction(InputAction.CallbackContext obj)
    {
        matrix[_currentGamepadPositionRow,_currentGamepadPositionCol].PointerDownGamePad();
        StartCoroutine(CanClickDelay());
    }
    /// <summary>
    /// After 0.01 s of real time, re-highlights the slot at the current cursor position, which is
    /// not necessarily [0,0].
    /// </summary>
    private IEnumerator ClickFirstSlot()
    {
        yield return new WaitForSecondsRealtime(0.01F);
        matrix[_currentGamepadPositionRow,_currentGamepadPositionCol].PointerEnterGamePad();
    }
}
