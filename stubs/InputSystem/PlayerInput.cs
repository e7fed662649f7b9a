// Stand-in for the Input System's PlayerInput and PlayerInputManager (UnityEngine.InputSystem). A
// PlayerInput holds the actions asset that its scene or prefab gives it (a run sets `actions`, as the
// inspector does), is paired with devices (keyboard and mouse, or the device it joined with, or those
// SwitchCurrentControlScheme names) and limits its actions to them. A change of control scheme raises
// onControlsChanged: SwitchCurrentControlScheme, or a lone player with actions that may auto-switch
// using a device of another scheme. Removing a paired device raises onDeviceLost, while still paired
// with it. A second player given the same asset gets its own copy. PlayerInputManager.JoinPlayer
// instantiates playerPrefab paired with a device and tells onPlayerJoined.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.InputSystem.Utilities;

namespace UnityEngine.InputSystem
{
    public class PlayerInput : MonoBehaviour
    {
        static readonly List<PlayerInput> players = new List<PlayerInput>();
        internal static InputDevice[] joinDevices;
        internal static string joinScheme;

        InputActionAsset m_Actions;
        InputDevice[] pairedDevices = new InputDevice[0];

        public InputActionAsset actions
        {
            get => m_Actions;
            set
            {
                m_Actions = value;
                if (value != null && pairedDevices.Length > 0) value.devices = devices;
            }
        }

        public string currentControlScheme { get; private set; }
        public bool neverAutoSwitchControlSchemes { get; set; }
        public ReadOnlyArray<InputDevice> devices => new ReadOnlyArray<InputDevice>(pairedDevices);
        public event Action<PlayerInput> onControlsChanged;
        public event Action<PlayerInput> onDeviceLost;

        void Awake()
        {
            players.RemoveAll(p => p == null);
            if (m_Actions != null && players.Any(p => p.m_Actions == m_Actions)) m_Actions = m_Actions.Clone();
            players.Add(this);
            InputDevice[] join = joinDevices ?? new InputDevice[0];
            SwitchCurrentControlScheme(joinScheme ?? SchemeOf(join), join);
        }

        void OnDestroy() => players.Remove(this);

        internal static void DeviceUsed(InputDevice device)
        {
            string scheme = SchemeOf(new[] { device });
            if (players.Count == 1 && !players[0].neverAutoSwitchControlSchemes && players[0].m_Actions != null && players[0].currentControlScheme != scheme)
                players[0].SwitchCurrentControlScheme(scheme);
        }

        internal static void DeviceRemoved(InputDevice device)
        {
            foreach (PlayerInput player in players.Where(p => p.pairedDevices.Contains(device)).ToArray())
            {
                player.onDeviceLost?.Invoke(player);
                player.pairedDevices = player.pairedDevices.Where(d => d != device).ToArray();
            }
        }

        static string SchemeOf(InputDevice[] devices) => devices.Any(d => d is Gamepad) ? "Gamepad" : "Keyboard";

        public void SwitchCurrentControlScheme(params InputDevice[] devices) => SwitchCurrentControlScheme(SchemeOf(devices), devices);

        public void SwitchCurrentControlScheme(string controlScheme, params InputDevice[] devices)
        {
            if (devices.Length == 0)
                devices = controlScheme == "Gamepad" ? new InputDevice[] { Gamepad.current } : new InputDevice[] { Keyboard.current, Mouse.current };
            pairedDevices = devices.Where(d => d != null).ToArray();
            bool changed = currentControlScheme != controlScheme;
            currentControlScheme = controlScheme;
            if (m_Actions != null) m_Actions.devices = this.devices;
            if (changed) onControlsChanged?.Invoke(this);
        }
    }

    public class PlayerInputManager : MonoBehaviour
    {
        public static PlayerInputManager instance { get; private set; }
        public GameObject playerPrefab;
        public event Action<PlayerInput> onPlayerJoined;

        void Awake() => instance = this;

        public PlayerInput JoinPlayer(int playerIndex = -1, int splitScreenIndex = -1, string controlScheme = null, InputDevice pairWithDevice = null)
        {
            PlayerInput.joinScheme = controlScheme;
            PlayerInput.joinDevices = pairWithDevice != null ? new[] { pairWithDevice } : null;
            PlayerInput player;
            try { player = Instantiate(playerPrefab).GetComponent<PlayerInput>(); }
            finally { PlayerInput.joinScheme = null; PlayerInput.joinDevices = null; }
            onPlayerJoined?.Invoke(player);
            return player;
        }
    }
}
