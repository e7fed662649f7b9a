/*
 * Drives the main menu as a single component. The currentState value picks which list of UI
 * elements the directional, select and back handlers act on, and the shared _currentPosition
 * indexes into that list. Up and Down wrap through the current list, Left and Right adjust video,
 * sound or game-mode entries, and Select and Back move between states while switching highlights
 * with PointerEnterGamePad and PointerExitGamePad. Every handler first checks _canClick, which is
 * false until one second after Start and then for 0.2 seconds after each handled press. Device
 * changes from the Input System or from PlayerInput callbacks go through OnDeviceChange, which
 * swaps the rebind panels, resets the cursor, informs GameController and raises OnDeviceChanged.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using MyBox;
using TMPro;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.Serialization;
using UnityEngine.UI;

/// <summary>
/// Awake keeps the first instance in the static instance field and destroys the GameObject of any
/// later copy.
/// </summary>
public class MainMenuController : MonoBehaviour
{
    /// <summary>
    /// Signature of OnDeviceChanged; the flag is true when the active control scheme is named
    /// "Gamepad".
    /// </summary>
    public delegate void OnDeviceChangedListenerHandler(bool playingWithGamepad);

    /// <summary>
    /// Raised at the end of each OnDeviceChange call, after the rebind panels and highlights have
    /// been updated.
    /// </summary>
    public event OnDeviceChangedListenerHandler OnDeviceChanged;

    /// <summary>
    /// Handed to GameController.options in Start; the separate optionsController field below is the
    /// one this class shows, hides and sends Left/Right video changes to.
    /// </summary>
    public OptionsController _optionsController;
    public TextMeshProUGUI versionAndFps;
    public ButtonMenu buttonMenu;

    /// <summary>
    /// Selects the branch each input handler takes; a state with no case in a handler, such as
    /// Loading, makes that press do nothing there.
    /// </summary>
    public MenuState currentState;
    public GameObject socialButtonsLayout;

    /// <summary>
    /// Entries in vertical order; SelectClicked tells the "Options" and "NewGame" entries apart by
    /// GameObject name, so those names must match exactly.
    /// </summary>
    [Header("Menu Elements")]
    [Space(10)]
    public List<UIElement_Clickable> menuElements;
    /// <summary>
    /// Each entry needs a SaveSlot component for DeleteSaveFile to read; the cursor wraps through
    /// them in the SaveSlots state.
    /// </summary>
    [Header("Save Slots Elements")]
    [Space(10)] public List<UIElement_Clickable> saveSlotsElements;
    /// <summary>
    /// Pressed by Select in ConfirmationDelete, while cancelDelete is pressed by Back in that
    /// state.
    /// </summary>
    public UIElement_Clickable confirmDelete;
    public UIElement_Clickable cancelDelete;

    /// <summary>
    /// Told to stop switching control schemes by itself once a save slot is selected with Select.
    /// </summary>
    public PlayerInput menuInput;

    /// <summary>
    /// One index shared by every list. Each state change resets it, mostly to 0, so it stays inside
    /// the list the new state uses. Example: with 5 menu entries, Up at 0 gives 4 and Down at 4
    /// gives 0.
    /// </summary>
    public int _currentPosition;

    /// <summary>
    /// Input gate read at the top of each handler; CanClickOnStartDelay sets it and CanClickDelay
    /// clears it for 0.2 seconds.
    /// </summary>
    private bool _canClick;

    [Separator("Rebind Objects", false)]
    public GameObject rebindKeyboard;
    public GameObject rebindGamepad;

    /// <summary>
    /// Set in Awake by the first copy; later copies see it non-null and destroy themselves.
    /// </summary>
    public static MainMenuController instance;

    [Space(10)] 
    [Header("Options Elements")]
    public GameObject mainOptionsObject;
    public OptionsController optionsController;
    /// <summary>
    /// Entries without a UIElement_Clickable still take a cursor position but get no highlight,
    /// because those calls go through ?. checks.
    /// </summary>
    public List<GameObject> optionsElements;
    public UIElement_Clickable closeButton;
    public GameObject videoOptionsGameObject;
    /// <summary>
    /// Left and Right act only at positions 0, 1 and 4 (resolution, quality, scale); Select flips
    /// any entry that has a Toggle.
    /// </summary>
    public List<GameObject> videoOptionsElements;
    public GameObject soundOptionsGameObject;
    /// <summary>
    /// Left and Right step a Slider on the entry by 0.1; Select flips a Toggle.
    /// </summary>
    public List<GameObject> soundOptionsElements;
    public GameObject languageOptionsGameObject;
    public List<UIElement_Clickable> languageOptionsElements;
    public GameObject bindingOptionsGameObject;

    private float _idleTimer;

    [Separator("Popups", false)]
    public GameObject skinPopup;
    public GameObject patchPopup;
    /// <summary>
    /// Select in TutorialPopup starts with tutorials, while the first link handler starts without
    /// them; both then move to Loading.
    /// </summary>
    public MenuTutorialPopup menuTutorialPopup;

    [Separator("Game Mode Picker", false)]
    public List<UIElement_Clickable> gameModes;
    /// <summary>
    /// While true, Left and Right at position 1 return early, so the cursor can't leave the middle
    /// mode and no cooldown starts.
    /// </summary>
    public bool gameModesLocked;
    /// <summary>
    /// Hidden when the picker opens and shown again by BackGameModes.
    /// </summary>
    public List<GameObject> objectsBackgroundGameModes;

    /// <summary>
    /// Used by the device-change paths started from Awake and OnInputDeviceChange; OnDeviceChange
    /// itself works on whatever PlayerInput it receives.
    /// </summary>
    public PlayerInput menuPlayerInput;

    private void Awake()
    {
        // A later copy removes its own GameObject and returns before subscribing, so only the kept
        // instance handles device events.
        if (instance != null)
        {
            Destroy(gameObject);
            return;
        }

        // Changes the global Unity logger's filter, not just this component's output, so messages
        // below the Error level are dropped from then on.
        Debug.unityLogger.filterLogType = LogType.Error;

        // Removed again in OnDisable; removing a handler that was never added does nothing, so a
        // destroyed duplicate's OnDisable has no effect there.
        InputSystem.onDeviceChange += OnInputDeviceChange;

        // A gamepad already connected at startup is selected half a second later rather than
        // during Awake.
        if (InputSystem.devices.FirstOrDefault(x => x is Gamepad) != null)
        {
            Invoke(nameof(SwitchToGamepad), 0.5f);
        }

        instance = this;
    }

    /// <summary>
    /// Switches the menu PlayerInput to each connected gamepad in turn and runs OnDeviceChange for
    /// each one, so with two pads the last one enumerated ends up active.
    /// </summary>
    private void SwitchToGamepad()
    {
        foreach (var gamepad in InputSystem.devices.OfType<Gamepad>())
        {
            menuPlayerInput.SwitchCurrentControlScheme(gamepad);
            OnDeviceChange(menuPlayerInput);
        }
    }

    /// <summary>
    /// Only an added or reconnected gamepad causes a switch; removals and other device kinds are
    /// ignored here, and loss is handled in OnDeviceLost.
    /// </summary>
    private void OnInputDeviceChange(InputDevice device, InputDeviceChange change)
    {
        if (change == InputDeviceChange.Added || change == InputDeviceChange.Reconnected)
        {
            if (device is Gamepad)
            {
                menuPlayerInput.SwitchCurrentControlScheme(device);
                OnDeviceChange(menuPlayerInput);
            }
        }
        
    }

    /// <summary>
    /// Starts the additive load of the Controllers scene as a coroutine on this component.
    /// </summary>
    private void LoadSceneControllers()
    {
        StartCoroutine(LoadControllersAsync());
    }

    private void Start()
    {
        // Save slots load at 0.8 seconds and input opens at 1 second, so no handler acts before
        // the slots are filled.
        _canClick = false;
        Invoke(nameof(LoadSaveSlots),0.8f);
        Invoke(nameof(CanClickOnStartDelay),1f);
       
        currentState = MenuState.Menu;

        _currentPosition = 0;

        // Publishes the options controller through a static field on GameController.
        GameController.options = _optionsController;

        versionAndFps.text = GameStrings.GetUIString("MainMenu_Version") + ": " + Application.version;

        // The deserialization runs as a coroutine on this component, so StopAllCoroutines in
        // OnDisable stops it as well.
        if (SaveStateBehaviour.instance != null)
        {
            StartCoroutine(SaveStateBehaviour.instance.DeserializeGameStateSave());
        }
    }
    
    /// <summary>
    /// Runs 0.8 seconds after Start; once the slots are loaded, the unlock state decides whether
    /// game modes 0 and 2 are enabled.
    /// </summary>
    private void LoadSaveSlots()
    {
        SaveStateBehaviour.instance.LoadSaveSlots();
        if (SaveStateBehaviour.instance.GameModesUnlocked())
        {
            GameModesUnlocked();
        }
        else
        {
            GameModesLocked();
        }
    }


    private void CanClickOnStartDelay()
    {
        _canClick = true;
    }

    public void OnDeviceChange(PlayerInput playerInput)
    {
        // Gamepad or keyboard is decided only by the scheme name "Gamepad"; any other scheme name
        // takes the keyboard branch.
        var isGamepad = playerInput.currentControlScheme.Equals("Gamepad");

        GameController.PlayerIsPlayingWithGamepad(isGamepad, playerInput);
        if (isGamepad)
        {
            // The cursor is reset first, so the Menu case clears every entry and then highlights
            // entry 0.
            _currentPosition = 0;
            rebindKeyboard.SetActive(false);
            rebindGamepad.SetActive(true);
            switch (currentState)
            {
                case MenuState.Menu:
                    foreach (var uiElementClickable in this.menuElements)
                    {
                        uiElementClickable.PointerExitGamePad();
                    }
                    this.menuElements[this._currentPosition].PointerEnterGamePad();
                    break;
                case MenuState.Options:
                    _currentPosition = 0;
                    break;
            }

            if (SaveStateBehaviour.instance != null)
            {
                // Records the first device paired with this PlayerInput for the save behaviour;
                // the keyboard branch sets it back to null.
                SaveStateBehaviour.instance.deviceFromMenu = playerInput.devices[0];
            }
            // Sets _canClick to true one second later; it doesn't clear it first.
            Invoke(nameof(CanClickOnStartDelay),1f);
        }
        else
        {
            if (SaveStateBehaviour.instance != null)
            {
                SaveStateBehaviour.instance.deviceFromMenu = null;
            }
            rebindKeyboard.SetActive(true);
            rebindGamepad.SetActive(false);
            switch (currentState)
            {
                case MenuState.Menu:
                    // Clears the highlight at the old position before the reset to 0 below, so no
                    // entry stays highlighted after the switch to keyboard.
                    this.menuElements[this._currentPosition].PointerExitGamePad();
                    break;
                case MenuState.Options:
                    break;
            }

            _currentPosition = 0;
        }

        this.OnDeviceChanged?.Invoke(isGamepad);
    }

    public void OnDeviceLost(PlayerInput playerInput)
    {
        // Acts only when the first paired device is a gamepad; switching to the scheme named
        // "Keyboard" makes OnDeviceChange take its keyboard branch.
        if (playerInput.devices[0] is Gamepad)
        {
            playerInput.SwitchCurrentControlScheme("Keyboard");
            OnDeviceChange(playerInput);
            GameController.PlayerIsPlayingWithGamepad(false, playerInput);
        }
    }

    void UpdateTextFps()
    {
        // The frame rate is the reciprocal of the unscaled frame time, truncated to an int: 0.016
        // s gives 62.5, shown as 62.
        this.versionAndFps.text = GameStrings.GetUIString("MainMenu_Version") + ": " + Application.version + "  -  " + ((int)(1 / Time.unscaledDeltaTime)).ToString() + " " + GameStrings.GetUIString("MainMenu_FPS");
    }

    //Methods for OptionsUI
    public void OpenOptions()
    {
        // OpenOptions and CloseOptions only toggle the options object and the state; unlike
        // CloseOptionsWithGamepad, they don't move the cursor or any highlight.
        this.optionsController.gameObject.SetActive(true);
        this.currentState = MenuState.Options;
    }

    public void CloseOptions()
    {
        this.optionsController.gameObject.SetActive(false);
        this.currentState = MenuState.Menu;
    }

    
    public void ChangeToVideo()
    {
        // Each ChangeTo method sets its state and resets the cursor to 0. The first entry is
        // highlighted only in gamepad mode, and ChangeToBinding highlights nothing.
        this.currentState = MenuState.VideoOptions;
        this._currentPosition = 0;
        
        if (GameController.playerIsPlayingWithGamepad)
        {
            this.videoOptionsElements[this._currentPosition].GetComponent<UIElement_Clickable>()?.PointerEnterGamePad();
        }
    }
    public void ChangeToSound()
    {
        this.currentState = MenuState.SoundOptions;
        this._currentPosition = 0;
        
        if (GameController.playerIsPlayingWithGamepad)
        {
            this.soundOptionsElements[this._currentPosition].GetComponent<UIElement_Clickable>()?.PointerEnterGamePad();
        }
    }
    public void ChangeToLanguage()
    {
        this.currentState = MenuState.LanguageOptions;
        this._currentPosition = 0;
        
        if (GameController.playerIsPlayingWithGamepad)
        {
            this.languageOptionsElements[_currentPosition].GetComponent<UIElement_Clickable>()?.PointerEnterGamePad();
        }
    }
    public void ChangeToBinding()
    {
        this.currentState = MenuState.BindingOptions;
        this._currentPosition = 0;
    }

    //popups for start
    public void StartWithSkinPopup()
    {
        skinPopup.SetActive(true);
    }
    public void StartWithPatchPopup()
    {
        patchPopup.SetActive(true);
    }

    // movement stuff
    public void UpClicked()
    {
        // Each branch below clears the highlight at the old index, moves up one with wrap to the
        // last entry, and highlights the new one. Example: with 4 entries, 0 goes to 3.
        if (!_canClick)
        {
            return;
        }

        switch (currentState)
        {
            case MenuState.Menu:
                this.menuElements[this._currentPosition].PointerExitGamePad();
                if (_currentPosition == 0)
                    _currentPosition = menuElements.Count - 1;
                else
                    _currentPosition--;
                this.menuElements[this._currentPosition].PointerEnterGamePad();
                break;
            case MenuState.Options:
                // The index also moves over entries that have no UIElement_Clickable; they just
                // stay unhighlighted.
                optionsElements[_currentPosition].GetComponent<UIElement_Clickable>()?.PointerExitGamePad();

                if (_currentPosition == 0)
                    _currentPosition = optionsElements.Count - 1;
                else
                    _currentPosition--;
                optionsElements[_currentPosition].GetComponent<UIElement_Clickable>()?.PointerEnterGamePad();

                break;
            
            case MenuState.VideoOptions:
                videoOptionsElements[_currentPosition].GetComponent<UIElement_Clickable>()?.PointerExitGamePad();
                if (_currentPosition == 0)
                    _currentPosition = videoOptionsElements.Count - 1;
                else
                    _currentPosition--;
                videoOptionsElements[_currentPosition].GetComponent<UIElement_Clickable>()?.PointerEnterGamePad();
                break;
            case MenuState.SoundOptions:
                soundOptionsElements[_currentPosition].GetComponent<UIElement_Clickable>()?.PointerExitGamePad();
                if (_currentPosition == 0)
                    _currentPosition = soundOptionsElements.Count - 1;
                else
                    _currentPosition--;
                soundOptionsElements[_currentPosition].GetComponent<UIElement_Clickable>()?.PointerEnterGamePad();
                break;
            case MenuState.LanguageOptions:
                languageOptionsElements[_currentPosition].GetComponent<UIElement_Clickable>()?.PointerExitGamePad();
                if (_currentPosition == 0)
                    _currentPosition = languageOptionsElements.Count - 1;
                else
                    _currentPosition--;
                languageOptionsElements[_currentPosition].GetComponent<UIElement_Clickable>()?.PointerEnterGamePad();
                break;
            case MenuState.SaveSlots:
                saveSlotsElements[_currentPosition].PointerExitGamePad();
                if (_currentPosition == 0)
                    _currentPosition = saveSlotsElements.Count - 1;
                else
                    _currentPosition--;
                saveSlotsElements[_currentPosition].PointerEnterGamePad();
                break;
          
        }

        // The cooldown starts after any pass through the switch, even in a state with no case
        // here, such as GameModePicker.
        StartCoroutine(CanClickDelay());
    }

    public void DownClicked()
    {
        if (!_canClick)
        {
            return;
        }

        switch (currentState)
        {
            case MenuState.Menu:
                this.menuElements[this._currentPosition].PointerExitGamePad();
                // Down wraps from the last index back to 0; with 3 save slots, 2 goes to 0.
                if (_currentPosition == this.menuElements.Count - 1)
                    _currentPosition = 0;
                else
                    _currentPosition++;
                this.menuElements[this._currentPosition].PointerEnterGamePad();
                break;
            case MenuState.Options:
                this.optionsElements[_currentPosition].GetComponent<UIElement_Clickable>()?.PointerExitGamePad();
                if (_currentPosition == optionsElements.Count - 1)
                    _currentPosition = 0;
                else
                    _currentPosition++;
                optionsElements[_currentPosition].GetComponent<UIElement_Clickable>()?.PointerEnterGamePad();

                break;
           
            case MenuState.VideoOptions:
                videoOptionsElements[_currentPosition].GetComponent<UIElement_Clickable>()?.PointerExitGamePad();
                if (_currentPosition == videoOptionsElements.Count - 1)
                    _currentPosition = 0;
                else
                    _currentPosition++;

                videoOptionsElements[_currentPosition].GetComponent<UIElement_Clickable>()?.PointerEnterGamePad();
                break;
            case MenuState.SoundOptions:
                soundOptionsElements[_currentPosition].GetComponent<UIElement_Clickable>()?.PointerExitGamePad();
                if (_currentPosition == soundOptionsElements.Count - 1)
                    _currentPosition = 0;
                else
                    _currentPosition++;

                soundOptionsElements[_currentPosition].GetComponent<UIElement_Clickable>()?.PointerEnterGamePad();
                break;
            case MenuState.LanguageOptions:
                languageOptionsElements[_currentPosition].GetComponent<UIElement_Clickable>()?.PointerExitGamePad();
                if (_currentPosition == languageOptionsElements.Count - 1)
                    _currentPosition = 0;
                else
                    _currentPosition++;

                languageOptionsElements[_currentPosition].GetComponent<UIElement_Clickable>()?.PointerEnterGamePad();
                break;
            case MenuState.SaveSlots:
                saveSlotsElements[_currentPosition].PointerExitGamePad();
                if (_currentPosition == saveSlotsElements.Count - 1)
                    _currentPosition = 0;
                else
                    _currentPosition++;
                
                saveSlotsElements[_currentPosition].PointerEnterGamePad();
                break;
        }

        StartCoroutine(CanClickDelay());
    }

    public void LeftClicked()
    {
        if (!_canClick)
        {
            return;
        }
        switch (currentState)
        {
            case MenuState.VideoOptions:

                // Only positions 0, 1 and 4 have a selector; at any other video position Left does
                // nothing but still starts the cooldown.
                switch (_currentPosition)
                {
                    case 0:
                        this.optionsController.PreviousResolution();
                        break;
                    case 1:
                        this.optionsController.PreviousQuality();
                        break;
                    case 4:
                        this.optionsController.PreviousScale();
                        break;
                }

                break;
            case MenuState.SoundOptions:
                // Each press moves 0.1; Unity's Slider clamps its value to its range, so on a 0 to
                // 1 slider 0.05 becomes 0.
                var slider = soundOptionsElements[_currentPosition].GetComponent<Slider>();
                if (slider)
                {
                    slider.value -= 0.1f;
                }

                break;
            case MenuState.GameModePicker:
                // At the middle mode while locked, the press ends here without starting the
                // cooldown.
                if (_currentPosition == 1 && gameModesLocked)
                {
                    return;
                }
                
                this.gameModes[this._currentPosition].PointerExitGamePad();
                if (_currentPosition == 0)
                    _currentPosition = gameModes.Count - 1;
                else
                    _currentPosition--;
                this.gameModes[this._currentPosition].PointerEnterGamePad();
                break;
        }

        StartCoroutine(CanClickDelay());
    }

    public void RightClicked()
    {
        if (!_canClick)
        {
            return;
        }
        switch (currentState)
        {
            case MenuState.VideoOptions:

                switch (_currentPosition)
                {
                    case 0:
                        this.optionsController.NextResolution();
                        break;
                    case 1:
                        this.optionsController.NextQuality();
                        break;
                    case 4:
                        this.optionsController.NextScale();
                        break;
                }

                break;
            case MenuState.SoundOptions:
                var slider = soundOptionsElements[_currentPosition].GetComponent<Slider>();
                if (slider)
                {
                    // Same 0.1 step upward: 0.5 becomes 0.6, and values stop at the slider's
                    // maximum.
                    slider.value += 0.1f;
                }

                break;
            case MenuState.GameModePicker:
                // Locked blocks moving right from 1, the one mode that stays reachable.
                if (_currentPosition == 1 && gameModesLocked)
                {
                    return;
                }
                this.gameModes[this._currentPosition].PointerExitGamePad();
                if (_currentPosition == this.gameModes.Count - 1)
                    _currentPosition = 0;
                else
                    _currentPosition++;
                this.gameModes[this._currentPosition].PointerEnterGamePad();
                break;
        }
        StartCoroutine(CanClickDelay());
    }

    public void SelectClicked()
    {
        if (!_canClick)
        {
            return;
        }

        switch (currentState)
        {
            case MenuState.Menu:
                this.menuElements[_currentPosition].PointerExitGamePad();
                // The entry is unhighlighted and pressed first; the name checks below then decide
                // what follows.
                this.menuElements[_currentPosition].PointerDownGamePad();
                if (this.menuElements[_currentPosition].gameObject.name.Equals("Options"))
                {
                    // Entering Options starts at entry 0, which must carry a UIElement_Clickable
                    // because this call has no ?. check.
                    _currentPosition = 0;
                    this.currentState = MenuState.Options;

                    optionsElements[_currentPosition].GetComponent<UIElement_Clickable>().PointerEnterGamePad();
                }
                else if (this.menuElements[_currentPosition].gameObject.name.Equals("NewGame"))
                {
                    // For NewGame only the first slot is highlighted; currentState stays Menu in
                    // this method.
                    _currentPosition = 0;
                    saveSlotsElements[_currentPosition].PointerEnterGamePad();
                }

                // Social buttons are hidden after any menu selection; the SaveSlots Back path and
                // CloseOptionsWithGamepad show them again.
                this.socialButtonsLayout.SetActive(false);


                break;
            case MenuState.Options:
                optionsElements[_currentPosition].GetComponent<UIElement_Clickable>()?.PointerDownGamePad();
                optionsElements[_currentPosition].GetComponent<UIElement_Clickable>()?.PointerExitGamePad();


                break;
            case MenuState.VideoOptions:
                // Select flips a Toggle on the entry; an entry without a Toggle ignores Select.
                var videoToggle = videoOptionsElements[_currentPosition].GetComponent<Toggle>();
                if (videoToggle != null)
                {
                    videoToggle.isOn = !videoToggle.isOn;
                    videoToggle.onValueChanged?.Invoke(videoToggle.isOn);
                }
                break;
            case MenuState.SoundOptions:
                var soundToggle = soundOptionsElements[_currentPosition].GetComponent<Toggle>();
                if (soundToggle != null)
                {
                    soundToggle.isOn = !soundToggle.isOn;
                    soundToggle.onValueChanged?.Invoke(soundToggle.isOn);
                }

                break;
            case MenuState.LanguageOptions:
                languageOptionsElements[_currentPosition].PointerExitGamePad();
                languageOptionsElements[_currentPosition].PointerDownGamePad();

                // Choosing a language returns straight to Options, with entry 0 highlighted if it
                // has a UIElement_Clickable.
                this.currentState = MenuState.Options;
                _currentPosition = 0;
                optionsElements[_currentPosition].GetComponent<UIElement_Clickable>()?.PointerEnterGamePad();
                break;
            
            
            case MenuState.SaveSlots:
                // Once a slot is chosen, the menu PlayerInput no longer switches control schemes
                // by itself.
                menuInput.neverAutoSwitchControlSchemes = true;
                saveSlotsElements[_currentPosition].PointerDownGamePad();
                break;
            case MenuState.ConfirmationDelete:
                // The confirm path resets the cursor to slot 0, while the cancel path in
                // BackClicked keeps the slot that was being deleted.
                confirmDelete.PointerDownGamePad();
                confirmDelete.PointerExitGamePad();
               
                this.currentState = MenuState.SaveSlots;
                saveSlotsElements[_currentPosition].PointerExitGamePad();

                _currentPosition = 0;
                saveSlotsElements[_currentPosition].PointerEnterGamePad();
                break;
            case MenuState.TutorialPopup:
                // Loading has no case in any handler, so after this these handlers leave input
                // unhandled.
                this.menuTutorialPopup.StartWithTutorials();
                this.currentState = MenuState.Loading;
                break;
            
            case MenuState.GameModePicker:
                this.gameModes[this._currentPosition].PointerExitGamePad();
                this.gameModes[this._currentPosition].PointerDownGamePad();
                break;
        }

        StartCoroutine(CanClickDelay());
    }

    public void BackClicked()
    {
        if (!_canClick)
        {
            return;
        }

        switch (currentState)
        {
            case MenuState.Options:

                // Each entry gets both a pointer exit with a null event and a gamepad exit, so
                // neither a mouse hover nor a gamepad highlight remains after leaving the page.
                foreach (var uiElementClickable in optionsElements)
                {
                    uiElementClickable.GetComponent<UIElement_Clickable>()?.OnPointerExit(null);
                    uiElementClickable.GetComponent<UIElement_Clickable>()?.PointerExitGamePad();
                }

                CloseOptionsWithGamepad();

                break;
            case MenuState.VideoOptions:
                foreach (var uiElementClickable in videoOptionsElements)
                {
                    uiElementClickable.GetComponent<UIElement_Clickable>()?.OnPointerExit(null);
                    uiElementClickable.GetComponent<UIElement_Clickable>()?.PointerExitGamePad();
                }
                videoOptionsGameObject.SetActive(false);
                GoBackToOptions();
                break;
            case MenuState.SoundOptions:
                foreach (var uiElementClickable in soundOptionsElements)
                {
                    uiElementClickable.GetComponent<UIElement_Clickable>()?.OnPointerExit(null);
                    uiElementClickable.GetComponent<UIElement_Clickable>()?.PointerExitGamePad();
                }
                soundOptionsGameObject.SetActive(false);
                GoBackToOptions();
                break;
            case MenuState.LanguageOptions:
                foreach (var uiElementClickable in languageOptionsElements)
                {
                    uiElementClickable.GetComponent<UIElement_Clickable>()?.OnPointerExit(null);
                    uiElementClickable.GetComponent<UIElement_Clickable>()?.PointerExitGamePad();
                }
                languageOptionsGameObject.SetActive(false);
                GoBackToOptions();
                break;
            case MenuState.BindingOptions:
                // The binding page has no element list in this class, so only its object is
                // hidden.
                bindingOptionsGameObject.SetActive(false);
                GoBackToOptions();
                break;
            case MenuState.SaveSlots:
                // Back from the slots returns to Menu at entry 0, hides the slot list and shows
                // the main buttons and social buttons again.
                _currentPosition = 0;
                
                if (GameController.playerIsPlayingWithGamepad)
                {
                    this.menuElements[this._currentPosition].PointerEnterGamePad();
                }

                this.currentState = MenuState.Menu;
                buttonMenu.saveSlots.SetActive(false);
                buttonMenu.layoutButtons.SetActive(true);
                socialButtonsLayout.SetActive(true);
                break;
            case MenuState.ConfirmationDelete:
                cancelDelete.PointerDownGamePad();
                cancelDelete.PointerExitGamePad();
                
                this.currentState = MenuState.SaveSlots;
                // Cancel keeps _currentPosition, so the slot that was about to be deleted is
                // highlighted again.
                saveSlotsElements[_currentPosition].PointerEnterGamePad();
                break;
            case MenuState.GameModePicker:
                // The picker exits to SaveSlots at slot 0 after clearing every mode highlight;
                // BackGameModes then hides the picker and restores the background objects.
                this.currentState = MenuState.SaveSlots;
                foreach (var gameMode in gameModes)
                {
                    gameMode.PointerExitGamePad();
                }

                _currentPosition = 0;
                saveSlotsElements[_currentPosition].PointerEnterGamePad();
                BackGameModes();
                break;
        }

        StartCoroutine(CanClickDelay());
    }

    public void CloseOptionsWithGamepad()
    {
        // Resets to Menu at entry 0 and triggers closeButton's gamepad press. The first menu entry
        // is highlighted only in gamepad mode.
        this.currentState = MenuState.Menu;
       
        _currentPosition = 0;

        closeButton.PointerDownGamePad();

        if (GameController.playerIsPlayingWithGamepad)
        {
            menuElements[_currentPosition].PointerEnterGamePad();
        }

        this.socialButtonsLayout.SetActive(true);
    }

    public void GoBackToOptions()
    {
        // Reactivates the main options object now and highlights its first entry a tenth of a
        // second later through DelayOnPointerEnter.
        currentState = MenuState.Options;
        this._currentPosition = 0;
        mainOptionsObject.SetActive(true);

        Invoke(nameof(DelayOnPointerEnter), 0.1f);
    }

    public void DelayOnPointerEnter()
    {
        // In gamepad mode only: calls GameController.Fix_Size_For_Content on the current options
        // entry three times, around a deactivate and reactivate of that entry, then highlights it.
        if (GameController.playerIsPlayingWithGamepad)
        {
            GameController.Fix_Size_For_Content(optionsElements[_currentPosition]);
            optionsElements[_currentPosition].SetActive(false);
            GameController.Fix_Size_For_Content(optionsElements[_currentPosition]);
            optionsElements[_currentPosition].SetActive(true);
            GameController.Fix_Size_For_Content(optionsElements[_currentPosition]);


            optionsElements[_currentPosition].GetComponent<UIElement_Clickable>().PointerEnterGamePad();
        }
    }

    public void DeleteSaveFile()
    {
        // Works only in SaveSlots and only for a slot whose SaveSlot has a stateSave. It doesn't
        // check _canClick, but it starts the cooldown itself after moving to ConfirmationDelete.
        if (currentState == MenuState.SaveSlots)
        {
            if (saveSlotsElements[_currentPosition].GetComponent<SaveSlot>().stateSave == null)
            {
                return;
            }

            saveSlotsElements[_currentPosition].GetComponent<SaveSlot>().ButtonDeleteClick();
            this.currentState = MenuState.ConfirmationDelete;
            confirmDelete.PointerEnterGamePad();
            StartCoroutine(CanClickDelay());
        }
    }

    IEnumerator CanClickDelay()
    {
        // Waits in scaled time. Overlapping runs each set _canClick back to true when they end, so
        // the earliest one started reopens input.
        _canClick = false;
        yield return new WaitForSeconds(0.2f);
        _canClick = true;
    }

    public void ClickDiscord()
    {
        if (!_canClick)
        {
            return;
        }

        // In Menu this opens a fixed external link. In TutorialPopup the same input starts without
        // tutorials and moves to Loading, and no cooldown is started.
        switch (currentState)
        {
            case MenuState.Menu:
                Application.OpenURL("https://discord.gg/exampleinvite");
                StartCoroutine(CanClickDelay());
                break;
            case MenuState.TutorialPopup:
                this.menuTutorialPopup.StartWithoutTutorials();
                this.currentState = MenuState.Loading;
                break;
        }
    }

    public void ClickTwitter()
    {
        if (!_canClick)
        {
            return;
        }
        // Opens a second fixed external link, only in Menu state.
        switch (currentState)
        {
            case MenuState.Menu:
                Application.OpenURL("https://twitter.com/ExampleGameStudio");
                StartCoroutine(CanClickDelay());
                break;
        }
    }

    IEnumerator LoadControllersAsync()
    {
        // Additive mode keeps the menu scene loaded alongside the Controllers scene.
        var asyncLoad = UnityEngine.SceneManagement.SceneManager.LoadSceneAsync("Controllers", UnityEngine.SceneManagement.LoadSceneMode.Additive);
        asyncLoad.allowSceneActivation = false;

        while (!asyncLoad.isDone)
        {
            // With activation held back, load progress stops at 0.9 and isDone stays false, so
            // activation is allowed once progress reaches 0.9; until then the loop yields every
            // frame.
            if (asyncLoad.progress >= 0.9f)
            {
                asyncLoad.allowSceneActivation = true;
            }
            yield return null;
        } 
    }

    private void OnDisable()
    {
        // Stopping coroutines also stops a running CanClickDelay, which leaves _canClick false if
        // the cooldown was cut off.
        this.StopAllCoroutines();
        InputSystem.onDeviceChange -= OnInputDeviceChange;
    }

    public void GameModePicker()
    {
        // Hides the background objects and enters GameModePicker; with a gamepad the cursor starts
        // on mode 1, which GameModesLocked leaves enabled.
        foreach (var objToBackground in objectsBackgroundGameModes)
        {
            objToBackground.SetActive(false);
        }
        currentState = MenuState.GameModePicker;
        if (GameController.playerIsPlayingWithGamepad)
        {
            _currentPosition = 1;
            gameModes[_currentPosition].PointerEnterGamePad();
        }
    }

    public void GameModesLocked()
    {
        // Both ends of the list are the locked modes; GameModesUnlocked enables them again.
        gameModes[0].enabled = false;
        gameModes[2].enabled = false;
        gameModesLocked = true;
        buttonMenu.LockedModes(true);
    }

    public void GameModesUnlocked()
    {
        // Re-enables modes 0 and 2 and clears gameModesLocked, so Left and Right can leave
        // position 1 again.
        gameModes[0].enabled = true;
        gameModes[2].enabled = true;
        gameModesLocked = false;
        buttonMenu.LockedModes(false);
    }

    void BackGameModes()
    {
        // Undoes GameModePicker's hiding of the background objects and hides the picker object
        // held by buttonMenu.
        buttonMenu.gameModePicker.SetActive(false);
        foreach (var objToBackground in objectsBackgroundGameModes)
        {
            objToBackground.SetActive(true);
        }
    }
}
