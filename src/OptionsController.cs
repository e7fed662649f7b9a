/*
 * Drives the options menu by loading saved settings into private fields, applying each one to the
 * engine (screen, quality, vsync, audio listener and mixer, HUD scale) and mirroring it onto
 * toggles, sliders and labels. Start restores the saved state through DeserializeOptions and only
 * then hooks the UI listeners. OnEnable rebuilds the resolution list, picks the entry matching the
 * current display mode and refreshes the UI. The private fields are the shared record of chosen
 * values: GetOptionsControllerSerializable packs them for saving, and OnDisable hands them to the
 * save system.
 */
using System.Collections.Generic;
using System.Linq;
using Database.Scripts;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using TMPro;
using UnityEngine.SceneManagement;

public class OptionsController : MonoBehaviour
{
    public Toggle fullscreenToggle;
    public Toggle disableAberrationToggle;
    public Toggle disableSmoothCamera;
    public Toggle vSyncToggle;
    public Toggle muteToggle;

    public TextMeshProUGUI textResolution;
    public TextMeshProUGUI textQuality;
    public TextMeshProUGUI textScale;
    
    /// <summary>
    /// Current option values. The handlers write them and GetOptionsControllerSerializable reads
    /// them, so they must stay in step with what was applied to the engine.
    /// </summary>
    private bool _vsyc;
    private bool _fullscreen;
    private bool _disableAberration;
    private bool _disableSmoothCamera;
    private float _volumeMaster;
    private float _volumeMusic;
    private float _volumeSFX;
    private bool _muted;

    /// <summary>
    /// Resolutions the arrows step through, built by AddResolutions and sorted widest first;
    /// resolutionIndex points into it.
    /// </summary>
    private List<Resolution> resolutionsList;
    /// <summary>
    /// Scale choices stepped through by scaleIndex; UpdateScale maps 0, 1 and 2 to HUD factors
    /// 0.75, 1 and 1.5.
    /// </summary>
    private  List<int> scaleList = new() { 0, 1, 2 };

    private int resolutionIndex = 0;
    private int qualityIndex = 0;
    private int scaleIndex = 0;
    
    public Slider sliderAllSounds;
    public Slider sliderMusic;
    public Slider sliderSFX;
    
    public GameObject languageOptionsScreen;
    public GameObject mainOptionsScreen;
    
    public delegate void HUDScaleChangedHandler();
    /// <summary>
    /// Raised after each in-game HUD rescale, right after SetScaleHUD.
    /// </summary>
    public static event HUDScaleChangedHandler OnHUDScaleChanged;

    private void Start()
    {
        // Options are restored before the listeners below are added, so setting toggles and
        // sliders here fires none of the handlers.
        DeserializeOptions(SaveStateBehaviour.instance.optionsStateSave.gameOptionsSerializable);
        
        fullscreenToggle.onValueChanged.AddListener(FullScreenChanged);
        disableAberrationToggle.onValueChanged.AddListener(DisableAberrationChanged);
        disableSmoothCamera.onValueChanged.AddListener(DisableSmoothCamera);
        muteToggle.onValueChanged.AddListener(MuteSound);
        vSyncToggle.onValueChanged.AddListener(VSyncChanged);
        
        // The slider's own value is read and flagged as a user change, so dragging master volume
        // onto or off 0.001 flips the mute toggle.
        sliderAllSounds.onValueChanged.AddListener((float _) => AllSoundsSliderChanged(sliderAllSounds.value, true));
        sliderMusic.onValueChanged.AddListener(MusicSliderChanged);
        sliderSFX.onValueChanged.AddListener(SFXSliderChanged);
    }

    void OnEnable()
    {
        GameController.options = this;
        AddResolutions();
        // Refines the index AddResolutions picked by also matching the monitor's current refresh
        // rate. If several entries match, the last one wins; if none match, the earlier index
        // stays.
        foreach (var res in resolutionsList)
        {
            if (res.width == Screen.currentResolution.width &&
                res.height == Screen.currentResolution.height &&
                res.refreshRate == Screen.currentResolution.refreshRate)
            {
                resolutionIndex = resolutionsList.IndexOf(res);
            }
        }
        UpdateUi();
    }

    private void VSyncChanged(bool vSync)
    {
        _vsyc = vSync;
        // One waits for one vertical blank per frame; zero turns syncing off.
        QualitySettings.vSyncCount = _vsyc ? 1 : 0;
    }

    private void FullScreenChanged(bool fullscreen)
    {
        _fullscreen = fullscreen;
        Screen.fullScreen = _fullscreen;
    }

    private void DisableAberrationChanged(bool disableAberration)
    {
        _disableAberration = disableAberration;
        GameController.DisableChromaticAberration(_disableAberration);
    }

