// Stand-in for the Input System's actions (UnityEngine.InputSystem: InputAction with its CallbackContext,
// InputActionType, InputActionPhase, InputBinding, and the setup calls that build an action in code).
// An enabled action follows the controls of its bindings: a button pressed (0.5 or more) gives started
// then performed and, released, canceled; a value action gives started and performed when it leaves
// zero, performed on each change and canceled back at zero; a pass-through action gives performed on
// each change. It follows its most actuated bound control, on the devices its asset is given.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine.InputSystem.Utilities;

namespace UnityEngine.InputSystem
{
    public enum InputActionType { Value, Button, PassThrough }
    public enum InputActionPhase { Disabled, Waiting, Started, Performed, Canceled }

    public struct InputBinding
    {
        [Flags] public enum DisplayStringOptions { DontUseShortDisplayNames = 1, DontOmitDevice = 2, DontIncludeInteractions = 4, IgnoreBindingOverrides = 8 }

        public string name { get; set; }
        public string path { get; set; }
        public string overridePath { get; set; }
        public string groups { get; set; }
        public string action { get; set; }
        public bool isComposite { get; set; }
        public bool isPartOfComposite { get; set; }
        public string effectivePath => overridePath ?? path;
    }

    public sealed class InputAction
    {
        internal readonly List<InputBinding> bindingList = new List<InputBinding>();
        Vector2 value;

        /// <summary>
        /// The interactions, processors and expected control type are dropped here, so an action
        /// reacts only by the rules of its action type; the Input System applies interactions and
        /// processors to the phases and the value.
        /// </summary>
        public InputAction(string name = null, InputActionType type = InputActionType.Value, string binding = null,
            string interactions = null, string processors = null, string expectedControlType = null)
        {
            this.name = name;
            this.type = type;
            if (binding != null) this.AddBinding(binding);
        }

        public string name { get; }
        public InputActionType type { get; }
        public InputActionMap actionMap { get; internal set; }
        public ReadOnlyArray<InputBinding> bindings => new ReadOnlyArray<InputBinding>(bindingList.ToArray());
        public bool enabled { get; private set; }
        public InputActionPhase phase { get; private set; }
        public InputControl activeControl { get; private set; }

        public event Action<CallbackContext> started, performed, canceled;

        public void Enable()
        {
            if (enabled) return;
            enabled = true;
            phase = InputActionPhase.Waiting;
            InputSystem.enabledActions.Add(this);
        }

        public void Disable()
        {
            if (!enabled) return;
            value = default;
            if (phase == InputActionPhase.Started || phase == InputActionPhase.Performed) Fire(canceled, InputActionPhase.Canceled);
            enabled = false;
            phase = InputActionPhase.Disabled;
            activeControl = null;
            InputSystem.enabledActions.Remove(this);
        }

        public string GetBindingDisplayString(int bindingIndex, InputBinding.DisplayStringOptions options = 0) =>
            GetBindingDisplayString(bindingIndex, out _, out _, options);

        /// <summary>
        /// Of the options only IgnoreBindingOverrides counts here, and the text is made from the
        /// path alone, each segment capitalised and split before its capitals, so
        /// "&lt;Gamepad&gt;/leftStick/up" gives "Left Stick Up"; the Input System takes display
        /// names from the device layout instead.
        /// </summary>
        public string GetBindingDisplayString(int bindingIndex, out string deviceLayoutName, out string controlPath,
            InputBinding.DisplayStringOptions options = 0)
        {
            InputBinding binding = bindingList[bindingIndex];
            deviceLayoutName = controlPath = null;
            if (binding.isComposite)
                return string.Join("/", bindingList.Skip(bindingIndex + 1).TakeWhile(b => b.isPartOfComposite)
                    .Select((b, i) => GetBindingDisplayString(bindingIndex + 1 + i, options)));
            string path = (options & InputBinding.DisplayStringOptions.IgnoreBindingOverrides) != 0 ? binding.path : binding.effectivePath;
            int close = path.IndexOf('>');
            deviceLayoutName = path.Substring(1, close - 1);
            controlPath = path.Substring(close + 2);
            return string.Join(" ", controlPath.Split('/').Select(s => char.ToUpperInvariant(s[0]) + Regex.Replace(s.Substring(1), "([A-Z])", " $1")));
        }

        internal InputAction Clone()
        {
            var copy = new InputAction(name, type);
            copy.bindingList.AddRange(bindingList);
            return copy;
        }

        bool IsVector => bindingList.Any(b => b.isComposite || !b.isPartOfComposite && InputDevice.IsVector(ControlPath(b.effectivePath)));

        static string ControlPath(string bindingPath) => bindingPath.Substring(bindingPath.IndexOf('/') + 1);

        static bool Matches(InputBinding binding, InputDevice device) =>
            binding.effectivePath.StartsWith("<") && device.Is(binding.effectivePath.Substring(1, binding.effectivePath.IndexOf('>') - 1));

        IEnumerable<InputDevice> Devices() => actionMap?.asset?.devices ?? InputSystem.devices;

