/*
 * Runs a modal choice among three skills at level-up. Enabling it freezes game time, takes control
 * from the HUD's player, closes that player's inventory or skill tree and binds Close. For gamepad
 * users it also binds Up, Down and Hold after a short real-time delay. Up and Down move a wrapping
 * highlight over the three skill slots, Hold presses the highlighted one, and every handler
 * ignores input while the pause menu is open. ClosePopup clears the highlights and deactivates the
 * object, and OnDisable gives back time, control and all bindings.
 */
using System;
using System.Collections;
using System.Linq;
using Player;
using UnityEngine;
using UnityEngine.InputSystem;

public class LevelUpPopUp : MonoBehaviour
{
    public SkillUiLevelUp skill1;
    public SkillUiLevelUp skill2;
    public SkillUiLevelUp skill3;
    [HideInInspector]
    public PlayerController playerController;
    public HUD_Controller hudController;

    /// <summary>
    /// _maxRows is the number of skill slots, and _currentGamepadPositionRow is the highlighted
    /// slot, kept within 0.._maxRows-1.
    /// </summary>
    private int _maxRows;
    private int _currentGamepadPositionRow;
    private PlayerInput _playerInputActions;
    private InputAction _closeAction;
    private InputAction _closeActionWithI;
    private InputAction _upAction;
    private InputAction _downAction;
    private InputAction _holdAction;

    private void OnEnable()
    {
        // Setting Time.timeScale to 0 pauses scaled time, so the popup's own delays have to use
        // real time.
        Time.timeScale = 0f;
        skill1.levelUpPopUp = this;
        skill2.levelUpPopUp = this;
        skill3.levelUpPopUp = this;

        // Paired with RegainPlayerControl in OnDisable.
        GameController.RemovePlayerControl(hudController.playerAssociated);
        _maxRows = 3;
        _currentGamepadPositionRow = 0;

        _playerInputActions = hudController.playerAssociated.GetComponent<PlayerInput>();
        _closeAction = _playerInputActions.actions.FirstOrDefault(x => x.name.Equals("Close"));
        _closeActionWithI = _playerInputActions.actions.FirstOrDefault(x => x.name.Equals("CloseInventory"));

        if (_closeAction != null)
        {
            _closeAction.performed += CloseAction;
            _closeAction.Enable();
        }

        if (hudController.playerAssociated != null)
        {
            if (hudController.playerAssociated.inventoryUI.gameObject.activeInHierarchy)
            {
                // The WithoutRegainControl variants keep control removed while the popup is open.
                hudController.playerAssociated.inventoryUI.CloseInventoryWithoutRegainControl();
            } else if (hudController.playerAssociated.skillTreeUI.gameObject.activeInHierarchy)
            {
                hudController.playerAssociated.skillTreeUI.GetComponent<SkillTree>().CloseSkillTreeWithoutRegainControl();
            }

            // Co-op players always get gamepad navigation; the main player gets it only when the
            // game reports gamepad play.
            if (!hudController.playerAssociated.isCoopPlayer)
            {
                if (GameController.playerIsPlayingWithGamepad)
                {
                    StartCoroutine(SetGamePadControls());
                }
            }
            else
            {
                StartCoroutine(SetGamePadControls());
            }

        }
        
    }

    private void OnDisable()
    {
        // Runs however the popup closes, so time scale and control are restored; each binding is
        // removed only if it was found.
        Time.timeScale = 1f;
        GameController.RegainPlayerControl(hudController.playerAssociated);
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
        
        if (_holdAction != null)
        {
            _holdAction.performed -= HoldAction;
            _holdAction.Disable();
        }

        _currentGamepadPositionRow = 0;
    }

    public void PopulateSkillsInfo(PlayerController player, HUD_Controller hudController)
    {
        playerController = player;
        this.hudController = hudController;
        // Only skills whose skillLevel equals the player's current level are offered. The slots
        // are filled only if exactly three match; otherwise they keep whatever they showed before.
        var skills = GameController.databasesController.skillsDatabase.skills
            .FindAll(x => x.skillLevel == player.playerInformation.playerLevel);

        if (skills.Count == 3)
        {
            // Sorting by id fixes the slot order. For example, ids 12, 10 and 11 fill skill1 with
            // 10, skill2 with 11 and skill3 with 12.
            var skillsOrdered = skills.OrderBy(x => x.id).ToList();
            skill1.PopulateSkillInfo(skillsOrdered[0]);
            skill2.PopulateSkillInfo(skillsOrdered[1]);
            skill3.PopulateSkillInfo(skillsOrdered[2]);
        }
    }

