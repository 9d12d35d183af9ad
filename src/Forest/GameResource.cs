/*
 * Builds the Forest scene when its component wakes and offers lookups for prefabs, sounds, sprites
 * and materials from the shared ResourceCacheManager. Awake publishes the component as the static
 * Instance and then instantiates the scene, UI and control prefabs. The sound, sprite and material
 * getters add a "forest_" prefix to the requested name, and the two play methods skip playback
 * with an error log when no clip is found.
 */
using UnityEngine;
using DG.Tweening;
using Tools;
namespace Forest
{
    public class GameResource : MonoBehaviour
    {

        /// <summary>
        /// Set in Awake; it is null until an Awake runs, and each later Awake replaces it.
        /// </summary>
        public static GameResource Instance;

        private void Awake()
        {
            HNLogger.Log("游戏资源初始化", "GameResource");
            Instance = this;
            InitSence();
        }

        #region "init"

        /// <summary>
        /// Each prefab is fetched from the cache by its plain name, cloned, renamed and has its
        /// transform reset; the scene object is created first, then the UI, then the control
        /// object.
        /// </summary>
        private void InitSence()
        {
            GameObject sence = GetGameObject("SceneObject");
            GameObject launchscene = GameObject.Instantiate(sence) as GameObject;
            launchscene.name = "senceObject";
            launchscene.transform.ResetTransform();


            GameObject mainui = GetGameObject("ForestGameUI");
            GameObject ui = GameObject.Instantiate(mainui) as GameObject;
            ui.name = "ForestGameUI";
            ui.transform.ResetTransform();

            GameObject control = GetGameObject("GameControl");
            GameObject gamecontrol = GameObject.Instantiate(control) as GameObject;
            gamecontrol.name = "GameControl";
            gamecontrol.transform.ResetTransform();
        }
        #endregion

        #region "resource"
        /// <summary>
        /// Unlike the other getters, this one adds no prefix to the name.
        /// </summary>
        public GameObject  GetGameObject(string name)
        {
            GameObject obj = null;
            obj = HNSingleton<ResourceCacheManager>.Instance.GetGameObject(name);
            return obj;
        }

        /// <summary>
        /// Example: "ui_btn_select" is looked up as "forest_ui_btn_select". A missing clip logs the
        /// prefixed name and returns null.
        /// </summary>
        public AudioClip LoadSound(string name)
        {
            name = "forest_" + name;
            AudioClip obj = null;
            obj = HNSingleton<ResourceCacheManager>.Instance.GetAudio(name);
            if (obj == null)
            {
                HNLogger.Log("no find Music:" + name);
                return null;
            }
            return obj;
        }

        public Sprite GetSprite(string name)
        {
            name = "forest_" + name;
            Sprite sp = null;
            sp = HNSingleton<ResourceCacheManager>.Instance.GetSprite(name);
            return sp;
        }

        public Material GetMaterial(string name)
        {
            name = "forest_" + name;
            Material material = null;
            material = HNSingleton<ResourceCacheManager>.Instance.GetMaterial(name);
            return material;
        }


        /// <summary>
        /// Callers pass the unprefixed name; a missing clip is logged again here and HNAudioManager
        /// is not called.
        /// </summary>
        public void PlayBackground(string clipname)
        {
            AudioClip clip = LoadSound(clipname);
            if (clip == null)
            {
                HNLogger.ErrorInfo("on find AudioClip:" + clipname);
                return;
            }
            HNBehaviourSingleton<HNAudioManager>.Instance.PlayBackground(clip);
        }

        public void Play(string clipname)
        {
            AudioClip clip = LoadSound(clipname);
            if (clip == null)
            {
                HNLogger.ErrorInfo("on find AudioClip:" + clipname);
                return;
            }
            HNBehaviourSingleton<HNAudioManager>.Instance.Play(clip);
        }

        /// <summary>
        /// Fixed clip names that resolve to forest_ui_btn_select and forest_ui_btn_select_fail
        /// through Play.
        /// </summary>
        public void PlayUISelect()
        {
            Play("ui_btn_select");
        }

        public void PlayUIFail()
        {
            Play("ui_btn_select_fail");
        }
        #endregion
        #region "music"
        #endregion
    }
}
