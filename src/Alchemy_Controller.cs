/*
 * Runs the alchemy crafting window. On each enable it rebuilds a grid of recipe slots from the
 * alchemy database, shows the owned currency, and hooks the player's Close action. Gamepad players
 * also get grid navigation. Slots are kept in two places: a list used to refresh cost colours when
 * currency changes, and a row/column matrix that the direction handlers walk, wrapping at the
 * edges and stepping around the empty cells of a short last row. Hover details go into one shared
 * overlay, filled after a short realtime delay. OnDisable unhooks the close and direction actions,
 * while Start and OnDestroy pair the currency subscription.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.UI;

public class Alchemy_Controller : MonoBehaviour
{
    /// <summary>
    /// Grid width. PopulateGrid fills each row left to right with up to this many slots before
    /// starting the next row.
    /// </summary>
    private int _maxPerLine = 3;
    public AlchemySlot prefabSlot;
    public Transform slotsContainer;
    public TextMeshProUGUI ownedAmountCurrency;
    public GameObject overSlot;
    public TextMeshProUGUI interactionOverText;
    public Color noCurrencyColor;
    public GameObject nameSlotOver;
    public GameObject vegetableContainerOver;
    public GameObject defaultInfoContainerOver;
    public TextMeshProUGUI nameSlotText;
    public TextMeshProUGUI restoreAmountSlotText;
    public TextMeshProUGUI defaultText;
    public TextMeshProUGUI daysText;
    public TextMeshProUGUI restoresText;
    public Animator holdButton;
    public Slider holdSlider;
    /// <summary>
    /// CloseWindow stops this coroutine and clears holdSlider, valorHolded and the holdButton
    /// animator flag with it.
    /// </summary>
    public Coroutine holdCoroutine;
    public float valorHolded = 0f;
    public HUD_Controller hud_Controller;
    private List<AlchemySlot> _slotsList;
    /// <summary>
    /// Indexed [row, col] in recipe order. Cells after the last recipe in the final row stay null,
    /// and the direction handlers test for those nulls.
    /// </summary>
    public UIElement_Clickable[,] matrix;
    private int _rows;
    private int _cols;
    /// <summary>
    /// The gamepad cursor into matrix. SetGamePadControls and OnDisable reset it to 0,0.
    /// </summary>
    private int _currentGamepadPositionRow;
    private int _currentGamepadPositionCol;
    /// <summary>
    /// CanClickDelay sets this false on every enable. Until it is true again, CloseAction ignores
    /// Close presses.
    /// </summary>
    private bool _canClick;
    private PlayerInput _playerInputActions;
    private InputAction _closeAction;
    private InputAction _upAction, _downAction, _rightAction, _leftAction;
    public RectTransform contentTransform;
    public RectTransform scrollRectTransform;

    private void Start()
    {
        // Subscribed once for the component's lifetime, not per enable. So UpdateCurrencyValues
        // also runs while the window is hidden, against the slot list from the last PopulateGrid.
        GameController.OnCurrencyChanged += UpdateCurrencyValues;
    }

    private void OnEnable()
    {
        // Option scale index 2 enlarges the window by 10%, but only when there is no coop player.
        // In every other case it is reset to 1.
        if (SaveStateBehaviour.instance.optionsStateSave.gameOptionsSerializable.scaleIndex == 2 && GameController.coopPlayer == null)
        {
            transform.localScale = new Vector3(1.1f, 1.1f, 1.1f);
        }
        else
        {
            transform.localScale = new Vector3(1, 1, 1);
        }

        StartCoroutine(CanClickDelay());
        _playerInputActions = hud_Controller.playerAssociated.GetComponent<PlayerInput>();
        // Looks up the action named "Close" on this player's PlayerInput. If no such action
        // exists, the window has no close binding and nothing is subscribed.
        _closeAction = _playerInputActions.actions.FirstOrDefault(x => x.name.Equals("Close"));
        if (_closeAction != null)
        {
            _closeAction.performed += CloseAction;
            _closeAction.Enable();
        }

        // A coop player always gets grid navigation. The main player gets it only when
        // GameController reports gamepad play, so a keyboard and mouse player gets none.
        if (hud_Controller.playerAssociated != null)
        {
            if (!hud_Controller.playerAssociated.isCoopPlayer)
            {
                if (GameController.playerIsPlayingWithGamepad)
                {
                    // The coroutine resumes 0.05 s later, after PopulateGrid below has run in this
                    // same call. So matrix already exists when SetGamePadControls indexes it.
                    StartCoroutine(WaitForGamepadControls());
                }
            }
            else
            {
                StartCoroutine(WaitForGamepadControls());
            }
        }

        ownedAmountCurrency.text = GameController.GetCurrencyAmount().ToString();
        // The grid is rebuilt before the scroll reset, so the content starts at the top each time
        // the window opens.
        PopulateGrid();
        ResetScroll();
    }

    /// <summary>
    /// Rebuilds every slot from scratch. Old children are removed, then one slot is made per recipe
    /// in database order and placed row-major into matrix.
    /// </summary>
    private void PopulateGrid()
    {
        var y = 0;
        var x = 0;

        foreach (Transform child in slotsContainer)
        {
            // Destroy only takes effect at the end of the frame. Deactivating first hides the old
            // slots at once, alongside the new ones created below.
            child.gameObject.SetActive(false);
            Destroy(child.gameObject);
        }

        _slotsList = new List<AlchemySlot>();
        List<AlchemyDatabaseEntry> databaseList = GameController.databasesController.alchemyDatabase.alchemyRecipes.ToList();
        // Rows = ceil(count / 3). For example, 7 recipes give ceil(2.33) = 3 rows.
        _rows = Mathf.CeilToInt((float)databaseList.Count / _maxPerLine);
        // Three or more recipes give 3 columns, otherwise the count itself. With 2 recipes the
        // matrix is 1x2. With 7 it is 3x3, and the last row holds only [2,0], leaving [2,1] and
        // [2,2] null.
        _cols = databaseList.Count > (_maxPerLine - 1) ? _maxPerLine : databaseList.Count;

        matrix = new UIElement_Clickable[_rows, _cols];

        foreach (var recipe in databaseList)
        {
            var newSlot = Instantiate(prefabSlot, slotsContainer);
            newSlot.Populate(recipe, this);
            _slotsList.Add(newSlot);
            // x advances each slot and wraps at _cols, which bumps y. This gives the row-major
            // layout the navigation relies on.
            matrix[y, x] = newSlot.GetComponent<UIElement_Clickable>();
            x++;

            if (x >= _cols)
            {
                x = 0;
                y++;
            }
        }
    }

    /// <summary>
    /// Refreshes the currency label, then asks every slot to recolour its cost against the new
    /// amount.
    /// </summary>
    public void UpdateCurrencyValues()
    {
        ownedAmountCurrency.text = GameController.GetCurrencyAmount().ToString();
        foreach (var slot in _slotsList)
        {
            slot.UpdateCostColor();
        }
    }

    /// <summary>
    /// Cancels any hold progress and hides the overlay before handing the close over to
    /// AlchemyTable.instance for this window's player.
    /// </summary>
    public void CloseWindow()
    {
        if (holdCoroutine != null)
        {
            StopCoroutine(holdCoroutine);
            holdCoroutine = null;
        }

        holdButton.SetBool("isHolding", false);
        DisableOver();
        holdSlider.value = 0;
        valorHolded = 0;
        AlchemyTable.instance.CloseWindow(hud_Controller.playerAssociated);
    }

    public void EnableOver(AlchemySlot slot)
    {
        StartCoroutine(DelayShowOver(slot));
    }

    /// <summary>
    /// Waits 0.05 s of realtime, unaffected by timeScale. Then it moves the overlay onto the slot,
    /// scales it with the same rule OnEnable uses (1.4 here), colours the action text and fills the
    /// texts that match the recipe kind.
    /// </summary>
    public IEnumerator DelayShowOver(AlchemySlot slot)
    {
        yield return new WaitForSecondsRealtime(.05f);
        overSlot.transform.position = slot.transform.position;

        if (SaveStateBehaviour.instance.optionsStateSave.gameOptionsSerializable.scaleIndex == 2 && GameController.coopPlayer == null)
        {
            overSlot.transform.localScale = new Vector3(1.4f, 1.4f, 1.4f);
        }
        else
        {
            overSlot.transform.localScale = new Vector3(1, 1, 1);
        }

        //Colors
        if (slot.vegetable != null && slot.vegetable.isCurrency && slot.HasEnoughResources(slot.recipe.cost))
        {
            // White means affordable. Currency vegetables and resources test the recipe cost
            // through HasEnoughResources. Other vegetables test alchemyCost against the player's
            // currency. Everything else gets noCurrencyColor.
            interactionOverText.color = Color.white;
        }
        else if (slot.vegetable != null && !slot.vegetable.isCurrency && GameController.HasEnoughCurrency(slot.vegetable.alchemyCost))
        {
            interactionOverText.color = Color.white;
        }
        else if (slot.resource != null && slot.HasEnoughResources(slot.recipe.cost))
        {
            interactionOverText.color = Color.white;
        }
        else
        {
            interactionOverText.color = noCurrencyColor;
        }

        // Resource recipes: the three bait types get fixed name and description keys. Any other
        // type shows only its name, with the info container hidden. With a null resource, the
        // texts keep whatever the previous hover set.
        if (slot.recipe.isResource)
        {
            if (slot.resource != null)
            {
                switch (slot.resource.resourceType)
                {
                    case InventoryItem.ResourceType.CommonBait:
                        nameSlotText.text = GameStrings.GetUIString("BaitItemCommon");
                        defaultText.text = GameStrings.GetUIString("BaitItemCommonDesc");
                        defaultInfoContainerOver.SetActive(true);
                        break;

                    case InventoryItem.ResourceType.UncommonBait:
                        nameSlotText.text = GameStrings.GetUIString("BaitItemUncommon");
                        defaultText.text = GameStrings.GetUIString("BaitItemUncommonDesc");
                        defaultInfoContainerOver.SetActive(true);
                        break;

                    case InventoryItem.ResourceType.RareBait:
                        nameSlotText.text = GameStrings.GetUIString("BaitItemRare");
                        defaultText.text = GameStrings.GetUIString("BaitItemRareDesc");
                        defaultInfoContainerOver.SetActive(true);
                        break;

                    default:
                        nameSlotText.text = GameStrings.GetUIString(slot.resource.nameIdentifier);
                        defaultInfoContainerOver.SetActive(false);
                        break;
                }
            }
        }
        else if (slot.vegetable != null && slot.vegetable.defenderPlant)
        {
            // Defender plants show the seed name and the "Desc" description text, with no water,
            // days or restore lines.
            nameSlotText.text = GameStrings.GetUIString(slot.vegetable.itemName + "Seed");
            defaultInfoContainerOver.SetActive(true);
            defaultText.text = GameStrings.GetUIString(slot.vegetable.itemName + "Desc");
            GameController.Fix_Size_For_Content(defaultText.gameObject);
         }
        else
        {
            // This branch dereferences slot.vegetable, so a non-resource recipe reaching it must
            // carry a vegetable.
            nameSlotText.text = GameStrings.GetUIString(slot.vegetable.itemName + "Seed");
            defaultInfoContainerOver.SetActive(true);
            defaultText.text = GameStrings.GetUIString("OverInventory_WaterNeeds").Replace("[X]", slot.vegetable.waterAmount.ToString());
            daysText.gameObject.SetActive(true);
            daysText.text = GameStrings.GetUIString("OverInventory_ReadyDay").Replace("[X]", slot.vegetable.daysToBeReady.ToString());
            restoresText.gameObject.SetActive(true);
            if (slot.vegetable.isCurrency)
            {
                // Currency vegetables overwrite the seed name set above with the plain item name
                // and hide the info container again.
                nameSlotText.text = GameStrings.GetUIString(slot.vegetable.itemName);
                defaultInfoContainerOver.SetActive(false);
            }

            if (slot.vegetable.consumeEffects.Contains(VegetableConsumeEffect.Nourishment))
            {
                if (slot.vegetable.isATree)
                {
                    // Trees show double the drops. With nourishValue 5 and dropNumber 3, a tree
                    // reads "5x6" and other plants read "5x3".
                    restoresText.text = GameStrings.GetUIString("OverInventory_Nourishment").Replace("[X]", slot.vegetable.nourishValue + "x" + (slot.vegetable.dropNumber * 2).ToString());
                }
                else
                {
                    restoresText.text = GameStrings.GetUIString("OverInventory_Nourishment").Replace("[X]", slot.vegetable.nourishValue + "x" + slot.vegetable.dropNumber);
                }

                // Buff lines are only added with Nourishment, and at most one appears. AttackBuff
                // wins over MovementSpeedBuff when both are listed.
                if (slot.vegetable.consumeEffects.Contains(VegetableConsumeEffect.AttackBuff))
                {
                    restoresText.text += "\r\n" + GameStrings.GetUIString("OverInventory_AttackBuff");
                }
                else if (slot.vegetable.consumeEffects.Contains(VegetableConsumeEffect.MovementSpeedBuff))
                {
                    restoresText.text += "\r\n" + GameStrings.GetUIString("OverInventory_MovementSpeedBuff");
                }
            }

            if (slot.vegetable.consumeEffects.Contains(VegetableConsumeEffect.AddExperience))
            {
                // Appended on a new line whether or not Nourishment wrote restoresText above.
                restoresText.text += "\r\n" + GameStrings.GetUIString("OverInventory_AddExperience").Replace("[X]", slot.vegetable.valueExperience.ToString());
            }

            GameController.Fix_Size_For_Content(defaultText.gameObject);
            GameController.Fix_Size_For_Content(daysText.gameObject);
            GameController.Fix_Size_For_Content(restoresText.gameObject);
        }

        // The overlay is resized while active, then inactive, then active again. It ends visible.
        overSlot.SetActive(true);
        
        GameController.Fix_Size_For_Content(defaultText.gameObject);
        GameController.Fix_Size_For_Content(daysText.gameObject);
        GameController.Fix_Size_For_Content(restoresText.gameObject);
        overSlot.SetActive(false);
        GameController.Fix_Size_For_Content(defaultText.gameObject);
        GameController.Fix_Size_For_Content(daysText.gameObject);
        GameController.Fix_Size_For_Content(restoresText.gameObject);
        overSlot.SetActive(true);
    }

    /// <summary>
    /// Puts the overlay and its optional parts back to hidden, with the action text white.
    /// CloseWindow calls this.
    /// </summary>
    public void DisableOver()
    {
        overSlot.SetActive(false);
        interactionOverText.color = Color.white;
        vegetableContainerOver.SetActive(false);
        defaultInfoContainerOver.SetActive(false);
        daysText.gameObject.SetActive(false);
        restoresText.gameObject.SetActive(false);
    }

    #region Gamepad Controls

    IEnumerator WaitForGamepadControls()
    {
        // A 0.05 s realtime wait, so it also elapses while the game is paused.
        yield return new WaitForSecondsRealtime(.05f);
        SetGamePadControls();
    }

    /// <summary>
    /// Realtime wait, so the 0.1 s guard also runs out when timeScale is 0.
    /// </summary>
    IEnumerator CanClickDelay()
    {
        _canClick = false;
        yield return new WaitForSecondsRealtime(.1f);
        _canClick = true;
    }

    /// <summary>
    /// Subscribes and enables the four direction actions that exist, highlights [0,0] and scrolls
    /// to it. Setting _canClick here, about 0.05 s after enable, cuts CanClickDelay's 0.1 s guard
    /// short for gamepad players.
    /// </summary>
    public void SetGamePadControls()
    {
        _currentGamepadPositionRow = 0;
        _currentGamepadPositionCol  = 0;
        _upAction = _playerInputActions.actions.FirstOrDefault(x => x.name.Equals("Up"));
        _downAction = _playerInputActions.actions.FirstOrDefault(x => x.name.Equals("Down"));
        _rightAction = _playerInputActions.actions.FirstOrDefault(x => x.name.Equals("Right"));
        _leftAction = _playerInputActions.actions.FirstOrDefault(x => x.name.Equals("Left"));
       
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

        _currentGamepadPositionRow = 0;
        _currentGamepadPositionCol = 0;
        // Needs matrix[0,0] to exist, which holds only when the database has at least one recipe.
        matrix[_currentGamepadPositionRow, _currentGamepadPositionCol].PointerEnterGamePad();
        _canClick = true;
        StartCoroutine(DelaySetPositionScroll(matrix[_currentGamepadPositionRow, _currentGamepadPositionCol].GetComponent<RectTransform>()));
    }

    /// <summary>
    /// Wraps from row 0 to the last row. If that cell is empty because the last row is short, it
    /// lands on the row above instead. For example, with 7 recipes, going up from [0,2] hits null
    /// [2,2] and ends on [1,2].
    /// </summary>
    private void UpAction(InputAction.CallbackContext obj)
    {
        if (_rows == 1)
        {
            return;
        }
        matrix[_currentGamepadPositionRow, _currentGamepadPositionCol].PointerExitGamePad();
        if (_currentGamepadPositionRow == 0)
        {
            _currentGamepadPositionRow = _rows - 1;
        }
        else
        {
            _currentGamepadPositionRow--;
        }

        if (matrix[_currentGamepadPositionRow, _currentGamepadPositionCol] == null)
        {
            _currentGamepadPositionRow = _rows - 2;
        }

        matrix[_currentGamepadPositionRow, _currentGamepadPositionCol].PointerEnterGamePad();
        StartCoroutine(DelaySetPositionScroll(matrix[_currentGamepadPositionRow, _currentGamepadPositionCol].GetComponent<RectTransform>()));
    }

    /// <summary>
    /// Wraps from the last row to row 0. A move into an empty last-row cell also goes to row 0. For
    /// example, with 7 recipes, [1,2] moves down to [0,2].
    /// </summary>
    private void DownAction(InputAction.CallbackContext obj)
    {
        if (_rows == 1)
        {
            return;
        }

        matrix[_currentGamepadPositionRow, _currentGamepadPositionCol].PointerExitGamePad();

        if (_currentGamepadPositionRow == _rows - 1)
        {
            _currentGamepadPositionRow = 0;
        }
        else
        {
            _currentGamepadPositionRow++;
        }

        if (matrix[_currentGamepadPositionRow, _currentGamepadPositionCol] == null)
        {
            _currentGamepadPositionRow = 0;
        }

        matrix[_currentGamepadPositionRow, _currentGamepadPositionCol].PointerEnterGamePad();
        StartCoroutine(DelaySetPositionScroll(matrix[_currentGamepadPositionRow, _currentGamepadPositionCol].GetComponent<RectTransform>()));
    }

    /// <summary>
    /// Wraps from column 0 to the last column. Horizontal moves stay in the same row, so unlike
    /// vertical moves they do not trigger a scroll.
    /// </summary>
    private void LeftAction(InputAction.CallbackContext obj)
    {
        if (_cols == 1)
        {
            return;
        }

        matrix[_currentGamepadPositionRow, _currentGamepadPositionCol].PointerExitGamePad();

        if (_currentGamepadPositionCol == 0)
        {
            _currentGamepadPositionCol = _cols - 1;
        }
        else
        {
            _currentGamepadPositionCol--;
        }

        var numberOfElements = 0;
        foreach (var element in matrix)
        {
            if (element != null)
            {
                numberOfElements++;
            }
        }

        if (matrix[_currentGamepadPositionRow, _currentGamepadPositionCol] == null)
        {
            // Counts the filled cells to find the last filled column of the short row. With 7
            // recipes this is 7 % 3 - 1 = 0, and with 8 it is 1.
            _currentGamepadPositionCol = numberOfElements % 3 - 1;
        }

        matrix[_currentGamepadPositionRow, _currentGamepadPositionCol].PointerEnterGamePad();
    }

    /// <summary>
    /// Wraps the last column to 0. An empty cell in a short last row also sends the cursor back to
    /// column 0.
    /// </summary>
    private void RightAction(InputAction.CallbackContext obj)
    {
        if (_cols == 1)
        {
            return;
        }

        matrix[_currentGamepadPositionRow, _currentGamepadPositionCol].PointerExitGamePad();

        if (_currentGamepadPositionCol == _cols - 1)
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

        matrix[_currentGamepadPositionRow, _currentGamepadPositionCol].PointerEnterGamePad();
    }

    private void CloseAction(InputAction.CallbackContext obj)
    {
        // Presses before CanClickDelay (or SetGamePadControls) re-enables clicking are dropped.
        if (_canClick)
        {
            CloseWindow();
        }
    }
    #endregion

    /// <summary>
    /// Waits 0.01 s of realtime before reading the slot's position.
    /// </summary>
    private IEnumerator DelaySetPositionScroll(RectTransform selectedRectTransform)
    {
        yield return new WaitForSecondsRealtime(.01f);
        SetPositionScroll(selectedRectTransform);
    }

    /// <summary>
    /// Row 0 snaps the content to the top. The last row sets content y to |slot y + height +
    /// spacing|: slot y -400, height 100 and spacing 10 give 290. Middle rows scroll only when the
    /// slot falls outside the visible span.
    /// </summary>
    private void SetPositionScroll(RectTransform selectedRectTransform)
    {
        if (_currentGamepadPositionRow == 0)
        {
            contentTransform.anchoredPosition = new Vector2(contentTransform.anchoredPosition.x, 0);
        }
        else if (_currentGamepadPositionRow == _rows - 1)
        {
            var positionYSelected = selectedRectTransform.anchoredPosition.y;
            var valorReal = Mathf.Abs(positionYSelected + (selectedRectTransform.rect.height + contentTransform.GetComponent<GridLayoutGroup>().spacing.y));

            contentTransform.anchoredPosition = new Vector2(contentTransform.anchoredPosition.x, valorReal);
        }
        else
        {
            var valorSelectedCalculated = Mathf.Abs(selectedRectTransform.anchoredPosition.y) + selectedRectTransform.rect.height;
            var contentPositionY = contentTransform.anchoredPosition.y;
            var contentMaxY = contentTransform.anchoredPosition.y + scrollRectTransform.rect.height;

            // The slot's bottom, |y| + height, lies past content y + viewport height. The content
            // then moves down one row (height + spacing), truncated to an int.
            if (valorSelectedCalculated > contentMaxY)
            {
                var goBackRealValue = (int)(contentTransform.anchoredPosition.y + selectedRectTransform.rect.height + contentTransform.GetComponent<GridLayoutGroup>().spacing.y);
                contentTransform.anchoredPosition = new Vector2(contentTransform.anchoredPosition.x, goBackRealValue);
            }
            else
            {
                var valorToCompare = selectedRectTransform.anchoredPosition.y;
                var valueCalculated = Mathf.Abs(valorToCompare + (selectedRectTransform.rect.height + contentTransform.GetComponent<GridLayoutGroup>().spacing.y));
                // Otherwise, if |y + height + spacing| is below content y, the content moves up to
                // it. For example, slot y -210, height 100 and spacing 10 give 100, so a content y
                // of 210 becomes 100.
                if (valueCalculated < contentPositionY)
                {
                    contentTransform.anchoredPosition = new Vector2(contentTransform.anchoredPosition.x, valueCalculated);
                }
            }
        }
    }

    private void ResetScroll()
    {
        contentTransform.anchoredPosition = new Vector2(contentTransform.anchoredPosition.x, 0);
    }

    private void OnDestroy()
    {
        // Pairs the subscription made in Start.
        GameController.OnCurrencyChanged -= UpdateCurrencyValues;
    }

    private void OnDisable()
    {
        // Unhooks every action subscribed in OnEnable and SetGamePadControls. The direction
        // actions stay null unless SetGamePadControls has run at least once.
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

        // Clears the cursor so the next enable starts at [0,0].
        _currentGamepadPositionRow = 0;
        _currentGamepadPositionCol = 0;
    }
}
