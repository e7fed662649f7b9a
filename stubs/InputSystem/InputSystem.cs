// Stand-in for the Input System's devices and controls (UnityEngine.InputSystem: InputSystem,
// InputDevice, Gamepad, Keyboard, Mouse, InputControl, InputDeviceChange) and the small namespaces that
// src/ imports (.Utilities ReadOnlyArray, .Users InputUser, .XR XRController). A keyboard and a mouse
// are there from the start; a run adds gamepads with AddDevice and moves a control with SetControl,
// which hands the change to the enabled actions bound to it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.InputSystem.Utilities;

namespace UnityEngine.InputSystem
{
    public enum InputDeviceChange { Added, Removed, Disconnected, Reconnected, Enabled, Disabled, UsageChanged, ConfigurationChanged }

    public static class InputSystem
    {
        static readonly List<InputDevice> deviceList = new List<InputDevice> { new Keyboard { name = "Keyboard" }, new Mouse { name = "Mouse" } };
        internal static readonly List<InputAction> enabledActions = new List<InputAction>();
        internal static int useCount;

        public static ReadOnlyArray<InputDevice> devices => new ReadOnlyArray<InputDevice>(deviceList.ToArray());
        public static event Action<InputDevice, InputDeviceChange> onDeviceChange;

        public static TDevice AddDevice<TDevice>(string name = null) where TDevice : InputDevice, new()
        {
            string layout = typeof(TDevice).Name;
            int n = deviceList.Count(d => d.layout == layout);
            var device = new TDevice { name = name ?? (n == 0 ? layout : layout + n) };
            deviceList.Add(device);
            device.MakeCurrent();
            onDeviceChange?.Invoke(device, InputDeviceChange.Added);
            return device;
        }

        // A fresh start for a run: the keyboard and mouse only, no action enabled.
        internal static void ResetState()
        {
            deviceList.RemoveAll(d => !(d is Keyboard) && !(d is Mouse));
            enabledActions.Clear();
            onDeviceChange = null;
        }

        public static void RemoveDevice(InputDevice device)
        {
            if (!deviceList.Remove(device)) return;
            PlayerInput.DeviceRemoved(device);
            onDeviceChange?.Invoke(device, InputDeviceChange.Removed);
        }

        /// <summary>
        /// Moves a control, named by a binding path ("&lt;Keyboard&gt;/escape", "&lt;Gamepad&gt;/buttonSouth",
        /// "&lt;Gamepad&gt;/leftStick", or "/Gamepad1/start" for one device by name): 1 presses a button, 0
        /// releases it. The enabled actions bound to it go through started, performed and canceled.
        /// </summary>
        public static void SetControl(string path, float value) => SetControl(path, new Vector2(value, 0f));
        public static void SetControl(string path, Vector2 value)
        {
            string[] parts = path.Split('/');
            InputDevice device = path.StartsWith("<")
                ? deviceList.Where(d => d.Is(parts[0].Trim('<', '>'))).OrderBy(d => d.lastUsed).LastOrDefault()
                : deviceList.FirstOrDefault(d => string.Equals(d.name, parts[1], StringComparison.OrdinalIgnoreCase));
            if (device == null) throw new InvalidOperationException("No device for the control " + path);
            string control = string.Join("/", parts.Skip(path.StartsWith("<") ? 1 : 2));
            string changed = device.Write(control, value);
            device.MakeCurrent();
            PlayerInput.DeviceUsed(device);
            foreach (InputAction action in enabledActions.ToArray())
                if (action.enabled) action.ControlChanged(device, changed);
        }
    }

    public class InputControl
    {
        public InputDevice device { get; internal set; }
        public string name { get; internal set; }
        public string path => device == this ? "/" + name : "/" + device.name + "/" + name;
        public override string ToString() => device.layout + ":" + path;
    }

    public class InputDevice : InputControl
    {
        static int nextId = 1;
        readonly Dictionary<string, Vector2> values = new Dictionary<string, Vector2>(StringComparer.OrdinalIgnoreCase);
        readonly Dictionary<string, InputControl> controls = new Dictionary<string, InputControl>(StringComparer.OrdinalIgnoreCase);
        internal int lastUsed;

