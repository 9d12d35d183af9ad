// Stand-in for the Mobile Movie Texture plugin (namespace MMT): plays a movie into a texture.
// Nothing is drawn here; it only holds its play speed and whether it plays.
using UnityEngine;

namespace MMT
{
    public class MobileMovieTexture : MonoBehaviour
    {
        public float PlaySpeed = 1f;

        public bool IsPlaying { get; private set; }

        public void Play()
        {
            IsPlaying = true;
        }
    }
}
