/*
 * Writes the current binding of one input action into a TextMeshPro label, using binding index
 * bindingGamepad or bindingKb according to the base class's gamepad check. Bindings whose control
 * path appears in a fixed list are shown as a TextMeshPro sprite tag named after that path; all
 * others use the Input System's display string. The label refreshes on enable, 0.02 s later, and
 * on every device change.
 */
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using UnityEngine.InputSystem;

public class Keybinds_AdaptToKBorGamepad : AdaptToKBorGamepad
{
    public InputActionReference action;
    public int bindingKb;
    public int bindingGamepad;

    private TextMeshProUGUI text;

    /// <summary>
    /// Control-path suffixes that are rendered as sprite tags instead of text, compared against the
    /// part of the binding path after '&gt;'.
    /// </summary>
    private List<string> bindswithSprite;

    private void Awake()
    {
        text = GetComponent<TextMeshProUGUI>();

        bindswithSprite = new List<string>();
        bindswithSprite.Add("/buttonSouth");
        bindswithSprite.Add("/buttonWest");
        bindswithSprite.Add("/buttonNorth");
        bindswithSprite.Add("/buttonEast");
        bindswithSprite.Add("/leftShoulder");
        bindswithSprite.Add("/rightShoulder");
        bindswithSprite.Add("/leftTrigger");
        bindswithSprite.Add("/rightTrigger");
        bindswithSprite.Add("/rightStickPress");
        bindswithSprite.Add("/leftStickPress");
        bindswithSprite.Add("/dpad/down");
        bindswithSprite.Add("/dpad/left");
        bindswithSprite.Add("/dpad/right");
        bindswithSprite.Add("/dpad/up");
        bindswithSprite.Add("/select");
        bindswithSprite.Add("/start");
        bindswithSprite.Add("/space");
        bindswithSprite.Add("/leftButton");
        bindswithSprite.Add("/rightButton");
    }

    private void OnEnable()
    {
        ChangeText();

        Invoke("ChangeText", 0.02f);
    }

    public override void DeviceChangedActions()
    {
        base.DeviceChangedActions();
        ChangeText();
    }

    public void ChangeText()
    {
        if(text == null)
        {
            return;
        }

        if (IsPlayerPlayingWithGamepad())
        {
            // effectivePath includes any override; for "<Gamepad>/buttonSouth", Split('>')[1]
            // gives "/buttonSouth", which becomes <sprite name="/buttonSouth">. The chosen
            // binding's path must contain '>' or indexing [1] throws.
            if(bindswithSprite.Contains(action.action.bindings[bindingGamepad].effectivePath.Split('>')[1]))
            {
                text.text = "<sprite name=\"" + action.action.bindings[bindingGamepad].effectivePath.Split('>')[1] + "\">";
            }
            else
            {
                // DontIncludeInteractions keeps interaction names out of the displayed string.
                text.text = action.action.GetBindingDisplayString(bindingGamepad, InputBinding.DisplayStringOptions.DontIncludeInteractions);
            }
        }
        else
        {
            if (bindswithSprite.Contains(action.action.bindings[bindingKb].effectivePath.Split('>')[1]))
            {
                text.text = "<sprite name=\"" + action.action.bindings[bindingKb].effectivePath.Split('>')[1] + "\">";
            }
            else
            {
                text.text = action.action.GetBindingDisplayString(bindingKb, InputBinding.DisplayStringOptions.DontIncludeInteractions);
            }
        }
    }
}