        public InputDevice() { device = this; deviceId = nextId++; }

        public int deviceId { get; }
        public string layout => GetType().Name;

        internal void MakeCurrent() => lastUsed = ++InputSystem.useCount;

        internal bool Is(string layoutName)
        {
            for (Type t = GetType(); t != typeof(InputControl); t = t.BaseType)
                if (string.Equals(t.Name, layoutName, StringComparison.OrdinalIgnoreCase)) return true;
            return false;
        }

        internal InputControl Control(string controlPath)
        {
            if (!controls.TryGetValue(controlPath, out InputControl c))
                controls[controlPath] = c = new InputControl { device = this, name = controlPath };
            return c;
        }

        // Sticks, the d-pad and the scroll wheel hold a Vector2; their x, y, up, down, left and right
        // are read from it. Every other control holds its value in x.
        internal static bool IsVector(string controlPath) =>
            new[] { "leftStick", "rightStick", "dpad", "scroll", "position", "delta" }.Contains(controlPath, StringComparer.OrdinalIgnoreCase);

        static string Part(string controlPath, out string root)
        {
            int slash = controlPath.IndexOf('/');
            root = slash < 0 ? controlPath : controlPath.Substring(0, slash);
            string part = slash < 0 ? null : controlPath.Substring(slash + 1).ToLowerInvariant();
            return IsVector(root) && part is "x" or "y" or "up" or "down" or "left" or "right" ? part : null;
        }

        // Stores a control's new value; answers the control that changed (a stick for its parts).
        internal string Write(string controlPath, Vector2 value)
        {
            string part = Part(controlPath, out string root);
            if (part == null) { values[controlPath] = value; return controlPath; }
            values.TryGetValue(root, out Vector2 v);
            float sign = part is "up" or "right" ? 1f : -1f;
            if (part == "x") v.x = value.x;
            else if (part == "y") v.y = value.x;
            else if (part is "left" or "right") v.x = value.x > 0f ? sign * value.x : (v.x * sign > 0f ? 0f : v.x);
            else v.y = value.x > 0f ? sign * value.x : (v.y * sign > 0f ? 0f : v.y);
            values[root] = v;
            return root;
        }

        internal Vector2 Read(string controlPath)
        {
            string part = Part(controlPath, out string root);
            values.TryGetValue(part == null ? controlPath : root, out Vector2 v);
            switch (part)
            {
                case "x": return new Vector2(v.x, 0f);
                case "y": return new Vector2(v.y, 0f);
                case "up": return new Vector2(Mathf.Max(v.y, 0f), 0f);
                case "down": return new Vector2(Mathf.Max(-v.y, 0f), 0f);
                case "left": return new Vector2(Mathf.Max(-v.x, 0f), 0f);
                case "right": return new Vector2(Mathf.Max(v.x, 0f), 0f);
                default: return v;
            }
        }

        internal static TDevice Current<TDevice>() where TDevice : InputDevice =>
            InputSystem.devices.OfType<TDevice>().OrderBy(d => d.lastUsed).LastOrDefault();
    }

    public class Gamepad : InputDevice { public static Gamepad current => Current<Gamepad>(); }
    public class Keyboard : InputDevice { public static Keyboard current => Current<Keyboard>(); }
    public class Mouse : InputDevice { public static Mouse current => Current<Mouse>(); }
}

namespace UnityEngine.InputSystem.Utilities
{
    public struct ReadOnlyArray<TValue> : IReadOnlyList<TValue>
    {
        readonly TValue[] array;
        public ReadOnlyArray(TValue[] array) { this.array = array ?? new TValue[0]; }
        public int Count => array?.Length ?? 0;
        public TValue this[int index] => array[index];
        public TValue[] ToArray() => (TValue[])(array ?? new TValue[0]).Clone();
        public IEnumerator<TValue> GetEnumerator() => ((IEnumerable<TValue>)(array ?? new TValue[0])).GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}

namespace UnityEngine.InputSystem.Users
{
    public struct InputUser { }
}

namespace UnityEngine.InputSystem.XR
{
    public class XRController : InputDevice { }
}
