/*
 * A single listener connects Input System device events to GameController and the gamepad popup.
 * Awake keeps only the first instance, subscribes to device changes and enables an action. When
 * that action is performed from any device other than the coop pad, and the main player is not on
 * a gamepad, it assigns that device to the main player. Start scans connected gamepads in
 * "GameScene", reassigns the one saved from the menu and raises a popup for the others.
 * PlayerJoinedEvent records a coop player's device, and OnDestroy undoes the Awake subscriptions.
 */
using System;
using System.Linq;
using Player;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.SceneManagement;

public class PlayerInputListener : MonoBehaviour {
   public delegate void PlayerInputListenerHandler(bool playingWithGamepad);

   /// <summary>
   /// Raised only through PlayerPlayingWithGamepad, carrying whether the player uses a gamepad.
   /// </summary>
   public event PlayerInputListenerHandler OnDeviceChanged;

   public InputAction assignControllerToPlayer;

   /// <summary>
   /// The first listener created; later ones destroy themselves in Awake.
   /// </summary>
   public static PlayerInputListener instance;

   void Awake() {
      if (instance != null) {
         // Returning here stops the duplicate from subscribing a second handler to the same global
         // events.
         Destroy(gameObject);
         return;
      }
      instance = this;

      InputSystem.onDeviceChange += DeviceChanged;

      assignControllerToPlayer.performed += AssignControllerToPlayer;
      assignControllerToPlayer.Enable();
   }

   public void Start() {
      VerifyDevicesConnected();
   }

   private void AssignControllerToPlayer(InputAction.CallbackContext obj) {
      // Input from the pad already owned by the coop player is ignored, so it cannot claim the
      // main player.
      if (GameController.coopPlayerGamepadDevice == obj.control.device) return;

      if (!GameController.playerIsPlayingWithGamepad) {
         GameController.AssignControllerToPlayer(obj.control.device);
         GameController.gameControllerBehaviour.gamepadConnectedPopupController.OnGamepadActionPlayer();
      }
   }

   private void DeviceChanged(InputDevice device, InputDeviceChange change) {
      switch (change) {
         case InputDeviceChange.Added:
            Debug.Log("Device added: " + device);
            var popupController = GameController.gameControllerBehaviour.gamepadConnectedPopupController;
            // Picks the popup variant: a new pad is offered only for coop if the main player
            // already uses a gamepad, only for the main player if a coop player exists, and for
            // either otherwise.
            if (GameController.playerIsPlayingWithGamepad) {
               popupController.OnGamepadConnectedForCoopOnly();
            } else if (GameController.coopPlayer != null) {
               popupController.OnGamepadConnectedForPlayerOnly();
            } else {
               popupController.OnGamepadConnected();
            }

            break;

         case InputDeviceChange.Removed:
            Debug.Log("Device removed: " + device);
            var popupController2 = GameController.gameControllerBehaviour.gamepadConnectedPopupController;
            // The popup is closed before GameController handles the removal.
            popupController2.ClosePopup();
            GameController.DeviceRemoved(device);
            break;

         case InputDeviceChange.ConfigurationChanged:
            Debug.Log("Device configuration changed: " + device);
            break;
      }
   }

   void VerifyDevicesConnected() {
      bool showAlert = false;

      // Verificar se os dispositivos conectados stão nos players e em quais (1 ou 2)
      foreach (var gamepad in InputSystem.devices.OfType<Gamepad>()) {
         // Runs once per connected gamepad, and only in the scene named "GameScene"; in other
         // scenes no alert is raised and nothing is assigned.
         if (SceneManager.GetActiveScene().name.Equals("GameScene")) {
            // The menu's device is matched by deviceId; every other gamepad only triggers the
            // alert.
            if (SaveStateBehaviour.instance.deviceFromMenu != null && SaveStateBehaviour.instance.deviceFromMenu.deviceId == gamepad.deviceId) {
               GameController.AssignControllerToPlayer(gamepad);
            } else {
               showAlert = true;
            }
         }
      }

      // Evaluated after the loop, so it reflects any assignment the loop made to
      // playerIsPlayingWithGamepad.
      if (showAlert && GameController.playerIsPlayingWithGamepad) {
         GameController.gameControllerBehaviour.gamepadConnectedPopupController.OnGamepadConnectedForCoopOnly();
      } else if (showAlert && !GameController.playerIsPlayingWithGamepad) {
         GameController.gameControllerBehaviour.gamepadConnectedPopupController.OnGamepadConnected();
      }
   }

   /// <summary>
   /// Acts only for coop players with at least one paired device, and takes the first device as the
   /// coop pad.
   /// </summary>
   public void PlayerJoinedEvent(PlayerInput playerInput) {
      if (playerInput.gameObject.GetComponent<Player.PlayerController>().isCoopPlayer) {
         if (playerInput.devices.Count > 0) {
            GameController.DeviceAdded(playerInput.devices[0]);
            GameController.coopPlayerGamepadDevice = playerInput.devices[0];
            GameController.gameControllerBehaviour.gamepadConnectedPopupController.OnGamepadActionCoop();
         }
      }
   }

   public void PlayerLeftEvent(PlayerInput playerInput) {
   }

   public void OnDestroy() {
      InputSystem.onDeviceChange -= DeviceChanged;

      assignControllerToPlayer.performed -= AssignControllerToPlayer;
      assignControllerToPlayer.Disable();
   }

   /// <summary>
   /// Forwards the flag to OnDeviceChanged subscribers; the null-conditional call skips it when
   /// nobody has subscribed.
   /// </summary>
   public void PlayerPlayingWithGamepad(bool isPlayingWithGamepad) {
      OnDeviceChanged?.Invoke(isPlayingWithGamepad);
   }
}
