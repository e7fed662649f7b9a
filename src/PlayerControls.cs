// PlayerControls: the actions asset of a player's PlayerInput, where the player,
// its windows and the minigames look up their actions by name (maps Player, UI and Minigames).
// In Unity this class is generated from the game's .inputactions asset, which the first commit lacks;
// it is written by hand in that generated form, with the maps and actions that the scripts use, each
// bound to keyboard and mouse (group "Keyboard") and to a gamepad (group "Gamepad").
// The asset is built with the Input System's setup calls where the generated class embeds its JSON.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.InputSystem.Utilities;

public partial class @PlayerControls : IInputActionCollection, IDisposable
{
    public InputActionAsset asset { get; }

    public @PlayerControls()
    {
        asset = ScriptableObject.CreateInstance<InputActionAsset>();
        asset.name = "PlayerControls";
        var player = asset.AddActionMap("Player");
        var playerMove = player.AddAction("Move", InputActionType.Value);
        playerMove.AddCompositeBinding("2DVector").With("Up", "<Keyboard>/w", "Keyboard").With("Down", "<Keyboard>/s", "Keyboard")
            .With("Left", "<Keyboard>/a", "Keyboard").With("Right", "<Keyboard>/d", "Keyboard");
        playerMove.AddBinding("<Gamepad>/leftStick", groups: "Gamepad");
        Add(player, "Dash", InputActionType.Button, "<Keyboard>/space", "<Gamepad>/buttonEast");
        Add(player, "Dash_Alternative", InputActionType.Button, "<Keyboard>/leftShift", null);
        Add(player, "Attack", InputActionType.Button, "<Mouse>/leftButton", "<Gamepad>/rightTrigger");
        Add(player, "Attack_Alternative", InputActionType.Button, "<Keyboard>/leftCtrl", null);
        Add(player, "Skill", InputActionType.Button, "<Mouse>/rightButton", "<Gamepad>/leftTrigger");
        Add(player, "Skill_Alternative", InputActionType.Button, "<Keyboard>/leftAlt", null);
        Add(player, "Interact", InputActionType.Button, "<Keyboard>/e", "<Gamepad>/buttonSouth");
        Add(player, "Interact_Alternative", InputActionType.Button, "<Keyboard>/enter", null);
        Add(player, "InteractWithMailbox", InputActionType.Button, "<Keyboard>/f", "<Gamepad>/buttonNorth");
        Add(player, "InteractWithMailbox_Alternative", InputActionType.Button, "<Keyboard>/m", null);
        Add(player, "Previous_Seed", InputActionType.Button, "<Keyboard>/q", "<Gamepad>/leftShoulder");
        Add(player, "Previous_Seed_Alternative", InputActionType.Button, "<Keyboard>/1", null);
        Add(player, "Next_Seed", InputActionType.Button, "<Keyboard>/r", "<Gamepad>/rightShoulder");
        Add(player, "Next_Seed_Alternative", InputActionType.Button, "<Keyboard>/2", null);
        Add(player, "Change_Seed_Wheel", InputActionType.Value, "<Mouse>/scroll/y", null);
        Add(player, "Inventory", InputActionType.Button, "<Keyboard>/i", "<Gamepad>/select");
        Add(player, "Inventory_Alternative", InputActionType.Button, "<Keyboard>/tab", null);
        Add(player, "SkillTree", InputActionType.Button, "<Keyboard>/k", "<Gamepad>/leftStickPress");
        Add(player, "SkillTree_Alternative", InputActionType.Button, "<Keyboard>/p", null);
        Add(player, "Gamepad_AimMovement", InputActionType.Value, null, "<Gamepad>/rightStick");
        Add(player, "Quests", InputActionType.Button, "<Keyboard>/j", "<Gamepad>/dpad/right");
        Add(player, "Quests_Alternative", InputActionType.Button, "<Keyboard>/l", null);
        Add(player, "Veggiepedia", InputActionType.Button, "<Keyboard>/v", "<Gamepad>/dpad/left");
        Add(player, "Veggiepedia_Alternative", InputActionType.Button, "<Keyboard>/b", null);
        Add(player, "ChangeTime", InputActionType.Button, "<Keyboard>/t", "<Gamepad>/buttonWest");
        Add(player, "ChangeTime_Alternative", InputActionType.Button, "<Keyboard>/n", null);
        Add(player, "MouseWheelScroll", InputActionType.Value, "<Mouse>/scroll", null);
        Add(player, "Reset Zoom", InputActionType.Button, "<Mouse>/middleButton", "<Gamepad>/rightStickPress");
        Add(player, "Zoom In", InputActionType.Button, "<Keyboard>/z", "<Gamepad>/dpad/up");
        Add(player, "Zoom Out", InputActionType.Button, "<Keyboard>/x", "<Gamepad>/dpad/down");
        Add(player, "ZoomIn_Alternative", InputActionType.Button, "<Keyboard>/equals", null);
        Add(player, "ZoomOut_Alternative", InputActionType.Button, "<Keyboard>/minus", null);
        var ui = asset.AddActionMap("UI");
        Add(ui, "Close", InputActionType.Button, "<Keyboard>/escape", "<Gamepad>/buttonEast");
        Add(ui, "CloseInventory", InputActionType.Button, "<Keyboard>/i", null);
        Add(ui, "CloseSkillTree", InputActionType.Button, "<Keyboard>/k", null);
        Add(ui, "CloseVeggiepedia", InputActionType.Button, "<Keyboard>/v", null);
        Add(ui, "ResetSkillTree", InputActionType.Button, "<Keyboard>/backspace", "<Gamepad>/buttonWest");
        Add(ui, "DropInventoryItem", InputActionType.Button, "<Keyboard>/delete", "<Gamepad>/buttonWest");
        Add(ui, "Up", InputActionType.Button, "<Keyboard>/upArrow", "<Gamepad>/dpad/up");
        Add(ui, "Down", InputActionType.Button, "<Keyboard>/downArrow", "<Gamepad>/dpad/down");
        Add(ui, "Left", InputActionType.Button, "<Keyboard>/leftArrow", "<Gamepad>/dpad/left");
        Add(ui, "Right", InputActionType.Button, "<Keyboard>/rightArrow", "<Gamepad>/dpad/right");
        Add(ui, "RS", InputActionType.Button, "<Keyboard>/pageDown", "<Gamepad>/rightShoulder");
        Add(ui, "LS", InputActionType.Button, "<Keyboard>/pageUp", "<Gamepad>/leftShoulder");
        Add(ui, "A", InputActionType.Button, "<Keyboard>/enter", "<Gamepad>/buttonSouth");
        Add(ui, "Y", InputActionType.Button, "<Keyboard>/y", "<Gamepad>/buttonNorth");
        Add(ui, "Hold", InputActionType.Button, "<Mouse>/leftButton", "<Gamepad>/buttonSouth");
        Add(ui, "SkipTutorial", InputActionType.Button, "<Keyboard>/space", "<Gamepad>/buttonSouth");
        var minigames = asset.AddActionMap("Minigames");
        Add(minigames, "FishingAction", InputActionType.Button, "<Keyboard>/space", "<Gamepad>/buttonSouth");
        Add(minigames, "ClaimAction", InputActionType.Button, "<Keyboard>/e", "<Gamepad>/buttonNorth");
        Add(minigames, "CupMixer_Left", InputActionType.Button, "<Keyboard>/leftArrow", "<Gamepad>/buttonWest");
        Add(minigames, "CupMixer_Center", InputActionType.Button, "<Keyboard>/downArrow", "<Gamepad>/buttonSouth");
        Add(minigames, "CupMixer_Right", InputActionType.Button, "<Keyboard>/rightArrow", "<Gamepad>/buttonEast");
        Add(minigames, "Wackomole_MouseClick", InputActionType.Button, "<Mouse>/leftButton", null);
        Add(minigames, "Wackomole_LeftLeft", InputActionType.Button, "<Keyboard>/a", "<Gamepad>/dpad/left");
        Add(minigames, "Wackomole_LeftUp", InputActionType.Button, "<Keyboard>/w", "<Gamepad>/dpad/up");
        Add(minigames, "Wackomole_LeftRight", InputActionType.Button, "<Keyboard>/d", "<Gamepad>/dpad/right");
        Add(minigames, "Wackomole_LeftDown", InputActionType.Button, "<Keyboard>/s", "<Gamepad>/dpad/down");
        Add(minigames, "Wackomole_RightLeft", InputActionType.Button, "<Keyboard>/leftArrow", "<Gamepad>/buttonWest");
        Add(minigames, "Wackomole_RightUp", InputActionType.Button, "<Keyboard>/upArrow", "<Gamepad>/buttonNorth");
        Add(minigames, "Wackomole_RightRight", InputActionType.Button, "<Keyboard>/rightArrow", "<Gamepad>/buttonEast");
        Add(minigames, "Wackomole_RightDown", InputActionType.Button, "<Keyboard>/downArrow", "<Gamepad>/buttonSouth");
        // Player
        m_Player = asset.FindActionMap("Player", throwIfNotFound: true);
        m_Player_Move = m_Player.FindAction("Move", throwIfNotFound: true);
        m_Player_Dash = m_Player.FindAction("Dash", throwIfNotFound: true);
        m_Player_Dash_Alternative = m_Player.FindAction("Dash_Alternative", throwIfNotFound: true);
        m_Player_Attack = m_Player.FindAction("Attack", throwIfNotFound: true);
        m_Player_Attack_Alternative = m_Player.FindAction("Attack_Alternative", throwIfNotFound: true);
        m_Player_Skill = m_Player.FindAction("Skill", throwIfNotFound: true);
        m_Player_Skill_Alternative = m_Player.FindAction("Skill_Alternative", throwIfNotFound: true);
        m_Player_Interact = m_Player.FindAction("Interact", throwIfNotFound: true);
        m_Player_Interact_Alternative = m_Player.FindAction("Interact_Alternative", throwIfNotFound: true);
        m_Player_InteractWithMailbox = m_Player.FindAction("InteractWithMailbox", throwIfNotFound: true);
        m_Player_InteractWithMailbox_Alternative = m_Player.FindAction("InteractWithMailbox_Alternative", throwIfNotFound: true);
        m_Player_Previous_Seed = m_Player.FindAction("Previous_Seed", throwIfNotFound: true);
        m_Player_Previous_Seed_Alternative = m_Player.FindAction("Previous_Seed_Alternative", throwIfNotFound: true);
        m_Player_Next_Seed = m_Player.FindAction("Next_Seed", throwIfNotFound: true);
        m_Player_Next_Seed_Alternative = m_Player.FindAction("Next_Seed_Alternative", throwIfNotFound: true);
        m_Player_Change_Seed_Wheel = m_Player.FindAction("Change_Seed_Wheel", throwIfNotFound: true);
        m_Player_Inventory = m_Player.FindAction("Inventory", throwIfNotFound: true);
        m_Player_Inventory_Alternative = m_Player.FindAction("Inventory_Alternative", throwIfNotFound: true);
        m_Player_SkillTree = m_Player.FindAction("SkillTree", throwIfNotFound: true);
        m_Player_SkillTree_Alternative = m_Player.FindAction("SkillTree_Alternative", throwIfNotFound: true);
        m_Player_Gamepad_AimMovement = m_Player.FindAction("Gamepad_AimMovement", throwIfNotFound: true);
        m_Player_Quests = m_Player.FindAction("Quests", throwIfNotFound: true);
        m_Player_Quests_Alternative = m_Player.FindAction("Quests_Alternative", throwIfNotFound: true);
        m_Player_Veggiepedia = m_Player.FindAction("Veggiepedia", throwIfNotFound: true);
        m_Player_Veggiepedia_Alternative = m_Player.FindAction("Veggiepedia_Alternative", throwIfNotFound: true);
        m_Player_ChangeTime = m_Player.FindAction("ChangeTime", throwIfNotFound: true);
        m_Player_ChangeTime_Alternative = m_Player.FindAction("ChangeTime_Alternative", throwIfNotFound: true);
        m_Player_MouseWheelScroll = m_Player.FindAction("MouseWheelScroll", throwIfNotFound: true);
        m_Player_ResetZoom = m_Player.FindAction("Reset Zoom", throwIfNotFound: true);
        m_Player_ZoomIn = m_Player.FindAction("Zoom In", throwIfNotFound: true);
        m_Player_ZoomOut = m_Player.FindAction("Zoom Out", throwIfNotFound: true);
        m_Player_ZoomIn_Alternative = m_Player.FindAction("ZoomIn_Alternative", throwIfNotFound: true);
        m_Player_ZoomOut_Alternative = m_Player.FindAction("ZoomOut_Alternative", throwIfNotFound: true);
        // UI
        m_UI = asset.FindActionMap("UI", throwIfNotFound: true);
        m_UI_Close = m_UI.FindAction("Close", throwIfNotFound: true);
        m_UI_CloseInventory = m_UI.FindAction("CloseInventory", throwIfNotFound: true);
        m_UI_CloseSkillTree = m_UI.FindAction("CloseSkillTree", throwIfNotFound: true);
        m_UI_CloseVeggiepedia = m_UI.FindAction("CloseVeggiepedia", throwIfNotFound: true);
        m_UI_ResetSkillTree = m_UI.FindAction("ResetSkillTree", throwIfNotFound: true);
        m_UI_DropInventoryItem = m_UI.FindAction("DropInventoryItem", throwIfNotFound: true);
        m_UI_Up = m_UI.FindAction("Up", throwIfNotFound: true);
        m_UI_Down = m_UI.FindAction("Down", throwIfNotFound: true);
        m_UI_Left = m_UI.FindAction("Left", throwIfNotFound: true);
        m_UI_Right = m_UI.FindAction("Right", throwIfNotFound: true);
        m_UI_RS = m_UI.FindAction("RS", throwIfNotFound: true);
        m_UI_LS = m_UI.FindAction("LS", throwIfNotFound: true);
        m_UI_A = m_UI.FindAction("A", throwIfNotFound: true);
        m_UI_Y = m_UI.FindAction("Y", throwIfNotFound: true);
        m_UI_Hold = m_UI.FindAction("Hold", throwIfNotFound: true);
        m_UI_SkipTutorial = m_UI.FindAction("SkipTutorial", throwIfNotFound: true);
        // Minigames
        m_Minigames = asset.FindActionMap("Minigames", throwIfNotFound: true);
        m_Minigames_FishingAction = m_Minigames.FindAction("FishingAction", throwIfNotFound: true);
        m_Minigames_ClaimAction = m_Minigames.FindAction("ClaimAction", throwIfNotFound: true);
        m_Minigames_CupMixer_Left = m_Minigames.FindAction("CupMixer_Left", throwIfNotFound: true);
        m_Minigames_CupMixer_Center = m_Minigames.FindAction("CupMixer_Center", throwIfNotFound: true);
        m_Minigames_CupMixer_Right = m_Minigames.FindAction("CupMixer_Right", throwIfNotFound: true);
        m_Minigames_Wackomole_MouseClick = m_Minigames.FindAction("Wackomole_MouseClick", throwIfNotFound: true);
        m_Minigames_Wackomole_LeftLeft = m_Minigames.FindAction("Wackomole_LeftLeft", throwIfNotFound: true);
        m_Minigames_Wackomole_LeftUp = m_Minigames.FindAction("Wackomole_LeftUp", throwIfNotFound: true);
        m_Minigames_Wackomole_LeftRight = m_Minigames.FindAction("Wackomole_LeftRight", throwIfNotFound: true);
        m_Minigames_Wackomole_LeftDown = m_Minigames.FindAction("Wackomole_LeftDown", throwIfNotFound: true);
        m_Minigames_Wackomole_RightLeft = m_Minigames.FindAction("Wackomole_RightLeft", throwIfNotFound: true);
        m_Minigames_Wackomole_RightUp = m_Minigames.FindAction("Wackomole_RightUp", throwIfNotFound: true);
        m_Minigames_Wackomole_RightRight = m_Minigames.FindAction("Wackomole_RightRight", throwIfNotFound: true);
        m_Minigames_Wackomole_RightDown = m_Minigames.FindAction("Wackomole_RightDown", throwIfNotFound: true);
    }

