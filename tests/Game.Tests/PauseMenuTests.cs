/*
 * Checks when the pause key opens and closes the pause menu and what that does to game time, from
 * the keyboard and from gamepads. The constructor runs again for each test. It builds the game
 * controller with its pause menu and the player windows it consults, and clears the dialog and
 * gamepad statics. It switches the game controller on last, with one step, so it starts with all
 * of these in place. Keys are pressed with Press from MenuTestsWorld.
 */
using System.Collections.Generic;
using Player;
using UnityEngine;
using UnityEngine.InputSystem;
using Xunit;
using static Game.Tests.MenuTestsWorld;

namespace Game.Tests
{
    public class PauseMenuTests : EngineTest
    {
        readonly GameControllerBehaviour game;
        readonly PauseMenuWindow window;

        // The game scene's part that the pause key reaches: the game controller with its pause menu,
        // and the player's windows that the key would close first, all closed.
        public PauseMenuTests()
        {
            GameController.player = Off<PlayerController>("Player");
            GameController.player.inventoryUI = Off<UI_Inventory>();
            GameController.player.skillTreeUI = Hidden("SkillTree");
            GameController.HUD_Controller_Player = Off<HUD_Controller>();
            GameController.HUD_Controller_Player.alchemyWindow = Hidden("Alchemy");
            GameController.HUD_Controller_Player.boonsWindow = Hidden("Boons");
            GameController.HUD_Controller_Player.wardrobeWindow = Hidden("Wardrobe");
            GameController.dialogController = Off<DialogController>();
            GameController.dialogController.tutorialHolder = Off<TutorialHolder>();
            // Statics another test may have changed are cleared, so no leftover dialog or pad
            // affects whether the pause happens.
            GameController.dialogIsActive = false;
            GameController.coopPlayer = null;
            GameController.playerGamepadDevice = GameController.coopPlayerGamepadDevice = null;
            new GameObject("Weather").AddComponent<WeatherController>();

            window = Off<PauseMenuWindow>("PauseMenu");
            // The options entry is listed first. In the gamepad test, the assigned pad's south
            // button pressed in the pause menu leads to the options state.
            window.uiElementClickables = new List<UIElement_Clickable> { Off<UIElement_Clickable>("Options"), Off<UIElement_Clickable>("Quit") };
            window.optionsElements = new List<GameObject> { Hidden("Video") };
            window.closeButton = Off<UIElement_Clickable>("Close");
            window.optionsController = Off<OptionsController>();
            game = Off<GameControllerBehaviour>();
            game.veggiepedia = Hidden("Veggiepedia");
            game.soundController = Fill(Off<SoundsController>());
            game.pauseMenu = window.gameObject;
            // Activated only after pauseMenu is assigned, so the controller's Awake and OnEnable
            // see the window.
            game.gameObject.SetActive(true);
            EngineLoop.Step();
        }

        bool Paused => GameStateManager.Instance.CurrentGameState == GameState.Pause;

        [Fact]
        public void EscapeOpensThePauseMenuAndStopsTimeAndEscapeAgainResumes()
        {
            Press("<Keyboard>/escape");
            Assert.True(Paused);
            Assert.True(window.gameObject.activeSelf);
            // Time scale is read only after 0.2 s of frames have run, when it is expected at 0.
            EngineLoop.Run(0.2f);
            Assert.Equal(0f, Time.timeScale);

            Press("<Keyboard>/escape");
            Assert.False(Paused);
            Assert.False(window.gameObject.activeSelf);
            Assert.Equal(1f, Time.timeScale);
        }

        [Fact]
        public void PauseIsRefusedDuringADialogAndWhileTheUIIsHidden()
        {
            // An active dialog refuses the pause, and so does a hidden UI once the dialog is over.
            GameController.dialogIsActive = true;
            Press("<Keyboard>/escape");
            Assert.False(Paused);

            GameController.dialogIsActive = false;
            GameController.showUI = false;
            Press("<Keyboard>/escape");
            Assert.False(Paused);
        }

        [Fact]
        public void ThePauseKeyInTheOptionsStepsBackToThePauseMenuBeforeResuming()
        {
            Press("<Keyboard>/escape");
            // From the options, the pause key returns to the pause menu while the game stays
            // paused; a second press resumes.
            window.OpenOptions();
            Press("<Keyboard>/escape");
            Assert.True(Paused);
            Assert.Equal(PauseMenuState.PauseMenu, window._currentState);

            Press("<Keyboard>/escape");
            Assert.False(Paused);
        }

        [Fact]
        public void OnlyTheAssignedGamepadPausesAndItsBackButtonLeavesTheOptionsThenResumes()
        {
            // Only the device in GameController.playerGamepadDevice reaches the menu. The
            // stranger's start and south do nothing, while the assigned pad's south opens the
            // options and its east steps back and then resumes.
            InputSystem.AddDevice<Gamepad>("Stranger");
            GameController.playerGamepadDevice = InputSystem.AddDevice<Gamepad>("Pad");
            GameController.playerIsPlayingWithGamepad = true;

            Press("/Stranger/start");
            Assert.False(Paused);
            Press("/Pad/start");
            Assert.True(Paused);

            Press("/Stranger/buttonSouth");
            Assert.Equal(PauseMenuState.PauseMenu, window._currentState);
            Press("/Pad/buttonSouth");
            Assert.Equal(PauseMenuState.Options, window._currentState);
            Press("/Pad/buttonEast");
            Assert.Equal(PauseMenuState.PauseMenu, window._currentState);
            Assert.True(Paused);
            Press("/Pad/buttonEast");
            Assert.False(Paused);
            Assert.False(window.gameObject.activeSelf);
        }
    }
}
