/*
 * Sets the TextMeshPro label on this object to the localized string for gamepadText or
 * keyboardText; both fields are GameStrings keys, not shown text. It refreshes on enable, 0.1 s
 * later, and on each device change.
 */
using UnityEngine;
using TMPro;

public class Text_AdaptToKBorGamepad : AdaptToKBorGamepad
{
    public string keyboardText;
    public string gamepadText;

    private TextMeshProUGUI text;

    private void Awake()
    {
        text = GetComponent<TextMeshProUGUI>();
    }

    private void OnEnable()
    {
        ChangeText();

        Invoke("ChangeText", 0.1f);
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
            text.text = GameStrings.GetUIString(gamepadText);
        }
        else
        {
            text.text = GameStrings.GetUIString(keyboardText);
        }
    }
}