    static void Add(InputActionMap map, string name, InputActionType type, string keyboardAndMouse, string gamepad)
    {
        var action = map.AddAction(name, type);
        if (keyboardAndMouse != null) action.AddBinding(keyboardAndMouse, groups: "Keyboard");
        if (gamepad != null) action.AddBinding(gamepad, groups: "Gamepad");
    }

    public void Dispose()
    {
        UnityEngine.Object.Destroy(asset);
    }

    public ReadOnlyArray<InputDevice>? devices
    {
        get => asset.devices;
        set => asset.devices = value;
    }

    public bool Contains(InputAction action)
    {
        return asset.Contains(action);
    }

    public IEnumerator<InputAction> GetEnumerator()
    {
        return asset.GetEnumerator();
    }

    IEnumerator IEnumerable.GetEnumerator()
    {
        return GetEnumerator();
    }

    public void Enable()
    {
        asset.Enable();
    }

    public void Disable()
    {
        asset.Disable();
    }

    // Player
    private readonly InputActionMap m_Player;
    private readonly InputAction m_Player_Move;
    private readonly InputAction m_Player_Dash;
    private readonly InputAction m_Player_Dash_Alternative;
    private readonly InputAction m_Player_Attack;
    private readonly InputAction m_Player_Attack_Alternative;
    private readonly InputAction m_Player_Skill;
    private readonly InputAction m_Player_Skill_Alternative;
    private readonly InputAction m_Player_Interact;
    private readonly InputAction m_Player_Interact_Alternative;
    private readonly InputAction m_Player_InteractWithMailbox;
    private readonly InputAction m_Player_InteractWithMailbox_Alternative;
    private readonly InputAction m_Player_Previous_Seed;
    private readonly InputAction m_Player_Previous_Seed_Alternative;
    private readonly InputAction m_Player_Next_Seed;
    private readonly InputAction m_Player_Next_Seed_Alternative;
    private readonly InputAction m_Player_Change_Seed_Wheel;
    private readonly InputAction m_Player_Inventory;
    private readonly InputAction m_Player_Inventory_Alternative;
    private readonly InputAction m_Player_SkillTree;
    private readonly InputAction m_Player_SkillTree_Alternative;
    private readonly InputAction m_Player_Gamepad_AimMovement;
    private readonly InputAction m_Player_Quests;
    private readonly InputAction m_Player_Quests_Alternative;
    private readonly InputAction m_Player_Veggiepedia;
    private readonly InputAction m_Player_Veggiepedia_Alternative;
    private readonly InputAction m_Player_ChangeTime;
    private readonly InputAction m_Player_ChangeTime_Alternative;
    private readonly InputAction m_Player_MouseWheelScroll;
    private readonly InputAction m_Player_ResetZoom;
    private readonly InputAction m_Player_ZoomIn;
    private readonly InputAction m_Player_ZoomOut;
    private readonly InputAction m_Player_ZoomIn_Alternative;
    private readonly InputAction m_Player_ZoomOut_Alternative;
    public struct PlayerActions
    {
        private @PlayerControls m_Wrapper;
        public PlayerActions(@PlayerControls wrapper) { m_Wrapper = wrapper; }
        public InputAction @Move => m_Wrapper.m_Player_Move;
        public InputAction @Dash => m_Wrapper.m_Player_Dash;
        public InputAction @Dash_Alternative => m_Wrapper.m_Player_Dash_Alternative;
        public InputAction @Attack => m_Wrapper.m_Player_Attack;
        public InputAction @Attack_Alternative => m_Wrapper.m_Player_Attack_Alternative;
        public InputAction @Skill => m_Wrapper.m_Player_Skill;
        public InputAction @Skill_Alternative => m_Wrapper.m_Player_Skill_Alternative;
        public InputAction @Interact => m_Wrapper.m_Player_Interact;
        public InputAction @Interact_Alternative => m_Wrapper.m_Player_Interact_Alternative;
        public InputAction @InteractWithMailbox => m_Wrapper.m_Player_InteractWithMailbox;
        public InputAction @InteractWithMailbox_Alternative => m_Wrapper.m_Player_InteractWithMailbox_Alternative;
        public InputAction @Previous_Seed => m_Wrapper.m_Player_Previous_Seed;
        public InputAction @Previous_Seed_Alternative => m_Wrapper.m_Player_Previous_Seed_Alternative;
        public InputAction @Next_Seed => m_Wrapper.m_Player_Next_Seed;
        public InputAction @Next_Seed_Alternative => m_Wrapper.m_Player_Next_Seed_Alternative;
        public InputAction @Change_Seed_Wheel => m_Wrapper.m_Player_Change_Seed_Wheel;
        public InputAction @Inventory => m_Wrapper.m_Player_Inventory;
        public InputAction @Inventory_Alternative => m_Wrapper.m_Player_Inventory_Alternative;
        public InputAction @SkillTree => m_Wrapper.m_Player_SkillTree;
        public InputAction @SkillTree_Alternative => m_Wrapper.m_Player_SkillTree_Alternative;
        public InputAction @Gamepad_AimMovement => m_Wrapper.m_Player_Gamepad_AimMovement;
        public InputAction @Quests => m_Wrapper.m_Player_Quests;
        public InputAction @Quests_Alternative => m_Wrapper.m_Player_Quests_Alternative;
        public InputAction @Veggiepedia => m_Wrapper.m_Player_Veggiepedia;
        public InputAction @Veggiepedia_Alternative => m_Wrapper.m_Player_Veggiepedia_Alternative;
        public InputAction @ChangeTime => m_Wrapper.m_Player_ChangeTime;
        public InputAction @ChangeTime_Alternative => m_Wrapper.m_Player_ChangeTime_Alternative;
        public InputAction @MouseWheelScroll => m_Wrapper.m_Player_MouseWheelScroll;
        public InputAction @ResetZoom => m_Wrapper.m_Player_ResetZoom;
        public InputAction @ZoomIn => m_Wrapper.m_Player_ZoomIn;
        public InputAction @ZoomOut => m_Wrapper.m_Player_ZoomOut;
        public InputAction @ZoomIn_Alternative => m_Wrapper.m_Player_ZoomIn_Alternative;
        public InputAction @ZoomOut_Alternative => m_Wrapper.m_Player_ZoomOut_Alternative;
        public InputActionMap Get() { return m_Wrapper.m_Player; }
        public void Enable() { Get().Enable(); }
        public void Disable() { Get().Disable(); }
        public bool enabled => Get().enabled;
        public static implicit operator InputActionMap(PlayerActions set) { return set.Get(); }
    }
    public PlayerActions @Player => new PlayerActions(this);

