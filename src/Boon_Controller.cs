/*
 * Builds and runs the boons window. It fills a grid with one BoonSlot per BuffModifierType, split
 * into a regular tab and a tab of types whose names contain "Perm_". It shows a delayed tooltip
 * for the hovered slot and lets a gamepad or keyboard walk the grid. PopulateGrid or
 * PopulatePassivesGrid replaces _slotsList, then PopulateMatrix lays that list into a row-major
 * matrix three wide, which the direction handlers index through a shared row and column cursor.
 * OnEnable subscribes the input actions each time the window opens and OnDisable removes them,
 * while Start and OnDestroy pair the static GameController events that rebuild the shown tab and
 * refresh the currency.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using MyBox;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.UI;
using TMPro;

public class Boon_Controller : MonoBehaviour
{
    public HUD_Controller hud_Controller;

    public GameObject overSlot;
    public TextMeshProUGUI overNameText;
    public TextMeshProUGUI overDescText;
    public TextMeshProUGUI overActionText;
    public GameObject unlockBG, keyToUnlockGO;
    public TextMeshProUGUI lockedText;

    public Animator holdButton;
    public Slider holdSlider;

    public BoonSlot prefabSlot;
    public Transform slotsContainer;
    public Transform passivesSlotsContainer;
    public TextMeshProUGUI currencyText;
    public Color noCurrencyColor;

    /// <summary>
    /// Slots of whichever tab was built last. Both populate methods replace this list, so
    /// PopulateMatrix and UpdateCurrencyValues only ever see the tab on screen.
    /// </summary>
    private List<BoonSlot> _slotsList;
    /// <summary>
    /// Hold-to-unlock state that is not started in this class. OnDisable stops the coroutine and
    /// zeroes valorHolded, holdSlider and the animator flag, so a half-finished hold does not carry
    /// over to the next opening.
    /// </summary>
    public Coroutine holdCoroutine;
    public float valorHolded;
    /// <summary>
    /// Slot the pointer is over, assigned outside this class. DelayShowOver checks it after its
    /// wait to drop tooltips for slots the cursor has already left or changed.
    /// </summary>
    [HideInInspector] public BoonSlot currentBoonSlot;

    public bool isOnBoons;
    private BoonsGamepadState _gamepadState;

    /// <summary>
    /// Row-major grid of the shown tab's slots, _maxPerLine wide. Cells past the last slot in the
    /// final row stay null, and the direction handlers test for those nulls.
    /// </summary>
    public UIElement_Clickable[,] matrix;
    private int _rows;
    private int _cols;
    private int _maxPerLine = 3;
    /// <summary>
    /// Gamepad cursor into matrix, shared by every direction handler, the populate methods and
    /// SetPositionScroll. It is reset to 0,0 on opening, on a tab switch and on disable.
    /// </summary>
    private int _currentGamepadPositionRow;
    private int _currentGamepadPositionCol;
    /// <summary>
    /// Gate for the Close, RS and LS handlers. CanClickDelay keeps it false for the first 0.1 s of
    /// real time after opening.
    /// </summary>
    private bool _canClick = false;

    public RectTransform contentTransform;
    public RectTransform scrollRectTransform;

    public Image buttonCostumesImage;
    public Image buttonClassesImage;
    public TextMeshProUGUI buttonCostumesText;
    public TextMeshProUGUI buttonClassesText;
    public Sprite buttonLeftActive, buttonLeftInactive;
    public Sprite buttonRightActive, buttonRightInactive;

    private PlayerInput _playerInputActions;
    private InputAction _closeAction;
    private InputAction _upAction;
    private InputAction _downAction;
    private InputAction _rightAction;
    private InputAction _leftAction;
    private InputAction _rsAction;
    private InputAction _lsAction;

    [Separator("Passives")]
    public GameObject boonsView;
    public GameObject passivesView;

    [Separator("Currency")]
    public Image currencyImage;
    public Sprite sousltoneSprite, darkCrystalSprite;

    private void Start()
    {
        // Subscribed once per component lifetime and removed only in OnDestroy, so these events
        // also rebuild the grid while the window is disabled.
        GameController.OnCurrencyChanged += UpdateCurrencyValues;
        GameController.OnBoonsChanged += BoonsChangedEvent;
    }

    private void OnEnable()
    {
        // Scale index 2 in single-player enlarges the whole window by 10 percent. Any other case
        // restores normal size, because the object may keep an earlier scale between openings.
        if (SaveStateBehaviour.instance.optionsStateSave.gameOptionsSerializable.scaleIndex == 2 &&
            GameController.coopPlayer == null)
        {
            transform.localScale = new Vector3(1.1f, 1.1f, 1.1f);
        }
        else
        {
            transform.localScale = new Vector3(1f, 1f, 1f);
        }

        // Runs again on every opening, so each show starts with Close ignored for 0.1 s.
        StartCoroutine(CanClickDelay());
        _playerInputActions = hud_Controller.playerAssociated.GetComponent<PlayerInput>();

        _closeAction = _playerInputActions.actions.FirstOrDefault(x => x.name.Equals("Close"));
        if (_closeAction != null)
        {
            _closeAction.performed += CloseAction;
            _closeAction.Enable();
        }


        // Directional and shoulder actions are wired only for a coop player or for the main player
        // while GameController reports gamepad use. Otherwise only Close is subscribed.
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

        // The grid is built before Boons_Click. When the last session ended on the passives tab,
        // isOnBoons is still false here, so Boons_Click restores the tab visuals and rebuilds the
        // grid again. Otherwise it returns at once.
        _gamepadState = BoonsGamepadState.Boons;
        currencyText.text = GameController.GetCurrencyAmount().ToString();
        PopulateGrid();
        ResetScroll();
        Boons_Click();
        isOnBoons = true;
    }

    public void PopulateGrid()
    {
        // Destroy only takes effect after the current frame, so each old child is also deactivated
        // to hide it right away while the new slots are added.
        foreach (Transform child in slotsContainer)
        {
            child.gameObject.SetActive(false);
            Destroy(child.gameObject);
        }

        _slotsList = new List<BoonSlot>();

        // Every enum value whose name lacks "Perm_" gets a slot here, in the enum's declared
        // order. None is skipped in the loop.
        List<BuffModifierType> types = Enum.GetValues(typeof(BuffModifierType)).Cast<BuffModifierType>().ToList();
        types.RemoveAll(x =>
            x.ToString().Contains("Perm_")); //Removing all the passives, they'll populate on a different part of the UI

        foreach (BuffModifierType type in types)
        {
            if (type == BuffModifierType.None) continue;

            BoonSlot slot = Instantiate(prefabSlot, slotsContainer);
            // Each slot gets the highest owned level and the next buyable level of its type.
            // BoonSlot's _currentBoon and _nextBoon, read by DelayShowOver, reflect these two.
            slot.PopulateInfo(GameController.GetCurrentUnlockedBoonByType(type), GameController.GetNextBoonByType(type),
                this, type);
            _slotsList.Add(slot);
        }

        PopulateMatrix();

        // The cursor is not reset here, so after BoonsChangedEvent the gamepad highlight returns
        // to the same row and column it had before the rebuild.
        if (GameController.IsThisPlayerPlayingWithGamepad(hud_Controller.playerAssociated))
        {
            matrix[_currentGamepadPositionRow, _currentGamepadPositionCol].PointerEnterGamePad();
        }
    }

    /// <summary>
    /// Mirror of PopulateGrid that keeps only "Perm_" types and builds into passivesSlotsContainer.
    /// It overwrites the same _slotsList and matrix, so only one tab can be walked at a time.
    /// </summary>
    public void PopulatePassivesGrid()
    {
        foreach (Transform child in passivesSlotsContainer)
        {
            child.gameObject.SetActive(false);
            Destroy(child.gameObject);
        }

        _slotsList = new List<BoonSlot>();

        List<BuffModifierType> types = Enum.GetValues(typeof(BuffModifierType)).Cast<BuffModifierType>().ToList();
        types.RemoveAll(x => !x.ToString().Contains("Perm_")); //Only showing the passives

        foreach (BuffModifierType type in types)
        {
            if (type == BuffModifierType.None) continue;

            BoonSlot slot = Instantiate(prefabSlot, passivesSlotsContainer);
            slot.PopulateInfo(GameController.GetCurrentUnlockedBoonByType(type), GameController.GetNextBoonByType(type),
                this, type);
            _slotsList.Add(slot);
        }

        PopulateMatrix();

        if (GameController.IsThisPlayerPlayingWithGamepad(hud_Controller.playerAssociated))
        {
            matrix[_currentGamepadPositionRow, _currentGamepadPositionCol].PointerEnterGamePad();
        }
    }

    //Populate arrays, and sets where the '0' is, so that gamepad controls will start from the upper left corner
    private void PopulateMatrix()
    {
        // With 8 slots: rows = ceil(8/3) = 3 and cols = 3, giving a 3x3 matrix whose last cell
        // [2,2] stays null. With 2 slots: rows = 1 and cols = 2.
        _rows = Mathf.CeilToInt((float)_slotsList.Count / _maxPerLine);
        // Fewer than _maxPerLine slots shrink the width to the slot count, so a single short row
        // has no null cells.
        _cols = _slotsList.Count > _maxPerLine - 1 ? _maxPerLine : _slotsList.Count;
        matrix = new UIElement_Clickable[_rows, _cols]; //Sets the 'cols' for each row

        int row = 0;
        int col = 0;
        foreach (BoonSlot slot in _slotsList)
        {
            // Slots fill left to right and wrap to the next row when col reaches _cols, matching
            // the order they were added to the container.
            matrix[row, col] = slot.GetComponent<UIElement_Clickable>();
            col++;
            if (col >= _cols)
            {
                col = 0;
                row++;
            }
        }
    }


    /// <summary>
    /// The tooltip is hidden first. Then BoonsTable is asked to close the window for this HUD's
    /// player.
    /// </summary>
    public void CloseWindow()
    {
        DisableOver();
        BoonsTable.instance.CloseWindow(hud_Controller.playerAssociated);
    }

    //Show and update info based on the passed BoonSlot
    public void EnableOver(BoonSlot boonSlot)
    {
        // Each hover starts its own coroutine. Earlier ones for other slots end themselves through
        // the currentBoonSlot check after their wait.
        StartCoroutine(DelayShowOver(boonSlot));
    }

    //Kinda dumb, but sometimes the description is not sized correctly, so we're waiting a tad to grab the info
    public IEnumerator DelayShowOver(BoonSlot boonSlot)
    {
        yield return new WaitForSecondsRealtime(0.05f);
        // Abandons the tooltip if, after the 0.05 s real-time wait, the pointer has left this slot
        // or moved to another one.
        if (currentBoonSlot == null || currentBoonSlot != boonSlot) yield break;
        
        //In case the player is using the scale larger one, we adjust both this and the popup
        if (SaveStateBehaviour.instance.optionsStateSave.gameOptionsSerializable.scaleIndex == 2 &&
            GameController.coopPlayer == null)
        {
            // Under scale index 2 in single-player the tooltip is enlarged to 1.4 on top of the
            // window's own 1.1.
            overSlot.transform.localScale = new Vector3(1.4f, 1.4f, 1.4f);
        }
        else
        {
            overSlot.transform.localScale = new Vector3(1f, 1f, 1f);
        }

        overSlot.transform.position = boonSlot.transform.position;

        if (boonSlot._currentBoon != null) //This has a level higher than 0, meaning it was bought
        {
            if (boonSlot._nextBoon == null) //This is maxed out!
            {
                // Maxed slots title the current level. For example, level 5 fills [Y] with "5",
                // and the description uses the raw current value.
                overNameText.text = GameStrings.GetUIString("Boons_BoonTitle")
                    .Replace("[X]", GameStrings.GetUIString("Boon_" + boonSlot._currentBoon.buffModifierType.ToString()))
                    .Replace("[Y]", boonSlot._currentBoon.level.ToString());
                overDescText.text = GameStrings
                    .GetUIString("Boon_" + boonSlot._currentBoon.buffModifierType.ToString() + "_Desc").Replace("[X]",
                        boonSlot._currentBoon.valueToBeAddedToModifier.ToString());
                GameController.Fix_Size_For_Content(overDescText.gameObject);
                unlockBG.SetActive(false);
                keyToUnlockGO.SetActive(false);
            }
            else //There's still levels available for this boon
            {
                overNameText.text = GameStrings.GetUIString("Boons_BoonTitle")
                    .Replace("[X]", GameStrings.GetUIString("Boon_" + boonSlot._nextBoon.buffModifierType.ToString()))
                    .Replace("[Y]", boonSlot._nextBoon.level.ToString());

                // Values strictly between 0 and 1, negatives included, are shown as percentages:
                // 0.25 becomes "25%" and -0.5 becomes "-50%". A value of 0, or 1 and above, is
                // shown as is.
                if (boonSlot._nextBoon.valueToBeAddedToModifier < 1f &&
                    boonSlot._nextBoon.valueToBeAddedToModifier != 0f)
                {
                    overDescText.text = GameStrings
                        .GetUIString("Boon_" + boonSlot._nextBoon.buffModifierType.ToString() + "_Desc").Replace("[X]",
                            (boonSlot._nextBoon.valueToBeAddedToModifier * 100).ToString() + "%");
                }
                else
                {
                    overDescText.text = GameStrings
                        .GetUIString("Boon_" + boonSlot._nextBoon.buffModifierType.ToString() + "_Desc")
                        .Replace("[X]", boonSlot._nextBoon.valueToBeAddedToModifier.ToString());
                }

                GameController.Fix_Size_For_Content(overDescText.gameObject);

                // Permanent passives are priced in dark crystals, and everything else in the
                // regular currency. Only the colour changes: white when affordable,
                // noCurrencyColor otherwise.
                if (boonSlot._nextBoon.isPermanentPassive)
                {
                    if (GameController.HasEnoughDarkCrystals(boonSlot._nextBoon.cost))
                    {
                        overActionText.color = Color.white;
                    }
                    else
                    {
                        overActionText.color = noCurrencyColor;
                    }
                }
                else
                {
                    if (GameController.HasEnoughCurrency(boonSlot._nextBoon.cost))
                    {
                        overActionText.color = Color.white;
                    }
                    else
                    {
                        overActionText.color = noCurrencyColor;
                    }
                }
            }
        }
        else //this is a boon that was NOT bought yet, and doesn't have a level at all
        {
            if (boonSlot._nextBoon != null)
            {
                overNameText.text = GameStrings.GetUIString("Boons_BoonTitle")
                    .Replace("[X]", GameStrings.GetUIString("Boon_" + boonSlot._nextBoon.buffModifierType.ToString()))
                    .Replace("[Y]", boonSlot._nextBoon.level.ToString());

                // The first level of HouseHeart uses its own description key, ending in "_Desc_1",
                // instead of the shared "_Desc" text.
                if (boonSlot._nextBoon.buffModifierType == BuffModifierType.HouseHeart &&
                    boonSlot._nextBoon.level == 1)
                {
                    overDescText.text = GameStrings.GetUIString("Boon_HouseHeart_Desc_1")
                        .Replace("[X]", boonSlot._nextBoon.valueToBeAddedToModifier.ToString());
                }
                else if (boonSlot._nextBoon.valueToBeAddedToModifier < 1f &&
                         boonSlot._nextBoon.valueToBeAddedToModifier != 0f)
                {
                    overDescText.text = GameStrings
                        .GetUIString("Boon_" + boonSlot._nextBoon.buffModifierType.ToString() + "_Desc").Replace("[X]",
                            (boonSlot._nextBoon.valueToBeAddedToModifier * 100).ToString() + "%");
                }
                else
                {
                    overDescText.text = GameStrings
                        .GetUIString("Boon_" + boonSlot._nextBoon.buffModifierType.ToString() + "_Desc")
                        .Replace("[X]", boonSlot._nextBoon.valueToBeAddedToModifier.ToString());
                }
            }

            GameController.Fix_Size_For_Content(overDescText.gameObject);
        }

        if (!boonSlot.CanUnlockBoon()) //Locked by level
        {
            // A locked slot with no bought boon yet counts as not maxed out.
            if (boonSlot._currentBoon == null || boonSlot._currentBoon.maxLevel != boonSlot._currentBoon.level)
            {
                //The next boon can't be unlocked because it will make this go over the player level requirement
                if (boonSlot.maxLevel < boonSlot._nextBoon.playerLevelThatUnlocks)
                {
                    // Shows the player level the next boon needs. lockedText stays visible until
                    // DisableOver hides it.
                    lockedText.text = GameStrings.GetUIString("Boons_BoonLockedByLevel").Replace("[X]",
                        boonSlot._nextBoon.playerLevelThatUnlocks.ToString());
                    lockedText.gameObject.SetActive(true);
                }
            }

            // Locked slots hide the unlock background and key prompt in every case. Unlockable
            // ones show them.
            unlockBG.SetActive(false);
            keyToUnlockGO.SetActive(false);
        }
        else //can unlock
        {
            unlockBG.SetActive(true);
            keyToUnlockGO.SetActive(true);
        }

        overSlot.SetActive(true);
        GameController.Fix_Size_For_Content(overDescText.gameObject);
        GameController.Fix_Size_For_Content(lockedText.gameObject);
        //Need to hide and reset these bad boys so they can update the information correctly
        overSlot.SetActive(false);
        GameController.Fix_Size_For_Content(overDescText.gameObject);
        GameController.Fix_Size_For_Content(lockedText.gameObject);
        overSlot.SetActive(true);

        if (currentBoonSlot == null) //Cursor is not hovering anymore!
        {
            overSlot.SetActive(false);
        }
    }

    public void DisableOver()
    {
        // Resets what DelayShowOver may have changed: the lock text, the tooltip itself and the
        // action colour, which is set only for bought but not maxed slots.
        lockedText.gameObject.SetActive(false);
        overSlot.SetActive(false);
        overActionText.color = Color.white;
    }

    //Called when the currency changed for either boons or passives
    public void UpdateCurrencyValues()
    {
        // The number shown follows the active tab: regular currency for boons, crystals for
        // passives.
        currencyText.text = isOnBoons ? GameController.GetCurrencyAmount().ToString() : GameController.GetCrystalsAmount().ToString();
        foreach (var boon in _slotsList)
        {
            // Only the shown tab's slots are refreshed, since _slotsList holds nothing else.
            boon.UpdateCostColor();
        }
    }
    public void BoonsChangedEvent()
    {
        // The open tooltip may describe a level that no longer exists, so it is hidden before the
        // shown tab is rebuilt.
        DisableOver();

        if (isOnBoons)
            PopulateGrid();
        else
            PopulatePassivesGrid();
    }
    #region Gamepad / Keyboard controls

    private IEnumerator WaitForGamepadControls()
    {
        // WaitForSecondsRealtime ignores Time.timeScale, so this 0.05 s delay also passes while
        // the game is paused.
        yield return new WaitForSecondsRealtime(0.05f);
        SetGamePadControls();
    }

    private IEnumerator CanClickDelay()
    {
        // This also sets true again at 0.1 s, after SetGamePadControls may already have enabled
        // clicks at 0.05 s.
        _canClick = false;
        yield return new WaitForSecondsRealtime(0.1f);
        _canClick = true;
    }

    /// <summary>
    /// Looks up each navigation action by name and subscribes it. It then highlights the top-left
    /// slot and scrolls to it. Any action not found is simply left unwired.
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

        _currentGamepadPositionRow = 0;
        _currentGamepadPositionCol = 0;
        matrix[_currentGamepadPositionRow, _currentGamepadPositionCol].PointerEnterGamePad();
        // This enables Close, RS and LS immediately for gamepad users, ahead of the 0.1 s
        // CanClickDelay.
        _canClick = true;

        // The scroll move is deferred by a short real-time wait through DelaySetPositionScroll, as
        // in the up and down handlers.
        StartCoroutine(DelaySetPositionScroll(matrix[0, 0].GetComponent<RectTransform>()));
    }

    //Player pressing 'up'
    private void UpAction(InputAction.CallbackContext obj)
    {
        // Each vertical move clears the old highlight, steps with wraparound, corrects onto a real
        // slot, highlights it and then scrolls the view.
        if (_rows == 1) return;
        matrix[_currentGamepadPositionRow, _currentGamepadPositionCol].PointerExitGamePad();
        if (_currentGamepadPositionRow == 0)
        {
            _currentGamepadPositionRow = _rows - 1;
        }
        else
        {
            _currentGamepadPositionRow--;
        }

        // Landing on an empty cell of the short last row moves one row higher. With 8 slots at
        // [0,2], Up wraps to [2,2], which is null, so the cursor goes to [1,2].
        if (matrix[_currentGamepadPositionRow, _currentGamepadPositionCol] == null)
        {
            _currentGamepadPositionRow = _rows - 2;
        }

        matrix[_currentGamepadPositionRow, _currentGamepadPositionCol].PointerEnterGamePad();

        StartCoroutine(DelaySetPositionScroll(matrix[_currentGamepadPositionRow, _currentGamepadPositionCol]
            .GetComponent<RectTransform>()));
    }

    //Player pressing 'down'
    private void DownAction(InputAction.CallbackContext obj)
    {
        if (_rows == 1) return;
        matrix[_currentGamepadPositionRow, _currentGamepadPositionCol].PointerExitGamePad();
        if (_currentGamepadPositionRow == _rows - 1)
        {
            _currentGamepadPositionRow = 0;
        }
        else
        {
            _currentGamepadPositionRow++;
        }

        // An empty cell can only be in the last row, so stepping into one wraps to the top. With 8
        // slots, Down from [1,2] hits null [2,2] and goes to [0,2].
        if (matrix[_currentGamepadPositionRow, _currentGamepadPositionCol] == null)
        {
            _currentGamepadPositionRow = 0;
        }

        matrix[_currentGamepadPositionRow, _currentGamepadPositionCol].PointerEnterGamePad();

        StartCoroutine(DelaySetPositionScroll(matrix[_currentGamepadPositionRow, _currentGamepadPositionCol]
            .GetComponent<RectTransform>()));
    }

    //Player pressing 'left'
    private void LeftAction(InputAction.CallbackContext obj)
    {
        // Horizontal moves never change the row, so they do not call the scroll code.
        if (_cols == 1) return;
        matrix[_currentGamepadPositionRow, _currentGamepadPositionCol].PointerExitGamePad();
        if (_currentGamepadPositionCol == 0)
        {
            _currentGamepadPositionCol = _cols - 1;
        }
        else
        {
            _currentGamepadPositionCol--;
        }

        // Counts the filled cells to find the last real column of the short final row.
        int total = 0;
        foreach (var clickable in matrix)
        {
            if (clickable != null) total += 1;
        }

        if (matrix[_currentGamepadPositionRow, _currentGamepadPositionCol] == null)
        {
            // With 8 slots, Left from [2,0] wraps to [2,2], which is null, and then col = 8 % 3 -
            // 1 = 1, the last slot in that row.
            _currentGamepadPositionCol = total % _maxPerLine -1;
        }

        matrix[_currentGamepadPositionRow, _currentGamepadPositionCol].PointerEnterGamePad();
    }

    //Player pressing 'right'
    private void RightAction(InputAction.CallbackContext obj)
    {
        if (_cols == 1) return;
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
            // Moving right past the last filled cell of the short row wraps to column 0.
            _currentGamepadPositionCol = 0;
        }

        matrix[_currentGamepadPositionRow, _currentGamepadPositionCol].PointerEnterGamePad();
    }

    //Player pressing 'close'
    private void CloseAction(InputAction.CallbackContext obj)
    {
        // Close is ignored while _canClick is false, right after opening.
        if (_canClick)
        {
            CloseWindow();
        }
    }

    /// <summary>
    /// Waits 0.01 s of real time before SetPositionScroll reads the selected slot's
    /// anchoredPosition and rect.
    /// </summary>
    private IEnumerator DelaySetPositionScroll(RectTransform selectedRectTransform)
    {
        yield return new WaitForSecondsRealtime(0.01f);
        SetPositionScroll(selectedRectTransform);
    }

    //This communicate with the UI Scroll so that it goes up or down depending on which boon the player is selecting
    private void SetPositionScroll(RectTransform selectedRectTransform)
    {
        //UPPER LINE
        if (_currentGamepadPositionRow == 0)
        {
            // The first row always snaps the content back to the top.
            contentTransform.anchoredPosition = new Vector2(contentTransform.anchoredPosition.x, 0f);
        }
        //LOWER LINE
        else if (_currentGamepadPositionRow == _rows - 1) //Last line
        {
            var heightPosition = selectedRectTransform.anchoredPosition.y;
            // For the last row the offset is |slot y + row height + spacing|. With y = -220,
            // height 100 and spacing 10, that gives |-220 + 110| = 110.
            var posY = Mathf.Abs(heightPosition + (selectedRectTransform.rect.height +
                                                   contentTransform.GetComponent<GridLayoutGroup>().spacing.y));

            contentTransform.anchoredPosition = new Vector2(contentTransform.anchoredPosition.x, posY);
        }
        else //UP or Down
        {
            // selectedYPos is the distance from the content top to the slot's bottom edge. minY
            // and maxY bound the part of the content visible in the viewport.
            var selectedYPos = Mathf.Abs(selectedRectTransform.anchoredPosition.y) + selectedRectTransform.rect.height;
            var minY = contentTransform.anchoredPosition.y;
            var maxY = contentTransform.anchoredPosition.y + scrollRectTransform.rect.height;


            //UP
            if (selectedYPos > maxY) //We're going again to the max Y
            {
                // When the slot's bottom falls below the viewport, the content moves by exactly
                // one row height plus spacing, truncated to a whole number.
                contentTransform.anchoredPosition = new Vector2(contentTransform.anchoredPosition.x,
                    (int)(contentTransform.anchoredPosition.y + selectedRectTransform.rect.height +
                          contentTransform.GetComponent<GridLayoutGroup>().spacing.y));
            }
            else
            {
                //DOWN
                var posY = Mathf.Abs(selectedRectTransform.anchoredPosition.y + (selectedRectTransform.rect.height +
                    contentTransform.GetComponent<GridLayoutGroup>().spacing.y));

                // The content moves back only when the computed position lies above the current
                // offset, so slots already in view do not jump.
                if (posY < minY)
                {
                    contentTransform.anchoredPosition = new Vector2(contentTransform.anchoredPosition.x, posY);
                }
            }
        }
    }

    private void ResetScroll()
    {
        // Horizontal offset is kept and only the vertical offset returns to 0.
        contentTransform.anchoredPosition = new Vector2(contentTransform.anchoredPosition.x, 0f);
    }

    //Player pressing RS to focus between boons and passives
    private void RsAction(InputAction.CallbackContext obj)
    {
        if (!_canClick) return;

        // The cursor is zeroed before the tab method repopulates, so the new grid highlights its
        // top-left slot. _gamepadState is toggled here, while mouse tab clicks change only
        // isOnBoons.
        _currentGamepadPositionCol = 0;
        _currentGamepadPositionRow = 0;
        switch (_gamepadState)
        {
            case BoonsGamepadState.Boons:
                Passives_Click();
                _gamepadState = BoonsGamepadState.Passives;
                break;
            case BoonsGamepadState.Passives:
                Boons_Click();
                _gamepadState = BoonsGamepadState.Boons;
                break;
        }

        DisableOver();
        ResetScroll();
    }

    //Player pressing LS to focus between boons and passives
    private void LsAction(InputAction.CallbackContext obj)
    {
        if (!_canClick) return;
        _currentGamepadPositionCol = 0;
        _currentGamepadPositionRow = 0;
        switch (_gamepadState)
        {
            case BoonsGamepadState.Boons:
                Passives_Click();
                _gamepadState = BoonsGamepadState.Passives;
                break;
            case BoonsGamepadState.Passives:
                Boons_Click();
                _gamepadState = BoonsGamepadState.Boons;
                break;
        }

        DisableOver();
        ResetScroll();
    }

    private IEnumerator ClickFirstSlot()
    {
        yield return new WaitForSecondsRealtime(0.01f);
        matrix[_currentGamepadPositionRow, _currentGamepadPositionCol].PointerEnterGamePad();
    }

    public void Boons_Click()
    {
        // Does nothing when this tab is already active. Otherwise it updates the tab sprites,
        // swaps the views, rebuilds the grid and refreshes the currency for the new tab.
        if (isOnBoons) return;
        isOnBoons = true;
        UpdateTabs();
        boonsView.SetActive(true);
        passivesView.SetActive(false);
        PopulateGrid();
        UpdateCurrencyValues();
    }

    public void Passives_Click()
    {
        // Returns early when already on passives. Otherwise it swaps the views the other way and
        // rebuilds from the "Perm_" types.
        if (!isOnBoons) return;
        isOnBoons = false;
        UpdateTabs();
        passivesView.SetActive(true);
        boonsView.SetActive(false);
        PopulatePassivesGrid();
        UpdateCurrencyValues();
    }

    public void OverButtonBoons(bool isOvering)
    {
        // Hover styling applies only while this tab is inactive, so it never overrides the active
        // tab's colours set by UpdateTabs.
        if (isOnBoons) return;
        if (isOvering)
        {
            buttonCostumesImage.color = Color.white;
            buttonCostumesText.color = Color.black;
        }
        else
        {
            buttonCostumesImage.color = new Color(0.9f, 0.9f, 0.9f, 0.75f);
            buttonCostumesText.color = new Color(0f, 0f, 0f, 0.9f);
        }
    }

    public void OverButtonPassives(bool isOvering)
    {
        // Same hover rule for the passives tab, which is used only while boons are shown.
        if (!isOnBoons) return;
        if (isOvering)
        {
            buttonClassesImage.color = Color.white;
            buttonClassesText.color = Color.black;
        }
        else
        {
            buttonClassesImage.color = new Color(0.9f, 0.9f, 0.9f, 0.75f);
            buttonClassesText.color = new Color(0f, 0f, 0f, 0.9f);
        }
    }

    private void UpdateTabs()
    {
        // The active tab gets its active sprite, a white image and black text. The other tab is
        // dimmed to 0.75 alpha. The currency icon switches with the tab.
        if (isOnBoons)
        {
            buttonCostumesImage.sprite = buttonLeftActive;
            buttonClassesImage.sprite = buttonRightInactive;
            buttonCostumesImage.color = Color.white;
            buttonClassesImage.color = new Color(0.9f, 0.9f, 0.9f, 0.75f);
            buttonCostumesText.color = Color.black;
            buttonClassesText.color = new Color(0f, 0f, 0f, 0.9f);
            currencyImage.sprite = sousltoneSprite;
        }
        else //Passives
        {
            buttonCostumesImage.sprite = buttonLeftInactive;
            buttonClassesImage.sprite = buttonRightActive;
            buttonCostumesImage.color = new Color(0.9f, 0.9f, 0.9f, 0.75f);
            buttonClassesImage.color = Color.white;
            buttonCostumesText.color = new Color(0f, 0f, 0f, 0.9f);
            buttonClassesText.color = Color.black;
            currencyImage.sprite = darkCrystalSprite;
        }
    }



    #endregion


    private void OnDisable()
    {
        // Clears any hold in progress, so the hold button and slider start empty on the next
        // opening.
        holdButton.SetBool("isHolding", false);
        holdSlider.value = 0;
        valorHolded = 0;
        if (holdCoroutine != null)
        {
            StopCoroutine(holdCoroutine);
            holdCoroutine = null;
        }

        if (_closeAction != null)
        {
            // OnEnable subscribes these handlers again on every opening. Removing them here keeps
            // each one from firing several times per press.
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

        _currentGamepadPositionRow = 0;
        _currentGamepadPositionCol = 0;

        //Reset everything each time the UI is closed
        if (!isOnBoons)
        {
            // isOnBoons is left false here, so the next OnEnable's Boons_Click sees it and
            // restores the tab sprites, colours and currency icon to match this view.
            boonsView.SetActive(true);
            passivesView.SetActive(false);
        }

        DisableOver();
    }

    private void OnDestroy()
    {
        // These static events outlive this component. Removing the handlers stops GameController
        // from calling into a destroyed controller.
        GameController.OnCurrencyChanged -= UpdateCurrencyValues;
        GameController.OnBoonsChanged -= BoonsChangedEvent;
    }
}
