using UnityEngine;

namespace HallUI
{
    /// <summary>
    /// 帧率显示 (debug mode): counts the frames of each second; fps holds the last rate.
    /// </summary>
    public class HNShowFPS : MonoBehaviour
    {
        float timeLeft = 1f;
        int frames;
        public float fps;

        void Update()
        {
            frames++;
            timeLeft -= Time.unscaledDeltaTime;
            if (timeLeft <= 0f)
            {
                fps = frames / (1f - timeLeft);
                frames = 0;
                timeLeft = 1f;
            }
        }
    }
}
