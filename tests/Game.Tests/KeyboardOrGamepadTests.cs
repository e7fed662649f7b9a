/*
 * Checks how one game scene switches between keyboard and gamepad. The constructor builds the
 * player with its PlayerInput wired to the game controller's device-change handler, the connect
 * popup with every panel hidden, the input listener whose assign action is the gamepad's south
 * button, and a HUD tied to the player. Prompt helpers add inactive AdaptToKBorGamepad components
 * pointed at a HUD. The tests plug in or remove a gamepad, press buttons and run time, then check
 * which sprite, text, binding label or hint object each prompt shows, along with the cursors and
 * popup panels.
 */
using System.Collections.Generic;
using Player;
using TMPro;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.UI;
using Xunit;
using static Game.Tests.MenuTestsWorld;

namespace Game.Tests
{
    public class KeyboardOrGamepadTests : EngineTest
    {
        readonly HUD_Controller hud;
        readonly GamepadConnectedPopupController popup;

        // The game scene's part that hands gamepads out: the player with its PlayerInput (its controls
        // changes wired to the game controller), the game controller with the gamepad cursor and the
        // connect popup (hidden), the input listener with its assign button, and the player's HUD that
        // the prompts ask.
        public KeyboardOrGamepadTests()
        {
            new GameObject("SaveState").AddComponent<SaveStateBehaviour>();
            PlayerController player = GameController.player = Off<PlayerController>("Player");
            player.gameObject.AddComponent<PlayerInput>();
            player.gamepadArrowPointer = Hidden("Arrow");
            // These statics outlive a test, so each run starts with no coop player, no assigned
            // gamepads and the keyboard.
            GameController.coopPlayer = null;
            GameController.playerGamepadDevice = GameController.coopPlayerGamepadDevice = null;
            GameController.playerIsPlayingWithGamepad = false;
            var game = GameController.gameControllerBehaviour = Off<GameControllerBehaviour>();
            game.gamepadCursor = Hidden("GamepadCursor");
            // Wired as a scene would be, so a control-scheme change on the player's input calls
            // the game controller's OnDeviceChange.
            player.GetComponent<PlayerInput>().onControlsChanged += game.OnDeviceChange;
            // Fill gives the popup a fresh object for each unset GameObject or component field, so
            // the five panels below exist.
            popup = game.gamepadConnectedPopupController = Fill(Off<GamepadConnectedPopupController>());
            foreach (GameObject panel in new[] { popup.popupGamepadConnected, popup.popupPlayer, popup.popupCoop, popup.popupPlayerConnected, popup.popupCoopConnected })
                panel.SetActive(false);
            // Only the popup's own object is activated; its panels stay hidden.
            popup.gameObject.SetActive(true);
            var listener = Off<PlayerInputListener>();
            // Built in code; the south gamepad button is what assigns a new pad in the first test.
            listener.assignControllerToPlayer = new InputAction("Assign", InputActionType.Button, "<Gamepad>/buttonSouth");
            listener.gameObject.SetActive(true);
            hud = Off<HUD_Controller>();
            // Prompts reach the player through this HUD, so they follow that player's input.
            hud.playerAssociated = player;
        }

        /// <summary>
        /// The prompt stays inactive until the caller has set its fields and activates it.
        /// </summary>
        static T Prompt<T>(HUD_Controller hud) where T : AdaptToKBorGamepad
        {
            var prompt = Off<T>();
            prompt.hUD_Controller = hud;
            return prompt;
        }

        /// <summary>
        /// Adds an Image for the prompt to set and two distinct sprites, so Assert.Same can tell
        /// which one it chose; unlike Prompt, this one is activated at once.
        /// </summary>
        static Sprite_AdaptToKBorGamepad SpritePrompt(HUD_Controller hud, out Image image)
        {
            var prompt = Prompt<Sprite_AdaptToKBorGamepad>(hud);
            image = prompt.gameObject.AddComponent<Image>();
            prompt.keyboardSprite = new Sprite();
            prompt.gamepadSprite = new Sprite();
            prompt.gameObject.SetActive(true);
            return prompt;
        }

