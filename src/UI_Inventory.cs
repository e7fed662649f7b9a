/*
 * Runs one player's inventory window. It rebuilds a grid of slot objects from the inventory's item
 * list and keeps a row-by-column table of those slots for gamepad navigation. A tooltip panel
 * describes the hovered item. SetInventory binds the inventory and subscribes to its change event,
 * but a change that arrives while the window is hidden only sets a flag, and the rebuild then runs
 * on the next OnEnable. OnEnable hooks the close, drop and currency handlers, then after a short
 * real-time delay wires the directional and confirm actions that move a selector through the
 * table. OnDisable removes each of those subscriptions, and the two close methods restore the HUD
 * and the camera culling mask.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.UI;
using MyBox;
using TMPro;

/// <summary>
/// Every slot is cloned from itemSlotTemplate, and its Image, UIElement_Clickable and
/// UI_InventoryItem components are fetched without null checks, so the template must carry all
/// three.
/// </summary>
public class UI_Inventory : MonoBehaviour {
    /// <summary>
    /// Assigned only through SetInventory. OnEnable dereferences it at once, so SetInventory must
    /// run before the object is first enabled.
    /// </summary>
    [HideInInspector]
    public Inventory inventory;

    /// <summary>
    /// Parent of the slot clones. Each refresh destroys every child except the template.
    /// </summary>
    public Transform itemSlotContainter;
    public Transform itemSlotTemplate;
    /// <summary>
    /// Highlight that is reparented under the selected slot. Its original parent is kept in
    /// _selectorParent so it can be moved out before slots are destroyed.
    /// </summary>
    public GameObject selectorGamepad;

    [Separator("Scroll Rect")]
    public RectTransform contentTransform;
    /// <summary>
    /// The viewport: its height bounds the visible window, and it must carry a ScrollRect that has
    /// a vertical scrollbar.
    /// </summary>
    public RectTransform scrollRectTransform;


    [Header("Over")]
    public GameObject overInventory;
    public GameObject nameSlotOver;
    public GameObject vegetableContainerOver;
    public GameObject defaultInfoContainerOver;
    public GameObject interactOver;
    public GameObject dropSoloOver;
    public GameObject dropOver;
    public TextMeshProUGUI nameSlotText;
    public TextMeshProUGUI restoreAmountSlotText;
    public TextMeshProUGUI defaultText;
    public TextMeshProUGUI daysText;
    public TextMeshProUGUI restoresText;
    public TextMeshProUGUI consumeText;

    /// <summary>
    /// rows is overwritten as maxItems / 5 on every bind and refresh, while cols comes from the
    /// inspector. Filling the table needs rows * cols to be at least maxItems: for example,
    /// maxItems 20 with cols 5 gives a 4 by 5 table.
    /// </summary>
    public int rows;
    public int cols;

    /// <summary>
    /// Filled row-major. The k-th slot lands at (k / cols, k % cols), so with cols 5 the eighth
    /// slot (k = 7) sits at row 1, column 2.
    /// </summary>
    public UIElement_Clickable[,] matrix;

    /// <summary>
    /// Tint for a nourishment value above the item's base value in the tooltip.
    /// </summary>
    public Color green;

    [Separator("Currency")]
    public TextMeshProUGUI soulstoneAmountText;
    public TextMeshProUGUI darkCrystalsAmountText;


    /// <summary>
    /// Selected cell in matrix. It is reset to 0,0 in OnDisable, in both close methods and in
    /// SetGamePadControls.
    /// </summary>
    private int _currentGamepadPositionRow;
    private int _currentGamepadPositionCol;
    private Transform _selectorParent;

    /// <summary>
    /// CloseAction only closes while this is true. CanClickDelay clears it for 0.1 seconds of real
    /// time.
    /// </summary>
    private bool _canClick;

    [HideInInspector]
    public UI_InventoryItem currentOveringItem;
    /// <summary>
    /// Set when the item list changes while the window is inactive, and consumed by the next
    /// OnEnable.
    /// </summary>
    bool needToRefresh;

    /// <summary>
    /// The associated player's PlayerInput. Every action below is looked up by name in its action
    /// list, and a missing name leaves the field null.
    /// </summary>
    PlayerInput _playerInputActions;

    InputAction _closeAction;
    InputAction _closeActionWithI;

    InputAction _upAction;
    InputAction _downAction;
    InputAction _rightAction;
    InputAction _leftAction;
    InputAction _aAction;

    InputAction _dropInventoryItem;

    /// <summary>
    /// Each subscription made here has a matching removal in OnDisable, which keeps repeated open
    /// and close cycles from stacking handlers.
    /// </summary>
    private void OnEnable(){
        // Only the HUD that belongs to this inventory's player is hidden. CloseInventory shows the
        // same one again.
        if (inventory.playerAssociated == GameController.player) {
            GameController.HUD_Controller_Player.HideHUD(true);
        } else if(inventory.playerAssociated == GameController.coopPlayer) {
            GameController.HUD_Controller_Coop.HideHUD(true);
        }
        
        // Scale index 2 enlarges the window to 1.1 only in single-player. Any other case resets it
        // to 1, so a previous enlargement does not persist.
        if(SaveStateBehaviour.instance.optionsStateSave.gameOptionsSerializable.scaleIndex == 2 && GameController.coopPlayer == null) {
            transform.localScale = new Vector3(1.1f, 1.1f, 1.1f);
        } else {
            transform.localScale = new Vector3(1f, 1f, 1f); ;
        }

        // Applies a change that Inventory_OnItemListChanged deferred while the window was hidden.
        if (needToRefresh) {
            RefreshInventoryItems();
        }

        // Blocks close requests for the first 0.1 seconds after opening.
        StartCoroutine(CanClickDelay());
        GameController.OnCurrencyChanged += UpdateCurrencyValues;

        // The selector's parent is recorded here, before SetSelectorPosition first moves the
        // selector under a slot.
        _selectorParent = selectorGamepad.transform.parent;
        
        _playerInputActions = inventory.playerAssociated.GetComponent<PlayerInput>();

        // Both named actions route to CloseAction, so either binding closes the window.
        _closeAction = _playerInputActions.actions.FirstOrDefault(x => x.name.Equals("Close"));
        _closeActionWithI = _playerInputActions.actions.FirstOrDefault(x => x.name.Equals("CloseInventory"));

        _dropInventoryItem = _playerInputActions.actions.FirstOrDefault(x => x.name.Equals("DropInventoryItem"));
        

        if (_closeAction != null) {
            _closeAction.performed += CloseAction;
            _closeAction.Enable();
        }

        if(_closeActionWithI != null) {
            _closeActionWithI.performed += CloseAction;
            _closeActionWithI.Enable();
        }

        if( _dropInventoryItem != null) {
            _dropInventoryItem.performed += DropAction;
            _dropInventoryItem.Enable();
        }

        // The main player gets gamepad navigation only when GameController reports gamepad play.
        // The coop player always gets it.
        if (inventory.playerAssociated != null) {
            if (!inventory.playerAssociated.isCoopPlayer) {
                if (GameController.playerIsPlayingWithGamepad) {
                    StartCoroutine(WaitForGamepadControls(inventory.playerAssociated));
                }
            } else {
                StartCoroutine(WaitForGamepadControls(inventory.playerAssociated));
            }
        }

        // Each opening starts scrolled to the top.
        ResetScroll();
        UpdateCurrencyValues();
        // While the window is open, the coop player's UI camera renders only the "Water" layer and
        // the main player's renders only "UI". The close methods add "UiWorld" back.
        if (inventory.playerAssociated.isCoopPlayer) {
            inventory.playerAssociated.playerUICamera.cullingMask = LayerMask.GetMask("Water");
        }else{
            inventory.playerAssociated.playerUICamera.cullingMask = LayerMask.GetMask("UI");
        }
    }
    /// <summary>
    /// Waits 0.05 seconds of real time, which also elapses while Time.timeScale is 0, then wires
    /// navigation.
    /// </summary>
    private IEnumerator WaitForGamepadControls(Player.PlayerController p) {
        yield return new WaitForSecondsRealtime(0.05f);
        SetGamePadControls(p);
    }

    /// <summary>
    /// rows and matrix are sized before the refresh, which fills them.
    /// </summary>
    public void SetInventory(Inventory inventory) {
        rows = inventory.maxItems / 5;
        matrix = new UIElement_Clickable[rows, cols];
        this.inventory = inventory;
        inventory.OnItemListChanged += Inventory_OnItemListChanged;
        RefreshInventoryItems();
    }

    /// <summary>
    /// The refresh runs immediately only when the window is visible. Otherwise it waits for
    /// OnEnable.
    /// </summary>
    private void Inventory_OnItemListChanged(object sender, System.EventArgs e) {
        if (gameObject.activeInHierarchy) {
            RefreshInventoryItems();
        } else {
            needToRefresh = true;
        }
    }

    /// <summary>
    /// Destroys and re-creates every slot. Items come first in sorted order, then empty slots up to
    /// maxItems, and all of them are recorded in matrix in the same order.
    /// </summary>
    public void RefreshInventoryItems() {
        needToRefresh = false;

        // The selector may be parented under a slot that is about to be destroyed. Moving it back
        // first keeps it from being destroyed along with that slot.
        if(selectorGamepad != null) {
            selectorGamepad.transform.SetParent(_selectorParent);
        }

        UpdateCurrencyValues();

        // The table is reallocated on each refresh, so stale references to destroyed slots do not
        // survive.
        rows = inventory.maxItems / 5;
        matrix = new UIElement_Clickable[rows, cols];
        
        int i = 0;
        int j = 0;

        // Destroy takes effect at the end of the frame, so the old slots still exist as siblings
        // while the new ones are appended after them.
        foreach (Transform child in itemSlotContainter) {
            if (child == itemSlotTemplate) continue;
            Destroy(child.gameObject);
        }


        // Rank by item type. Every item's itemType must appear here, or the lookup in the sort
        // throws.
        Dictionary<InventoryItem.ItemType, byte> sortOrderType = new Dictionary<InventoryItem.ItemType, byte>
        {
            { InventoryItem.ItemType.Vegetable,0  },
            { InventoryItem.ItemType.LootBox , 1 },
            { InventoryItem.ItemType.CarnivalBox, 2 },
            { InventoryItem.ItemType.CarnivalInvitation , 3 },
            { InventoryItem.ItemType.Currency , 4 },
            { InventoryItem.ItemType.CarnivalTicket , 5 },
            { InventoryItem.ItemType.Resource, 6 },
            { InventoryItem.ItemType.Bait, 7 },
            { InventoryItem.ItemType.Seed, 8 },
        };

        // Rank by resource type, which groups related resources together. Every item's
        // resourceType must appear here too, including items that are not resources.
        Dictionary<InventoryItem.ResourceType, byte> sortOrderResources = new Dictionary<InventoryItem.ResourceType, byte>
        {
            { InventoryItem.ResourceType.Water, 0 },
            { InventoryItem.ResourceType.SoulDust, 1 },
            { InventoryItem.ResourceType.SoulScrap, 2 },
            
            { InventoryItem.ResourceType.Wood, 3 },
            { InventoryItem.ResourceType.Plank, 4 },
            { InventoryItem.ResourceType.SoulPlank, 5 },
            
            { InventoryItem.ResourceType.Stone, 6 },
            { InventoryItem.ResourceType.Brick, 7 },
            { InventoryItem.ResourceType.SoulBrick, 8 },
            
            
            { InventoryItem.ResourceType.CommonBait, 9 },
            { InventoryItem.ResourceType.UncommonBait, 10 },
            { InventoryItem.ResourceType.RareBait, 11 },

            { InventoryItem.ResourceType.CommonBox, 12 },
            { InventoryItem.ResourceType.UncommonBox, 13 },
            { InventoryItem.ResourceType.RareBox, 14 },


            { InventoryItem.ResourceType.CarnivalInvitation, 15 },
            { InventoryItem.ResourceType.CarnivalTicket, 16 },
            { InventoryItem.ResourceType.CarnivalBoxSingle, 17 },
        };

        // Enumerable.OrderBy is stable, so the second sort by type keeps the resource order among
        // items of equal type. Type therefore acts as the primary key and resource type as the
        // tie-breaker: two Resource items, Stone (6) and Wood (3), end up Wood then Stone, and
        // both come after every Vegetable.
        List<InventoryItem> newList = inventory.GetItemList().OrderBy(x => sortOrderResources[x.resourceType]).
            OrderBy(t => sortOrderType[t.itemType]).ToList();

        // Each item gets its own slot. Slots are activated because the template itself may be
        // inactive, and they are appended last so that grid order follows the sorted order.
        foreach (InventoryItem item in newList) {
            RectTransform itemSlotRectTransform =
            Instantiate(itemSlotTemplate, itemSlotContainter).GetComponent<RectTransform>();
            itemSlotRectTransform.gameObject.SetActive(true);
            itemSlotRectTransform.SetAsLastSibling();

            Image itemSlotImage = itemSlotRectTransform.GetComponent<Image>();
            // Slots for these four types get a background at alpha 0.2. The clickable's
            // normalColor gets the same value, so the tint is kept as its resting color.
            if (item.itemType == InventoryItem.ItemType.Vegetable || item.itemType == InventoryItem.ItemType.LootBox ||
                item.itemType == InventoryItem.ItemType.CarnivalInvitation || item.itemType == InventoryItem.ItemType.CarnivalBox) {
                itemSlotRectTransform.GetComponent<Image>().color = new Color(itemSlotImage.color.r, itemSlotImage.color.g, itemSlotImage.color.b, 0.2f);
                itemSlotRectTransform.GetComponent<UIElement_Clickable>().normalColor = new Color(itemSlotImage.color.r, itemSlotImage.color.g, itemSlotImage.color.b, 0.2f);
            }

            UI_InventoryItem uiInventoryItem = itemSlotRectTransform.GetComponent<UI_InventoryItem>();
            uiInventoryItem.currentItem = item;
            uiInventoryItem.uiInventory = this;
            uiInventoryItem.slot_image.sprite = item.GetImage();
            uiInventoryItem.slot_image.color = Color.white;

            // A count is shown only for stacks above 1, and a single item leaves the label empty.
            if (item.amount > 1) {
                uiInventoryItem.amountText.SetText(item.amount.ToString());
            } else {
                uiInventoryItem.amountText.SetText("");
            }

            // Advances column by column and wraps to the next row at cols, which produces the
            // row-major layout described on matrix.
            matrix[i, j] = uiInventoryItem.gameObject.GetComponent<UIElement_Clickable>();
            j++;
            if (j >= cols) {
                j = 0;
                i++;
            }
        }

        // Pads the grid to maxItems with empty slots whose currentItem is null, so the table is
        // fully populated for navigation. If the list is already at or over maxItems, no padding
        // is added.
        int totalEmptySlots = inventory.maxItems - inventory.GetItemList().Count;
        for (int counter = 1; counter <= totalEmptySlots; counter++) {
            RectTransform itemSlotRectTransform =
            Instantiate(itemSlotTemplate, itemSlotContainter).GetComponent<RectTransform>();
            itemSlotRectTransform.gameObject.SetActive(true);
            itemSlotRectTransform.SetAsLastSibling();

            
            UI_InventoryItem uiInventoryItem = itemSlotRectTransform.GetComponent<UI_InventoryItem>();
            uiInventoryItem.currentItem = null;

            matrix[i, j] = uiInventoryItem.gameObject.GetComponent<UIElement_Clickable>();
            j++;
            if (j >= cols) {
                j = 0;
                i++;
            }
        }


        
        // With a gamepad, the previously selected cell is highlighted again in the new table and
        // its tooltip is requested. This assumes the stored row and column still fall inside the
        // new table.
        if (GameController.IsThisPlayerPlayingWithGamepad(inventory.playerAssociated)) {
            matrix[_currentGamepadPositionRow, _currentGamepadPositionCol].GetComponent<UI_InventoryItem>().over.SetActive(true);

            DisableOverInventory();
            currentOveringItem = matrix[_currentGamepadPositionRow, _currentGamepadPositionCol].GetComponent<UI_InventoryItem>();
            EnableOverInventory(matrix[_currentGamepadPositionRow, _currentGamepadPositionCol].GetComponent<UI_InventoryItem>());
        }
    }


    /// <summary>
    /// Showing is deferred through a coroutine, and coroutines can only start on an active object,
    /// so a call while hidden does nothing.
    /// </summary>
    public void EnableOverInventory(UI_InventoryItem itemSlot) {
        if (gameObject.activeInHierarchy) {
            StartCoroutine(DelayShowOver(itemSlot));
        }
    }
    /// <summary>
    /// After 0.05 seconds of real time, fills and positions the tooltip for one slot according to
    /// its item type. When a different slot became current during the wait, the request is dropped,
    /// so rapid moves only show the last one.
    /// </summary>
    private IEnumerator DelayShowOver(UI_InventoryItem itemSlot) {
        yield return new WaitForSecondsRealtime(0.05f);
        if (currentOveringItem == null || currentOveringItem != itemSlot) {
            yield break;
        }
        // Drawn last among its siblings, so it renders above the slots.
        overInventory.transform.SetAsLastSibling();

        // Uses the same single-player scale rule as the window, at 1.4 instead of 1.1.
        if (SaveStateBehaviour.instance.optionsStateSave.gameOptionsSerializable.scaleIndex == 2 && GameController.coopPlayer == null) {
            overInventory.transform.localScale = new Vector3(1.4f, 1.4f, 1.4f);
        } else {
            overInventory.transform.localScale = new Vector3(1f, 1f, 1f); ;
        }

        // An empty slot has a null item, and then no section is shown.
        InventoryItem currentItem = itemSlot.currentItem;
        if (currentItem != null) {
            // A drop-only control is shown by default. The consumable and openable cases swap it
            // for dropOver.
            dropSoloOver.SetActive(true);
            Database.Scripts.VegetableDatabaseEntry vegetable = currentItem.vegetable;
            switch (currentItem.itemType) {
                case InventoryItem.ItemType.Seed:
                    // Defender plants show only a name and a description. Both are looked up by
                    // the plant's itemName with the suffixes "Seed" and "Desc".
                    if (vegetable.defenderPlant) {
                        nameSlotText.text = GameStrings.GetUIString(vegetable.itemName + "Seed");
                        defaultInfoContainerOver.SetActive(true);
                        defaultText.text = GameStrings.GetUIString(vegetable.itemName + "Desc");
                        if (itemSlot != null) {
                            overInventory.transform.position = itemSlot.transform.position;
                        }
                        overInventory.SetActive(true);
                        // Each sizing pass on the text and its container runs with the panel
                        // active, again with it inactive, and the panel is left active at the end.
                        GameController.Fix_Size_For_Content(defaultText.gameObject);
                        GameController.Fix_Size_For_Content(defaultInfoContainerOver.gameObject);

                        overInventory.SetActive(false);
                        GameController.Fix_Size_For_Content(defaultText.gameObject);
                        GameController.Fix_Size_For_Content(defaultInfoContainerOver.gameObject);
                        overInventory.SetActive(true);
                        break;
                    }

                    // Other seeds list water need and days to be ready, each filling the "[X]"
                    // placeholder of a localized string.
                    nameSlotText.text = GameStrings.GetUIString(vegetable.itemName + "Seed");
                    defaultInfoContainerOver.SetActive(true);
                    defaultText.text = GameStrings.GetUIString("OverInventory_WaterNeeds").Replace("[X]", vegetable.waterAmount.ToString());
                    daysText.gameObject.SetActive(true);
                    daysText.text = GameStrings.GetUIString("OverInventory_ReadyDay").Replace("[X]", vegetable.daysToBeReady.ToString());

                    // Seeds that give a random vegetable on harvest get an extra line, which the
                    // nourishment block below replaces by assignment if it also applies.
                    if (vegetable.givesRandomVegetableWhenHarvest) {
                        restoresText.gameObject.SetActive(true);
                        restoresText.text = GameStrings.GetUIString("RootyFrootyInventoryDesc");
                    }

                    // The yield shows as value x count, and trees double the count. For example,
                    // nourishValue 5 with dropNumber 3 on a tree shows "5x6".
                    if (vegetable.consumeEffects.Contains(VegetableConsumeEffect.Nourishment)) {
                        restoresText.gameObject.SetActive(true);
                        if (vegetable.isATree) {
                            restoresText.text = GameStrings.GetUIString("OverInventory_Nourishment").Replace("[X]", vegetable.nourishValue.ToString() + "x" + (vegetable.dropNumber*2).ToString());
                        } else {
                            restoresText.text = GameStrings.GetUIString("OverInventory_Nourishment").Replace("[X]", vegetable.nourishValue.ToString() + "x" + vegetable.dropNumber.ToString());
                        }

                        // Only the first matching effect in this chain adds a line: attack buff,
                        // then speed buff, then melee pet, then ranged pet.
                        if (vegetable.consumeEffects.Contains(VegetableConsumeEffect.AttackBuff)) {
                            restoresText.text += "\r\n" + GameStrings.GetUIString("OverInventory_AttackBuff");
                        } else if (vegetable.consumeEffects.Contains(VegetableConsumeEffect.MovementSpeedBuff)) {
                            restoresText.text += "\r\n" + GameStrings.GetUIString("OverInventory_MovementSpeedBuff");
                        } else if (vegetable.consumeEffects.Contains(VegetableConsumeEffect.ActivateMeleePet)) {
                            restoresText.text += "\r\n" + GameStrings.GetUIString("OverInventory_ActivateMeleePet").Replace("[X]", GameStrings.GetCharacterName("CornpopName"));
                        } else if (vegetable.consumeEffects.Contains(VegetableConsumeEffect.ActivateRangedPet)) {
                            restoresText.text += "\r\n" + GameStrings.GetUIString("OverInventory_ActivateRangedPet").Replace("[X]", GameStrings.GetCharacterName("MellowName"));
                        }
                    }

                    

                    // Appends to whatever restoresText already holds.
                    if (vegetable.consumeEffects.Contains(VegetableConsumeEffect.AddExperience)) {
                        restoresText.gameObject.SetActive(true);
                        restoresText.text += "\r\n" + GameStrings.GetUIString("OverInventory_AddExperience").Replace("[X]", vegetable.valueExperience.ToString());
                    }

                    if (itemSlot != null) {
                        overInventory.transform.position = itemSlot.transform.position;
                    }
                    overInventory.SetActive(true);
                    GameController.Fix_Size_For_Content(defaultText.gameObject);
                    GameController.Fix_Size_For_Content(daysText.gameObject);
                    GameController.Fix_Size_For_Content(restoresText.gameObject);

                    overInventory.SetActive(false);
                    GameController.Fix_Size_For_Content(defaultText.gameObject);
                    GameController.Fix_Size_For_Content(daysText.gameObject);
                    GameController.Fix_Size_For_Content(restoresText.gameObject);
                    overInventory.SetActive(true);
                    break;
                // Vegetables show the nourishment value this player would get right now, computed
                // by RestoreThirstValue with berry, trait and repetition rules.
                case InventoryItem.ItemType.Vegetable:
                    nameSlotText.text = GameStrings.GetUIString(vegetable.itemName);
                    vegetableContainerOver.SetActive(true);

                    if (vegetable.consumeEffects.Contains(VegetableConsumeEffect.Nourishment)) {
                        int nourishmentToRestore = vegetable.nourishValue;

                        Color color = Color.black;

                        Player.Player playerInformation = inventory.playerAssociated.playerInformation;

                        // This result replaces the base value read into nourishmentToRestore two
                        // lines above.
                        nourishmentToRestore = RestoreThirstValue(vegetable, playerInformation);

                        // Color compares the actual value with the base value, which for berries
                        // includes the berry modifier. Red means less, green means more, and black
                        // means equal. For example, a berry with base 10 and modifier 2 compares
                        // against 12.
                        if (vegetable.isABerry) {
                            if (nourishmentToRestore < currentItem.vegetable.nourishValue + GameController.berryHungerRestoreModifier) {
                                color = Color.red;
                            } else if (nourishmentToRestore > currentItem.vegetable.nourishValue + GameController.berryHungerRestoreModifier) {
                                color = green;
                            }
                        } else {
                            if (nourishmentToRestore < currentItem.vegetable.nourishValue) {
                                color = Color.red;
                            } else if (nourishmentToRestore > currentItem.vegetable.nourishValue) {
                                color = green;
                            }
                        }


                        // The number is wrapped in a TextMeshPro rich-text color tag, and the tag
                        // is inserted into the localized string's "[X]" placeholder.
                        restoreAmountSlotText.text = GameStrings.GetUIString("OverInventory_Nourishment").Replace("[X]", "<color=" + color.ToHex() + ">" + nourishmentToRestore.ToString() + "</color>");

                        // Attack and speed buffs are exclusive here. The pet lines below are
                        // checked independently, so a vegetable can list both pets.
                        if (vegetable.consumeEffects.Contains(VegetableConsumeEffect.AttackBuff)) {
                            restoreAmountSlotText.text += "\r\n" + GameStrings.GetUIString("OverInventory_AttackBuff");
                        } else if (vegetable.consumeEffects.Contains(VegetableConsumeEffect.MovementSpeedBuff)) {
                            restoreAmountSlotText.text += "\r\n" + GameStrings.GetUIString("OverInventory_MovementSpeedBuff");
                        }
                    }

                    

                    if (vegetable.consumeEffects.Contains(VegetableConsumeEffect.AddExperience)) {
                        restoreAmountSlotText.text += "\r\n" + GameStrings.GetUIString("OverInventory_AddExperience").Replace("[X]", vegetable.valueExperience.ToString());
                    }

                    if (vegetable.consumeEffects.Contains(VegetableConsumeEffect.ActivateMeleePet)) {
                        restoreAmountSlotText.text += "\r\n" + GameStrings.GetUIString("OverInventory_ActivateMeleePet").Replace("[X]", GameStrings.GetCharacterName("CornpopName"));
                    }

                    if (vegetable.consumeEffects.Contains(VegetableConsumeEffect.ActivateRangedPet)) {
                        restoreAmountSlotText.text += "\r\n" + GameStrings.GetUIString("OverInventory_ActivateRangedPet").Replace("[X]", GameStrings.GetCharacterName("MellowName"));
                    }

                    // Consumables show the interact and drop controls and hide the drop-only
                    // control that was enabled at the top.
                    interactOver.SetActive(true);

                    dropOver.SetActive(true);
                    dropSoloOver.SetActive(false);

                    consumeText.text = GameStrings.GetUIString("OverInventory_Consume");

                    if (itemSlot != null) {
                        overInventory.transform.position = itemSlot.transform.position;
                    }
                    overInventory.SetActive(true);
                    GameController.Fix_Size_For_Content(restoreAmountSlotText.gameObject);
                    
                    overInventory.SetActive(false);
                    GameController.Fix_Size_For_Content(restoreAmountSlotText.gameObject);
                    overInventory.SetActive(true);
                    break;
                // Only the listed resource types set a name. Any other resource type keeps the
                // name text from the previous showing.
                case InventoryItem.ItemType.Resource:
                    switch (currentItem.resourceType) {
                        case InventoryItem.ResourceType.Water:
                            nameSlotText.text = GameStrings.GetUIString("WaterItem");
                            break;
                        case InventoryItem.ResourceType.Wood:
                            nameSlotText.text = GameStrings.GetUIString("WoodItem");
                            break;
                        case InventoryItem.ResourceType.Stone:
                            nameSlotText.text = GameStrings.GetUIString("StoneItem");
                            break;
                        case InventoryItem.ResourceType.Plank:
                            nameSlotText.text = GameStrings.GetUIString("PlankItem");
                            break;
                        case InventoryItem.ResourceType.SoulPlank:
                            nameSlotText.text = GameStrings.GetUIString("SoulPlankItem");
                            break;
                        case InventoryItem.ResourceType.Brick:
                            nameSlotText.text = GameStrings.GetUIString("BrickItem");
                            break;
                        case InventoryItem.ResourceType.SoulBrick:
                            nameSlotText.text = GameStrings.GetUIString("SoulBrickItem");
                            break;
                        case InventoryItem.ResourceType.SoulDust:
                            nameSlotText.text = GameStrings.GetUIString("SoulDustItem");
                            break;
                        case InventoryItem.ResourceType.SoulScrap:
                            nameSlotText.text = GameStrings.GetUIString("SoulScrapItem");
                            break;
                    }

                    if (itemSlot != null) {
                        overInventory.transform.position = itemSlot.transform.position;
                    }
                    overInventory.SetActive(true);
                    break;
                // Currency and resource entries show only the name line.
                case InventoryItem.ItemType.Currency:
                    nameSlotText.text = GameStrings.GetUIString("CurrencyItem");
                    if (itemSlot != null) {
                        overInventory.transform.position = itemSlot.transform.position;
                    }
                    overInventory.SetActive(true);
                    break;
                // Each bait tier sets a name and a description. Any other resource type under Bait
                // fills nothing and leaves the panel hidden.
                case InventoryItem.ItemType.Bait:
                    switch (currentItem.resourceType) {
                        case InventoryItem.ResourceType.CommonBait:
                            nameSlotText.text = GameStrings.GetUIString("BaitItemCommon");
                            defaultInfoContainerOver.SetActive(true);
                            defaultText.text = GameStrings.GetUIString("BaitItemCommonDesc");
                            if (itemSlot != null) {
                                overInventory.transform.position = itemSlot.transform.position;
                            }
                            overInventory.SetActive(true);
                            GameController.Fix_Size_For_Content(defaultText.gameObject);
                            overInventory.SetActive(false);
                            GameController.Fix_Size_For_Content(defaultText.gameObject);
                            overInventory.SetActive(true);
                            break;
                        case InventoryItem.ResourceType.UncommonBait:
                            nameSlotText.text = GameStrings.GetUIString("BaitItemUncommon");
                            defaultInfoContainerOver.SetActive(true);
                            defaultText.text = GameStrings.GetUIString("BaitItemUncommonDesc");
                            if (itemSlot != null) {
                                overInventory.transform.position = itemSlot.transform.position;
                            }
                            overInventory.SetActive(true);
                            GameController.Fix_Size_For_Content(defaultText.gameObject);
                            overInventory.SetActive(false);
                            GameController.Fix_Size_For_Content(defaultText.gameObject);
                            overInventory.SetActive(true);
                            break;
                        case InventoryItem.ResourceType.RareBait:
                            nameSlotText.text = GameStrings.GetUIString("BaitItemRare");
                            defaultInfoContainerOver.SetActive(true);
                            defaultText.text = GameStrings.GetUIString("BaitItemRareDesc");
                            if (itemSlot != null) {
                                overInventory.transform.position = itemSlot.transform.position;
                            }
                            overInventory.SetActive(true);
                            GameController.Fix_Size_For_Content(defaultText.gameObject);
                            overInventory.SetActive(false);
                            GameController.Fix_Size_For_Content(defaultText.gameObject);
                            overInventory.SetActive(true);
                            break;
                    }
                    break;
                // Loot boxes, carnival invitations and carnival boxes take their name and
                // description from the item and label the action "Open".
                case InventoryItem.ItemType.LootBox:
                    nameSlotText.text = currentItem.GetName();
                    vegetableContainerOver.SetActive(true);
                    restoreAmountSlotText.text = currentItem.GetDescription();

                    interactOver.SetActive(true);

                    dropOver.SetActive(true);
                    dropSoloOver.SetActive(false);

                    consumeText.text = GameStrings.GetUIString("OverInventory_Open");

                    if (itemSlot != null) {
                        overInventory.transform.position = itemSlot.transform.position;
                    }
                    overInventory.SetActive(true);
                    GameController.Fix_Size_For_Content(restoreAmountSlotText.gameObject);
                    
                    overInventory.SetActive(false);
                    GameController.Fix_Size_For_Content(restoreAmountSlotText.gameObject);
                    overInventory.SetActive(true);
                    break;
                case InventoryItem.ItemType.CarnivalInvitation:
                    nameSlotText.text = currentItem.GetName();
                    vegetableContainerOver.SetActive(true);
                    restoreAmountSlotText.text = currentItem.GetDescription();

                    interactOver.SetActive(true);

                    dropOver.SetActive(true);
                    dropSoloOver.SetActive(false);

                    consumeText.text = GameStrings.GetUIString("OverInventory_Open");

                    if (itemSlot != null) {
                        overInventory.transform.position = itemSlot.transform.position;
                    }
                    overInventory.SetActive(true);
                    GameController.Fix_Size_For_Content(restoreAmountSlotText.gameObject);
                    
                    overInventory.SetActive(false);
                    GameController.Fix_Size_For_Content(restoreAmountSlotText.gameObject);
                    overInventory.SetActive(true);
                    break;

                case InventoryItem.ItemType.CarnivalBox:
                    nameSlotText.text = currentItem.GetName();
                    vegetableContainerOver.SetActive(true);
                    restoreAmountSlotText.text = currentItem.GetDescription();

                    interactOver.SetActive(true);

                    dropOver.SetActive(true);
                    dropSoloOver.SetActive(false);

                    consumeText.text = GameStrings.GetUIString("OverInventory_Open");

                    if (itemSlot != null) {
                        overInventory.transform.position = itemSlot.transform.position;
                    }
                    overInventory.SetActive(true);
                    GameController.Fix_Size_For_Content(restoreAmountSlotText.gameObject);
                    
                    overInventory.SetActive(false);
                    GameController.Fix_Size_For_Content(restoreAmountSlotText.gameObject);
                    overInventory.SetActive(true);
                    break;

                // Tickets show name and description but no interact control, so the drop-only
                // control set at the top stays visible.
                case InventoryItem.ItemType.CarnivalTicket:
                    nameSlotText.text = currentItem.GetName();
                    vegetableContainerOver.SetActive(true);
                    restoreAmountSlotText.text = currentItem.GetDescription();

                    if (itemSlot != null) {
                        overInventory.transform.position = itemSlot.transform.position;
                    }
                    overInventory.SetActive(true);
                    GameController.Fix_Size_For_Content(restoreAmountSlotText.gameObject);
                    
                    overInventory.SetActive(false);
                    GameController.Fix_Size_For_Content(restoreAmountSlotText.gameObject);
                    overInventory.SetActive(true);
                    break;
            }

        }

        // The panel is hidden if no slot is current once the show completes.
        if (currentOveringItem == null) {
            DisableOverInventory();
        }
    }

    /// <summary>
    /// Starts from nourishValue, adds the berry modifier for berries, and then adds 10% for
    /// veggieLover players, with a minimum of 1. Repeating the last-eaten vegetable can then reduce
    /// the value, down to minimumNourishmentValue. For example, a berry with base 10, modifier 2
    /// and the trait gives 12 + 1 = 13. If it is eaten with consecutiveTimes 2, the count becomes
    /// 3. With a start threshold of 3, decay 1 and minimum 4, it is reduced by 3 - 1 = 2 to 11.
    /// </summary>
    private int RestoreThirstValue(Database.Scripts.VegetableDatabaseEntry vegetable, Player.Player player) {
        int nourishmentToRestore = vegetable.nourishValue;
        int instanceTimesConsecutive = 0;
        
        if (vegetable.isABerry) {
            nourishmentToRestore += (int)GameController.berryHungerRestoreModifier;
        }
        if (player.veggieLover) {
            // The percentage is truncated to int, so values under 10 would add nothing. The clamp
            // guarantees at least +1: base 5 becomes 6.
            int modifierValue = (int)(nourishmentToRestore * 0.1f);
            if (modifierValue < 1) modifierValue = 1;
            nourishmentToRestore += modifierValue;
        }

        // The count includes the bite being previewed, hence the +1 on the stored streak.
        if (player.lastEatenVegetable == vegetable.itemID) {
            instanceTimesConsecutive = (player.consecutiveTimesEatingTheSameVegetable + 1);
            if (instanceTimesConsecutive >= vegetable.nourishmentDecayStartAfterConsecutiveTimes) {
                // The reduction applies only while the result stays above the minimum. Otherwise
                // the value becomes exactly minimumNourishmentValue.
                if (nourishmentToRestore - (instanceTimesConsecutive - vegetable.nourishmentDecayIfEatenConsecutively) > vegetable.minimumNourishmentValue) {
                    nourishmentToRestore -= (instanceTimesConsecutive - vegetable.nourishmentDecayIfEatenConsecutively);
                } else {
                    nourishmentToRestore = vegetable.minimumNourishmentValue;
                }
            }
        }

        return nourishmentToRestore;
    }

    /// <summary>
    /// Soulstones come from GameController, dark crystals from the meta-progression save. The
    /// method is subscribed to OnCurrencyChanged while the window is enabled and is also called on
    /// every refresh.
    /// </summary>
    public void UpdateCurrencyValues() {
        soulstoneAmountText.text = GameController.GetCurrencyAmount().ToString();
        darkCrystalsAmountText.text = SaveStateBehaviour.instance.metaProgressionSave.metaProgressionSerializable.darkCrystals.ToString();

        // Each label gets sizing passes around a deactivate and reactivate, and ends active.
        GameController.Fix_Size_For_Content(soulstoneAmountText.gameObject);
        soulstoneAmountText.gameObject.SetActive(false);
        GameController.Fix_Size_For_Content(soulstoneAmountText.gameObject);
        soulstoneAmountText.gameObject.SetActive(true);
        GameController.Fix_Size_For_Content(soulstoneAmountText.gameObject);

        GameController.Fix_Size_For_Content(darkCrystalsAmountText.gameObject);
        darkCrystalsAmountText.gameObject.SetActive(false);
        GameController.Fix_Size_For_Content(darkCrystalsAmountText.gameObject);
        darkCrystalsAmountText.gameObject.SetActive(true);
        GameController.Fix_Size_For_Content(darkCrystalsAmountText.gameObject);
    }

    /// <summary>
    /// Resets the tooltip and every optional section to hidden. DelayShowOver relies on this,
    /// because it only switches sections on.
    /// </summary>
    public void DisableOverInventory() {
        dropSoloOver.SetActive(false);
        dropOver.SetActive(false);
        overInventory.SetActive(false);
        vegetableContainerOver.SetActive(false);
        defaultInfoContainerOver.SetActive(false);
        interactOver.SetActive(false);
        daysText.gameObject.SetActive(false);
        restoresText.gameObject.SetActive(false);
    }

    /// <summary>
    /// Removes every handler that OnEnable and SetGamePadControls added, so the next opening
    /// subscribes afresh. Selection returns to the top-left cell and the selector is hidden.
    /// </summary>
    private void OnDisable(){

        DisableOverInventory();
        GameController.OnCurrencyChanged -= UpdateCurrencyValues;
        if (_closeAction != null) {
            _closeAction.performed -= CloseAction;
            _closeAction.Disable();
        }
        if (_closeActionWithI != null) {
            _closeActionWithI.performed -= CloseAction;
            _closeActionWithI.Disable();
        }

        if (_upAction != null) {
            _upAction.performed -= UpAction;
            _upAction.Disable();
        }

        if (_downAction != null) {
            _downAction.performed -= DownAction;
            _downAction.Disable();
        }
        
        if (_rightAction != null) {
            _rightAction.performed -= RightAction;
            _rightAction.Disable();
        }

        if (_leftAction != null) {
            _leftAction.performed -= LeftAction;
            _leftAction.Disable();
        }

        if (_aAction != null) {
            _aAction.performed -= AAction;
            _aAction.Disable();
        }

        if (_dropInventoryItem != null) {
            _dropInventoryItem.performed -= DropAction;
            _dropInventoryItem.Disable();
        }

        _currentGamepadPositionRow = 0;
        _currentGamepadPositionCol = 0;
        if (selectorGamepad) {
            selectorGamepad.SetActive(false);
        }
    }


    /// <summary>
    /// Looks up the directional and confirm actions, subscribes them, and selects the top-left cell
    /// with the scroll at the top. It uses _playerInputActions from OnEnable rather than its
    /// parameter.
    /// </summary>
    public void SetGamePadControls(Player.PlayerController playerController) {
        _currentGamepadPositionRow = 0;
        _currentGamepadPositionCol = 0;

        _upAction = _playerInputActions.actions.FirstOrDefault(x => x.name.Equals("Up"));
        _downAction = _playerInputActions.actions.FirstOrDefault(x => x.name.Equals("Down"));
        _rightAction = _playerInputActions.actions.FirstOrDefault(x => x.name.Equals("Right"));
        _leftAction = _playerInputActions.actions.FirstOrDefault(x => x.name.Equals("Left"));
        _aAction = _playerInputActions.actions.FirstOrDefault(x => x.name.Equals("A"));
        

        // A null check per action lets input maps that lack a name still work for the others.
        if (_upAction != null) {
            _upAction.performed += UpAction;
            _upAction.Enable();
        }

        if (_downAction != null) {
            _downAction.performed += DownAction;
            _downAction.Enable();
        }

        if (_rightAction != null) {
            _rightAction.performed += RightAction;
            _rightAction.Enable();
        }

        if (_leftAction != null) {
            _leftAction.performed += LeftAction;
            _leftAction.Enable();
        }

        if (_aAction != null) {
            _aAction.performed += AAction;
            _aAction.Enable();
        }

        _currentGamepadPositionRow = 0;
        _currentGamepadPositionCol = 0;
        selectorGamepad.SetActive(true);

        // false skips the scroll adjustment here because SetPositionScroll is called directly
        // below with cell 0,0.
        SetSelectorPosition(false);
        matrix[_currentGamepadPositionRow, _currentGamepadPositionCol].PointerEnterGamePad();
        // Navigation readiness also opens the close gate without waiting for CanClickDelay.
        _canClick = true;

        SetPositionScroll(matrix[0,0].GetComponent<RectTransform>());
    }

    /// <summary>
    /// Every input handler below ignores input while the game is paused (timeScale 0) or while this
    /// player's reward box animation is active.
    /// </summary>
    private void UpAction(InputAction.CallbackContext obj) {
        if (Time.timeScale == 0) return;

        if (inventory.playerAssociated.isCoopPlayer) {
            if (GameController.gameControllerBehaviour.coopRewardBoxAnimation != null && GameController.gameControllerBehaviour.coopRewardBoxAnimation.activeInHierarchy) return;
        }else {
            if (GameController.gameControllerBehaviour.rewardBoxAnimation != null && GameController.gameControllerBehaviour.rewardBoxAnimation.activeInHierarchy) return;
        }

        // The old cell is exited before the index changes so that its hover state is cleared.
        matrix[_currentGamepadPositionRow, _currentGamepadPositionCol].PointerExitGamePad();
        // Vertical moves wrap: Up from row 0 goes to rows - 1. With rows 4, Up from row 0 lands on
        // row 3.
        if (_currentGamepadPositionRow == 0) {
            _currentGamepadPositionRow = rows - 1;
        }else {
            _currentGamepadPositionRow--;
        }

        // Vertical moves can leave the visible area, so the scroll is adjusted.
        SetSelectorPosition(true);
        matrix[_currentGamepadPositionRow, _currentGamepadPositionCol].PointerEnterGamePad();

        
    }

    private void DownAction(InputAction.CallbackContext obj) {
        if (Time.timeScale == 0) return;

        if (inventory.playerAssociated.isCoopPlayer) {
            if (GameController.gameControllerBehaviour.coopRewardBoxAnimation != null && GameController.gameControllerBehaviour.coopRewardBoxAnimation.activeInHierarchy) return;
        } else {
            if (GameController.gameControllerBehaviour.rewardBoxAnimation != null && GameController.gameControllerBehaviour.rewardBoxAnimation.activeInHierarchy) return;
        }

        matrix[_currentGamepadPositionRow, _currentGamepadPositionCol].PointerExitGamePad();

        // Down from the last row wraps to row 0.
        if (_currentGamepadPositionRow == rows - 1) {
            _currentGamepadPositionRow = 0;
        } else {
            _currentGamepadPositionRow++;
        }

        SetSelectorPosition(true);
        matrix[_currentGamepadPositionRow, _currentGamepadPositionCol].PointerEnterGamePad();
    }

    private void LeftAction(InputAction.CallbackContext obj) {
        if (Time.timeScale == 0) return;
        if (inventory.playerAssociated.isCoopPlayer) {
            if (GameController.gameControllerBehaviour.coopRewardBoxAnimation != null && GameController.gameControllerBehaviour.coopRewardBoxAnimation.activeInHierarchy) return;
        } else {
            if (GameController.gameControllerBehaviour.rewardBoxAnimation != null && GameController.gameControllerBehaviour.rewardBoxAnimation.activeInHierarchy) return;
        }

        matrix[_currentGamepadPositionRow, _currentGamepadPositionCol].PointerExitGamePad();
        // Horizontal moves wrap within the row: Left from column 0 goes to cols - 1. The row does
        // not change, so no scroll is needed.
        if (_currentGamepadPositionCol == 0) {
            _currentGamepadPositionCol = cols - 1;
        } else {
            _currentGamepadPositionCol--;
        }

        matrix[_currentGamepadPositionRow, _currentGamepadPositionCol].PointerEnterGamePad();

        // The selector is reparented after the enter call, unlike the vertical handlers, which
        // move it first.
        SetSelectorPosition(false);
    }
    private void RightAction(InputAction.CallbackContext obj) {
        if (Time.timeScale == 0) return;
        if (inventory.playerAssociated.isCoopPlayer) {
            if (GameController.gameControllerBehaviour.coopRewardBoxAnimation != null && GameController.gameControllerBehaviour.coopRewardBoxAnimation.activeInHierarchy) return;
        } else {
            if (GameController.gameControllerBehaviour.rewardBoxAnimation != null && GameController.gameControllerBehaviour.rewardBoxAnimation.activeInHierarchy) return;
        }

        matrix[_currentGamepadPositionRow, _currentGamepadPositionCol].PointerExitGamePad();

        // Right from the last column wraps to column 0.
        if (_currentGamepadPositionCol == cols - 1) {
            _currentGamepadPositionCol = 0;
        } else {
            _currentGamepadPositionCol++;
        }

        matrix[_currentGamepadPositionRow, _currentGamepadPositionCol].PointerEnterGamePad();

        SetSelectorPosition(false);
    }

    private void AAction(InputAction.CallbackContext obj) {
        if (Time.timeScale == 0) return;
        if (inventory.playerAssociated.isCoopPlayer) {
            if (GameController.gameControllerBehaviour.coopRewardBoxAnimation != null && GameController.gameControllerBehaviour.coopRewardBoxAnimation.activeInHierarchy) return;
        } else {
            if (GameController.gameControllerBehaviour.rewardBoxAnimation != null && GameController.gameControllerBehaviour.rewardBoxAnimation.activeInHierarchy) return;
        }

        // The selector is moved off the slot before the slot's action, because an action that
        // changes the item list triggers a refresh that destroys the slots.
        selectorGamepad.transform.SetParent(_selectorParent);

        // The confirm button fires the slot clickable's OnRMBEvent, the same event as a right
        // mouse click.
        matrix[_currentGamepadPositionRow, _currentGamepadPositionCol].OnRMBEvent();

        // If the window is still active after the action, the current cell's hover is re-entered
        // after 0.05 seconds so the tooltip reflects new contents, and closing is briefly blocked.
        if (gameObject.activeInHierarchy) {
            StartCoroutine(ReopenOver());
            StartCoroutine(CanClickDelay());
        }
    }

    private void DropAction(InputAction.CallbackContext obj) {
        if (Time.timeScale == 0) return;
        // Dropping needs a hovered slot. It acts on currentOveringItem, not on the gamepad cell.
        if (currentOveringItem == null) return;
        if (inventory.playerAssociated.isCoopPlayer) {
            if (GameController.gameControllerBehaviour.coopRewardBoxAnimation != null && GameController.gameControllerBehaviour.coopRewardBoxAnimation.activeInHierarchy) return;
        } else {
            if (GameController.gameControllerBehaviour.rewardBoxAnimation != null && GameController.gameControllerBehaviour.rewardBoxAnimation.activeInHierarchy) return;
        }

        selectorGamepad.transform.SetParent(_selectorParent);

        currentOveringItem.GetComponent<UI_InventoryItem>().DropThisItem();

        if (gameObject.activeInHierarchy) {
            StartCoroutine(CanClickDelay());
        }
    }

    /// <summary>
    /// Closes only when the 0.1 second guard has passed, so close requests that arrive right after
    /// opening, confirming or dropping are ignored.
    /// </summary>
    private void CloseAction(InputAction.CallbackContext obj) {
        if (Time.timeScale == 0) return;
        if (inventory.playerAssociated.isCoopPlayer) {
            if (GameController.gameControllerBehaviour.coopRewardBoxAnimation != null && GameController.gameControllerBehaviour.coopRewardBoxAnimation.activeInHierarchy) return;
        } else {
            if (GameController.gameControllerBehaviour.rewardBoxAnimation != null && GameController.gameControllerBehaviour.rewardBoxAnimation.activeInHierarchy) return;
        }

        if (_canClick) {
            CloseInventory();
        }
    }


    /// <summary>
    /// Runs after slots may have been rebuilt, so it re-reads matrix at the stored cell.
    /// </summary>
    private IEnumerator ReopenOver() {
        yield return new WaitForSecondsRealtime(0.05f);
        matrix[_currentGamepadPositionRow, _currentGamepadPositionCol].PointerEnterGamePad();
    }

    /// <summary>
    /// Restarting this coroutine while one is pending extends the guard. The first one to finish
    /// sets _canClick back to true.
    /// </summary>
    private IEnumerator CanClickDelay() {
        _canClick = false;
        yield return new WaitForSecondsRealtime(0.1f);
        _canClick = true;
    }


    /// <summary>
    /// Restores the selector and hover state and hides the window, then gives back the HUD, player
    /// control, zoom and the camera layers.
    /// </summary>
    public void CloseInventory() {
        if (selectorGamepad != null) {
            selectorGamepad.transform.SetParent(_selectorParent);
            // The hover is cleared on the current cell before the position is reset to 0,0.
            matrix[_currentGamepadPositionRow, _currentGamepadPositionCol].PointerExitGamePad();

            _currentGamepadPositionCol = 0;
            _currentGamepadPositionRow = 0;
        }

        // Deactivating stops this behaviour's coroutines and runs OnDisable, which unhooks all
        // input and currency handlers.
        gameObject.SetActive(false);

        if (inventory.playerAssociated == GameController.player) {
            GameController.HUD_Controller_Player.ShowHUD();
        } else if(inventory.playerAssociated == GameController.coopPlayer) {
            GameController.HUD_Controller_Coop.ShowHUD();
        }

        // Only this variant hands control back to the player. CloseInventoryWithoutRegainControl
        // leaves that to its caller.
        GameController.RegainPlayerControl(inventory.playerAssociated);
        inventory.playerAssociated.ResetZoomCharacter(false);

        // Each layout adds "UiWorld" back to the mask that OnEnable narrowed.
        if (inventory.playerAssociated.isCoopPlayer) {
            inventory.playerAssociated.playerUICamera.cullingMask = LayerMask.GetMask("Water", "UiWorld");
        } else {
            inventory.playerAssociated.playerUICamera.cullingMask = LayerMask.GetMask("UI", "UiWorld");
        }
    }

    /// <summary>
    /// Does the same as CloseInventory without RegainPlayerControl, and resets the zoom before
    /// restoring the HUD.
    /// </summary>
    public void CloseInventoryWithoutRegainControl() {
        if (selectorGamepad != null) {
            selectorGamepad.transform.SetParent(_selectorParent);
            matrix[_currentGamepadPositionRow, _currentGamepadPositionCol].PointerExitGamePad();

            _currentGamepadPositionCol = 0;
            _currentGamepadPositionRow = 0;
        }

        gameObject.SetActive(false);
        inventory.playerAssociated.ResetZoomCharacter(false);

        StopAllCoroutines();

        if (inventory.playerAssociated == GameController.player) {
            GameController.HUD_Controller_Player.ShowHUD();
        } else if (inventory.playerAssociated == GameController.coopPlayer) {
            GameController.HUD_Controller_Coop.ShowHUD();
        }
        
        if (inventory.playerAssociated.isCoopPlayer) {
            inventory.playerAssociated.playerUICamera.cullingMask = LayerMask.GetMask("Water", "UiWorld");
        } else {
            inventory.playerAssociated.playerUICamera.cullingMask = LayerMask.GetMask("UI", "UiWorld");
        }

    }

    /// <summary>
    /// The selector is parented to the selected cell at local position zero, so it follows that
    /// cell. The scroll is adjusted only when moveScroll is true.
    /// </summary>
    public void SetSelectorPosition(bool moveScroll) {
        selectorGamepad.transform.SetParent(matrix[_currentGamepadPositionRow, _currentGamepadPositionCol].transform);
        selectorGamepad.transform.localPosition = Vector3.zero;
        
        if (moveScroll) {
            SetPositionScroll(matrix[_currentGamepadPositionRow, _currentGamepadPositionCol].GetComponent<RectTransform>());
        }
        
    }

    /// <summary>
    /// Keeps the selected cell within the viewport by setting the content's anchoredPosition.y,
    /// with positive values scrolling down. Row 0 snaps to the top and the last row snaps to the
    /// content height. Any other row moves the content only when the cell lies outside the visible
    /// range.
    /// </summary>
    private void SetPositionScroll(RectTransform selectedRectTransform) {
        if (_currentGamepadPositionRow == 0) {
            contentTransform.anchoredPosition = new Vector2(contentTransform.anchoredPosition.x, 0);
            // The scrollbar value and size are also set directly so the bar matches the snapped
            // position.
            scrollRectTransform.GetComponent<ScrollRect>().verticalScrollbar.value = 1;
            scrollRectTransform.GetComponent<ScrollRect>().verticalScrollbar.size = 0.5f;
            return;
        } else if (_currentGamepadPositionRow == rows -1) {
            // Uses the content's full height as the offset, which pins the view to the bottom.
            int test = (int)contentTransform.rect.height;
            contentTransform.anchoredPosition = new Vector2(contentTransform.anchoredPosition.x, test);
            scrollRectTransform.GetComponent<ScrollRect>().verticalScrollbar.value = 0;
            scrollRectTransform.GetComponent<ScrollRect>().verticalScrollbar.size = 0.5f;
            return;
        }

        float botPointOfScroll;
        float topPointOfScroll;

        // The cell's lower edge is its distance below the content's top plus its height. For
        // example, y -330 with height 100 gives 430.
        float botPointOfSelected = Mathf.Abs(selectedRectTransform.anchoredPosition.y) + selectedRectTransform.rect.height;
        topPointOfScroll = contentTransform.anchoredPosition.y;

        // The visible lower edge is the scroll offset plus the viewport height plus one row of
        // spacing. Offset 0, height 300 and spacing 10 give 310.
        botPointOfScroll = (contentTransform.anchoredPosition.y + scrollRectTransform.rect.height) + contentTransform.GetComponent<GridLayoutGroup>().spacing.y;

        // In the example above, 430 > 310, so the content moves down by one cell plus spacing: 0 +
        // 100 + 10 = 110.
        if (botPointOfSelected > botPointOfScroll) {
            int fix = (int)(contentTransform.anchoredPosition.y + selectedRectTransform.rect.height + contentTransform.GetComponent<GridLayoutGroup>().spacing.y);
            contentTransform.anchoredPosition = new Vector2(contentTransform.anchoredPosition.x, fix);
        } else {
           

            // Otherwise the top test uses |y + height + spacing|. For a cell at y -220 with height
            // 100 and spacing 10, that is 110. With the offset at 220, 110 < 220, so the content
            // moves up to 110.
            float topPointOfSelected = Mathf.Abs(selectedRectTransform.anchoredPosition.y + (selectedRectTransform.rect.height + contentTransform.GetComponent<GridLayoutGroup>().spacing.y));

            if(topPointOfSelected < topPointOfScroll) {
                contentTransform.anchoredPosition = new Vector2(contentTransform.anchoredPosition.x, topPointOfSelected);
            }
        }
    }

    /// <summary>
    /// Puts the content at the top and sets the scrollbar to match, the same as the row 0 case in
    /// SetPositionScroll.
    /// </summary>
    private void ResetScroll() {
        contentTransform.anchoredPosition = new Vector2(contentTransform.anchoredPosition.x, 0);
        scrollRectTransform.GetComponent<ScrollRect>().verticalScrollbar.value = 1;
        scrollRectTransform.GetComponent<ScrollRect>().verticalScrollbar.size = 0.5f;
    }
}
