// Stand-in for UnityEngine's old input API (Input, KeyCode). No device is read: a run presses and
// releases keys and mouse buttons with PressKey/ReleaseKey and sets mousePosition; a press or a
// release counts as "Down"/"Up" during the next frame that the loop runs.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode { None, Return, Space, Alpha1, Alpha2, Alpha3, Alpha4, F11, Mouse0, Mouse1, Mouse2 }

    public static class Input
    {
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
        static readonly Dictionary<KeyCode, int> downFrame = new Dictionary<KeyCode, int>(), upFrame = new Dictionary<KeyCode, int>();

        public static Vector3 mousePosition { get; set; }

        internal static void ResetState() { held.Clear(); downFrame.Clear(); upFrame.Clear(); mousePosition = Vector3.zero; }

        public static void PressKey(KeyCode key) { if (held.Add(key)) downFrame[key] = Time.frameCount + 1; }
        public static void ReleaseKey(KeyCode key) { if (held.Remove(key)) upFrame[key] = Time.frameCount + 1; }

        public static bool GetKey(KeyCode key) => held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => downFrame.TryGetValue(key, out int f) && f == Time.frameCount;
        public static bool GetKeyUp(KeyCode key) => upFrame.TryGetValue(key, out int f) && f == Time.frameCount;

        public static bool GetMouseButton(int button) => GetKey(KeyCode.Mouse0 + button);
        public static bool GetMouseButtonDown(int button) => GetKeyDown(KeyCode.Mouse0 + button);
        public static bool GetMouseButtonUp(int button) => GetKeyUp(KeyCode.Mouse0 + button);
    }
}
