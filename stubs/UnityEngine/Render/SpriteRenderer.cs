// Stand-in for the Unity engine: SpriteRenderer, holding its sprite, colour and flips (nothing is drawn).
namespace UnityEngine
{
    public sealed class SpriteRenderer : Renderer
    {
        private Sprite m_Sprite;
        private bool m_SpriteSet;

        // On a placeholder (a prefab not written) the sprite is blank art until one is set.
        public Sprite sprite
        {
            get
            {
                if (!m_SpriteSet && m_Sprite == null && gameObject.placeholder)
                    m_Sprite = (Sprite)Engine.MakeAsset(name, typeof(Sprite));
                return m_Sprite;
            }
            set { m_Sprite = value; m_SpriteSet = true; }
        }
        public Color color { get; set; } = Color.white;
        public bool flipX { get; set; }
        public bool flipY { get; set; }

        public override Bounds bounds
        {
            get
            {
                if (sprite == null)
                    return base.bounds;
                Bounds local = sprite.bounds;
                Vector3 scale = transform.lossyScale;
                return new Bounds(transform.position + Vector3.Scale(local.center, scale), Vector3.Scale(local.size, scale));
            }
        }
    }
}
