// Stand-in for Unity's Rect (UnityEngine): a 2D rectangle from a corner (x, y) and a size.
namespace UnityEngine
{
    public struct Rect
    {
        public float x, y, width, height;

        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
    }
}
