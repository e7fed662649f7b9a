// PlayerControls: the actions asset of a player's PlayerInput, where the player,
// its windows and the minigames look up their actions by name (maps Player, UI and Minigames).
// In Unity this class is generated from the game's .inputactions asset, which the first commit lacks;
// it is written by hand in that generated form, with the maps and actions that the scripts use, each
// bound to keyboard and mouse (group "Keyboard") and to a gamepad (group "Gamepad").
// The asset is built with the Input System's setup calls where the generated class embeds its JSON.
using UnityEngine;
using UnityEngine.InputSystem;

public partial class @PlayerControls
{
    /// <summary>
    /// Holds the Player, UI and Minigames maps. The class keeps no per-action fields, so every
    /// action is reached through this asset by its map name and action name.
    /// </summary>
    public InputActionAsset asset { get; }

    public @PlayerControls()
    {
        // Each PlayerControls builds a new asset, so two instances never share enabled state or
        // bindings.
        asset = ScriptableObject.CreateInstance<InputActionAsset>();
        asset.name = "PlayerControls";
        var player = asset.AddActionMap("Player");
        // Move is a Value action, so it passes on the current vector from the keys or the stick as
        // it changes, rather than a single press.
        var playerMove = player.AddAction("Move", InputActionType.Value);
        // The 2DVector composite joins four keys into one vector, so W alone gives (0, 1) and S
        // alone gives (0, -1). Each part carries the Keyboard group, so the composite belongs to
        // that scheme.
        playerMove.AddCompositeBinding("2DVector").With("Up", "<Keyboard>/w", "Keyboard").With("Down", "<Keyboard>/s", "Keyboard")
            .With("Left", "<Keyboard>/a", "Keyboard").With("Right", "<Keyboard>/d", "Keyboard");
        // The left stick feeds the same Move action as the composite, so code that reads Move gets
        // one vector from either device.
        playerMove.AddBinding("<Gamepad>/leftStick", groups: "Gamepad");
        Add(player, "Dash", InputActionType.Button, "<Keyboard>/space", "<Gamepad>/buttonEast");
        // Each _Alternative action adds a second keyboard key and has a null gamepad path, so it
        // gets no gamepad binding; a gamepad reaches that command only through the main action.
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
        // A Value action on the wheel's y axis, so it reports a signed scroll amount rather than a
        // press; it has no gamepad binding.
        Add(player, "Change_Seed_Wheel", InputActionType.Value, "<Mouse>/scroll/y", null);
        Add(player, "Inventory", InputActionType.Button, "<Keyboard>/i", "<Gamepad>/select");
        Add(player, "Inventory_Alternative", InputActionType.Button, "<Keyboard>/tab", null);
        Add(player, "SkillTree", InputActionType.Button, "<Keyboard>/k", "<Gamepad>/leftStickPress");
        Add(player, "SkillTree_Alternative", InputActionType.Button, "<Keyboard>/p", null);
        // Gamepad only: the null keyboard path leaves this action with no keyboard binding.
        Add(player, "Gamepad_AimMovement", InputActionType.Value, null, "<Gamepad>/rightStick");
        Add(player, "Quests", InputActionType.Button, "<Keyboard>/j", "<Gamepad>/dpad/right");
        Add(player, "Quests_Alternative", InputActionType.Button, "<Keyboard>/l", null);
        Add(player, "Veggiepedia", InputActionType.Button, "<Keyboard>/v", "<Gamepad>/dpad/left");
        Add(player, "Veggiepedia_Alternative", InputActionType.Button, "<Keyboard>/b", null);
        Add(player, "ChangeTime", InputActionType.Button, "<Keyboard>/t", "<Gamepad>/buttonWest");
        Add(player, "ChangeTime_Alternative", InputActionType.Button, "<Keyboard>/n", null);
        // Unlike Change_Seed_Wheel, this reads the whole scroll control, both axes, rather than y
        // alone.
        Add(player, "MouseWheelScroll", InputActionType.Value, "<Mouse>/scroll", null);
        // These names contain spaces while the zoom alternatives below have none, so a lookup by
        // name must match each spelling exactly.
        Add(player, "Reset Zoom", InputActionType.Button, "<Mouse>/middleButton", "<Gamepad>/rightStickPress");
        Add(player, "Zoom In", InputActionType.Button, "<Keyboard>/z", "<Gamepad>/dpad/up");
        Add(player, "Zoom Out", InputActionType.Button, "<Keyboard>/x", "<Gamepad>/dpad/down");
        Add(player, "ZoomIn_Alternative", InputActionType.Button, "<Keyboard>/equals", null);
        Add(player, "ZoomOut_Alternative", InputActionType.Button, "<Keyboard>/minus", null);
        // The UI map repeats some Player keys, such as I, K and V, as close actions, so while this
        // map is enabled the key that opens a window also triggers its close action.
        var ui = asset.AddActionMap("UI");
        Add(ui, "Close", InputActionType.Button, "<Keyboard>/escape", "<Gamepad>/buttonEast");
        Add(ui, "CloseInventory", InputActionType.Button, "<Keyboard>/i", null);
        Add(ui, "CloseSkillTree", InputActionType.Button, "<Keyboard>/k", null);
        Add(ui, "CloseVeggiepedia", InputActionType.Button, "<Keyboard>/v", null);
        // ResetSkillTree and DropInventoryItem share the gamepad west button, so one press
        // triggers both while the UI map is enabled.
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
        // The Minigames map reuses keys bound in the other maps, such as space, E, the arrows and
        // WASD; a key triggers each action bound to it in every map that is enabled.
        var minigames = asset.AddActionMap("Minigames");
        Add(minigames, "FishingAction", InputActionType.Button, "<Keyboard>/space", "<Gamepad>/buttonSouth");
        Add(minigames, "ClaimAction", InputActionType.Button, "<Keyboard>/e", "<Gamepad>/buttonNorth");
        Add(minigames, "CupMixer_Left", InputActionType.Button, "<Keyboard>/leftArrow", "<Gamepad>/buttonWest");
        Add(minigames, "CupMixer_Center", InputActionType.Button, "<Keyboard>/downArrow", "<Gamepad>/buttonSouth");
        Add(minigames, "CupMixer_Right", InputActionType.Button, "<Keyboard>/rightArrow", "<Gamepad>/buttonEast");
        Add(minigames, "Wackomole_MouseClick", InputActionType.Button, "<Mouse>/leftButton", null);
        // The Wackomole actions form two four-direction groups: WASD or the d-pad for the Left
        // group, and the arrow keys or the face buttons for the Right group.
        Add(minigames, "Wackomole_LeftLeft", InputActionType.Button, "<Keyboard>/a", "<Gamepad>/dpad/left");
        Add(minigames, "Wackomole_LeftUp", InputActionType.Button, "<Keyboard>/w", "<Gamepad>/dpad/up");
        Add(minigames, "Wackomole_LeftRight", InputActionType.Button, "<Keyboard>/d", "<Gamepad>/dpad/right");
        Add(minigames, "Wackomole_LeftDown", InputActionType.Button, "<Keyboard>/s", "<Gamepad>/dpad/down");
        Add(minigames, "Wackomole_RightLeft", InputActionType.Button, "<Keyboard>/leftArrow", "<Gamepad>/buttonWest");
        Add(minigames, "Wackomole_RightUp", InputActionType.Button, "<Keyboard>/upArrow", "<Gamepad>/buttonNorth");
        Add(minigames, "Wackomole_RightRight", InputActionType.Button, "<Keyboard>/rightArrow", "<Gamepad>/buttonEast");
        Add(minigames, "Wackomole_RightDown", InputActionType.Button, "<Keyboard>/downArrow", "<Gamepad>/buttonSouth");
    }

    /// <summary>
    /// Works like the helper in GameControlsInputActions: a null path skips that binding, and the
    /// group string ties each binding to the Keyboard or Gamepad scheme.
    /// </summary>
    static void Add(InputActionMap map, string name, InputActionType type, string keyboardAndMouse, string gamepad)
    {
        var action = map.AddAction(name, type);
        if (keyboardAndMouse != null) action.AddBinding(keyboardAndMouse, groups: "Keyboard");
        if (gamepad != null) action.AddBinding(gamepad, groups: "Gamepad");
    }
}
