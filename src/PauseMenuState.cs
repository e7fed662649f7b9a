/*
 * Declares six pause menu states, with PauseMenu at zero as the unset default.
 */
using UnityEngine;

public enum PauseMenuState
{
    PauseMenu,
    Options,
    VideoOptions,
    SoundOptions,
    LanguageOptions,
    BindingOptions
}
