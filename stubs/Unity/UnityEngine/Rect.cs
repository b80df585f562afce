// Stand-in for the Unity engine: Rect, a 2D rectangle.
namespace UnityEngine
{
    public struct Rect
    {
        internal float x, y, width, height;

        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
    }
}