    // UI
    private readonly InputActionMap m_UI;
    private readonly InputAction m_UI_Close;
    private readonly InputAction m_UI_CloseInventory;
    private readonly InputAction m_UI_CloseSkillTree;
    private readonly InputAction m_UI_CloseVeggiepedia;
    private readonly InputAction m_UI_ResetSkillTree;
    private readonly InputAction m_UI_DropInventoryItem;
    private readonly InputAction m_UI_Up;
    private readonly InputAction m_UI_Down;
    private readonly InputAction m_UI_Left;
    private readonly InputAction m_UI_Right;
    private readonly InputAction m_UI_RS;
    private readonly InputAction m_UI_LS;
    private readonly InputAction m_UI_A;
    private readonly InputAction m_UI_Y;
    private readonly InputAction m_UI_Hold;
    private readonly InputAction m_UI_SkipTutorial;
    public struct UIActions
    {
        private @PlayerControls m_Wrapper;
        public UIActions(@PlayerControls wrapper) { m_Wrapper = wrapper; }
        public InputAction @Close => m_Wrapper.m_UI_Close;
        public InputAction @CloseInventory => m_Wrapper.m_UI_CloseInventory;
        public InputAction @CloseSkillTree => m_Wrapper.m_UI_CloseSkillTree;
        public InputAction @CloseVeggiepedia => m_Wrapper.m_UI_CloseVeggiepedia;
        public InputAction @ResetSkillTree => m_Wrapper.m_UI_ResetSkillTree;
        public InputAction @DropInventoryItem => m_Wrapper.m_UI_DropInventoryItem;
        public InputAction @Up => m_Wrapper.m_UI_Up;
        public InputAction @Down => m_Wrapper.m_UI_Down;
        public InputAction @Left => m_Wrapper.m_UI_Left;
        public InputAction @Right => m_Wrapper.m_UI_Right;
        public InputAction @RS => m_Wrapper.m_UI_RS;
        public InputAction @LS => m_Wrapper.m_UI_LS;
        public InputAction @A => m_Wrapper.m_UI_A;
        public InputAction @Y => m_Wrapper.m_UI_Y;
        public InputAction @Hold => m_Wrapper.m_UI_Hold;
        public InputAction @SkipTutorial => m_Wrapper.m_UI_SkipTutorial;
        public InputActionMap Get() { return m_Wrapper.m_UI; }
        public void Enable() { Get().Enable(); }
        public void Disable() { Get().Disable(); }
        public bool enabled => Get().enabled;
        public static implicit operator InputActionMap(UIActions set) { return set.Get(); }
    }
    public UIActions @UI => new UIActions(this);

