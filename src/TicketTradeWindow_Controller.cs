/*
 * Runs a carnival ticket trade window. Each time it is enabled, it scales itself, hooks the
 * player's Close input and rebuilds a grid of trade slots from a fixed offer list filtered by game
 * mode. For gamepad users it also hooks direction and A inputs that move a highlight through that
 * grid. PopulateGrid fills the slot list and the row-major matrix, which the navigation handlers,
 * the A handler and the delayed highlight all index through one shared row and column cursor.
 * OnEnable builds the grid synchronously, before the 0.05 s gamepad setup runs, so matrix[0,0]
 * exists when SetGamePadControls highlights it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Player;
using TMPro;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.UI;

public class TicketTradeWindow_Controller : MonoBehaviour
{
    public HUD_Controller hud_Controller;
    public PlayerController player;
    public TicketTradeSlot prefabSlot;
    public Transform slotsContainer;
    private List<TicketTradeSlot> _slotsList;
    public TextMeshProUGUI currencyText;
    public Color noCurrencyColor;
    public GameObject overGO;
    public TextMeshProUGUI over_buyText;
    public TextMeshProUGUI nameSlotText;
    public TextMeshProUGUI defaultInfoText;
    public Animator holdButton;
    public Slider holdSlider;
    /// <summary>
    /// OnDisable stops any coroutine stored here and clears the reference.
    /// </summary>
    public Coroutine holdCoroutine;
    public float valorHolded;
    /// <summary>
    /// Row-major grid of slot click targets with _cols columns. When the slot count is not a
    /// multiple of the row width, the trailing cells of the last row stay null, and the navigation
    /// handlers test for null to skip them.
    /// </summary>
    public UIElement_Clickable[,] matrix;
    private int _rows;
    private int _cols;
    /// <summary>
    /// Cursor into matrix. It is reset to 0,0 on disable, in SetGamePadControls and when
    /// PopulateGrid is asked to reset.
    /// </summary>
    private int _currentGamepadPositionRow;
    private int _currentGamepadPositionCol;
    /// <summary>
    /// Gates only the Close input. It is false for 0.1 s real time after enable and after each A
    /// press, so a Close in that span is ignored.
    /// </summary>
    private bool _canClick;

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
    public bool windowOpened;

    /// <summary>
    /// Row width of the grid; the literal 3 in LeftAction assumes this value.
    /// </summary>
    private int _maxPerLine = 3;
    private void OnEnable()
    {
        windowOpened = true;

        // With scale option 2 and no co-op player, the window is drawn 10% larger; EnableOver
        // applies the same check to the overlay.
        if(SaveStateBehaviour.instance.optionsStateSave.gameOptionsSerializable.scaleIndex == 2 && GameController.coopPlayer == null)
        {
            transform.localScale = new Vector3(1.1f, 1.1f, 1.1f);
        }
        else
        {
            transform.localScale = new Vector3(1f, 1f, 1f);
        }

        StartCoroutine(CanClickDelay());
        
        _playerInputActions = hud_Controller.playerAssociated.GetComponent<PlayerInput>();

        // Actions are found by name; a missing name leaves the field null, and that input is
        // simply not hooked.
        _closeAction = _playerInputActions.actions.FirstOrDefault(x => x.name.Equals("Close"));
        if (_closeAction != null)
        {
            _closeAction.performed += CloseAction;
            _closeAction.Enable();
        }

        
        // A co-op player always gets gamepad navigation; the main player gets it only when the
        // game reports gamepad play.
        if (hud_Controller.playerAssociated != null)
        {
            if (!hud_Controller.playerAssociated.isCoopPlayer)
            {
                if (GameController.playerIsPlayingWithGamepad)
                {
                    // The 0.05 s real-time wait ends after PopulateGrid below has already filled
                    // matrix, which SetGamePadControls indexes.
                    StartCoroutine(WaitForGamepadControls());
                }
            }
            else
            {
                StartCoroutine(WaitForGamepadControls());
            }
        }

        currencyText.text = player.inventory.GetCarnivalTicketsAmount().ToString();
        PopulateGrid(true);
    }

    private void OnDisable()
    {
        windowOpened = false;
        
        if(holdCoroutine != null)
        {
            StopCoroutine(holdCoroutine);
            holdCoroutine = null;
        }

        // Clears the hold animation flag along with stopping the hold coroutine.
        holdButton.SetBool("isHolding", false);

        if (_closeAction != null)
        {
            _closeAction.performed -= CloseAction;
            _closeAction.Disable();
        }

        // Gamepad actions are unhooked only if SetGamePadControls found them. RS and LS are looked
        // up there but never hooked, so they need no cleanup.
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
        
        // Resetting the cursor here makes the next open start at the first slot.
        _currentGamepadPositionRow = 0;
        _currentGamepadPositionCol = 0;
    }

    /// <summary>
    /// Rebuilds all slots and the matrix from scratch; OnEnable calls it with true. Passing false
    /// keeps the cursor, which must then still fall inside the new grid's shape.
    /// </summary>
    public void PopulateGrid(bool needResetToFirstPosition)
    {
        DisableOver();

        if (needResetToFirstPosition)
        {
            _currentGamepadPositionCol = 0;
            _currentGamepadPositionRow = 0;
        }
        
        var row = 0;
        var col = 0;

        foreach (Transform t in slotsContainer)
        {
            // Destroy is deferred to the end of the frame, so the old children still exist while
            // the new ones are added. Deactivating them first runs their OnDisable, which turns
            // off the shared Hold action, before the new slots turn it on.
            t.gameObject.SetActive(false);
            Destroy(t.gameObject);
        }
        _slotsList = new List<TicketTradeSlot>();
        
        
        
        List<TicketTradeItem> slotsToBePopulated = new List<TicketTradeItem>();
        TicketTradeItem slot1 = new TicketTradeItem()
        {
            itemType = InventoryItem.ItemType.CarnivalBox,
            itemResourceType = InventoryItem.ResourceType.CarnivalBoxSingle,
            cost = 10
        };
        
        TicketTradeItem slot2 = new TicketTradeItem()
        {
            itemType = InventoryItem.ItemType.CarnivalBossBox,
            itemResourceType = InventoryItem.ResourceType.CarnivalBossBox,
            cost = 100
        };
        
        TicketTradeItem slot3 = new TicketTradeItem()
        {
            itemType = InventoryItem.ItemType.CarnivalBox,
            itemResourceType = InventoryItem.ResourceType.CarnivalBoxStack,
            cost = 100
        };
        
        TicketTradeItem slot4 = new TicketTradeItem()
        {
            itemType = InventoryItem.ItemType.CarnivalTicket,
            itemResourceType = InventoryItem.ResourceType.CarnivalTicket,
            cost = 1
        };

        slotsToBePopulated.Add(slot1);
        // The boss box is offered outside Pacifist mode unless the glutton boss is set for this
        // night, and the box stack only in Pacifist mode. So three offers are built, or two when
        // the boss box is dropped.
        if (!GameController.GameMode.Equals(GameMode.Pacifist) && !GameController.gameControllerBehaviour.gluttonBossThisNight)
        {
            slotsToBePopulated.Add(slot2);
        }

        if (GameController.GameMode.Equals(GameMode.Pacifist))
        {
            slotsToBePopulated.Add(slot3);
        }

        slotsToBePopulated.Add(slot4);
        
        if (slotsToBePopulated.Count == 0)
        {
            CloseWindow();
            return;
        }
        
        // Example: three offers give ceil(3/3) = 1 row and 3 columns, and two give 1 row and 2
        // columns. Four would give 2 rows by 3 columns, with [1,1] and [1,2] left null.
        _rows = Mathf.CeilToInt((float)slotsToBePopulated.Count / _maxPerLine);
        _cols = slotsToBePopulated.Count > (_maxPerLine - 1) ? _maxPerLine : slotsToBePopulated.Count;
        matrix = new UIElement_Clickable[_rows, _cols];

        foreach (var t in slotsToBePopulated)
        {
            var ticketTradeSlot =
                Instantiate(prefabSlot, slotsContainer);
            ticketTradeSlot.PopulateSlot(t, this);
            _slotsList.Add(ticketTradeSlot);
            // Fills row-major, moving to the next row after _cols entries.
            matrix[row, col] = ticketTradeSlot.GetComponent<UIElement_Clickable>();
            col++;
            if (col >= _cols)
            {
                col = 0;
                row++;
            }
        }

        // Invoke counts scaled time, unlike the real-time waits of the input coroutines.
        Invoke("PointerEnteredDelayed", 0.2f);
    }

    /// <summary>
    /// Highlights the cursor cell and, 0.2 s later, shows the info overlay over it. This happens
    /// only under the same gamepad conditions as in OnEnable; otherwise nothing is highlighted
    /// here.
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
        // Reads the cursor when the wait ends, so moving during the 0.2 s places the overlay over
        // the new cell.
        EnableOver(matrix[_currentGamepadPositionRow, _currentGamepadPositionCol].GetComponent<TicketTradeSlot>());
    }

    public void CloseWindow()
    {
        hud_Controller.CloseTicketTrade();
    }

    /// <summary>
    /// Moves the overlay onto the slot and fills its title and description from the slot's
    /// resource; the description key is the name key with "Desc" appended.
    /// </summary>
    public void EnableOver(TicketTradeSlot slot)
    {
        overGO.transform.position = slot.transform.position;

        // The overlay gets its own larger factor (1.4) under the same scale condition that
        // enlarges the window.
        if (SaveStateBehaviour.instance.optionsStateSave.gameOptionsSerializable.scaleIndex == 2 && GameController.coopPlayer == null)
        {
            overGO.transform.localScale = new Vector3(1.4f, 1.4f, 1.4f);
        }
        else
        {
            overGO.transform.localScale = new Vector3(1f, 1f, 1f);
        }
        
        var resource = GameController.databasesController.GetResourceByType(slot.ticketTradeItem.itemResourceType);

        nameSlotText.text = GameStrings.GetUIString(resource.nameIdentifier);
        defaultInfoText.text = GameStrings.GetUIString(resource.nameIdentifier + "Desc");
        
        // Sizes are recomputed with the overlay active, then again with it inactive, and it is
        // left active; each state gets the same four Fix_Size_For_Content calls.
        overGO.SetActive(true);
        GameController.Fix_Size_For_Content(nameSlotText.gameObject);
        GameController.Fix_Size_For_Content(defaultInfoText.gameObject);
        GameController.Fix_Size_For_Content(defaultInfoText.transform.parent.gameObject);
        GameController.Fix_Size_For_Content(overGO.gameObject);

        overGO.SetActive(false);
        GameController.Fix_Size_For_Content(nameSlotText.gameObject);
        GameController.Fix_Size_For_Content(defaultInfoText.gameObject);
        GameController.Fix_Size_For_Content(defaultInfoText.transform.parent.gameObject);
        GameController.Fix_Size_For_Content(overGO.gameObject);
        overGO.SetActive(true);
    }


    public void DisableOver()
    {
        overGO.SetActive(false);
        // Restores the buy text to white whenever the overlay is hidden.
        over_buyText.color = Color.white;
    }

    /// <summary>
    /// Refreshes the ticket balance and has each slot recompute its cost colour; call it after
    /// tickets change.
    /// </summary>
    public void UpdateAfterPurchase()
    {
        currencyText.text = player.inventory.GetCarnivalTicketsAmount().ToString();

        foreach (var slot in _slotsList)
        {
            slot.UpdateCostColor();
        }
    }

    #region INPUTS

    private IEnumerator WaitForGamepadControls()
    {
        // Real-time wait, so it still completes if time scale is zero.
        yield return new WaitForSecondsRealtime(.05f);
        SetGamePadControls();
    }
    
    /// <summary>
    /// Restarting this while an earlier run is pending sets _canClick false again, but the earlier
    /// run may set it true sooner.
    /// </summary>
    private IEnumerator CanClickDelay()
    {
        _canClick = false;
        yield return new WaitForSecondsRealtime(.1f);
        _canClick = true;
    }

    /// <summary>
    /// Hooks the direction and A actions and highlights the first slot. It sets _canClick true at
    /// once, so on the gamepad path Close is accepted after the 0.05 s setup wait instead of the
    /// 0.1 s CanClickDelay.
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
        
        _canClick = true;

    }
    
    /// <summary>
    /// Moves up with wrap-around. Example with four slots (2x3 grid, last row [slot, null, null]):
    /// from row 0, col 2, up wraps to row 1, finds null and lands on row _rows-2 = 0.
    /// </summary>
    private void UpAction(InputAction.CallbackContext obj)
    {
        matrix[_currentGamepadPositionRow, _currentGamepadPositionCol].PointerExitGamePad();
        
        if (_currentGamepadPositionRow == 0)
        {
            _currentGamepadPositionRow = _rows - 1;
        }
        else
        {
            _currentGamepadPositionRow--;
        }

        // With a single row this never triggers, because row 0 is always full up to _cols.
        if (matrix[_currentGamepadPositionRow, _currentGamepadPositionCol] == null)
        {
            _currentGamepadPositionRow = _rows - 2;
        }
        
        matrix[_currentGamepadPositionRow, _currentGamepadPositionCol].PointerEnterGamePad();

    }
    
    /// <summary>
    /// Down wraps from the last row to row 0, and an empty cell below also sends the cursor back to
    /// row 0.
    /// </summary>
    private void DownAction(InputAction.CallbackContext obj)
    {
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

    }


    private void LeftAction(InputAction.CallbackContext obj)
    {
        matrix[_currentGamepadPositionRow, _currentGamepadPositionCol].PointerExitGamePad();
        if (_currentGamepadPositionCol == 0)
        {
            _currentGamepadPositionCol = _cols - 1;
        }
        else
        {
            _currentGamepadPositionCol--;
        }

        // Counts filled cells to know how many slots sit in the last row.
        var validCells = 0;
        foreach (var anObject in matrix)
        {
            if (anObject != null)
            {
                validCells++;
            }
        }

        if (matrix[_currentGamepadPositionRow, _currentGamepadPositionCol] == null)
        {
            // Example: five slots give validCells 5 and 5 % 3 - 1 = 1, the last filled column of
            // row 1. A grid whose slot count is a multiple of 3 has no null cells, so this line
            // never produces -1.
            _currentGamepadPositionCol = (validCells % 3)-1; //mod validCels by three to see how many are on last row, then subtract 1 to get to the proper column index
        }
        
        matrix[_currentGamepadPositionRow, _currentGamepadPositionCol].PointerEnterGamePad();

    }

    private void RightAction(InputAction.CallbackContext obj)
    {
        matrix[_currentGamepadPositionRow, _currentGamepadPositionCol].PointerExitGamePad();
        if (_currentGamepadPositionCol == _cols - 1)
        {
            _currentGamepadPositionCol = 0;
        }
        else
        {
            _currentGamepadPositionCol++;
        }
        
        // An empty cell to the right wraps to column 0 of the same row.
        if (matrix[_currentGamepadPositionRow, _currentGamepadPositionCol] == null)
        {
            _currentGamepadPositionCol = 0;
        }
        
        matrix[_currentGamepadPositionRow, _currentGamepadPositionCol].PointerEnterGamePad();

    }

    /// <summary>
    /// Bound to Close in OnEnable for every input type, not just the gamepad.
    /// </summary>
    private void CloseAction(InputAction.CallbackContext obj)
    {
        if (_canClick)
        {
            CloseWindow();
        }
    }

    /// <summary>
    /// Presses the highlighted slot, then restarts CanClickDelay, so Close is ignored for 0.1 s
    /// real time after the press.
    /// </summary>
    private void AAction(InputAction.CallbackContext obj)
    {
        matrix[_currentGamepadPositionRow, _currentGamepadPositionCol].PointerDownGamePad();
        StartCoroutine(CanClickDelay());
    }

    /// <summary>
    /// Re-highlights the cursor cell after a 0.01 s real-time wait.
    /// </summary>
    private IEnumerator ClickFirstSlot()
    {
        yield return new WaitForSecondsRealtime(.01f);
        matrix[_currentGamepadPositionRow, _currentGamepadPositionCol].PointerEnterGamePad();
    }
    #endregion
}
