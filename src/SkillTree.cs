/*
 * Runs one player's skill tree panel, showing either the default grid of level containers or the
 * class skill list, depending on the player's current class. On enable it hides the HUD, scales
 * the panel, binds the close and reset actions by name and fills the chosen layout. After a 0.1 s
 * realtime delay it allows closing and, for gamepad or coop players, binds the directional and A
 * actions with the cursor at row 0, column 0. The directional handlers deselect the current cell,
 * move the shared row/column cursor within _maxRows/_maxCols, select the new cell, and can scroll
 * the content so the row stays visible. OnDisable removes every subscription and resets the cursor
 * and panel state, so each opening starts from the same state.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Database.Scripts;
using MyBox;
using TMPro;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.UI;

/// <summary>
/// One cursor (_currentGamepadPositionRow/_currentGamepadPositionCol) serves both layouts;
/// currentClassType decides whether a handler indexes levelContainers or classLevelContainers, so
/// the two must agree with the panel that is showing.
/// </summary>
public class SkillTree : MonoBehaviour
{
    /// <summary>
    /// Root of the default tree; it and skillTreeClassesGOs are toggled so that only one of them is
    /// active.
    /// </summary>
    public GameObject skillTreeMainGOs;
    public GameObject skillTreeClassesGOs;
    public GameObject resetGO;
    /// <summary>
    /// Rows of the default tree; the gamepad row index indexes this list directly.
    /// </summary>
    public List<SkillTreeLevelContainer> levelContainers;
    /// <summary>
    /// Rows of the class tree, one container per class skill; those beyond the skill count are
    /// hidden.
    /// </summary>
    public List<SkillTreeLevelContainer> classLevelContainers;
    public HUD_Controller hudController;
    /// <summary>
    /// Reparented onto the selected skill object by SetSelectorPosition; hidden again in OnDisable.
    /// </summary>
    public GameObject selectorGamepad;
    public GameObject selectorClassGamepad;
    /// <summary>
    /// Scrolled by writing anchoredPosition.y; scrollRectTransform's height is the visible window
    /// it is compared against.
    /// </summary>
    public RectTransform contentTransform;
    public RectTransform scrollRectTransform;
    public TextMeshProUGUI classNameText;
    public RectTransform classContentTransform;
    public RectTransform classScrollRectTransform;
    public GameObject overGameObject;
    public GameObject interactOver;
    public TextMeshProUGUI descriptionOverText;

    /// <summary>
    /// DelayToShowOver checks this before and after showing the hover panel, and a null value
    /// cancels or hides it.
    /// </summary>
    [HideInInspector]
    public SkillButton skillButton;
    public ClassType currentClassType;
    public SkillDatabase skillDatabase;
    
    /// <summary>
    /// Refreshed from GameController every time UpdateClassSkillButtons runs.
    /// </summary>
    public int classCurrentLevel;

    /// <summary>
    /// Bounds for the cursor: levelContainers.Count rows and 3 columns for the default tree, the
    /// class skill count and 1 column for the class tree.
    /// </summary>
    private int _maxRows;
    private int _maxCols;
    private int _currentGamepadPositionRow;
    private int _currentGamepadPositionCol;
    /// <summary>
    /// Taken from the associated player; every action below is looked up in its actions by name.
    /// </summary>
    private PlayerInput _playerInputActions;
    private InputAction _closeAction;
    private InputAction _closeActionWithK;
    private InputAction _resetAction;
    private InputAction _upAction;
    private InputAction _downAction;
    private InputAction _rightAction;
    private InputAction _leftAction;
    private InputAction _aAction;
    /// <summary>
    /// Close requests are ignored while this is false, which is the first 0.1 s of unscaled time
    /// after each enable.
    /// </summary>
    private bool _canClick;

    private void OnEnable()
    {
        if (hudController != null)
        {
            hudController.HideHUD(true);
        }

        // The 1.1 enlargement applies only with scale option 2 and no coop player; the else branch
        // resets to 1 so an earlier enlargement does not carry over.
        if (SaveStateBehaviour.instance.optionsStateSave.gameOptionsSerializable.scaleIndex == 2 &&
            GameController.coopPlayer == null)
        {
            transform.localScale = new Vector3(1.1f, 1.1f, 1.1f);
        }
        else
        {
            transform.localScale = new Vector3(1, 1, 1);
        }

        // Gamepad bindings are made at the end of this coroutine, not here.
        StartCoroutine(CanClickDelay());

        _playerInputActions = hudController.playerAssociated.GetComponent<PlayerInput>();
        // An action name that is not found yields null, and that action is then simply not bound.
        _closeAction = _playerInputActions.actions.FirstOrDefault(x => x.name.Equals("Close"));
        _closeActionWithK = _playerInputActions.actions.FirstOrDefault(x => x.name.Equals("CloseSkillTree"));
        _resetAction = _playerInputActions.actions.FirstOrDefault(x => x.name.Equals("ResetSkillTree"));
        

        if (_closeAction != null)
        {
            // Both close actions share CloseAction, so either one goes through the _canClick gate.
            _closeAction.performed += CloseAction;
            _closeAction.Enable();
        }

        if (_closeActionWithK != null)
        {
            _closeActionWithK.performed += CloseAction;
            _closeActionWithK.Enable();
        }
        
        if (_resetAction != null)
        {
            _resetAction.performed += ResetSkillTreeButtonClickedGamepad;
            _resetAction.Enable();
        }

        // Every handler branches on this value, so it fixes the layout used until the next enable.
        currentClassType = hudController.playerAssociated.playerInformation.currentClassType;

        // The reset button is shown only for the default tree.
        if (currentClassType != ClassType.Default)
        {
            resetGO.SetActive(false);
            UpdateClassSkillButtons();
        }
        else
        {
            resetGO.SetActive(true);
            UpdateSkillButtons();
        }
        
        // Both contents go back to the top, whichever layout is showing.
        ResetScroll();

        if (hudController.playerAssociated.isCoopPlayer)
        {
            // While the panel is open, a coop player's UI camera renders only the "Water" layer
            // and other players' only "UI"; CloseSkillTree adds "UiWorld" back.
            hudController.playerAssociated.playerUICamera.cullingMask = LayerMask.GetMask("Water");
        }
        else
        {
            hudController.playerAssociated.playerUICamera.cullingMask = LayerMask.GetMask("UI");
        }
    }

    private void OnDisable()
    {
        if (hudController != null)
        {
            hudController.ShowHUD();
        }

        // A hover panel still open when the tree is disabled is hidden.
        DisableOver();

        if (_closeAction != null)
        {
            _closeAction.performed -= CloseAction;
            _closeAction.Disable();
        }

        if (_closeActionWithK != null)
        {
            _closeActionWithK.performed -= CloseAction;
            _closeActionWithK.Disable();
        }

        if (_resetAction != null)
        {
            _resetAction.performed -= ResetSkillTreeButtonClickedGamepad;
            _resetAction.Disable();
        }
        
        // The directional and A actions stay null until SetGamePadControls has run; removing a
        // handler that is not attached does nothing.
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

        // Cursor, panel roots and selectors return to their starting state, so the next enable
        // begins at the main panel with no selector visible.
        _currentGamepadPositionRow = 0;
        _currentGamepadPositionCol = 0;
        skillTreeMainGOs.SetActive(true);
        skillTreeClassesGOs.SetActive(false);
        selectorClassGamepad.SetActive(false);
        selectorGamepad.SetActive(false);
    }

    /// <summary>
    /// Refreshes only the containers whose level is at most skillLevelUnlocked, but sets _maxRows
    /// to the full list; with levels 1–5 and skillLevelUnlocked 2, only levels 1 and 2 refresh
    /// while the cursor can still reach five rows.
    /// </summary>
    public void UpdateSkillButtons()
    {
        skillTreeMainGOs.SetActive(true);
        skillTreeClassesGOs.SetActive(false);
        
        foreach (SkillTreeLevelContainer skillTreeLevelContainer in levelContainers)
        {
            if (skillTreeLevelContainer.skillTreeLevel <= GameController.gameControllerBehaviour.skillLevelUnlocked)
            {
                skillTreeLevelContainer.UpdateSkillButtons();
            }
        }

        _maxRows = levelContainers.Count;
        _maxCols = 3;
    }

    /// <summary>
    /// Gamepad form of the reset button; both forms hand the work to the player's ResetSkillTree.
    /// </summary>
    public void ResetSkillTreeButtonClickedGamepad(InputAction.CallbackContext obj)
    {
        hudController.playerAssociated.ResetSkillTree();
    }

    public void ResetSkillTreeButtonClicked()
    {
        hudController.playerAssociated.ResetSkillTree();
    }

    /// <summary>
    /// Resets the containers whose level is at most the player's level, a different bound from the
    /// skillLevelUnlocked used by UpdateSkillButtons.
    /// </summary>
    public void ResetSkillTree()
    {
        foreach (SkillTreeLevelContainer skillTreeLevelContainer in levelContainers)
        {
            if (skillTreeLevelContainer.skillTreeLevel <= hudController.playerAssociated.playerInformation.playerLevel)
            {
                skillTreeLevelContainer.ResetSkillButtons();
            }
        }
    }

    /// <summary>
    /// Loads the class level and skill database, switches to the class panel, and titles it with
    /// the localized class name.
    /// </summary>
    public void UpdateClassSkillButtons()
    {
        classCurrentLevel = GameController.GetCurrentClassLevel(currentClassType);
        skillDatabase = GameController.databasesController.GetSkillDatabaseByClassType(currentClassType);
        skillTreeMainGOs.SetActive(false);
        skillTreeClassesGOs.SetActive(true);
        
        classNameText.text = GameStrings.GetUIString(GameController.databasesController.GetClassByType(currentClassType).classStringIdentifier);

        for (int i = 0; i < classLevelContainers.Count; i++)
        {
            // With 6 containers and 4 skills, containers 0–3 are refreshed and shown and 4–5 are
            // hidden, so _maxRows becomes 4.
            if (i < skillDatabase.skills.Count)
            {
                classLevelContainers[i].UpdateSkillButtons();
                classLevelContainers[i].gameObject.SetActive(true);
            }
            else
            {
                classLevelContainers[i].gameObject.SetActive(false);
            }
        }
        
        _maxRows = GameController.databasesController.GetSkillDatabaseByClassType(currentClassType).skills.Count;
        _maxCols = 1;
    }
    
    /// <summary>
    /// OnDisable removes the subscriptions made here, so calling this once per enable leaves one
    /// handler on each action.
    /// </summary>
    public void SetGamePadControls()
    {
        _currentGamepadPositionRow = 0;
        _currentGamepadPositionCol = 0;
        _upAction = _playerInputActions.actions.FirstOrDefault(x => x.name.Equals("Up"));
        _downAction = _playerInputActions.actions.FirstOrDefault(x => x.name.Equals("Down"));
        _rightAction = _playerInputActions.actions.FirstOrDefault(x => x.name.Equals("Right"));
        _leftAction = _playerInputActions.actions.FirstOrDefault(x => x.name.Equals("Left"));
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

        // _maxRows and _maxCols are set again here, so they match the layout even if the Update
        // methods have not run since currentClassType changed.
        if (currentClassType == ClassType.Default)
        {
            _maxRows = levelContainers.Count;
            _maxCols = 3;
        
            // Highlights row 0, column 0 of the layout that is showing.
            levelContainers[_currentGamepadPositionRow].GetComponent<UIElement_Clickable>().PointerEnterGamePad();
            levelContainers[_currentGamepadPositionRow].SelectSkill(_currentGamepadPositionCol, false);
        
            selectorGamepad.SetActive(true);

            // Row is 0 at this point, so SetPositionScroll just puts the content at the top.
            SetPositionScroll(levelContainers[0].GetComponent<RectTransform>());
        }
        else
        {
            _maxRows = GameController.databasesController.GetSkillDatabaseByClassType(currentClassType).skills.Count;
            _maxCols = 1;
            
            classLevelContainers[_currentGamepadPositionRow].GetComponent<UIElement_Clickable>().PointerEnterGamePad();
            classLevelContainers[_currentGamepadPositionRow].SelectSkill(_currentGamepadPositionCol, false);
            
            selectorClassGamepad.SetActive(true);
            
            SetPositionClassScroll(classLevelContainers[0].GetComponent<RectTransform>());
        }
    }

    /// <summary>
    /// At the top row nothing moves; otherwise the current row is exited and deselected, the row
    /// index drops by one, and the new row is entered and selected.
    /// </summary>
    private void UpAction(InputAction.CallbackContext obj)
    {
        if (_currentGamepadPositionRow == 0)
        {
            return;
        }

        if (currentClassType == ClassType.Default)
        {
            levelContainers[_currentGamepadPositionRow].GetComponent<UIElement_Clickable>().PointerExitGamePad();
            levelContainers[_currentGamepadPositionRow].DeselectSkill(_currentGamepadPositionCol);
        }
        else
        {
            classLevelContainers[_currentGamepadPositionRow].GetComponent<UIElement_Clickable>().PointerExitGamePad();
            classLevelContainers[_currentGamepadPositionRow].DeselectSkill(_currentGamepadPositionCol);
        }
        
        if (_currentGamepadPositionRow == 0)
        {
            _currentGamepadPositionRow = _maxRows - 1;
        }
        else
        {
            _currentGamepadPositionRow--;
        }

        if (currentClassType == ClassType.Default)
        {
            levelContainers[_currentGamepadPositionRow].GetComponent<UIElement_Clickable>().PointerEnterGamePad();
            // Up and Down pass true here, while the initial selection and Left/Right pass false.
            levelContainers[_currentGamepadPositionRow].SelectSkill(_currentGamepadPositionCol, true);
        }
        else
        {
            classLevelContainers[_currentGamepadPositionRow].GetComponent<UIElement_Clickable>().PointerEnterGamePad();
            classLevelContainers[_currentGamepadPositionRow].SelectSkill(_currentGamepadPositionCol, true);
        }
    }
    
    /// <summary>
    /// Exits and deselects the current row, steps the row index down, then enters and selects the
    /// new row.
    /// </summary>
    private void DownAction(InputAction.CallbackContext obj)
    {
        if (_currentGamepadPositionRow == levelContainers.Count - 1)
        {
            return;
        }
        
        if (currentClassType == ClassType.Default)
        {
            levelContainers[_currentGamepadPositionRow].GetComponent<UIElement_Clickable>().OnPointerExitEvent();
            levelContainers[_currentGamepadPositionRow].DeselectSkill(_currentGamepadPositionCol);
        }
        else
        {
            classLevelContainers[_currentGamepadPositionRow].GetComponent<UIElement_Clickable>().OnPointerExitEvent();
            classLevelContainers[_currentGamepadPositionRow].DeselectSkill(_currentGamepadPositionCol);
        }
        
        // Past the last row (_maxRows - 1) the index goes back to 0.
        if (_currentGamepadPositionRow == _maxRows - 1)
        {
            _currentGamepadPositionRow = 0;
        }
        else
        {
            _currentGamepadPositionRow++;
        }
        
        if (currentClassType == ClassType.Default)
        {
            levelContainers[_currentGamepadPositionRow].GetComponent<UIElement_Clickable>().PointerEnterGamePad();
            levelContainers[_currentGamepadPositionRow].SelectSkill(_currentGamepadPositionCol, true);
        }
        else
        {
            classLevelContainers[_currentGamepadPositionRow].GetComponent<UIElement_Clickable>().PointerEnterGamePad();
            classLevelContainers[_currentGamepadPositionRow].SelectSkill(_currentGamepadPositionCol, true);
        }
    }
    
    /// <summary>
    /// Column movement stays within the current row and calls no pointer enter/exit, only deselect
    /// and select.
    /// </summary>
    private void LeftAction(InputAction.CallbackContext obj)
    {
        if (currentClassType == ClassType.Default)
        {
            levelContainers[_currentGamepadPositionRow].DeselectSkill(_currentGamepadPositionCol);
        }
        else
        {
            classLevelContainers[_currentGamepadPositionRow].DeselectSkill(_currentGamepadPositionCol);
        }
        
        // Moving left from column 0 wraps to the last column: 0 → 2 with 3 columns. With the class
        // tree's single column, _maxCols - 1 is 0, so the column stays 0.
        if (_currentGamepadPositionCol == 0)
        {
            _currentGamepadPositionCol = _maxCols - 1;
        }
        else
        {
            _currentGamepadPositionCol--;
        }
        
        if (currentClassType == ClassType.Default)
        {
            levelContainers[_currentGamepadPositionRow].SelectSkill(_currentGamepadPositionCol, false);
        }
        else
        {
            classLevelContainers[_currentGamepadPositionRow].SelectSkill(_currentGamepadPositionCol, false);
        }
    }
    
    /// <summary>
    /// Moving right from the last column wraps to 0: 2 → 0 with 3 columns, and always 0 in the
    /// class tree.
    /// </summary>
    private void RightAction(InputAction.CallbackContext obj)
    {
        if (currentClassType == ClassType.Default)
        {
            levelContainers[_currentGamepadPositionRow].DeselectSkill(_currentGamepadPositionCol);
        }
        else
        {
            classLevelContainers[_currentGamepadPositionRow].DeselectSkill(_currentGamepadPositionCol);
        }
        
        if (_currentGamepadPositionCol == _maxCols - 1)
        {
            _currentGamepadPositionCol = 0;
        }
        else
        {
            _currentGamepadPositionCol++;
        }
        
        if (currentClassType == ClassType.Default)
        {
            levelContainers[_currentGamepadPositionRow].SelectSkill(_currentGamepadPositionCol, false);
        }
        else
        {
            classLevelContainers[_currentGamepadPositionRow].SelectSkill(_currentGamepadPositionCol, false);
        }
    }

    /// <summary>
    /// Clicks the selected skill only in the default tree; in the class tree the A action has no
    /// effect.
    /// </summary>
    private void AAction(InputAction.CallbackContext obj)
    {
        if (currentClassType == ClassType.Default)
        {
            levelContainers[_currentGamepadPositionRow].ClickOnSkill(_currentGamepadPositionCol);
        }
    }
    
    /// <summary>
    /// Gated by _canClick, so presses in the first 0.1 s after opening are ignored.
    /// </summary>
    private void CloseAction(InputAction.CallbackContext obj)
    {
        if (_canClick)
        {
            CloseSkillTree();
        }
    }
    
    /// <summary>
    /// Clears the gamepad highlight first, because deactivating the object runs OnDisable, which
    /// sets the cursor back to 0,0.
    /// </summary>
    public void CloseSkillTree()
    {
        if (GameController.IsThisPlayerPlayingWithGamepad(hudController.playerAssociated))
        {
            if (currentClassType == ClassType.Default)
            {
                levelContainers[_currentGamepadPositionRow].GetComponent<UIElement_Clickable>().PointerExitGamePad();
                levelContainers[_currentGamepadPositionRow].DeselectSkill(_currentGamepadPositionCol);
            }
            else
            {
                classLevelContainers[_currentGamepadPositionRow].GetComponent<UIElement_Clickable>().PointerExitGamePad();
                classLevelContainers[_currentGamepadPositionRow].DeselectSkill(_currentGamepadPositionCol);
            }
        }
        
        // After deactivation the zoom is reset, control goes back to the player, and the culling
        // mask that OnEnable narrowed is restored with "UiWorld" added.
        gameObject.SetActive(false);
        hudController.playerAssociated.ResetZoomCharacter(false);
        GameController.RegainPlayerControl(hudController.playerAssociated);
        
        if (hudController.playerAssociated.isCoopPlayer)
        {
            hudController.playerAssociated.playerUICamera.cullingMask = LayerMask.GetMask("Water", "UiWorld");
        }
        else
        {
            hudController.playerAssociated.playerUICamera.cullingMask = LayerMask.GetMask("UI", "UiWorld");
        }
    }

    /// <summary>
    /// Parents the selector to the skill object and zeroes its local position so it sits on that
    /// object's pivot; the scroll, when requested, follows the current row's container.
    /// </summary>
    public void SetSelectorPosition(GameObject skillObject, bool moveScroll)
    {
        selectorGamepad.transform.SetParent(skillObject.transform);
        selectorGamepad.transform.localPosition = Vector3.zero;

        if (moveScroll)
        {
            SetPositionScroll(levelContainers[_currentGamepadPositionRow].GetComponent<RectTransform>());
        }
    }

    /// <summary>
    /// Class-panel counterpart of SetSelectorPosition, working on the class selector and class
    /// content.
    /// </summary>
    public void SetClassSelectorPosition(GameObject skillObject, bool moveScroll)
    {
        selectorClassGamepad.transform.SetParent(skillObject.transform);
        selectorClassGamepad.transform.localPosition = Vector3.zero;

        if (moveScroll)
        {
            SetPositionClassScroll(classLevelContainers[_currentGamepadPositionRow].GetComponent<RectTransform>());
        }
    }

    /// <summary>
    /// Content y is the scroll offset, growing as the list scrolls down. Row 0 snaps to the top,
    /// and the last row adds one row height, truncated to int.
    /// </summary>
    private void SetPositionScroll(RectTransform selectedRectTransform)
    {
        if (_currentGamepadPositionRow == 0)
        {
            contentTransform.anchoredPosition = new Vector2(contentTransform.anchoredPosition.x, 0);
            return;
        }
        
        if (_currentGamepadPositionRow == levelContainers.Count - 1)
        {
            contentTransform.anchoredPosition = new Vector2(contentTransform.anchoredPosition.x, (int)(contentTransform.anchoredPosition.y + selectedRectTransform.rect.height));
            return;
        }
        
        // Example with row height 100, spacing 10 and viewport 350: a row at y -300 ends 400 from
        // the top, past 0 + 350, so the content moves to 0 + 100 + 10 = 110.
        var distanceFromTopToElement = Mathf.Abs(selectedRectTransform.anchoredPosition.y) + selectedRectTransform.rect.height;
        var currentContentPos = contentTransform.anchoredPosition.y;
        var currentContentPosPlusViewport = contentTransform.anchoredPosition.y + scrollRectTransform.rect.height;

        if (distanceFromTopToElement > currentContentPosPlusViewport)
        {
            contentTransform.anchoredPosition = new Vector2(contentTransform.anchoredPosition.x, (int)(contentTransform.anchoredPosition.y + selectedRectTransform.rect.height + contentTransform.GetComponent<VerticalLayoutGroup>().spacing));
        }
        else
        {
            // Scrolling back to the row at y -200 gives |-200 + 110| = 90, which is below the
            // current 110, so the content moves to 90; rows already in view leave the scroll
            // unchanged.
            var distanceFromBottomToElement = Mathf.Abs(selectedRectTransform.anchoredPosition.y + (selectedRectTransform.rect.height + contentTransform.GetComponent<VerticalLayoutGroup>().spacing));
            if (distanceFromBottomToElement < currentContentPos)
            {
                contentTransform.anchoredPosition = new Vector2(contentTransform.anchoredPosition.x, distanceFromBottomToElement);
            }
        }
    }
    
    /// <summary>
    /// Same scrolling as SetPositionScroll, applied to the class content and viewport, with the
    /// last-row check against classLevelContainers.Count.
    /// </summary>
    private void SetPositionClassScroll(RectTransform selectedRectTransform)
    {
        if (_currentGamepadPositionRow == 0)
        {
            classContentTransform.anchoredPosition = new Vector2(classContentTransform.anchoredPosition.x, 0);
            return;
        }
        
        if (_currentGamepadPositionRow == classLevelContainers.Count - 1)
        {
            classContentTransform.anchoredPosition = new Vector2(classContentTransform.anchoredPosition.x, (int)(classContentTransform.anchoredPosition.y + selectedRectTransform.rect.height));
            return;
        }
        
        var distanceFromTopToElement = Mathf.Abs(selectedRectTransform.anchoredPosition.y) + selectedRectTransform.rect.height;
        var currentContentPos = classContentTransform.anchoredPosition.y;
        var currentContentPosPlusViewport = classContentTransform.anchoredPosition.y + classScrollRectTransform.rect.height;

        if (distanceFromTopToElement > currentContentPosPlusViewport)
        {
            classContentTransform.anchoredPosition = new Vector2(classContentTransform.anchoredPosition.x, (int)(classContentTransform.anchoredPosition.y + selectedRectTransform.rect.height + classContentTransform.GetComponent<VerticalLayoutGroup>().spacing));
        }
        else
        {
            var distanceFromBottomToElement = Mathf.Abs(selectedRectTransform.anchoredPosition.y + (selectedRectTransform.rect.height + classContentTransform.GetComponent<VerticalLayoutGroup>().spacing));
            if (distanceFromBottomToElement < currentContentPos)
            {
                classContentTransform.anchoredPosition = new Vector2(classContentTransform.anchoredPosition.x, distanceFromBottomToElement);
            }
        }
    }

    /// <summary>
    /// Called on every enable, so both lists open at the top.
    /// </summary>
    private void ResetScroll()
    {
        contentTransform.anchoredPosition = new Vector2(contentTransform.anchoredPosition.x, 0);
        classContentTransform.anchoredPosition = new Vector2(classContentTransform.anchoredPosition.x, 0);
    }

    /// <summary>
    /// Looks the skill up by id; an unknown id returns early and leaves the previous description in
    /// place. The text comes from the localization key skillName + "_Desc".
    /// </summary>
    public void PopulateOver(int idSkill)
    {
        var descEntry = GameController.databasesController.GetSkillById(idSkill);

        if (descEntry == null)
        {
            return;
        }
        
        descriptionOverText.text = GameStrings.GetUIString(descEntry.skillName + "_Desc");
        // The text object is sized before the hover panel object.
        GameController.Fix_Size_For_Content(descriptionOverText.gameObject);
        GameController.Fix_Size_For_Content(overGameObject);
    }

    /// <summary>
    /// Same as PopulateOver but takes the entry directly, with no lookup.
    /// </summary>
    public void PopulateOverClass(SkillDatabaseEntry skillDatabaseEntry)
    {
        descriptionOverText.text = GameStrings.GetUIString(skillDatabaseEntry.skillName + "_Desc");
        GameController.Fix_Size_For_Content(descriptionOverText.gameObject);
        GameController.Fix_Size_For_Content(overGameObject);
    }
    
    /// <summary>
    /// The panel appears 0.05 s of unscaled time later, through the coroutine below.
    /// </summary>
    public void EnableOver(Transform transformGo, bool unlocked)
    {
        StartCoroutine(DelayToShowOver(transformGo, unlocked)); 
    }

    IEnumerator DelayToShowOver(Transform transformGo, bool unlocked)
    {
        yield return new WaitForSecondsRealtime(0.05f);

        // If skillButton was cleared during the wait, nothing is shown.
        if (skillButton == null)
        {
            yield break;
        }
        
        // The interact hint is shown only for locked skills.
        if (unlocked)
        {
            interactOver.SetActive(false);
        }
        else
        {
            interactOver.SetActive(true);
        }

        // Uses the same option and coop test as OnEnable, but enlarges the hover panel to 1.4.
        if (SaveStateBehaviour.instance.optionsStateSave.gameOptionsSerializable.scaleIndex == 2 &&
            GameController.coopPlayer == null)
        {
            overGameObject.transform.localScale = new Vector3(1.4f, 1.4f, 1.4f);
        }
        else
        {
            overGameObject.transform.localScale = new Vector3(1, 1, 1);
        }
        // Placed at the world position of the given transform, then sized again once it is active.
        overGameObject.transform.position = transformGo.position;
        overGameObject.SetActive(true);

        GameController.Fix_Size_For_Content(descriptionOverText.gameObject);
        GameController.Fix_Size_For_Content(overGameObject);


        // Hides the panel again if skillButton became null during the steps above.
        if (skillButton == null)
        {
            overGameObject.SetActive(false);
        }
    }
    
    /// <summary>
    /// Turns the interact hint back on as its default state and hides the panel.
    /// </summary>
    public void DisableOver()
    {
        interactOver.SetActive(true);
        overGameObject.SetActive(false);
    }

    /// <summary>
    /// WaitForSecondsRealtime ignores Time.timeScale, so the delay still ends when the game's time
    /// is scaled to zero.
    /// </summary>
    IEnumerator CanClickDelay()
    {
        _canClick = false;
        yield return new WaitForSecondsRealtime(0.1f);
        _canClick = true;
        
        if (hudController.playerAssociated != null)
        {
            // A non-coop player gets gamepad bindings only when GameController reports gamepad
            // play; a coop player always gets them.
            if (!hudController.playerAssociated.isCoopPlayer)
            {
                if (GameController.playerIsPlayingWithGamepad)
                {
                    SetGamePadControls();
                }
            }
            else
            {
                SetGamePadControls();
            }
        }
    }
    /// <summary>
    /// Like CloseSkillTree, but it does not give control back or restore the culling mask, and it
    /// cancels any coroutines this component still has running.
    /// </summary>
    public void CloseSkillTreeWithoutRegainControl()
    {
        if (GameController.IsThisPlayerPlayingWithGamepad(hudController.playerAssociated))
        {
            if (currentClassType == ClassType.Default)
            {
                levelContainers[_currentGamepadPositionRow].GetComponent<UIElement_Clickable>().PointerExitGamePad();
                levelContainers[_currentGamepadPositionRow].DeselectSkill(_currentGamepadPositionCol);
            }
            else
            {
                classLevelContainers[_currentGamepadPositionRow].GetComponent<UIElement_Clickable>().PointerExitGamePad();
                classLevelContainers[_currentGamepadPositionRow].DeselectSkill(_currentGamepadPositionCol);
            }
        }
        
        gameObject.SetActive(false);
        hudController.playerAssociated.ResetZoomCharacter(false);
        
        StopAllCoroutines();
    }
}
