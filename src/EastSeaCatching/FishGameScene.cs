/*
 * Builds and swaps the sea background. Awake polls Init every 0.1 s until the static sceneKind is
 * set, giving up after about five seconds with scene 0, then loads the matching background and
 * music. NextScene loads the next background and plays its BgAnim; TweenFinish then replaces the
 * old background, clears fish and calls the stored callback. OnDestroy empties the bullet and fish
 * factories.
 */
using Tools;
using UnityEngine;
using UserInterface;

namespace EastSeaCatching
{
    public class FishGameScene : MonoBehaviour
    {
        public Transform fishList;
        public Transform bulletList;
        public Transform bg;
        public AudioClip[] sbg;
        public static FishGameScene instance;
        /// <summary>
        /// Static, so the value is shared by every instance and outlasts this object; -1 means no
        /// scene has been chosen yet.
        /// </summary>
        public static int sceneKind = -1;
        private int waitCount = 0;
        private Transform currentScenebg;
        private Transform temScenebg;

        public delegate void SceneChangeFinish();
        private SceneChangeFinish callBack;
        void Awake()
        {

            instance = this;
            InvokeRepeating("Init", 0.1f, 0.1f);

        }

        void Init()
        {
            waitCount++;
            // The 51st tick, roughly 5.1 s after Awake, stops polling and falls back to scene 0.
            if (waitCount > 50)
            {
                waitCount = 0;
                CancelInvoke("Init");
                HNLogger.LogError("网络无法发送场景");
                sceneKind = 0;
            }
            if (sceneKind == -1)
            {
                return;
            }
            CancelInvoke("Init");
            float scale = Screen.width;
            // Stretches the background to the screen's aspect ratio; at 1920×1080 the x scale is
            // about 1.78 × 1.03 ≈ 1.83.
            transform.Find("bg").localScale = new Vector3((scale / Screen.height) * 1.03f, 1.03f, 1.1f);
            // Prefab names are one-based: sceneKind 0 loads "bg1" and plays sbg[0].
            GameObject scenebg = ResourcesLoader.instance.Load("bg" + (sceneKind + 1), bg, true);
            scenebg.name =  sceneKind + string.Empty;
            currentScenebg = scenebg.transform;
            Tools.HNBehaviourSingleton<HNAudioManager>.Instance.PlayBackground(sbg[sceneKind]);
        }

        public void NextScene(int sk, SceneChangeFinish call = null)
        {
            sceneKind = sk;
            GameObject scenebg = ResourcesLoader.instance.Load("bg" + (sceneKind + 1), bg, true);
            currentScenebg.localPosition = new Vector3(0, -0.1f, 0);
            BgAnim anim = scenebg.GetComponent<BgAnim>();
            anim.Play();
            anim.sceneFinish = TweenFinish;
            temScenebg = scenebg.transform;
            temScenebg.Find("wave").gameObject.SetActive(true);
            anim.enabled = true;
            // Calling NextScene again before the tween ends replaces temScenebg and this callback.
            callBack = call;
        }



        void OnApplicationPause(bool pause)
        {
        }
        void TweenFinish()
        {
            // The new background takes the old one's position before the old one is destroyed and
            // the new one becomes current.
            temScenebg.localPosition = currentScenebg.localPosition;
            temScenebg.Find("wave").gameObject.SetActive(false);
            Destroy(currentScenebg.gameObject);
            currentScenebg = temScenebg;
            Tools.HNBehaviourSingleton<HNAudioManager>.Instance.PlayBackground(sbg[sceneKind]);
            FishManager.instance.ClearFish();
            if (callBack != null)
                callBack();
        }
        void OnDestroy()
        {
            Tools.HNSingleton<BulletFactroy>.Instance.CleanObjects();
            Tools.HNSingleton<FishFactory>.Instance.ClearFishs();
        }
    }
}
