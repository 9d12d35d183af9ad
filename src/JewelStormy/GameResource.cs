/*
 * Scene-wide access point for the game's assets. Awake publishes the component as Instance and
 * instantiates the cached "GameUI" prefab. The getters wrap ResourceCacheManager lookups, logging
 * when a name is missing and returning null. Play and PlayBackground hand a found clip to
 * HNAudioManager and skip playback otherwise, so callers such as DropItem need this component to
 * have run Awake first.
 */
using Tools;
using UnityEngine;

namespace JewelStormy
{
    public class GameResource : MonoBehaviour
    {
        public static GameResource Instance;

        private void Awake()
        {
            HNLogger.Log("游戏资源初始化", "GameResource", null);
            // Assigned before InitSence so code that runs while the UI is built can already reach
            // Instance.
            Instance = this;
            InitSence();
        }

        private void InitSence()
        {
            GameObject prefab = Tools.HNSingleton<ResourceCacheManager>.Instance.GetGameObject("GameUI",0);
            GameObject ge = Object.Instantiate(prefab);
            ge.name = "GameUI";
            UtilsTool.ResetTransform(ge.transform);
        }

        public AudioClip LoadSound(string name)
        {
            var clip = Tools.HNSingleton<ResourceCacheManager>.Instance.GetAudio(name, 0);
            // A missing clip is logged here and again by Play or PlayBackground.
            if (clip == null)
            {
                HNLogger.Log("没有找到游戏音乐:" + name, "GameResource", "LoadSound");
            }

            return clip;
        }

        public Sprite GetSprite(string name)
        {
            Sprite sprite = Tools.HNSingleton<ResourceCacheManager>.Instance.GetSprite(name,0);
            if (sprite == null)
            {
                HNLogger.Log("没有找到游戏图片:" + name, "GameResource", "GetSprite");
            }

            return sprite;
        }

        public Material GetMaterial(string name)
        {
            Material mat = Tools.HNSingleton<ResourceCacheManager>.Instance.GetMaterial(name,0);
            if (mat == null)
            {
                HNLogger.Log("没有找到游戏材质:" + name, "GameResource", "GetMaterial");
            }

            return mat;
        }

        public void PlayBackground(string clipname)
        {
            var clip = LoadSound(clipname);
            if (clip == null)
            {
                HNLogger.ErrorInfo("on find AudioClip:" + clipname);
                return;
            }

            HNAudioManager.Instance.PlayBackground(clip);
        }

        public void Play(string clipname)
        {
            var clip = LoadSound(clipname);
            if (clip == null)
            {
                HNLogger.ErrorInfo("on find AudioClip:" + clipname);
                return;
            }

            HNAudioManager.Instance.Play(clip);
        }

        public void PlayUISelect()
        {
            Play("ui_btn_select");
        }

        public void PlayUIFail()
        {
            Play("ui_btn_select_fail");
        }
    }
}
