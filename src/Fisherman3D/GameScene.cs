/*
 * Holds the fishing scene's containers, camera and path points. GameManager.Start loads it and
 * calls Init, which fits the backdrop to the screen and starts the music.
 */
using UnityEngine;
using Tools;

namespace Fisherman3D
{
    public class GameScene : MonoBehaviour
    {
        public static int sceneKind = 0;    //camera 镜头下的  索引

        public Transform fishList;

        public Transform Scene;

        /// <summary>
        /// 子弹的屏幕坐标
        /// </summary>
        public Transform bullectList;

        /// <summary>
        /// 特效的屏幕坐标
        /// </summary>
        public Transform effectList;

        public Vector3[] paths;

        public static GameScene instance;

        public Camera sceneCamera;

        public void Init()
        {
            float aspect = (float)Screen.width;
            // Only the x scale changes: 1920×1080 gives 1.778 × 1.03 ≈ 1.831.
            Scene.localScale = new Vector3(aspect / Screen.height * 1.03f, 1, 1);

            HNAudioManager.Instance.PlayBackground(ResourcesLoader.instance.LoadAudio("Music/Sound_scene3"));
        }
    }
}