    private void DisableSmoothCamera(bool disableAberration)
    {
        _disableSmoothCamera = disableAberration;
        GameController.DisableSmoothCamera(_disableSmoothCamera);
    }

    private void MuteSound(bool muteSound)
    {
        // _muted is set before the sliders move. Setting sliderAllSounds.value fires its listener
        // with changedByUser true, and AllSoundsSliderChanged then finds the flag already matching
        // and leaves the toggle alone.
        _muted = muteSound;
        if (_muted)
        {
            // 0.001 is the value AllSoundsSliderChanged compares against to detect muting. The
            // mixer gets 20 times its natural log, about -138.2.
            AudioListener.volume = 0.001f;
            if (sliderAllSounds)
            {
                sliderAllSounds.value = 0.001f;
            }
            DatabasesController.instance.audioMixer.SetFloat("Music", Mathf.Log(0.001f) * 20);
            if (sliderMusic)
            {
                sliderMusic.value = 0.001f;
            }
        }
        else
        {
            // Unmuting sets master to 0.5 and music to 1 (20 * ln 1 = 0 on the mixer), not to the
            // volumes held before muting.
            AudioListener.volume = 0.5f;
            if (sliderAllSounds)
            {
                sliderAllSounds.value = 0.5f;
            }
            DatabasesController.instance.audioMixer.SetFloat("Music", Mathf.Log(1) * 20);
            if (sliderMusic)
            {
                sliderMusic.value = 1;
            }
        }
    }

    public GameOptionsSerializable GetOptionsControllerSerializable()
    {
        // The controller does not track these three values, so they are carried over from the
        // options the save state already holds.
        var countryIdentifier = SaveStateBehaviour.instance.optionsStateSave.gameOptionsSerializable.countryIdentifier;
        var lastVersion = SaveStateBehaviour.instance.optionsStateSave.gameOptionsSerializable.lastVersion;
        var gameModesUnlocked = SaveStateBehaviour.instance.optionsStateSave.gameOptionsSerializable.gameModesUnlocked;
        
        // Resolution fields come from the selected list entry, so resolutionsList must be built
        // and resolutionIndex in range before this is called.
        GameOptionsSerializable gameOptionsSerializable = new GameOptionsSerializable
        {
            vSync = _vsyc,
            fullscreen = _fullscreen,
            disableAberration = _disableAberration,
            disableSmoothCamera = _disableSmoothCamera,
            resolutionHeight = resolutionsList[resolutionIndex].height,
            resolutionWidth = resolutionsList[resolutionIndex].width,
            resolutionFps = resolutionsList[resolutionIndex].refreshRate,
            qualityIndex = qualityIndex,
            volumeMaster = _volumeMaster,
            volumeMusic = _volumeMusic,
            volumeSFX = _volumeSFX,
            muted = _muted,
            scaleIndex = scaleIndex,
            earlyAccessPlayer = GameController.earlyAccessPlayer,
            
            countryIdentifier = countryIdentifier,
            lastVersion = lastVersion,
            gameModesUnlocked = gameModesUnlocked,
        };

        return gameOptionsSerializable;
    }

    public void DeserializeOptions(GameOptionsSerializable gameOptionsSerializable)
    {
        _vsyc = gameOptionsSerializable.vSync;
        _fullscreen = gameOptionsSerializable.fullscreen;
        _disableAberration = gameOptionsSerializable.disableAberration;
        _disableSmoothCamera = gameOptionsSerializable.disableSmoothCamera;
        _volumeMaster = gameOptionsSerializable.volumeMaster;
        _volumeMusic =  gameOptionsSerializable.volumeMusic;
        _volumeSFX = gameOptionsSerializable.volumeSFX;
        _muted = gameOptionsSerializable.muted;

        // Saved data can raise the early access flag but never clear it.
        if (!GameController.earlyAccessPlayer && gameOptionsSerializable.earlyAccessPlayer)
        {
            GameController.earlyAccessPlayer = gameOptionsSerializable.earlyAccessPlayer;
        }
        
        scaleIndex = gameOptionsSerializable.scaleIndex;
        qualityIndex = gameOptionsSerializable.qualityIndex;
        UpdateQuality();
        
        // Applies the saved volumes to the listener, mixer and sliders with changedByUser false,
        // so the mute toggle is not touched.
        AllSoundsSliderChanged( _volumeMaster, false);
        MusicSliderChanged( _volumeMusic);
        SFXSliderChanged(_volumeSFX);
        
        // Builds the list if nothing has built it yet.
        if (resolutionsList == null)
        {
            AddResolutions();
        }
        // Matches on width and height only. Each match calls SetResolution, so when one size has
        // several refresh rates, the last matching entry is the one left applied and selected.
        foreach (var res in resolutionsList)
        {
            if (res.width == gameOptionsSerializable.resolutionWidth &&
                res.height == gameOptionsSerializable.resolutionHeight)
            {
                resolutionIndex = resolutionsList.IndexOf(res);
                UpdateResolution();
            }
        }
        
        UpdateUi();
    }