        // Called by InputSystem.SetControl for each enabled action when a control of a device changes.
        internal void ControlChanged(InputDevice device, string changed)
        {
            if (!Devices().Contains(device) || !bindingList.Any(b => !b.isComposite && Matches(b, device) &&
                (ControlPath(b.effectivePath).Equals(changed, StringComparison.OrdinalIgnoreCase) ||
                 ControlPath(b.effectivePath).StartsWith(changed + "/", StringComparison.OrdinalIgnoreCase)))) return;

            Vector2 best = default;
            InputControl control = device.Control(changed);
            foreach (InputDevice d in Devices())
                for (int i = 0; i < bindingList.Count; i++)
                {
                    InputBinding b = bindingList[i];
                    if (b.isPartOfComposite || !b.isComposite && !Matches(b, d)) continue;
                    InputControl c = b.isComposite ? null : d.Control(ControlPath(b.effectivePath));
                    Vector2 v = b.isComposite ? Composite(d, i, out c) : d.Read(c.name);
                    if (v.sqrMagnitude > best.sqrMagnitude) { best = v; control = c; }
                }

            Vector2 old = value;
            value = best;
            activeControl = control;
            bool was = Actuated(old), now = Actuated(best);
            if (type == InputActionType.PassThrough) { if (best != old) Fire(performed, InputActionPhase.Performed); }
            else if (!was && now) { Fire(started, InputActionPhase.Started); Fire(performed, InputActionPhase.Performed); }
            else if (was && now && best != old && type == InputActionType.Value) Fire(performed, InputActionPhase.Performed);
            else if (was && !now) Fire(canceled, InputActionPhase.Canceled);
        }

        // A button is pressed from 0.5 on; a value is actuated when it is not zero.
        bool Actuated(Vector2 v) => type == InputActionType.Button ? v.sqrMagnitude >= 0.25f : v.sqrMagnitude > 0f;

        // A 2D vector made of up, down, left and right parts, normalized as the default digital mode does.
        Vector2 Composite(InputDevice device, int index, out InputControl control)
        {
            Vector2 v = default;
            control = null;
            float most = 0f;
            for (int i = index + 1; i < bindingList.Count && bindingList[i].isPartOfComposite; i++)
            {
                InputBinding part = bindingList[i];
                if (!Matches(part, device)) continue;
                float x = device.Read(ControlPath(part.effectivePath)).x;
                if (x > most) { most = x; control = device.Control(ControlPath(part.effectivePath)); }
                switch (part.name.ToLowerInvariant())
                {
                    case "up": v.y += x; break;
                    case "down": v.y -= x; break;
                    case "left": v.x -= x; break;
                    case "right": v.x += x; break;
                }
            }
            // Part values are summed as read, so up half pressed gives (0, 0.5), and only a vector
            // longer than 1 is scaled back; the Input System's digital normalized mode reads each
            // part as pressed or not.
            return v.magnitude > 1f ? v.normalized : v;
        }

        void Fire(Action<CallbackContext> handlers, InputActionPhase callbackPhase)
        {
            if (!enabled) return;
            phase = callbackPhase;
            if (handlers != null)
                foreach (Action<CallbackContext> handler in handlers.GetInvocationList())
                {
                    try { handler(new CallbackContext(this, activeControl, callbackPhase, value, IsVector)); }
                    catch (Exception e)
                    {
                        Debug.LogException(e);
                        if (EngineLoop.ThrowExceptions) throw;
                    }
                }
            if (enabled && callbackPhase == InputActionPhase.Canceled) phase = InputActionPhase.Waiting;
        }

        public struct CallbackContext
        {
            readonly Vector2 value;
            readonly bool isVector;

            internal CallbackContext(InputAction action, InputControl control, InputActionPhase phase, Vector2 value, bool isVector)
            {
                this.action = action;
                this.control = control;
                this.phase = phase;
                this.value = value;
                this.isVector = isVector;
            }

            public InputAction action { get; }
            public InputControl control { get; }
            public InputActionPhase phase { get; }
            public bool started => phase == InputActionPhase.Started;
            public bool performed => phase == InputActionPhase.Performed;
            public bool canceled => phase == InputActionPhase.Canceled;

            public TValue ReadValue<TValue>() where TValue : struct
            {
                if (typeof(TValue) == typeof(Vector2) && isVector) return (TValue)(object)value;
                if (typeof(TValue) == typeof(float) && !isVector) return (TValue)(object)value.x;
                throw new InvalidOperationException("Cannot read value of type '" + typeof(TValue).Name + "' from action '" + action.name + "'");
            }
        }
    }

    public static class InputActionSetupExtensions
    {
        public static InputActionMap AddActionMap(this InputActionAsset asset, string name)
        {
            var map = new InputActionMap(name);
            asset.AddActionMap(map);
            return map;
        }

        public static InputAction AddAction(this InputActionMap map, string name, InputActionType type = default, string binding = null)
        {
            var action = new InputAction(name, type, binding) { actionMap = map };
            map.actionList.Add(action);
            return action;
        }

        /// <summary>
        /// The interactions and processors are dropped here, where the Input System keeps them on
        /// the binding.
        /// </summary>
        public static void AddBinding(this InputAction action, string path, string interactions = null, string processors = null, string groups = null) =>
            action.bindingList.Add(new InputBinding { path = path, groups = groups, action = action.name });

        /// <summary>
        /// As with AddBinding, the interactions and processors are dropped in this stub.
        /// </summary>
        public static CompositeSyntax AddCompositeBinding(this InputAction action, string composite, string interactions = null, string processors = null)
        {
            action.bindingList.Add(new InputBinding { name = composite, path = composite, action = action.name, isComposite = true });
            return new CompositeSyntax(action);
        }

        public struct CompositeSyntax
        {
            readonly InputAction action;
            internal CompositeSyntax(InputAction action) { this.action = action; }

            /// <summary>
            /// The processors are dropped here, unlike the Input System, which keeps them on the
            /// part's binding.
            /// </summary>
            public CompositeSyntax With(string name, string binding, string groups = null, string processors = null)
            {
                action.bindingList.Add(new InputBinding { name = name, path = binding, groups = groups, action = action.name, isPartOfComposite = true });
                return this;
            }
        }
    }
}
