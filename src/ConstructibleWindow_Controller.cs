/*
 * Drives a build menu that fills a container with one ConstructibleSlot per database construction,
 * unlocked ones first, and records them in a row-major matrix of at most three columns. With a
 * gamepad, or always for the coop player, named Input System actions move a current cell through
 * that matrix with wraparound. They also highlight the cell, scroll the content to keep it in view
 * and press it with A. EnableOver shows a tooltip panel and a preview on currentConstructible for
 * a slot, and DisableOver removes both. Currency changes refresh the amount and the slot cost
 * colours, and OnDisable undoes the subscriptions and resets the cursor.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.UI;

public class ConstructibleWindow_Controller : MonoBehaviour
{
    public ConstructibleSlot prefabSlot;
    public Transform slotsContainer;
    public TextMeshProUGUI currencyText;
    public HUD_Controller hud_Controller;
    public GameObject overGO;
    public TextMeshProUGUI over_unlockText;
    public TextMeshProUGUI over_nameText;
    public TextMeshProUGUI over_descText;
    public TextMeshProUGUI over_cost1Text;
    public Image over_cost1Img;
    public TextMeshProUGUI over_cost2Text;
    public Image over_cost2Img;

    private List<ConstructibleSlot> _slotsList;

    /// <summary>
    /// Unlock-text colour used when the player cannot afford an unowned slot's unlockCost.
    /// </summary>
    public Color noCurrencyColor;
    public Animator holdButton;
    public Slider holdSlider;
    /// <summary>
    /// Not started in this class; OnDisable stops it if set and clears the animator's isHolding
    /// flag.
    /// </summary>
    public Coroutine holdCoroutine;
    public float valorHolded = 0f;

    public ConstructibleController currentConstructible;

    /// <summary>
    /// Row-major grid [row, col] of the slots as built by PopulateGrid; cells past the last slot in
    /// the final row stay null, and the navigation handlers rely on those nulls to detect a short
    /// last row.
    /// </summary>
    public UIElement_Clickable[,] matrix;
    /// <summary>
    /// Upper bound on columns; LeftAction's literal 3 matches this value.
    /// </summary>
    private int _maxPerLine = 3;
    private int _rows;
    private int _cols;
    /// <summary>
    /// Gamepad cursor into matrix; reset to the first cell on enable, disable, repopulate and
    /// gamepad setup.
    /// </summary>
    private int _currentGamepadPositionRow = 0;
    private int _currentGamepadPositionCol = 0;

    public RectTransform contentTransform;
    public RectTransform scrollRectTransform;

    /// <summary>
    /// Rebuilds the grid each time the window opens, so lock state and currency are read fresh.
    /// </summary>
    private void OnEnable()
    {
        // The larger interface scale option only enlarges the window when there is no coop player.
        if (SaveStateBehaviour.instance.optionsStateSave.gameOptionsSerializable.scaleIndex == 2  && GameController.coopPlayer == null)
        {
            transform.localScale = new Vector3(1.1f, 1.1f, 1.1f);
        }
        else
        {
            transform.localScale = new Vector3(1f, 1f, 1f);
        }
        GameController.OnCurrencyChanged += CurrencyChangedEvent;

        // Closing is blocked for the first 0.1 s of real time after opening.
        StartCoroutine(CanClickDelay());

        _playerInputActions = hud_Controller.playerAssociated.GetComponent<PlayerInput>();
        _closeAction = _playerInputActions.actions.FirstOrDefault(x => x.name.Equals("Close"));
        if (_closeAction != null)
        {
            _closeAction.performed += CloseAction;
            _closeAction.Enable();
        }

        if (hud_Controller.playerAssociated != null)
        {
            if (!hud_Controller.playerAssociated.isCoopPlayer)
            {
                if (GameController.playerIsPlayingWithGamepad)
                {
                    // Gamepad wiring waits 0.05 s of real time, so PopulateGrid below has already
                    // built matrix by the time SetGamePadControls reads matrix[0,0].
                    StartCoroutine(WaitForGamepadControls());
                }
            }
            else
            {
                StartCoroutine(WaitForGamepadControls());
            }
        }


        currencyText.text = GameController.GetCurrencyAmount().ToString();

        // Runs synchronously at the end of OnEnable, before any of the coroutines started above
        // resume.
        PopulateGrid();

    }

    private void OnDisable()
    {
        GameController.OnCurrencyChanged -= CurrencyChangedEvent;
        // Clears any preview left by a hovered slot so it does not stay visible after the window
        // closes.
        currentConstructible.DisablePreview();
        if (holdCoroutine != null)
        {
            StopCoroutine(holdCoroutine);
            holdCoroutine = null;
        }
        holdButton.SetBool("isHolding", false);

        // Each handler is removed and each action disabled, so reopening the window does not stack
        // a second subscription.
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
        _currentGamepadPositionRow = 0;
        _currentGamepadPositionCol = 0;
    }

    /// <summary>
    /// Unlocked entries fill the grid first, followed by locked ones, in database order within each
    /// group. Rows are ceil(total / 3) and columns are min(total, 3); with 7 entries that gives a
    /// 3×3 matrix holding [2,0] and leaving [2,1] and [2,2] null, and with 2 entries a 1×2 matrix.
    /// </summary>
    public void PopulateGrid()
    {
        DisableOver();
        // The rebuilt grid may differ in shape from the old one, so the cursor goes back to the
        // first cell.
        _currentGamepadPositionCol = 0;
        _currentGamepadPositionRow = 0;
        int currentRow = 0;
        int currentCol = 0;
        // Unity's Destroy is deferred to the end of the frame, so the old children still exist
        // while the new slots are appended after them. Deactivating them first runs their
        // OnDisable, which turns off the shared Hold action, before the new slots turn it on.
        foreach (Transform child in slotsContainer)
        {
            child.gameObject.SetActive(false);
            Destroy(child.gameObject);
        }

        _slotsList = new List<ConstructibleSlot>();

        List<ConstructiblesDatabaseEntry> listUnlocked = new List<ConstructiblesDatabaseEntry>();
        List<ConstructiblesDatabaseEntry> listNotUnlocked = new List<ConstructiblesDatabaseEntry>();

        foreach (ConstructiblesDatabaseEntry constructible in GameController.databasesController.constructiblesDatabase.constructions)
        {
            if (GameController.IsConstructionUnlocked(constructible.id))
            {
                listUnlocked.Add(constructible);
            }
            else
            {
                listNotUnlocked.Add(constructible);
            }
        }

        _rows = ((int)Mathf.Ceil((float)(listUnlocked.Count + listNotUnlocked.Count) / (float)_maxPerLine));
        // total > 2 picks 3; otherwise the column count equals the entry count, so a small grid
        // has no empty columns.
        _cols = (listUnlocked.Count + listNotUnlocked.Count) > (_maxPerLine - 1) ? _maxPerLine : (listUnlocked.Count + listNotUnlocked.Count);
        matrix = new UIElement_Clickable[_rows, _cols];

        foreach (ConstructiblesDatabaseEntry entry in listUnlocked)
        {
            // Instantiation order under slotsContainer matches the matrix fill order, so the
            // matrix mirrors the on-screen layout as long as the container lays children out three
            // per row.
            ConstructibleSlot newSlot = Instantiate(prefabSlot, slotsContainer);
            newSlot.PopulateSlot(entry, this);
            _slotsList.Add(newSlot);
            matrix[currentRow, currentCol] = newSlot.GetComponent<UIElement_Clickable>();
            currentCol++;
            // Wrap to the next row after _cols slots; the same counter continues into the locked
            // loop, so locked slots start right after the last unlocked one.
            if (currentCol >= _cols)
            {
                currentCol = 0;
                currentRow++;
            }

        }
        foreach (ConstructiblesDatabaseEntry entry in listNotUnlocked)
        {
            ConstructibleSlot newSlot = Instantiate(prefabSlot, slotsContainer);
            newSlot.PopulateSlot(entry, this);
            _slotsList.Add(newSlot);
            matrix[currentRow, currentCol] = newSlot.GetComponent<UIElement_Clickable>();
            currentCol++;
            if (currentCol >= _cols)
            {
                currentCol = 0;
                currentRow++;
            }

        }

        // Uses scaled time, so while timeScale is 0 the first-cell highlight and tooltip do not
        // appear.
        Invoke("PointerEnteredDelayed", 0.2f);
    }

    /// <summary>
    /// For gamepad users only (keyboard-and-mouse hovering drives the tooltip itself), highlights
    /// the cursor cell and then shows its tooltip after a further 0.2 s.
    /// </summary>
    public void PointerEnteredDelayed()
    {
        if (hud_Controller.playerAssociated != null)
        {
            if (!hud_Controller.playerAssociated.isCoopPlayer)
            {
                if (GameController.playerIsPlayingWithGamepad)
                {
                    matrix[_currentGamepadPositionRow, _currentGamepadPositionCol].PointerEnterGamePad();
                    StartCoroutine(EnableOverDelayed());
                }
            }
            else
            {
                matrix[_currentGamepadPositionRow, _currentGamepadPositionCol].PointerEnterGamePad();
                StartCoroutine(EnableOverDelayed());
            }
        }
    }

    public IEnumerator EnableOverDelayed()
    {
        yield return new WaitForSeconds(0.2f);
        // The cell is read when the wait ends, so the tooltip follows a cursor moved during the
        // delay.
        EnableOver(matrix[_currentGamepadPositionRow, _currentGamepadPositionCol].GetComponent<ConstructibleSlot>());
    }

    /// <summary>
    /// Moves the tooltip onto the slot, fills its texts and shows the slot's default construction
    /// as a preview. The description uses the key formed by the name key plus "Desc".
    /// </summary>
    public void EnableOver(ConstructibleSlot slot)
    {
        overGO.transform.position = slot.transform.position;
        if (SaveStateBehaviour.instance.optionsStateSave.gameOptionsSerializable.scaleIndex == 2 && GameController.coopPlayer == null)
        {
            overGO.transform.localScale = new Vector3(1.4f, 1.4f, 1.4f);
        }
        else
        {
            overGO.transform.localScale = new Vector3(1f, 1f, 1f);
        }
        over_nameText.text = GameStrings.GetUIString(slot.construction.constructionName);
        over_descText.text = GameStrings.GetUIString(slot.construction.constructionName + "Desc");
        // Unowned slots show the buy prompt, coloured by affordability; owned ones show the select
        // prompt in whatever colour the text already has, which DisableOver resets to white.
        if (!slot.isOwned)
        {
            if (GameController.HasEnoughCurrency(slot.construction.unlockCost))
            {
                over_unlockText.color = Color.white;
            }
            else
            {
                over_unlockText.color = noCurrencyColor;
            }
            over_unlockText.text = GameStrings.GetUIString("Constructible_Buy");
        }
        else
        {
            over_unlockText.text = GameStrings.GetUIString("Constructible_Select");
        }

        currentConstructible.EnablePreview(slot.construction.constructionDefault);

        // Each text is resized twice, once before and once after overGO is turned off and on
        // again, and the panel finishes active.
        GameController.Fix_Size_For_Content(over_nameText.gameObject);
        overGO.SetActive(true);
        GameController.Fix_Size_For_Content(over_descText.gameObject);
        overGO.SetActive(false);
        GameController.Fix_Size_For_Content(over_nameText.gameObject);
        overGO.SetActive(true);
        GameController.Fix_Size_For_Content(over_descText.gameObject);
    }

    public void DisableOver()
    {
        currentConstructible.DisablePreview();
        overGO.SetActive(false);
        over_unlockText.color = Color.white;
    }

    /// <summary>
    /// Refreshes the amount label and lets each slot recolour its cost against the new amount.
    /// </summary>
    public void UpdateCurrencyValues()
    {
        currencyText.text = GameController.GetCurrencyAmount().ToString();
        foreach (ConstructibleSlot slot in _slotsList)
        {
            slot.UpdateCostColor();
        }
    }

    void CurrencyChangedEvent()
    {
        // The tooltip is hidden rather than refreshed, so its buy colour cannot go stale after a
        // purchase.
        DisableOver();
        UpdateCurrencyValues();
    }

    /// <summary>
    /// Closing is delegated to the constructible, which receives the player that owns this window.
    /// </summary>
    public void CloseWindow()
    {
        currentConstructible.CloseWindowAction(hud_Controller.playerAssociated);
    }

    private InputAction _closeAction;
    private InputAction _closeActionWithV;
    private PlayerInput _playerInputActions;
    private InputAction _upAction;
    private InputAction _downAction;
    private InputAction _rightAction;
    private InputAction _leftAction;
    private InputAction _rsAction;
    private InputAction _lsAction;
    private InputAction _aAction;

    private IEnumerator WaitForGamepadControls()
    {
        yield return new WaitForSecondsRealtime(0.05f);
        SetGamePadControls();
    }

    /// <summary>
    /// Uses real time, so the 0.1 s block still expires while the game is paused.
    /// </summary>
    private IEnumerator CanClickDelay()
    {
        _canClick = false;
        yield return new WaitForSecondsRealtime(0.1f);
        _canClick = true;
    }

    private bool _canClick;

    /// <summary>
    /// Looks actions up by name on the associated player's PlayerInput and subscribes to each one
    /// found; missing actions are skipped. Needs matrix already built, since it highlights
    /// matrix[0,0].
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
        matrix[_currentGamepadPositionRow, _currentGamepadPositionCol].PointerEnterGamePad();
        // Reopens closing immediately, which can end the block set by CanClickDelay in OnEnable
        // before its 0.1 s pass.
        _canClick = true;
        // The cell highlight is applied again after 0.1 s of real time.
        StartCoroutine(DelaySetPositionScroll(matrix[_currentGamepadPositionRow, _currentGamepadPositionCol].GetComponent<RectTransform>()));
    }

    /// <summary>
    /// Input is ignored while timeScale is 0. Row 0 wraps to the last row; if that row is short in
    /// this column, the cursor lands one row higher instead. With 7 slots, moving up from [0,2]
    /// reaches [2,2], which is null, so it ends at [1,2].
    /// </summary>
    private void UpAction(InputAction.CallbackContext obj)
    {
        if (Time.timeScale == 0)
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
        // Only scrolls; the new cell gets highlighted by DelaySetPositionScroll 0.1 s later.
        SetSelectorPosition(true);
        StartCoroutine(DelaySetPositionScroll(matrix[_currentGamepadPositionRow, _currentGamepadPositionCol].GetComponent<RectTransform>()));
    }
    /// <summary>
    /// The last row wraps to row 0, and stepping down into an empty cell of a short last row also
    /// goes to row 0. With 7 slots, moving down from [1,1] finds [2,1] null and ends at [0,1].
    /// </summary>
    private void DownAction(InputAction.CallbackContext obj)
    {
        if (Time.timeScale == 0)
        {
            return;
        }

        matrix[_currentGamepadPositionRow, _currentGamepadPositionCol].PointerExitGamePad();
        if (_currentGamepadPositionRow == (_rows - 1))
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
        SetSelectorPosition(true);
        StartCoroutine(DelaySetPositionScroll(matrix[_currentGamepadPositionRow, _currentGamepadPositionCol].GetComponent<RectTransform>()));
    }
    /// <summary>
    /// Column 0 wraps to the last column. If that cell is empty, which happens only in a short last
    /// row, the cursor moves to that row's last filled column, found from the total slot count.
    /// With 7 slots, 7 % 3 - 1 gives column 0. No scroll is needed because the row does not change.
    /// </summary>
    private void LeftAction(InputAction.CallbackContext obj)
    {
        if (Time.timeScale == 0)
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

        int elementCount = 0;

        // Counts the non-null cells over the full bounds; this equals the number of slots placed
        // by PopulateGrid.
        UIElement_Clickable[,] matrix2D = matrix;

        int rows = matrix2D.GetUpperBound(0);
        int cols = matrix2D.GetUpperBound(1);

        for (int i = matrix2D.GetLowerBound(0); i <= rows; ++i)
        {
            for (int j = matrix2D.GetLowerBound(1); j <= cols; ++j)
            {
                if (matrix2D[i, j] != null)
                {
                    ++elementCount;
                }
            }
        }

        if (matrix[_currentGamepadPositionRow, _currentGamepadPositionCol] == null)
        {
            _currentGamepadPositionCol = (elementCount % 3) - 1;
        }

        matrix[_currentGamepadPositionRow, _currentGamepadPositionCol].PointerEnterGamePad();
    }
    /// <summary>
    /// The last column, or an empty cell past the end of a short last row, wraps back to column 0
    /// of the same row.
    /// </summary>
    private void RightAction(InputAction.CallbackContext obj)
    {
        if (Time.timeScale == 0)
        {
            return;
        }

        matrix[_currentGamepadPositionRow, _currentGamepadPositionCol].PointerExitGamePad();
        if (_currentGamepadPositionCol == (_cols - 1))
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
    /// <summary>
    /// Ignored while paused or while the click-delay flag is down.
    /// </summary>
    private void CloseAction(InputAction.CallbackContext obj)
    {
        if (Time.timeScale == 0)
        {
            return;
        }
        if (_canClick)
        {
            CloseWindow();
        }
    }

    /// <summary>
    /// Presses the cursor cell, then blocks the close action for 0.1 s so the same input burst
    /// cannot also close the window.
    /// </summary>
    private void AAction(InputAction.CallbackContext obj)
    {
        if (Time.timeScale == 0)
        {
            return;
        }
        matrix[_currentGamepadPositionRow, _currentGamepadPositionCol].PointerDownGamePad();
        StartCoroutine(CanClickDelay());
    }

    IEnumerator ClickFirstSlot()
    {
        yield return new WaitForSecondsRealtime(0.01f);
        matrix[_currentGamepadPositionRow, _currentGamepadPositionCol].PointerEnterGamePad();
    }

    /// <summary>
    /// The parameter is not read; after 0.1 s of real time the cell at the current cursor position
    /// is highlighted again.
    /// </summary>
    private IEnumerator DelaySetPositionScroll(RectTransform selectedRectTransform)
    {
        yield return new WaitForSecondsRealtime(0.1f);
        matrix[_currentGamepadPositionRow, _currentGamepadPositionCol].PointerEnterGamePad();
    }

    /// <summary>
    /// Adjusts the content's anchored y so the cursor row stays inside the viewport. Row 0 snaps to
    /// the top, and the last row scrolls to |child y + height + spacing|: a child at y -300 with
    /// height 100 and spacing 20 gives 180.
    /// </summary>
    private void SetPositionScroll(RectTransform selectedRectTransform)
    {
        if (_currentGamepadPositionRow == 0)
        {
            contentTransform.anchoredPosition = new Vector2(contentTransform.anchoredPosition.x, 0);
        }
        else if (_currentGamepadPositionRow == _rows - 1)
        {
            var childVerticalPosition = (selectedRectTransform.anchoredPosition.y);
            float sizeChildTransform = selectedRectTransform.rect.height;
            var _newpos = Mathf.Abs((childVerticalPosition + sizeChildTransform + contentTransform.GetComponent<GridLayoutGroup>().spacing.y));
            contentTransform.anchoredPosition = new Vector2(contentTransform.anchoredPosition.x, _newpos);
        }
        else
        {
            // For middle rows, posTopChild is the child's lower edge measured down from the
            // content top, and posBottomContentHeight is the lower edge of the visible area.
            var actualPosTop = Mathf.Abs(selectedRectTransform.anchoredPosition.y);
            float sizeChildTransform = selectedRectTransform.rect.height;
            float posTopChild = actualPosTop + sizeChildTransform;
            var minScrollHeight = contentTransform.anchoredPosition.y;

            float posBottomContent = contentTransform.anchoredPosition.y;
            float posBottomContentHeight = posBottomContent + scrollRectTransform.rect.height;

            // Below the visible area, the content scrolls down by one row (height plus spacing),
            // truncated to int. With content at 0, a viewport of 400 and a child at y -350 with
            // height 100, 450 > 400 gives a new y of 120.
            if (posTopChild > posBottomContentHeight)
            {
                var _newpos = (int)(contentTransform.anchoredPosition.y + selectedRectTransform.rect.height + contentTransform.GetComponent<GridLayoutGroup>().spacing.y);

                contentTransform.anchoredPosition = new Vector2(contentTransform.anchoredPosition.x, _newpos);
            }
            else
            {
                var childVerticalPosition = selectedRectTransform.anchoredPosition.y;
                float sizeChildTransform2 = selectedRectTransform.rect.height;

                var _newpos = Mathf.Abs((childVerticalPosition + sizeChildTransform2 + contentTransform.GetComponent<GridLayoutGroup>().spacing.y));
                // Otherwise the same offset formula as the last row is used, and it is applied
                // only when smaller than the current scroll, so this branch can only move the
                // content back up.
                if (_newpos < minScrollHeight)
                {
                    contentTransform.anchoredPosition = new Vector2(contentTransform.anchoredPosition.x, _newpos);
                }
            }
        }
    }

    /// <summary>
    /// Passing false leaves the scroll position unchanged.
    /// </summary>
    public void SetSelectorPosition(bool moveScroll)
    {
        if (moveScroll)
        {
            SetPositionScroll(matrix[_currentGamepadPositionRow, _currentGamepadPositionCol].GetComponent<RectTransform>());
        }
    }

    private void ResetScroll()
    {
        contentTransform.anchoredPosition = new Vector2(contentTransform.anchoredPosition.x, 0);
    }
}
