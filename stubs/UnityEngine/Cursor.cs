// Stand-in for UnityEngine.Cursor: keeps whether the game shows the mouse cursor.
namespace UnityEngine
{
    public static class Cursor
    {
        public static bool visible { get; set; } = true;
    }
}
