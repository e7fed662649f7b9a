// GameControlsInputActions: the input actions that the menus, the dialogs and the pause
// create for themselves (maps Menu and GameControls); the main menu's PlayerInput is given this asset.
// In Unity this class is generated from the game's .inputactions asset, which the first commit lacks;
// it is written by hand in that generated form, with the maps and actions that the scripts use, each
// bound to keyboard and mouse (group "Keyboard") and to a gamepad (group "Gamepad").
// The asset is built with the Input System's setup calls where the generated class embeds its JSON.
using UnityEngine;
using UnityEngine.InputSystem;

public partial class @GameControlsInputActions
{
    /// <summary>
    /// Every map and action below lives in this one asset, and the fields and the Menu and
    /// GameControls wrappers all hand out its actions, so enabling through any of them acts on the
    /// same objects.
    /// </summary>
    public InputActionAsset asset { get; }

    public @GameControlsInputActions()
    {
        // The asset is created at run time, so each GameControlsInputActions has its own maps and
        // its own enabled state.
        asset = ScriptableObject.CreateInstance<InputActionAsset>();
        asset.name = "GameControlsInputActions";
        var menu = asset.AddActionMap("Menu");
        // Each Add gives the action one keyboard binding and one gamepad binding, written as Input
        // System control paths.
        Add(menu, "Up", InputActionType.Button, "<Keyboard>/upArrow", "<Gamepad>/dpad/up");
        Add(menu, "Down", InputActionType.Button, "<Keyboard>/downArrow", "<Gamepad>/dpad/down");
        Add(menu, "Left", InputActionType.Button, "<Keyboard>/leftArrow", "<Gamepad>/dpad/left");
        Add(menu, "Right", InputActionType.Button, "<Keyboard>/rightArrow", "<Gamepad>/dpad/right");
        // Select, SpeedUp and SkipLoading all use the gamepad south button, and SpeedUp and
        // SkipLoading also share the space key, so one press triggers each of them while the Menu
        // map is enabled.
        Add(menu, "Select", InputActionType.Button, "<Keyboard>/enter", "<Gamepad>/buttonSouth");
        Add(menu, "Back", InputActionType.Button, "<Keyboard>/escape", "<Gamepad>/buttonEast");
        Add(menu, "Discord", InputActionType.Button, "<Keyboard>/d", "<Gamepad>/buttonNorth");
        Add(menu, "SpeedUp", InputActionType.Button, "<Keyboard>/space", "<Gamepad>/buttonSouth");
        // SkipLoading gets no field or wrapper property below, so it is reached only through asset
        // by its name.
        Add(menu, "SkipLoading", InputActionType.Button, "<Keyboard>/space", "<Gamepad>/buttonSouth");
        var gameControls = asset.AddActionMap("GameControls");
        Add(gameControls, "Pause", InputActionType.Button, "<Keyboard>/escape", "<Gamepad>/start");
        Add(gameControls, "NextDialogSentence", InputActionType.Button, "<Keyboard>/space", "<Gamepad>/buttonSouth");
        // Menu
        m_Menu = asset.FindActionMap("Menu", throwIfNotFound: true);
        // With throwIfNotFound, a name that differs from the strings given to Add makes the
        // constructor throw instead of leaving a null field.
        m_Menu_Up = m_Menu.FindAction("Up", throwIfNotFound: true);
        m_Menu_Down = m_Menu.FindAction("Down", throwIfNotFound: true);
        m_Menu_Left = m_Menu.FindAction("Left", throwIfNotFound: true);
        m_Menu_Right = m_Menu.FindAction("Right", throwIfNotFound: true);
        m_Menu_Select = m_Menu.FindAction("Select", throwIfNotFound: true);
        m_Menu_Back = m_Menu.FindAction("Back", throwIfNotFound: true);
        m_Menu_Discord = m_Menu.FindAction("Discord", throwIfNotFound: true);
        m_Menu_SpeedUp = m_Menu.FindAction("SpeedUp", throwIfNotFound: true);
        // GameControls
        m_GameControls = asset.FindActionMap("GameControls", throwIfNotFound: true);
        m_GameControls_Pause = m_GameControls.FindAction("Pause", throwIfNotFound: true);
        m_GameControls_NextDialogSentence = m_GameControls.FindAction("NextDialogSentence", throwIfNotFound: true);
    }

    /// <summary>
    /// A null path skips that binding, and the groups string ties each binding to the Keyboard or
    /// Gamepad control scheme by name.
    /// </summary>
    static void Add(InputActionMap map, string name, InputActionType type, string keyboardAndMouse, string gamepad)
    {
        var action = map.AddAction(name, type);
        if (keyboardAndMouse != null) action.AddBinding(keyboardAndMouse, groups: "Keyboard");
        if (gamepad != null) action.AddBinding(gamepad, groups: "Gamepad");
    }

    // Menu
    private readonly InputActionMap m_Menu;
    private readonly InputAction m_Menu_Up;
    private readonly InputAction m_Menu_Down;
    private readonly InputAction m_Menu_Left;
    private readonly InputAction m_Menu_Right;
    private readonly InputAction m_Menu_Select;
    private readonly InputAction m_Menu_Back;
    private readonly InputAction m_Menu_Discord;
    private readonly InputAction m_Menu_SpeedUp;
    /// <summary>
    /// The struct stores only the wrapper, and each property reads the wrapper's fields, so the
    /// copy made on every Menu access sees the same actions.
    /// </summary>
    public struct MenuActions
    {
        private @GameControlsInputActions m_Wrapper;
        public MenuActions(@GameControlsInputActions wrapper) { m_Wrapper = wrapper; }
        public InputAction @Up => m_Wrapper.m_Menu_Up;
        public InputAction @Down => m_Wrapper.m_Menu_Down;
        public InputAction @Left => m_Wrapper.m_Menu_Left;
        public InputAction @Right => m_Wrapper.m_Menu_Right;
        public InputAction @Select => m_Wrapper.m_Menu_Select;
        public InputAction @Back => m_Wrapper.m_Menu_Back;
        public InputAction @Discord => m_Wrapper.m_Menu_Discord;
        public InputAction @SpeedUp => m_Wrapper.m_Menu_SpeedUp;
        public InputActionMap Get() { return m_Wrapper.m_Menu; }
        /// <summary>
        /// Enable and Disable switch the whole Menu map, so every action in it, SkipLoading
        /// included, turns on and off together.
        /// </summary>
        public void Enable() { Get().Enable(); }
        public void Disable() { Get().Disable(); }
    }
    public MenuActions @Menu => new MenuActions(this);

    // GameControls
    private readonly InputActionMap m_GameControls;
    private readonly InputAction m_GameControls_Pause;
    private readonly InputAction m_GameControls_NextDialogSentence;
    public struct GameControlsActions
    {
        private @GameControlsInputActions m_Wrapper;
        public GameControlsActions(@GameControlsInputActions wrapper) { m_Wrapper = wrapper; }
        public InputAction @Pause => m_Wrapper.m_GameControls_Pause;
        public InputAction @NextDialogSentence => m_Wrapper.m_GameControls_NextDialogSentence;
        public InputActionMap Get() { return m_Wrapper.m_GameControls; }
        public void Enable() { Get().Enable(); }
        public void Disable() { Get().Disable(); }
    }
    /// <summary>
    /// Like Menu, each access builds a new struct over the same wrapper; Pause and
    /// NextDialogSentence are enabled and disabled together through it.
    /// </summary>
    public GameControlsActions @GameControls => new GameControlsActions(this);
}