    public IEnumerator SetGamePadControls()
    {
        // A real-time wait is required because timeScale is 0 here; a scaled wait would not finish
        // while the popup is open.
        yield return new WaitForSecondsRealtime(.2f);
        _currentGamepadPositionRow = 0;
        Debug.Log("SET");
        _upAction = _playerInputActions.actions.FirstOrDefault(x => x.name.Equals("Up"));
        _downAction = _playerInputActions.actions.FirstOrDefault(x => x.name.Equals("Down"));
        _holdAction = _playerInputActions.actions.FirstOrDefault(x => x.name.Equals("Hold"));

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
        
        if (_holdAction != null)
        {
            _holdAction.performed += HoldAction;
            _holdAction.Enable();
        }

        _maxRows = 3;
        _currentGamepadPositionRow = 0;
        SelectSkill(_currentGamepadPositionRow);

    }
    
    private void UpAction(InputAction.CallbackContext obj)
    {
        if (GameController.gameControllerBehaviour.pauseMenu.activeInHierarchy)
        {
            return;
        }
        DeselectSkill(_currentGamepadPositionRow);
        // Wraps around: Up from row 0 goes to row _maxRows - 1, which is 2.
        if (_currentGamepadPositionRow == 0)
        {
            _currentGamepadPositionRow = _maxRows - 1;
        }
        else
        {
            _currentGamepadPositionRow--;
        }
            
        SelectSkill(_currentGamepadPositionRow);
    }
    
    private void DownAction(InputAction.CallbackContext obj)
    {
        if (GameController.gameControllerBehaviour.pauseMenu.activeInHierarchy)
        {
            return;
        }
        DeselectSkill(_currentGamepadPositionRow);
        // Down from the last row, 2, wraps back to row 0.
        if (_currentGamepadPositionRow == _maxRows -1 )
        {
            _currentGamepadPositionRow = 0;    
        }
        else
        {
            _currentGamepadPositionRow++;
        }
            
        
        SelectSkill(_currentGamepadPositionRow);
    }

    private void HoldAction(InputAction.CallbackContext obj)
    {
        if (GameController.gameControllerBehaviour.pauseMenu.activeInHierarchy)
        {
            return;
        }
        // Hold confirms the highlighted slot through the clickable's gamepad press.
        ClickSkill(_currentGamepadPositionRow);
    }

    private void CloseAction(InputAction.CallbackContext obj)
    {
        if (GameController.gameControllerBehaviour.pauseMenu.activeInHierarchy)
        {
            return;
        }
        ClosePopup();
    }

    private void SelectSkill(int i)
    {
        if (GameController.gameControllerBehaviour.pauseMenu.activeInHierarchy)
        {
            return;
        }
        // Indices 0..2 map to skill1..skill3; any other index does nothing.
        switch (i)
        {
            case 0:
                skill1.GetComponent<UIElement_Clickable>().PointerEnterGamePad();
                break;
            case 1:
                skill2.GetComponent<UIElement_Clickable>().PointerEnterGamePad();
                break;
            case 2:
                skill3.GetComponent<UIElement_Clickable>().PointerEnterGamePad();
                break;
        }   
    }
    
    private void DeselectSkill(int i)
    {
        if (GameController.gameControllerBehaviour.pauseMenu.activeInHierarchy)
        {
            return;
        }
        switch (i)
        {
            case 0:
                skill1.GetComponent<UIElement_Clickable>().PointerExitGamePad();
                break;
            case 1:
                skill2.GetComponent<UIElement_Clickable>().PointerExitGamePad();
                break;
            case 2:
                skill3.GetComponent<UIElement_Clickable>().PointerExitGamePad();
                break;
        }   
    }
    
    private void ClickSkill(int i)
    {
        if (GameController.gameControllerBehaviour.pauseMenu.activeInHierarchy)
        {
            return;
        }
        switch (i)
        {
            case 0:
                skill1.GetComponent<UIElement_Clickable>().PointerDownGamePad();
                break;
            case 1:
                skill2.GetComponent<UIElement_Clickable>().PointerDownGamePad();
                break;
            case 2:
                skill3.GetComponent<UIElement_Clickable>().PointerDownGamePad();
                break;
        }   
    }
    
    public void ClosePopup()
    {
        if (GameController.gameControllerBehaviour.pauseMenu.activeInHierarchy)
        {
            return;
        }
        // All three slots are cleared regardless of which row is highlighted.
        DeselectSkill(0);
        DeselectSkill(1);
        DeselectSkill(2);
        // Deactivating triggers OnDisable, which restores time scale, player control and the
        // bindings.
        gameObject.SetActive(false);
    }
}