        [Fact]
        public void AssigningAPluggedInGamepadSwitchesThePromptsAndAnswersTheConnectPopup()
        {
            var sprite = SpritePrompt(hud, out Image image);
            var text = Prompt<Text_AdaptToKBorGamepad>(hud);
            var textLabel = text.gameObject.AddComponent<TextMeshProUGUI>();
            text.keyboardText = "Tutorial_Movement_01_KB";
            text.gamepadText = "Tutorial_Movement_01_GP";
            var keys = Prompt<Keybinds_AdaptToKBorGamepad>(hud);
            var keysLabel = keys.gameObject.AddComponent<TextMeshProUGUI>();
            // The Interact action of a fresh controls asset; bindingGamepad 1 selects its gamepad
            // binding, while the keyboard label reads E.
            keys.action = InputActionReference.Create(new PlayerControls().asset["Player/Interact"]);
            keys.bindingGamepad = 1;
            var objects = Prompt<GameObjects_AdaptToKBorGamepad>(hud);
            GameObject keyboardHint = new GameObject("KeyboardHint"), gamepadHint = new GameObject("GamepadHint");
            objects.keyboardGameObjects = new List<GameObject> { keyboardHint };
            objects.gamepadGameObjects = new List<GameObject> { gamepadHint };
            // The sprite prompt is already active; the other three wake here, then one frame lets
            // all of them pick the keyboard form.
            foreach (AdaptToKBorGamepad prompt in new AdaptToKBorGamepad[] { text, keys, objects }) prompt.gameObject.SetActive(true);
            EngineLoop.Step();
            Assert.Same(sprite.keyboardSprite, image.sprite);
            Assert.Equal(GameStrings.GetUIString("Tutorial_Movement_01_KB"), textLabel.text);
            Assert.Equal("E", keysLabel.text);
            Assert.True(keyboardHint.activeSelf && !gamepadHint.activeSelf);

            Gamepad pad = InputSystem.AddDevice<Gamepad>();
            // After 0.2 seconds, a new pad with nobody on a gamepad brings up both the player and
            // the coop panels.
            EngineLoop.Run(0.2f);
            Assert.True(popup.popupGamepadConnected.activeSelf && popup.popupPlayer.activeSelf && popup.popupCoop.activeSelf);

            // Pressing south on the pad assigns it to the player, so every prompt flips to its
            // gamepad form and the mouse cursor gives way to the gamepad cursor.
            Press("<Gamepad>/buttonSouth");
            Assert.True(GameController.playerIsPlayingWithGamepad);
            Assert.Same(sprite.gamepadSprite, image.sprite);
            Assert.Equal(GameStrings.GetUIString("Tutorial_Movement_01_GP"), textLabel.text);
            Assert.Equal("<sprite name=\"/buttonSouth\">", keysLabel.text);
            Assert.True(gamepadHint.activeSelf && !keyboardHint.activeSelf);
            Assert.True(GameController.gameControllerBehaviour.gamepadCursor.activeSelf && !Cursor.visible);

            // 0.3 seconds later the question panels are closed and the player-connected note
            // shows; that note is gone 4.5 seconds after.
            EngineLoop.Run(0.3f);
            Assert.False(popup.popupGamepadConnected.activeSelf || popup.popupPlayer.activeSelf || popup.popupCoop.activeSelf);
            Assert.True(popup.popupPlayerConnected.activeSelf);
            EngineLoop.Run(4.5f);
            Assert.False(popup.popupPlayerConnected.activeSelf);

            // Removing the pad takes the player back to keyboard at once, without a frame.
            InputSystem.RemoveDevice(pad);
            Assert.False(GameController.playerIsPlayingWithGamepad);
            Assert.True(!GameController.gameControllerBehaviour.gamepadCursor.activeSelf && Cursor.visible);
            Assert.Same(sprite.keyboardSprite, image.sprite);
            Assert.True(keyboardHint.activeSelf && !gamepadHint.activeSelf);
        }

        [Fact]
        public void WithThePlayerOnAGamepadANewOneIsOfferedToCoopOnlyAndTheUnansweredPopupClosesAfter15Seconds()
        {
            // A player already on a gamepad is not offered the new pad; only coop is.
            GameController.playerIsPlayingWithGamepad = true;
            InputSystem.AddDevice<Gamepad>();
            EngineLoop.Run(0.2f);
            Assert.True(popup.popupCoop.activeSelf);
            Assert.False(popup.popupPlayer.activeSelf);

            // Still open at 14.7 seconds and closed by 15.7, matching the 15-second close; the
            // coop animator is left with isClosed false.
            EngineLoop.Run(14.5f);
            Assert.True(popup.popupGamepadConnected.activeSelf);
            EngineLoop.Run(1f);
            Assert.False(popup.popupGamepadConnected.activeSelf || popup.popupCoop.activeSelf);
            Assert.False(popup.animatorPopupCoop.GetBool("isClosed"));
        }

        [Fact]
        public void ACoopPlayersPromptsAlwaysShowTheGamepad()
        {
            var coopHud = Off<HUD_Controller>();
            coopHud.playerAssociated = Off<PlayerController>("Coop");
            // A coop player's prompt shows the gamepad sprite while the host, on keyboard, shows
            // the keyboard one.
            coopHud.playerAssociated.isCoopPlayer = true;
            var coopPrompt = SpritePrompt(coopHud, out Image coopImage);
            var hostPrompt = SpritePrompt(hud, out Image hostImage);
            EngineLoop.Step();
            Assert.Same(coopPrompt.gamepadSprite, coopImage.sprite);
            Assert.Same(hostPrompt.keyboardSprite, hostImage.sprite);
        }
    }
}
