/*
 * Runs menu-input navigation of a pause menu and its options sub-screens as a small state machine
 * keyed by _currentState. OnEnable resets to the main screen and, for gamepad players, creates an
 * input action set whose Menu callbacks move a highlighted index, select, adjust values or go
 * back, depending on the state. A single index, _currentPosition, is shared by every screen and
 * indexes whichever element list the current state uses, so it is set back to 0 on screen changes.
 * Public methods such as OpenOptions, ChangeToVideo and GoBackToOptions switch screens, and
 * BackClicked calls some of them too. Move and adjust handlers ignore further input for 0.2 s of
 * real time after each handled event.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.UI;

public class PauseMenuWindow : MonoBehaviour
{
    /// <summary>
    /// Main-screen entries, walked in list order by Up and Down; entry 0 gets the first gamepad
    /// highlight.
    /// </summary>
    public List<UIElement_Clickable> uiElementClickables;
    public GameObject mainOptionsObject;
    public OptionsController optionsController;
    /// <summary>
    /// Entries of the options screen; a UIElement_Clickable on them is optional, so the ?. calls
    /// skip entries without one, but those entries still take up an index.
    /// </summary>
    public List<GameObject> optionsElements;
    public UIElement_Clickable closeButton;
    public GameObject videoOptionsGameObject;
    /// <summary>
    /// Order matters: Left and Right treat index 0 as resolution, 1 as quality and 4 as scale.
    /// </summary>
    public List<GameObject> videoOptionsElements;
    public GameObject soundOptionsGameObject;
    /// <summary>
    /// Entries with a Slider are stepped by 0.1 with Left and Right; entries with a Toggle are
    /// flipped by Select.
    /// </summary>
    public List<GameObject> soundOptionsElements;
    public GameObject languageOptionsGameObject;
    public List<GameObject> languageOptionsElements;
    public GameObject bindingOptionsGameObject;
    /// <summary>
    /// Created in OnEnable only when the player uses a gamepad; OnDisable checks it for null before
    /// unsubscribing.
    /// </summary>
    private GameControlsInputActions _controlsInputActions;
    /// <summary>
    /// Picks which list _currentPosition indexes and what each input does.
    /// </summary>
    public PauseMenuState _currentState;
    /// <summary>
    /// Highlighted index in the current state's list; it must stay below that list's Count.
    /// </summary>
    private int _currentPosition;
    /// <summary>
    /// Cleared for 0.2 s by DelayCanClick after each move or adjust; Select and Back do not check
    /// it.
    /// </summary>
    private bool _canClick;

    private void OnEnable()
    {
        // Mouse players get a visible cursor while the menu is open; OnDisable may hide it again.
        if (!GameController.IsThisPlayerPlayingWithGamepad(GameController.player)){
            Cursor.visible = true;
        }
        _canClick = true;
        _currentState = PauseMenuState.PauseMenu;
        _currentPosition = 0;

        // The Menu callbacks are only hooked up for gamepad players.
        if (GameController.playerIsPlayingWithGamepad)
        {
            _controlsInputActions = new GameControlsInputActions();
            _controlsInputActions.Menu.Up.performed += UpClicked;
            _controlsInputActions.Menu.Down.performed += DownClicked;
            _controlsInputActions.Menu.Select.performed += SelectClicked;
            _controlsInputActions.Menu.Back.performed += BackClicked;
            _controlsInputActions.Menu.Left.performed += LeftClicked;
            _controlsInputActions.Menu.Right.performed += RightClicked;
            _controlsInputActions.Menu.Enable();

            // Highlights the first entry so the gamepad player sees where the selection starts.
            uiElementClickables[_currentPosition].PointerEnterGamePad();
        }
    }

    /// <summary>
    /// On first activation this runs after OnEnable and highlights entry 0 again.
    /// </summary>
    private void Start()
    {
        if (GameController.playerIsPlayingWithGamepad)
        {
            uiElementClickables[_currentPosition].PointerEnterGamePad();
        }
    }

    private void OnDisable()
    {
        _canClick = false;
        
        // Resets both pointer and gamepad hover state, so no entry still looks highlighted when
        // the menu opens next time.
        foreach (var uiElementClickable in uiElementClickables)
        {
            uiElementClickable.OnPointerExit(null);
            uiElementClickable.PointerExitGamePad();   
        }
        
        // Null when the menu was only ever opened without a gamepad.
        if (_controlsInputActions != null)
        {
            _controlsInputActions.Menu.Up.performed -= UpClicked;
            _controlsInputActions.Menu.Down.performed -= DownClicked;
            _controlsInputActions.Menu.Select.performed -= SelectClicked;
            _controlsInputActions.Menu.Back.performed -= BackClicked;
            
            _controlsInputActions.Menu.Disable();
        }

        // Restores normal game speed whenever the menu closes.
        Time.timeScale = 1;

        // Hides the cursor only for a mouse player while the HUD's wackOmole object is active; the
        // null checks come first so && stops before anything null is dereferenced.
        if (GameController.player != null
            && GameController.HUD_Controller_Player.wackOmole != null
            && !(GameController.IsThisPlayerPlayingWithGamepad(GameController.player))
            && GameController.HUD_Controller_Player.wackOmole.gameObject.activeInHierarchy){
            Cursor.visible = false;
        }

    }

    private void UpClicked(InputAction.CallbackContext obj)
    {
        // Ignores input during the cooldown started at the end of the previous move.
        if (!_canClick) return;

        // Drops events from a gamepad that GameController does not report as in use; non-gamepad
        // devices pass this check.
        if (obj.control.device is Gamepad && !GameController.DeviceIsBeingUsed(obj.control.device)) return;
            
        // Each case unhighlights the current entry, moves up with wraparound, then highlights the
        // new one; with 4 entries, Up from index 0 goes to 3.
        switch (_currentState)
        {
            case PauseMenuState.PauseMenu:
                uiElementClickables[_currentPosition].PointerExitGamePad();
                
                if (_currentPosition == 0)
                {
                    _currentPosition = uiElementClickables.Count - 1;
                }
                else
                {
                    _currentPosition--;
                }

                uiElementClickables[_currentPosition].PointerEnterGamePad();
                break;
            case PauseMenuState.Options:
                // The ?. skips entries without a UIElement_Clickable, yet they still count as a
                // position.
                optionsElements[_currentPosition].GetComponent<UIElement_Clickable>()?.PointerExitGamePad();
                
                if (_currentPosition == 0)
                {
                    _currentPosition = optionsElements.Count - 1;
                }
                else
                {
                    _currentPosition--;
                }
                
                optionsElements[_currentPosition].GetComponent<UIElement_Clickable>()?.PointerEnterGamePad();
                break;
            case PauseMenuState.VideoOptions:
                videoOptionsElements[_currentPosition].GetComponent<UIElement_Clickable>()?.PointerExitGamePad();
                
                if (_currentPosition == 0)
                {
                    _currentPosition = videoOptionsElements.Count - 1;
                }
                else
                {
                    _currentPosition--;
                }
                
                videoOptionsElements[_currentPosition].GetComponent<UIElement_Clickable>()?.PointerEnterGamePad();
                break;
            case PauseMenuState.SoundOptions:
                soundOptionsElements[_currentPosition].GetComponent<UIElement_Clickable>()?.PointerExitGamePad();
                
                if (_currentPosition == 0)
                {
                    _currentPosition = soundOptionsElements.Count - 1;
                }
                else
                {
                    _currentPosition--;
                }
                
                soundOptionsElements[_currentPosition].GetComponent<UIElement_Clickable>()?.PointerEnterGamePad();
                break;
            case PauseMenuState.LanguageOptions:
                languageOptionsElements[_currentPosition].GetComponent<UIElement_Clickable>()?.PointerExitGamePad();
                
                if (_currentPosition == 0)
                {
                    _currentPosition = languageOptionsElements.Count - 1;
                }
                else
                {
                    _currentPosition--;
                }
                
                languageOptionsElements[_currentPosition].GetComponent<UIElement_Clickable>()?.PointerEnterGamePad();
                break;
        }
        
        // The cooldown starts even when no case matched, for example in BindingOptions.
        StartCoroutine(DelayCanClick());
    }

    private void DownClicked(InputAction.CallbackContext obj)
    {
        if (!_canClick) return;

        if (obj.control.device is Gamepad && !GameController.DeviceIsBeingUsed(obj.control.device)) return;
            
        // Each case mirrors UpClicked in the other direction.
        switch (_currentState)
        {
            case PauseMenuState.PauseMenu:
                uiElementClickables[_currentPosition].PointerExitGamePad();
                
                // Down from the last index wraps to 0; with 4 entries, index 3 goes to 0.
                if (_currentPosition == uiElementClickables.Count - 1)
                {
                    _currentPosition = 0;
                }
                else
                {
                    _currentPosition++;
                }

                uiElementClickables[_currentPosition].PointerEnterGamePad();
                
                break;
            case PauseMenuState.Options:
                optionsElements[_currentPosition].GetComponent<UIElement_Clickable>()?.PointerExitGamePad();
                
                if (_currentPosition == optionsElements.Count - 1)
                {
                    _currentPosition = 0;
                }
                else
                {
                    _currentPosition++;
                }
                
                optionsElements[_currentPosition].GetComponent<UIElement_Clickable>()?.PointerEnterGamePad();
                break;
            case PauseMenuState.VideoOptions:
                videoOptionsElements[_currentPosition].GetComponent<UIElement_Clickable>()?.PointerExitGamePad();
                
                if (_currentPosition == videoOptionsElements.Count - 1)
                {
                    _currentPosition = 0;
                }
                else
                {
                    _currentPosition++;
                }
                
                videoOptionsElements[_currentPosition].GetComponent<UIElement_Clickable>()?.PointerEnterGamePad();
                break;
            case PauseMenuState.SoundOptions:
                soundOptionsElements[_currentPosition].GetComponent<UIElement_Clickable>()?.PointerExitGamePad();
                
                if (_currentPosition == soundOptionsElements.Count - 1)
                {
                    _currentPosition = 0;
                }
                else
                {
                    _currentPosition++;
                }
                
                soundOptionsElements[_currentPosition].GetComponent<UIElement_Clickable>()?.PointerEnterGamePad();
                break;
            case PauseMenuState.LanguageOptions:
                languageOptionsElements[_currentPosition].GetComponent<UIElement_Clickable>()?.PointerExitGamePad();
                
                if (_currentPosition == languageOptionsElements.Count - 1)
                {
                    _currentPosition = 0;
                }
                else
                {
                    _currentPosition++;
                }
                
                languageOptionsElements[_currentPosition].GetComponent<UIElement_Clickable>()?.PointerEnterGamePad();
                break;
        }

        // Starts the cooldown whatever the state, as in UpClicked.
        StartCoroutine(DelayCanClick());
    }

    private void SelectClicked(InputAction.CallbackContext obj)
    {
        // Select has no cooldown check, unlike the move handlers.
        if (obj.control.device is Gamepad && !GameController.DeviceIsBeingUsed(obj.control.device)) return;
        
        switch (_currentState)
        {
            case PauseMenuState.PauseMenu:
                // Presses the highlighted entry; whatever the press triggers runs before the state
                // change below.
                uiElementClickables[_currentPosition].PointerDownGamePad();

                // The options entry is found by its GameObject name containing "Options", so
                // renaming that object changes which press opens the options list.
                var pressedOptions = uiElementClickables[_currentPosition].name.Contains("Options");
                // The position is reset for every main-screen selection, not only for Options.
                _currentPosition = 0;
                
                if (pressedOptions)
                {
                    _currentState = PauseMenuState.Options;
                    // Highlights the first options entry, because the position was just reset to
                    // 0.
                    optionsElements[_currentPosition].GetComponent<UIElement_Clickable>()?.PointerEnterGamePad();
                }
                break;
            
            case PauseMenuState.Options:
                // Options entries act through their own press handling; the sub-screen switch is
                // left to ChangeToVideo and the similar methods.
                optionsElements[_currentPosition].GetComponent<UIElement_Clickable>()?.PointerDownGamePad();

                break;
            
            case PauseMenuState.VideoOptions:
                // Sub-screen entries with a Toggle flip isOn and pass the new value to
                // onValueChanged listeners; entries without a Toggle ignore Select.
                var toggle = videoOptionsElements[_currentPosition].GetComponent<Toggle>();

                if (toggle != null)
                {
                    toggle.isOn = !toggle.isOn;
                    toggle.onValueChanged?.Invoke(toggle.isOn);
                }
                break;
            
            case PauseMenuState.SoundOptions:
                var toggle1 = soundOptionsElements[_currentPosition].GetComponent<Toggle>();
                
                if (toggle1 != null)
                {
                    toggle1.isOn = !toggle1.isOn;
                    toggle1.onValueChanged?.Invoke(toggle1.isOn);
                }
                break;
            
            case PauseMenuState.LanguageOptions:
                var toggle2 = languageOptionsElements[_currentPosition].GetComponent<Toggle>();
                
                if (toggle2 != null)
                {
                    toggle2.isOn = !toggle2.isOn;
                    toggle2.onValueChanged?.Invoke(toggle2.isOn);
                }
                break;
        } 
    }

    public void BackClicked(InputAction.CallbackContext obj)
    {
        if (obj.control.device is Gamepad && !GameController.DeviceIsBeingUsed(obj.control.device)) return;

        switch (_currentState)
        {
            case PauseMenuState.PauseMenu:
                // Back on the main screen hands control to GameController's PauseGame.
                GameController.gameControllerBehaviour.PauseGame();
                break;
            case PauseMenuState.Options:
                // Leaves the options list for the main screen; each sub-screen case below hides
                // its own object and returns to the options list.
                CloseOptionsWithGamepad();
                break;
            case PauseMenuState.VideoOptions:
                videoOptionsGameObject.SetActive(false);
                GoBackToOptions();
                break;
            case PauseMenuState.SoundOptions:
                soundOptionsGameObject.SetActive(false);
                GoBackToOptions();
                break;
            case PauseMenuState.LanguageOptions:
                languageOptionsGameObject.SetActive(false);
                GoBackToOptions();
                break;
            case PauseMenuState.BindingOptions:
                // Bindings hide their own object here because GoBackToOptions does not touch
                // bindingOptionsGameObject.
                bindingOptionsGameObject.SetActive(false);
                GoBackToOptions();
                break;
        }
    }

    private void RightClicked(InputAction.CallbackContext obj)
    {
        // Uses the same cooldown and device checks as the Up and Down handlers.
        if (!_canClick) return;

        if (obj.control.device is Gamepad && !GameController.DeviceIsBeingUsed(obj.control.device)) return;
        
        switch (_currentState)
        {
            // Positions 0, 1 and 4 map to resolution, quality and scale; other video positions
            // ignore Right.
            case PauseMenuState.VideoOptions:
                if (_currentPosition == 0)
                {
                    optionsController.NextResolution();
                }
                else if (_currentPosition == 1)
                {
                    optionsController.NextQuality();
                }
                else if (_currentPosition == 4)
                {
                    optionsController.NextScale();
                }
                break;
            case PauseMenuState.SoundOptions: 
                // Unity's Slider clamps its value to its range, so with a maximum of 1 a value of
                // 0.95 stepped up becomes 1.
                var slider = soundOptionsElements[_currentPosition].GetComponent<Slider>();

                if (slider)
                {
                    slider.value += .1f;
                }
                break;
        }
        
        // The cooldown starts in every state, including states this switch has no case for.
        StartCoroutine(DelayCanClick());
    }

    private void LeftClicked(InputAction.CallbackContext obj)
    {
        if (!_canClick) return;

        if (obj.control.device is Gamepad && !GameController.DeviceIsBeingUsed(obj.control.device)) return;
        
        switch (_currentState)
        {
            // Mirrors RightClicked, calling the Previous methods for the same positions 0, 1 and
            // 4.
            case PauseMenuState.VideoOptions:
                if (_currentPosition == 0)
                {
                    optionsController.PreviousResolution();
                }
                else if (_currentPosition == 1)
                {
                    optionsController.PreviousQuality();
                }
                else if (_currentPosition == 4)
                {
                    optionsController.PreviousScale();
                }
                break;
            case PauseMenuState.SoundOptions: 
                // Steps the slider down by 0.1; at a minimum of 0, a value of 0.05 becomes 0.
                var slider = soundOptionsElements[_currentPosition].GetComponent<Slider>();

                if (slider)
                {
                    slider.value -= .1f;
                }
                break;
        }
        
        StartCoroutine(DelayCanClick());
    }

    /// <summary>
    /// Hides the video, sound and language screens, returns to the options list at entry 0 and, for
    /// gamepad players, moves the highlight there and clears video and sound highlights.
    /// </summary>
    public void GoBackToOptions(){
        videoOptionsGameObject.SetActive(false);
        soundOptionsGameObject.SetActive(false);
        languageOptionsGameObject.SetActive(false);
        
        _currentState = PauseMenuState.Options;
        _currentPosition = 0;
        mainOptionsObject.SetActive(true);

        if (GameController.IsThisPlayerPlayingWithGamepad(GameController.player))
        {
            // There is no ?. here, so options entry 0 must have a UIElement_Clickable.
            optionsElements[_currentPosition].GetComponent<UIElement_Clickable>().PointerEnterGamePad();
            
            foreach (var vo in videoOptionsElements)
            {
                vo.GetComponent<UIElement_Clickable>()?.PointerExitGamePad();
            }
            
            foreach (var so in soundOptionsElements)
            {
                so.GetComponent<UIElement_Clickable>()?.PointerExitGamePad();
            }
        }
    }

    /// <summary>
    /// Called by BackClicked in the Options state; for gamepad players it presses closeButton and
    /// then highlights main entry 0.
    /// </summary>
    public void CloseOptionsWithGamepad()
    {
        _currentState = PauseMenuState.PauseMenu;
        _currentPosition = 0;

        if (GameController.playerIsPlayingWithGamepad)
        {
            closeButton.PointerDownGamePad();
            uiElementClickables[_currentPosition].PointerEnterGamePad();
        }

        // Video and sound highlights are cleared whatever the input device.
        foreach (var vo in videoOptionsElements)
        {
            vo.GetComponent<UIElement_Clickable>()?.PointerExitGamePad();
        }
            
        foreach (var so in soundOptionsElements)
        {
            so.GetComponent<UIElement_Clickable>()?.PointerExitGamePad();
        }
    }

    /// <summary>
    /// Deactivates the optionsController object and returns to the main screen; highlights are
    /// cleared only for gamepad players.
    /// </summary>
    public void CloseOptions()
    {
        optionsController.gameObject.SetActive(false);
        
        _currentState = PauseMenuState.PauseMenu;
        _currentPosition = 0;
        
        if (GameController.playerIsPlayingWithGamepad)
        {
            foreach (var vo in videoOptionsElements)
            {
                vo.GetComponent<UIElement_Clickable>()?.PointerExitGamePad();
            }
            
            foreach (var so in soundOptionsElements)
            {
                so.GetComponent<UIElement_Clickable>()?.PointerExitGamePad();
            }
        }
    }

    /// <summary>
    /// The position is reset only for gamepad players; otherwise _currentPosition keeps its
    /// previous value.
    /// </summary>
    public void OpenOptions()
    {
        _currentState = PauseMenuState.Options;

        if (GameController.IsThisPlayerPlayingWithGamepad(GameController.player))
        {
            _currentPosition = 0;
            // There is no ?. here, so options entry 0 must have a UIElement_Clickable.
            optionsElements[_currentPosition].GetComponent<UIElement_Clickable>().PointerEnterGamePad();
        }
    }

    /// <summary>
    /// Highlights video entry 0 whatever the input device, and skips it if the entry has no
    /// UIElement_Clickable; sound and language below work the same way.
    /// </summary>
    public void ChangeToVideo()
    {
        _currentState = PauseMenuState.VideoOptions;
        _currentPosition = 0;
        videoOptionsElements[_currentPosition].GetComponent<UIElement_Clickable>()?.PointerEnterGamePad();
    }

    public void ChangeToSound()
    {
        _currentState = PauseMenuState.SoundOptions;
        _currentPosition = 0;
        soundOptionsElements[_currentPosition].GetComponent<UIElement_Clickable>()?.PointerEnterGamePad();
    }
    
    public void ChangeToLanguage()
    {
        _currentState = PauseMenuState.LanguageOptions;
        _currentPosition = 0;
        languageOptionsElements[_currentPosition].GetComponent<UIElement_Clickable>()?.PointerEnterGamePad();
    }
    
    /// <summary>
    /// No entry is highlighted, and Up, Down, Left, Right and Select have no case for this state,
    /// so only Back does anything here.
    /// </summary>
    public void ChangeToBinding()
    {
        _currentState = PauseMenuState.BindingOptions;
        _currentPosition = 0;
    }

    /// <summary>
    /// Blocks the move and adjust handlers for 0.2 s after each handled event.
    /// </summary>
    private System.Collections.IEnumerator DelayCanClick()
    {
        _canClick = false;
        // A real-time wait keeps counting even when Time.timeScale is 0, which a scaled wait would
        // not.
        yield return new WaitForSecondsRealtime(.2f);
        _canClick = true;
    }
}