    public void PreviousResolution()
    {
        // Wraps around: stepping back from the first entry goes to the last.
        if (resolutionIndex == 0)
        {
            resolutionIndex = resolutionsList.Count - 1;
        }
        else
        {
            resolutionIndex--;
        }
        textResolution.text = ResolutionToString();
        UpdateResolution();

    }

    public void NextResolution()
    {
        if (resolutionIndex == resolutionsList.Count - 1)
        {
            resolutionIndex = 0;
        }
        else
        {
            resolutionIndex++;
        }
        
        textResolution.text = ResolutionToString();
        UpdateResolution();
    }

    public void PreviousQuality()
    {
        // Both arrows flip between quality levels 0 and 2, and any other index goes to 0. The
        // label reads Cute for 0 and SuperCute otherwise.
        qualityIndex = qualityIndex == 0 ? 2 : 0;
        textQuality.text = qualityIndex == 0 ? GameStrings.GetUIString("Options_Quality_Cute") : GameStrings.GetUIString("Options_Quality_SuperCute");
        UpdateQuality();
    }

    public void NextQuality()
    {
        qualityIndex = qualityIndex == 0 ? 2 : 0;
        textQuality.text = qualityIndex == 0 ? GameStrings.GetUIString("Options_Quality_Cute") : GameStrings.GetUIString("Options_Quality_SuperCute");
        UpdateQuality();
        
    }

    public void PreviousScale()
    {

        // Wraps from the first scale to the last, like the resolution arrows.
        if (scaleIndex == 0)
        {
            scaleIndex = scaleList.Count - 1;
        }
        else
        {
            scaleIndex--;
        }

        UpdateScale();
    }

    public void NextScale()
    {
        if (scaleIndex == scaleList.Count - 1)
        {
            scaleIndex = 0;
        }
        else
        {
            scaleIndex++;
        }
        
        UpdateScale();
    }

    private void UpdateScale()
    {
        switch (scaleList[scaleIndex])
        {
            case 0:
                textScale.text = GameStrings.GetUIString("Options_ScaleSmall");
                break;
            case 1:
                textScale.text = GameStrings.GetUIString("Options_ScaleNormal");
                break;
            case 2:
                textScale.text = GameStrings.GetUIString("Options_ScaleLarge");
                break;
        }

        // In the main menu, or with a co-op player present, only the label changes; the in-game
        // save and the HUD rescale are skipped.
        if (SceneManager.GetActiveScene().name.Equals("MainMenu") || GameController.coopPlayer != null) return;

        // Writes the options to the in-game save before the HUD is rescaled.
        SaveStateBehaviour.instance.UpdateOptionsInGame();
        switch (scaleList[scaleIndex])
        {
            case 0:
                GameController.HUD_Controller_Player.SetScaleHUD(.75f, false);
                OnHUDScaleChanged?.Invoke();
                break;
            
            case 1:
                GameController.HUD_Controller_Player.SetScaleHUD(1, false);
                OnHUDScaleChanged?.Invoke();
                break;
            
            case 2:
                GameController.HUD_Controller_Player.SetScaleHUD(1.5f, false);
                OnHUDScaleChanged?.Invoke();
                break;
        }
    }

    public void UpdateUi()
    {
        // Setting isOn fires a toggle's handler only when the value differs, so the handlers are
        // also called directly below to apply settings that already match their toggle.
        fullscreenToggle.isOn = _fullscreen;
        disableAberrationToggle.isOn = _disableAberration;
        disableSmoothCamera.isOn = _disableSmoothCamera;
        vSyncToggle.isOn = _vsyc;
        muteToggle.isOn = _muted;
        FullScreenChanged(_fullscreen);
        DisableAberrationChanged(_disableAberration);
        DisableSmoothCamera(_disableSmoothCamera);
        
        VSyncChanged(_vsyc);
        
        AllSoundsSliderChanged(_volumeMaster, false);
        MusicSliderChanged(_volumeMusic);
        SFXSliderChanged(_volumeSFX);
        
        textQuality.text = qualityIndex == 0 ? GameStrings.GetUIString("Options_Quality_Cute") : GameStrings.GetUIString("Options_Quality_SuperCute");
        
        switch (scaleList[scaleIndex])
        {
            case 0:
                textScale.text = GameStrings.GetUIString("Options_ScaleSmall");
                break;
            case 1:
                textScale.text = GameStrings.GetUIString("Options_ScaleNormal");
                break;
            case 2:
                textScale.text = GameStrings.GetUIString("Options_ScaleLarge");
                break;
        }

        // ResolutionToString also returns an empty string for an empty list.
        if (resolutionsList != null)
        {
            textResolution.text = ResolutionToString();
        }
    }
    
