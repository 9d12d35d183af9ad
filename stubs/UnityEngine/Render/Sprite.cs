// Stand-in for the Unity engine: Sprite, a rectangle of a texture. It holds its texture, rectangle,
// pivot and border.
namespace UnityEngine
{
    public sealed class Sprite : Object
    {
        private Sprite() { }

        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }
        public Vector2 pivot { get; private set; }
        public float pixelsPerUnit { get; private set; } = 100f;
        public Vector4 border { get; private set; }

        public Bounds bounds
        {
            get
            {
                Vector2 size = new Vector2(rect.width / pixelsPerUnit, rect.height / pixelsPerUnit);
                Vector2 center = new Vector2(size.x * 0.5f - pivot.x / pixelsPerUnit, size.y * 0.5f - pivot.y / pixelsPerUnit);
                return new Bounds(center, size);
            }
        }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            return Create(texture, rect, pivot, 100f, 0, Vector4.zero);
        }

        // The pivot is given as a fraction of the rectangle, and kept in pixels as Unity does.
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit, uint extrude, Vector4 border)
        {
            return new Sprite
            {
                name = texture != null ? texture.name : "",
                texture = texture,
                rect = rect,
                pivot = new Vector2(pivot.x * rect.width, pivot.y * rect.height),
                pixelsPerUnit = pixelsPerUnit,
                border = border
            };
        }
    }
}
