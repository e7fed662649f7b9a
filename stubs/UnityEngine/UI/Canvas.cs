// Stand-in for UnityEngine.Canvas, RenderMode and UISystemProfilerApi: a canvas keeps
// its render mode and camera; nothing is drawn.
namespace UnityEngine
{
    public enum RenderMode { ScreenSpaceOverlay = 0, ScreenSpaceCamera = 1, WorldSpace = 2 }

    public class Canvas : Behaviour
    {
        public RenderMode renderMode { get; set; }
        public Camera worldCamera { get; set; }
    }

    public static class UISystemProfilerApi
    {
        public static void AddMarker(string name, Object obj) { }
    }
}
