/*
 * Serializable options save. OptionsStateSave wraps one GameOptionsSerializable, whose field
 * initializers are the values a freshly constructed instance starts with.
 */
using UnityEngine;

[System.Serializable]
public class OptionsStateSave
{
    public GameOptionsSerializable gameOptionsSerializable = new GameOptionsSerializable();
}

[System.Serializable]
public class GameOptionsSerializable
{
    public bool vSync = true;
    public bool fullscreen = true;

    public int scaleIndex = 1;
    public int qualityIndex = 2;

    public float volumeMaster = 0.5f;
    public float volumeMusic = 1f;
    public float volumeSFX = 1f;

    public string countryIdentifier = "EN";
    public string lastVersion = "90";

    public bool disableAberration;
    public bool disableSmoothCamera;

    public int resolutionHeight;
    public int resolutionWidth;
    public int resolutionFps;

    public bool muted, earlyAccessPlayer;

    public bool gameModesUnlocked;
}
