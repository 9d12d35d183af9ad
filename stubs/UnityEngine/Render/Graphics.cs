// Stand-in for the Unity engine: Graphics. Nothing is drawn, so a blit copies nothing.
namespace UnityEngine
{
    public class Graphics
    {
        public static void Blit(Texture source, RenderTexture dest) { }

        public static void Blit(Texture source, RenderTexture dest, Material mat) { }

        public static void Blit(Texture source, RenderTexture dest, Material mat, int pass) { }
    }
}
