/*
 * Runs a main menu popup, such as the patch notes, that the Select input or a button closes.
 * Shortly after Start, it claims its menu state in MainMenuController. It accepts Select only
 * after one second, and only while that state is still current. Closing either opens the next
 * popup in the chain under the PatchNotes state or returns the menu to its Menu state; it then
 * plays a click and disables this object.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.InputSystem;

public class PopupsOnMenu : MonoBehaviour
{
    bool _canClick;
    public MenuState menuState;

    public GameObject nextPopup;
    public PlayerInput playerInput;

    public GameObject ConfettiFX; 
    
    InputAction _selectAction;

    private void Start()
    {
        // Both steps are delayed with Invoke: the menu state is set after 0.1 seconds, and Select
        // is accepted only after 1 second.
        Invoke(nameof(ChangeState), 0.1f);
        Invoke(nameof(CanClickOnStartDelay), 1f);

        _selectAction = playerInput.actions.FirstOrDefault(x => x.name.Equals("Select"));
        if (_selectAction != null)
        {
            _selectAction.performed += SelectClicked;
        }
    }

    private void OnEnable()
    {
        if (menuState == MenuState.PatchNotes)
        {
            // Only the second dot-separated part of Application.version is compared and stored as
            // lastVersion, so a change in that part triggers the patch popup once. For example,
            // 1.4.2 stores 4. The version string must contain at least one dot.
            var currentVersion = Application.version.Split('.')[1];
            if (!SaveStateBehaviour.instance.optionsStateSave.gameOptionsSerializable.lastVersion.Equals(currentVersion))
            {
                SaveStateBehaviour.instance.optionsStateSave.gameOptionsSerializable.lastVersion = currentVersion;
                SaveStateBehaviour.instance.SaveOptionsState();
                MainMenuController.instance.StartWithPatchPopup();
            }
        }
    }

    void ChangeState()
    {
        MainMenuController.instance.currentState = menuState;
    }

    void CanClickOnStartDelay()
    {
        _canClick = true;
    }
    
    void SelectClicked(InputAction.CallbackContext obj)
    {
        if (!_canClick) return;
        // A Select press is ignored while another menu state is active, for example while a
        // following popup is open.
        if (MainMenuController.instance.currentState != menuState) return;
        Close();
    }
    
    public void Close()
    {
        if (nextPopup != null)
        {
            MainMenuController.instance.currentState = MenuState.PatchNotes;
            nextPopup.SetActive(true);
        }
        else
        {
            MainMenuController.instance.currentState = MenuState.Menu;
            if (GameController.playerIsPlayingWithGamepad)
            {
                // With a gamepad, the first menu element gets the highlight, so there is a visible
                // selection after the popup closes.
                MainMenuController.instance.menuElements[0].PointerEnterGamePad();
            }
        }
        
        SoundsController.Instance.PlayClick();
        // The handler is removed before the object is disabled, so later Select presses no longer
        // reach the closed popup. Start adds it, and Start runs only once per object.
        if (_selectAction != null)
        {
            _selectAction.performed -= SelectClicked;
        }
        gameObject.SetActive(false);
        if (ConfettiFX != null)
        {
            ConfettiFX.SetActive(true);
        }
    }
}