    string ResolutionToString()
    {
        if (resolutionsList == null || resolutionsList.Count == 0) return "";
        
        // For example, width 1920, height 1080 and rate 60 give "1920x1080 @ 60hz".
        return resolutionsList[resolutionIndex].width + "x" + resolutionsList[resolutionIndex].height + " @ " + resolutionsList[resolutionIndex].refreshRate + "hz";
    }

    void UpdateResolution()
    {
        // Applies the selected entry with the fullscreen flag currently held in _fullscreen.
        Screen.SetResolution(resolutionsList[resolutionIndex].width, resolutionsList[resolutionIndex].height, _fullscreen, resolutionsList[resolutionIndex].refreshRate);
    }

    void UpdateQuality()
    {
        // The second argument also applies the changes the engine marks as expensive.
        QualitySettings.SetQualityLevel(qualityIndex, true);
    }

    void AddResolutions()
    {
        // An existing non-empty list is kept and only re-sorted below.
        if (resolutionsList == null || resolutionsList.Count == 0)
        {
            resolutionsList = new List<Resolution>();
            
            // Keeps modes whose integer refresh rate lies within one hertz of the current one: at
            // 60 Hz, 59, 60 and 61 pass, while 58 and 62 fail.
            var preAllDifferentResolutions = Screen.resolutions.Where(resolution => resolution.refreshRate - Screen.currentResolution.refreshRate > -2 &&
                                                                                    resolution.refreshRate - Screen.currentResolution.refreshRate < 2).ToList();

            // If no mode falls within that band, every mode is offered.
            if (preAllDifferentResolutions.Count == 0)
            {
                preAllDifferentResolutions = Screen.resolutions.ToList();
            }
            
            resolutionsList.AddRange(preAllDifferentResolutions);
        }
        
        // OrderByDescending is stable, so entries of equal width keep the engine's order.
        resolutionsList = resolutionsList.OrderByDescending(order => order.width).ToList();
        
        var index = 0;
        // Selects the entry matching the window size. The last match wins, and with no match the
        // previous index is kept.
        foreach (var res in resolutionsList)
        {
            if (res.width == Screen.width && res.height == Screen.height)
            {
                resolutionIndex = index;
            }
            index++;
        }
    }

    private void AllSoundsSliderChanged(float newValue, bool changedByUser = false)
    {
        // Only user changes touch the mute toggle: moving off 0.001 while muted unmutes, and
        // reaching exactly 0.001 while unmuted mutes. Setting isOn runs MuteSound, which resets
        // the volumes, and the lines after this branch then put the master back to newValue.
        if (changedByUser && _muted && newValue != 0.001f)
        {
            muteToggle.isOn = false;
        }
        else if (changedByUser && !_muted && newValue == 0.001f)
        {
            muteToggle.isOn = true;
        }
        AudioListener.volume = newValue;
        _volumeMaster = newValue;
        if (sliderAllSounds)
        {
            // When the call came from the slider's own listener, the value is unchanged, so no
            // further event fires.
            sliderAllSounds.value = newValue;
        }
    }

    private void MusicSliderChanged(float newValue)
    {
        _volumeMusic = newValue;
        // Converts the 0-1 slider value to mixer decibels as 20 times its natural log: 0.5 gives
        // about -13.9, and 1 gives 0.
        DatabasesController.instance.audioMixer.SetFloat("Music", Mathf.Log(_volumeMusic) * 20 );
        if (sliderMusic)
        {
            sliderMusic.value = newValue;
        }
    }

    private void SFXSliderChanged(float newValue)
    {
        // Stored for saving and mirrored onto the slider.
        _volumeSFX = newValue;
        if (sliderSFX)
        {
            sliderSFX.value = newValue;
        }
    }

    public void ChangeLanguage(string identifier)
    {
        // Writes straight into the saved options, which GetOptionsControllerSerializable carries
        // over later, then saves at once.
        SaveStateBehaviour.instance.optionsStateSave.gameOptionsSerializable.countryIdentifier = identifier;
        GameController.LanguageChanged();
        
        SaveStateBehaviour.instance.SaveOptionsState();
    }

    public void CloseLanguageScreen()
    {
        CloseLanguage();
    }

    public void CloseLanguage()
    {
        languageOptionsScreen.SetActive(false);
        // Hides the language panel before the main menu controller returns to the options screen.
        MainMenuController.instance.GoBackToOptions();
    }

    void OnDisable()
    {
        // Options are stored through the main menu path in the MainMenu scene and through the
        // in-game path everywhere else.
        if (SceneManager.GetActiveScene().name.Equals("MainMenu"))
        {
            SaveStateBehaviour.instance.UpdateOptionsSaveStateInfo();
        }
        else
        {
            SaveStateBehaviour.instance.UpdateOptionsInGame();
        }
    }
}
