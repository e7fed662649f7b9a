// Stand-in for the Input System's action collections (UnityEngine.InputSystem: InputActionMap,
// InputActionAsset, InputActionReference). An asset holds maps of actions, finds them by
// name ("action" or "map/action"), enables and disables them together, and limits them to the devices
// it is given (a PlayerInput gives its own).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.InputSystem.Utilities;

namespace UnityEngine.InputSystem
{
    public sealed class InputActionMap : IEnumerable<InputAction>
    {
        internal readonly List<InputAction> actionList = new List<InputAction>();

        public InputActionMap(string name = null) { this.name = name; }

        public string name { get; }
        public InputActionAsset asset { get; internal set; }
        public InputAction this[string actionNameOrId] => FindAction(actionNameOrId, true);

        /// <summary>
        /// Only names are compared here, ignoring case, so an ID string never matches, while the
        /// Input System also finds an action by its ID.
        /// </summary>
        public InputAction FindAction(string actionNameOrId, bool throwIfNotFound = false) =>
            actionList.FirstOrDefault(a => string.Equals(a.name, actionNameOrId, StringComparison.OrdinalIgnoreCase))
            ?? (throwIfNotFound ? throw new ArgumentException("No action '" + actionNameOrId + "' in map '" + name + "'") : (InputAction)null);

        public void Enable() { foreach (InputAction a in actionList) a.Enable(); }
        public void Disable() { foreach (InputAction a in actionList) a.Disable(); }
        public IEnumerator<InputAction> GetEnumerator() => actionList.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class InputActionAsset : ScriptableObject, IEnumerable<InputAction>
    {
        readonly List<InputActionMap> maps = new List<InputActionMap>();

        public ReadOnlyArray<InputDevice>? devices { get; set; }
        public InputAction this[string actionNameOrId] => FindAction(actionNameOrId, true);

        public void AddActionMap(InputActionMap map)
        {
            map.asset = this;
            maps.Add(map);
        }

        /// <summary>
        /// As with actions, a map is found by name only in this stub, not by its ID as the Input
        /// System also allows.
        /// </summary>
        public InputActionMap FindActionMap(string nameOrId, bool throwIfNotFound = false) =>
            maps.FirstOrDefault(m => string.Equals(m.name, nameOrId, StringComparison.OrdinalIgnoreCase))
            ?? (throwIfNotFound ? throw new ArgumentException("No action map '" + nameOrId + "' in asset '" + name + "'") : (InputActionMap)null);

        public InputAction FindAction(string actionNameOrId, bool throwIfNotFound = false)
        {
            int slash = actionNameOrId.IndexOf('/');
            InputAction action = slash < 0
                ? maps.Select(m => m.FindAction(actionNameOrId)).FirstOrDefault(a => a != null)
                : FindActionMap(actionNameOrId.Substring(0, slash))?.FindAction(actionNameOrId.Substring(slash + 1));
            if (action == null && throwIfNotFound) throw new ArgumentException("No action '" + actionNameOrId + "' in asset '" + name + "'");
            return action;
        }

        public void Enable() { foreach (InputActionMap m in maps) m.Enable(); }
        public void Disable() { foreach (InputActionMap m in maps) m.Disable(); }
        public IEnumerator<InputAction> GetEnumerator() => maps.SelectMany(m => m).GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

        // A copy with its own actions, as Unity makes when a second player is given the same asset.
        internal InputActionAsset Clone()
        {
            var copy = CreateInstance<InputActionAsset>();
            copy.name = name;
            foreach (InputActionMap map in maps)
            {
                var mapCopy = new InputActionMap(map.name);
                foreach (InputAction action in map) { InputAction a = action.Clone(); a.actionMap = mapCopy; mapCopy.actionList.Add(a); }
                copy.AddActionMap(mapCopy);
            }
            return copy;
        }
    }

    public class InputActionReference : ScriptableObject
    {
        public InputAction action { get; private set; }

        public static InputActionReference Create(InputAction action)
        {
            var reference = CreateInstance<InputActionReference>();
            reference.action = action;
            return reference;
        }
    }
}
