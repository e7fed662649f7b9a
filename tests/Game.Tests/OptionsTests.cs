/*
 * Drives the options screen the way the main menu uses it and checks where each setting lands: the
 * audio listener, the "Music" mixer parameter, the screen, the quality level, the menu camera, and
 * the options file that SaveSystem reads back. MakeMenu loads the menu scene, fixes the monitor's
 * modes and builds the save state, mixer and camera rig. OpenOptions must follow it, since
 * switching the options screen on is what applies the saved values. StartMainMenu then runs the
 * menu's start against that screen.
 */
using System.IO;
using Database.Scripts;
using TMPro;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.InputSystem;
using UnityEngine.Rendering.PostProcessing;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    public class OptionsTests : EngineTest
    {
        AudioMixer mixer;
        ChromaticAberration aberration;
        Animator cameraRig;

        /// <summary>
        /// The monitor's mode list is set to Hd, FullHd, Qhd144, HdPlus in that order, so HdPlus is
        /// last and stepping past it wraps to Hd.
        /// </summary>
        static readonly Resolution Hd = new Resolution { width = 1280, height = 720, refreshRate = 60 };
        static readonly Resolution FullHd = new Resolution { width = 1920, height = 1080, refreshRate = 60 };
        static readonly Resolution HdPlus = new Resolution { width = 1600, height = 900, refreshRate = 59 };
        static readonly Resolution Qhd144 = new Resolution { width = 2560, height = 1440, refreshRate = 144 };

        static T Widget<T>(GameObject parent) where T : Component
        {
            var go = new GameObject(typeof(T).Name);
            go.transform.SetParent(parent.transform);
            return go.AddComponent<T>();
        }

        // The main menu as its scene holds it: the save state, the databases' mixer, the menu camera on its
        // animated rig, and the options screen with its widgets (opened by MainMenuController.OpenOptions).
        SaveStateBehaviour MakeMenu()
        {
            // A scene load finishes on the next frame, hence the step before anything else is
            // built.
            SceneManager.LoadScene("MainMenu");
            EngineLoop.Step();
            GameController.gameControllerBehaviour = null;
            GameController.coopPlayer = null;
            GameController.earlyAccessPlayer = false;
            Screen.currentResolution = FullHd;
            Screen.resolutions = new[] { Hd, FullHd, Qhd144, HdPlus };
            Screen.SetResolution(1920, 1080, true, 60);

            SaveStateBehaviour.instance = null;
            var save = new GameObject("SaveState").AddComponent<SaveStateBehaviour>();
            mixer = new AudioMixer();
            new GameObject("Databases").AddComponent<DatabasesController>().audioMixer = mixer;
            cameraRig = new GameObject("CameraRig").AddComponent<Animator>();
            Camera camera = Widget<Camera>(cameraRig.gameObject);
            camera.gameObject.tag = "MainCamera";
            // Chromatic aberration lives in the profile of a volume on the main camera, which is
            // where the aberration toggle is checked.
            var profile = ScriptableObject.CreateInstance<PostProcessProfile>();
            aberration = profile.AddSettings<ChromaticAberration>();
            camera.gameObject.AddComponent<PostProcessVolume>().profile = profile;
            return save;
        }

        static OptionsController OpenOptions()
        {
            // The screen is built inactive and all widgets are assigned before it is switched on,
            // so the controller's Awake and OnEnable see them; the step then lets its Start run.
            var screen = new GameObject("Options");
            screen.SetActive(false);
            OptionsController options = screen.AddComponent<OptionsController>();
            options.fullscreenToggle = Widget<Toggle>(screen);
            options.disableAberrationToggle = Widget<Toggle>(screen);
            options.disableSmoothCamera = Widget<Toggle>(screen);
            options.vSyncToggle = Widget<Toggle>(screen);
            options.muteToggle = Widget<Toggle>(screen);
            options.textResolution = Widget<TextMeshProUGUI>(screen);
            options.textQuality = Widget<TextMeshProUGUI>(screen);
            options.textScale = Widget<TextMeshProUGUI>(screen);
            options.sliderAllSounds = Widget<Slider>(screen);
            options.sliderMusic = Widget<Slider>(screen);
            options.sliderSFX = Widget<Slider>(screen);
            screen.SetActive(true);
            EngineLoop.Step();
            return options;
        }

        // The main menu's start (MainMenuController.Start), which applies the saved options.
        static void StartMainMenu(OptionsController options)
        {
            MenuTestsWorld.MainMenu().menu._optionsController = options;
            EngineLoop.Step();
        }

        float Music()
        {
            // The assertions expect 20 times the natural log of the slider value: 0.5 gives about
            // -13.86 and 1 gives 0.
            mixer.GetFloat("Music", out float value);
            return value;
        }

        [Fact]
        public void VolumesGoToTheListenerAndTheMixerAndAreSavedWhenTheScreenClosesAndOnExit()
        {
            SaveStateBehaviour save = MakeMenu();
            // Set beforehand to check that the file written with the volumes still carries it.
            save.optionsStateSave.gameOptionsSerializable.countryIdentifier = "FR";
            OptionsController options = OpenOptions();
            StartMainMenu(options);

            options.sliderAllSounds.value = 0.3f;
            options.sliderMusic.value = 0.5f;
            options.sliderSFX.value = 0.7f;
            Assert.Equal(0.3f, AudioListener.volume);
            Assert.Equal(Mathf.Log(0.5f) * 20, Music(), 4);

            // Deactivating the screen writes the "options" file that SaveSystem loads back.
            options.gameObject.SetActive(false);
            GameOptionsSerializable saved = SaveSystem.LoadOptionsStateWithJson("options").gameOptionsSerializable;
            Assert.Equal(0.3f, saved.volumeMaster);
            Assert.Equal(0.5f, saved.volumeMusic);
            Assert.Equal(0.7f, saved.volumeSFX);
            Assert.Equal("FR", saved.countryIdentifier);

            // The file is deleted so the value read after Exit can only come from a write made by
            // the exit button.
            File.Delete(DataPath + "/options.config");
            MenuTestsWorld.Off<ButtonMenu>().Exit();
            Assert.Equal(0.3f, SaveSystem.LoadOptionsStateWithJson("options").gameOptionsSerializable.volumeMaster);

            // A restart of the main menu keeps the music volume; only the first start forces it to full.
            MakeMenu();
            StartMainMenu(OpenOptions());
            Assert.Equal(Mathf.Log(0.5f) * 20, Music(), 4);
            Assert.Equal(0.5f, SaveSystem.LoadOptionsStateWithJson("options").gameOptionsSerializable.volumeMusic);
            // With this preference at 0, the next start sets music to full volume, which reads 0
            // in the mixer since 20 × ln 1 = 0.
            PlayerPrefs.SetInt("NewEarlyAccessPlayer", 0);
            MakeMenu();
            StartMainMenu(OpenOptions());
            Assert.Equal(0f, Music());
        }

        [Fact]
        public void MutingSetsTheMarkerVolumeAndDraggingTheMasterSliderUnmutes()
        {
            MakeMenu();
            OptionsController options = OpenOptions();
            // Muting writes 0.001 to the listener and both sliders; the mixer gets 20 × ln 0.001,
            // about -138.2.
            options.muteToggle.isOn = true;
            Assert.Equal(0.001f, AudioListener.volume);
            Assert.Equal(0.001f, options.sliderAllSounds.value);
            Assert.Equal(0.001f, options.sliderMusic.value);
            Assert.Equal(Mathf.Log(0.001f) * 20, Music(), 3);

            // Moving the master slider above the mute value clears the toggle and puts music back
            // at 1, shown as 0 in the mixer.
            options.sliderAllSounds.value = 0.4f;
            Assert.False(options.muteToggle.isOn);
            Assert.Equal(0.4f, AudioListener.volume);
            Assert.Equal(1f, options.sliderMusic.value);
            Assert.Equal(0f, Music());

            // Dragging the master slider down to 0.001 turns mute back on, and closing the screen
            // saves it.
            options.sliderAllSounds.value = 0.001f;
            Assert.True(options.muteToggle.isOn);
            options.gameObject.SetActive(false);
            Assert.True(SaveSystem.LoadOptionsStateWithJson("options").gameOptionsSerializable.muted);
        }

        [Fact]
        public void TheSavedResolutionIsPickedAmongModesNearTheMonitorRateAndTheArrowsWrap()
        {
            SaveStateBehaviour save = MakeMenu();
            // 1600x900 exists only as the 59 Hz mode, and opening the screen applies it to the
            // window.
            save.optionsStateSave.gameOptionsSerializable.resolutionWidth = 1600;
            save.optionsStateSave.gameOptionsSerializable.resolutionHeight = 900;
            OptionsController options = OpenOptions();
            Assert.Equal(1600, Screen.width);
            Assert.Equal("1600x900 @ 59hz", options.textResolution.text);

            // Next from HdPlus, the last mode, wraps to Hd and then moves to FullHd. Previous
            // returns to Hd and applies it to the screen.
            options.NextResolution();
            Assert.Equal("1280x720 @ 60hz", options.textResolution.text);
            options.NextResolution();
            Assert.Equal("1920x1080 @ 60hz", options.textResolution.text);
            options.PreviousResolution();
            Assert.Equal(1280, Screen.width);
            Assert.Equal(720, Screen.height);
        }

        [Fact]
        public void QualitySwitchesBetweenTwoLevelsAndScaleInTheMenuOnlyChangesTheLabelUntilClosed()
        {
            SaveStateBehaviour save = MakeMenu();
            OptionsController options = OpenOptions();
            // Opening leaves quality at level 2. One step back lands on 0 and one step forward
            // returns to 2, skipping level 1 both ways.
            Assert.Equal(2, QualitySettings.GetQualityLevel());

            options.PreviousQuality();
            Assert.Equal(0, QualitySettings.GetQualityLevel());
            Assert.Equal(GameStrings.GetUIString("Options_Quality_Cute"), options.textQuality.text);
            options.NextQuality();
            Assert.Equal(2, QualitySettings.GetQualityLevel());

            // Two scale steps reach the small label. The save in memory holds index 1, while the
            // file written on close holds 0.
            options.NextScale();
            options.NextScale();
            Assert.Equal(GameStrings.GetUIString("Options_ScaleSmall"), options.textScale.text);
            Assert.Equal(1, save.optionsStateSave.gameOptionsSerializable.scaleIndex);
            options.gameObject.SetActive(false);
            Assert.Equal(0, SaveSystem.LoadOptionsStateWithJson("options").gameOptionsSerializable.scaleIndex);
        }

        [Fact]
        public void VideoTogglesApplyToTheScreenAndTheMenuCamera()
        {
            MakeMenu();
            OptionsController options = OpenOptions();
            Assert.True(aberration.enabled.value);
            Assert.Equal(1f, cameraRig.speed);
            Assert.Equal(1, QualitySettings.vSyncCount);

            // The smooth-camera toggle acts on the camera rig's Animator, whose speed drops to 0.
            options.disableAberrationToggle.isOn = true;
            options.disableSmoothCamera.isOn = true;
            options.vSyncToggle.isOn = false;
            options.fullscreenToggle.isOn = false;
            Assert.False(aberration.enabled.value);
            Assert.Equal(0f, cameraRig.speed);
            Assert.Equal(0, QualitySettings.vSyncCount);
            Assert.False(Screen.fullScreen);
        }

        [Fact]
        public void TheBindingsScreenShowsTheSheetOfTheDeviceInUseAndTheMenuPadIsKeptForTheGame()
        {
            SaveStateBehaviour save = MakeMenu();
            // The menu is built inactive so its start logic does not run; only ChangeToBinding and
            // OnDeviceChange are exercised.
            var menuObject = new GameObject("MainMenu");
            menuObject.SetActive(false);
            MainMenuController menu = menuObject.AddComponent<MainMenuController>();
            menu.rebindKeyboard = new GameObject("KeyboardBindings");
            menu.rebindGamepad = new GameObject("GamepadBindings");
            menu.ChangeToBinding();
            Gamepad pad = InputSystem.AddDevice<Gamepad>();
            PlayerInput input = new GameObject("MenuInput").AddComponent<PlayerInput>();

            // Switching PlayerInput to the pad shows the gamepad sheet, keeps the pad in the save
            // state and hides the cursor. Switching to the keyboard scheme swaps the sheets and
            // clears the kept device.
            input.SwitchCurrentControlScheme(pad);
            menu.OnDeviceChange(input);
            Assert.True(menu.rebindGamepad.activeSelf);
            Assert.False(menu.rebindKeyboard.activeSelf);
            Assert.Same(pad, save.deviceFromMenu);
            Assert.False(Cursor.visible);

            input.SwitchCurrentControlScheme("Keyboard");
            menu.OnDeviceChange(input);
            Assert.True(menu.rebindKeyboard.activeSelf);
            Assert.False(menu.rebindGamepad.activeSelf);
            Assert.Null(save.deviceFromMenu);
        }
    }
}