    // Minigames
    private readonly InputActionMap m_Minigames;
    private readonly InputAction m_Minigames_FishingAction;
    private readonly InputAction m_Minigames_ClaimAction;
    private readonly InputAction m_Minigames_CupMixer_Left;
    private readonly InputAction m_Minigames_CupMixer_Center;
    private readonly InputAction m_Minigames_CupMixer_Right;
    private readonly InputAction m_Minigames_Wackomole_MouseClick;
    private readonly InputAction m_Minigames_Wackomole_LeftLeft;
    private readonly InputAction m_Minigames_Wackomole_LeftUp;
    private readonly InputAction m_Minigames_Wackomole_LeftRight;
    private readonly InputAction m_Minigames_Wackomole_LeftDown;
    private readonly InputAction m_Minigames_Wackomole_RightLeft;
    private readonly InputAction m_Minigames_Wackomole_RightUp;
    private readonly InputAction m_Minigames_Wackomole_RightRight;
    private readonly InputAction m_Minigames_Wackomole_RightDown;
    public struct MinigamesActions
    {
        private @PlayerControls m_Wrapper;
        public MinigamesActions(@PlayerControls wrapper) { m_Wrapper = wrapper; }
        public InputAction @FishingAction => m_Wrapper.m_Minigames_FishingAction;
        public InputAction @ClaimAction => m_Wrapper.m_Minigames_ClaimAction;
        public InputAction @CupMixer_Left => m_Wrapper.m_Minigames_CupMixer_Left;
        public InputAction @CupMixer_Center => m_Wrapper.m_Minigames_CupMixer_Center;
        public InputAction @CupMixer_Right => m_Wrapper.m_Minigames_CupMixer_Right;
        public InputAction @Wackomole_MouseClick => m_Wrapper.m_Minigames_Wackomole_MouseClick;
        public InputAction @Wackomole_LeftLeft => m_Wrapper.m_Minigames_Wackomole_LeftLeft;
        public InputAction @Wackomole_LeftUp => m_Wrapper.m_Minigames_Wackomole_LeftUp;
        public InputAction @Wackomole_LeftRight => m_Wrapper.m_Minigames_Wackomole_LeftRight;
        public InputAction @Wackomole_LeftDown => m_Wrapper.m_Minigames_Wackomole_LeftDown;
        public InputAction @Wackomole_RightLeft => m_Wrapper.m_Minigames_Wackomole_RightLeft;
        public InputAction @Wackomole_RightUp => m_Wrapper.m_Minigames_Wackomole_RightUp;
        public InputAction @Wackomole_RightRight => m_Wrapper.m_Minigames_Wackomole_RightRight;
        public InputAction @Wackomole_RightDown => m_Wrapper.m_Minigames_Wackomole_RightDown;
        public InputActionMap Get() { return m_Wrapper.m_Minigames; }
        public void Enable() { Get().Enable(); }
        public void Disable() { Get().Disable(); }
        public bool enabled => Get().enabled;
        public static implicit operator InputActionMap(MinigamesActions set) { return set.Get(); }
    }
    public MinigamesActions @Minigames => new MinigamesActions(this);
}
