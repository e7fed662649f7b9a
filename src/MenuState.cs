/*
 * Declares fourteen menu states; Menu is zero, so an unset field reads as Menu.
 */
using UnityEngine;

public enum MenuState
{
    Menu,
    Options,
    SaveSlots,
    VideoOptions,
    SoundOptions,
    LanguageOptions,
    BindingOptions,
    Loading,
    ConfirmationDelete,
    PatchNotes,
    SkinScreen,
    TutorialPopup,
    GameModePicker,
    Credits
}
