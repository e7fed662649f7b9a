/*
 * Checks local co-op joining. A keyboard player is already on the ground when a gamepad joins
 * through the PlayerInputManager. The join goes to the same two handlers the scene uses, and the
 * test expects the gamepad to become the co-op player. The main player stays as it was, and the
 * screen is split left and right. Each device then moves only its own character.
 */
using Player;
using UnityEngine;
using UnityEngine.InputSystem;
using Xunit;

namespace Game.Tests
{
    public class CoopJoinTests : EngineTest
    {
        [Fact]
        public void AGamepadJoinsTheCoopPlayerWhoGetsItsOwnControlsAndHalfTheScreen()
        {
            PlayerTestWorld.Scene();
            var player = PlayerTestWorld.Player();
            player.gameObject.SetActive(true);
            var gamepad = PlayerTestWorld.GamepadAndListener();
            var manager = new GameObject("PlayerInputManager").AddComponent<PlayerInputManager>();
            manager.playerPrefab = PlayerTestWorld.Player(true, true).gameObject;
            // What the scene hooks to the manager's player-joined event.
            manager.onPlayerJoined += GameController.gameControllerBehaviour.OnPlayerAdded;
            manager.onPlayerJoined += PlayerInputListener.instance.PlayerJoinedEvent;
            EngineLoop.Step();
            PlayerTestWorld.Land(player);

            var joined = manager.JoinPlayer(pairWithDevice: gamepad);
            var coop = joined.GetComponent<PlayerController>();
            Assert.Same(coop, GameController.coopPlayer);
            Assert.Same(player, GameController.player);
            Assert.Same(gamepad, GameController.coopPlayerGamepadDevice);
            Assert.Equal(1, GameController.numberOfGamepads);
            // The main player keeps the left half of the screen (x 0, width 0.5) and the co-op
            // player takes the right half.
            Assert.Equal(new Rect(0, 0, 0.5f, 1), player.playerUICamera.rect);
            Assert.Equal(new Rect(0.5f, 0, 0.5f, 1), coop.playerUICamera.rect);

            // One more step lets the joined player start; it is then landed before its inventory
            // and position are read.
            EngineLoop.Step();
            PlayerTestWorld.Land(coop);
            Assert.Equal(25, coop.inventory.maxItems);
            Vector3 coopStart = coop.transform.position, playerStart = player.transform.position;
            Assert.Equal(2f, coopStart.x, 3);

            InputSystem.SetControl("<Gamepad>/buttonEast", 1);
            // Checked right after setting the control with no step in between, so the co-op player
            // has to react during the input event. Only the gamepad's character moves.
            Assert.NotEqual(coopStart, coop.transform.position);
            Assert.Equal(playerStart, player.transform.position);

            coopStart = coop.transform.position;
            // The keyboard's space moves the keyboard player and leaves the co-op player where it
            // was.
            InputSystem.SetControl("<Keyboard>/space", 1);
            Assert.NotEqual(playerStart, player.transform.position);
            Assert.Equal(coopStart, coop.transform.position);
        }
    }
}
