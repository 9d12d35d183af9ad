/*
 * Owns the background of the fishing scene and the parents for fish and bullets. Awake polls Init
 * every 0.1 s until the static sceneKind has been set from outside, then loads the matching
 * background and music. NextScene loads the next background and lets its BgAnim play; TweenFinish
 * then swaps it in, clears the old fish and runs the caller's callback. Destroying the scene
 * empties the bullet and fish factories.
 */
using Tools;
using UnityEngine;

namespace BelveNia
{
    /// <summary>
    /// 捕鱼场景: 背景、鱼和子弹的父节点, 切换场景
    /// </summary>
    public class FishGameScene : MonoBehaviour
    {
        public Transform fishList;
        public Transform bulletList;
        public Transform bg;
        public AudioClip[] sbg;
        public static FishGameScene instance;
        /// <summary>
        /// Static, -1 until the kind is known; it picks both the background prefab (kind 0 loads
        /// "bg1") and the sbg clip.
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
            // Waits for the station message to give the scene kind.
            InvokeRepeating("Init", 0.1f, 0.1f);
        }

        void Init()
        {
            waitCount++;
            // About 5 s without a scene kind falls back to scene 0.
            if (waitCount > 50)
            {
                // Counting one call every 0.1 s, the fallback fires on the 51st call.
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
            // x is stretched by the aspect ratio: on 1920x1080 it becomes 1.778 × 1.03 ≈ 1.83.
            transform.Find("bg").localScale = new Vector3((scale / Screen.height) * 1.03f, 1.03f, 1.1f);
            GameObject scenebg = ResourcesLoader.instance.Load("bg" + (sceneKind + 1), bg, true);
            // The object is named after its kind number.
            scenebg.name = sceneKind + string.Empty;
            currentScenebg = scenebg.transform;
            HNBehaviourSingleton<HNAudioManager>.Instance.PlayBackground(sbg[sceneKind]);
        }

        public void NextScene(int sk, SceneChangeFinish call = null)
        {
            sceneKind = sk;
            GameObject scenebg = ResourcesLoader.instance.Load("bg" + (sceneKind + 1), bg, true);
            // The current background moves to y -0.1 while the new one plays its animation.
            currentScenebg.localPosition = new Vector3(0, -0.1f, 0);
            BgAnim anim = scenebg.GetComponent<BgAnim>();
            anim.Play();
            // TweenFinish runs when the animation reports it is done, and uses the callBack stored
            // below.
            anim.sceneFinish = TweenFinish;
            temScenebg = scenebg.transform;
            temScenebg.Find("wave").gameObject.SetActive(true);
            anim.enabled = true;
            callBack = call;
        }

        void TweenFinish()
        {
            // The new background takes the old one's position before the old one is destroyed.
            temScenebg.localPosition = currentScenebg.localPosition;
            temScenebg.Find("wave").gameObject.SetActive(false);
            Destroy(currentScenebg.gameObject);
            currentScenebg = temScenebg;
            HNBehaviourSingleton<HNAudioManager>.Instance.PlayBackground(sbg[sceneKind]);
            // Fish of the old scene go only after the change has finished.
            FishManager.instance.ClearFish();
            if (callBack != null)
                callBack();
        }

        void OnDestroy()
        {
            HNSingleton<BulletFactroy>.Instance.CleanObjects();
            HNSingleton<FishFactory>.Instance.ClearFishs();
        }
    }
}
