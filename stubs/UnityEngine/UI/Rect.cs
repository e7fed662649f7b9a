// Stand-in for UnityEngine.Rect: a 2D rectangle by the position of its minimum corner and its size.
namespace UnityEngine
{
    public struct Rect
    {
        public float x, y, width, height;

        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }

        public Vector2 center => new Vector2(x + width / 2f, y + height / 2f);
    }
}
