/*
 * Fills an attached TextMeshProUGUI, TextMeshPro, or both, with a localized string looked up by
 * stringIdentifier, optionally prefixed with spriteText. The text is set in Awake and again
 * whenever GameController raises its language-changed event, and the subscription is removed on
 * destroy. OnEnable refreshes fonts through FontsController and fills the text again if the
 * language changed since the last fill. The category flags pick the lookup, and each fill ends by
 * letting GameController resize the object to its new text.
 */
using TMPro;
using UnityEngine;

public class StringLocalization : MonoBehaviour
{
    public bool UI;
    public bool Dialogs;
    public bool Characters;
    
    public string stringIdentifier;

    public bool addSpriteBefore;
    public string spriteText;
    
    private TextMeshProUGUI text;
    private TextMeshPro text3d;
    
    private string currentLanguage;
    private FontName _fontType;
    private void Awake()
    {
        // Either component may be missing, and each fill and font refresh only touches the ones
        // present.
        text = GetComponent<TextMeshProUGUI>();
        text3d = GetComponent<TextMeshPro>();
        AddLocalization();
        // Because the handler is added in Awake and removed only in OnDestroy, it stays attached
        // while the object is disabled, so language changes are applied even then.
        GameController.OnLanguageChangedHandler += AddLocalization;

    }

    private void OnDestroy()
    {
        GameController.OnLanguageChangedHandler -= AddLocalization;
    }

    private void OnEnable()
    {
        if (text)
        {
            FontsController.instance.NeedToChangeFont(text.font, _fontType);
        }

        if (text3d)
        {
            FontsController.instance.NeedToChangeFont(text3d.font, _fontType);
        }
        
        // Awake has already stored the language, so on the first enable this check finds no change
        // and skips a second fill.
        if(currentLanguage != GameStrings.CountryIdentifier()) AddLocalization();
    }

    void AddLocalization()
    {
        // The language is stored before filling so that OnEnable can detect a later change.
        currentLanguage = GameStrings.CountryIdentifier();
        
        if (text)
        {
            // UI takes precedence over Dialogs, and Dialogs over Characters; with no flag set the
            // text stays unchanged but is still resized.
            if (UI)
            {
                if (addSpriteBefore)
                {
                    // For example, spriteText "X" and a looked-up "Play" give "X Play".
                    text.text = spriteText + " " + GameStrings.GetUIString(stringIdentifier);
                }
                else
                {
                    text.text = GameStrings.GetUIString(stringIdentifier);
                }
                
            }
            else if (Dialogs)
            {
                if (addSpriteBefore)
                {
                    text.text = spriteText + " " + GameStrings.GetDialogString(stringIdentifier);
                }
                else
                {
                    text.text = GameStrings.GetDialogString(stringIdentifier);
                }
                
            }
            else if (Characters)
            {
                if (addSpriteBefore)
                {
                    text.text = spriteText + " " + GameStrings.GetCharacterName(stringIdentifier);
                }
                else
                {
                    text.text = GameStrings.GetCharacterName(stringIdentifier);
                }
                
            }
            GameController.Fix_Size_For_Content(text.gameObject);
        }
        if (text3d)
        {
            if (UI)
            {
                if (addSpriteBefore)
                {
                    text3d.text = spriteText + " " + GameStrings.GetUIString(stringIdentifier);
                }
                else
                {
                    text3d.text = GameStrings.GetUIString(stringIdentifier);
                }
                
            }
            else if (Dialogs)
            {
                if (addSpriteBefore)
                {
                    text3d.text = spriteText + " " + GameStrings.GetDialogString(stringIdentifier);
                }
                else
                {
                    text3d.text = GameStrings.GetDialogString(stringIdentifier);
                }
                
            }
            else if (Characters)
            {
                if (addSpriteBefore)
                {
                    text3d.text = spriteText + " " + GameStrings.GetCharacterName(stringIdentifier);
                }
                else
                {
                    text3d.text = GameStrings.GetCharacterName(stringIdentifier);
                }
                
            }
            GameController.Fix_Size_For_Content(text3d.gameObject);
        }
        
    }
}
