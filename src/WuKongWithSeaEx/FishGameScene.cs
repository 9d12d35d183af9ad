/*
 * Owns the scene background and music and swaps them when the scene kind changes. Awake polls Init
 * every 0.1 seconds until the static sceneKind leaves -1, then loads the matching bg prefab and
 * plays its clip from sbg. NextScene loads the next background and plays its BgAnim. When that
 * animation finishes, TweenFinish swaps the backgrounds, switches the music, clears the fish and
 * ends the current formation before calling the caller's callback.
 */
using Tools;
using UnityEngine;

namespace WuKongWithSeaEx
{
    public class FishGameScene : MonoBehaviour
    {
        public delegate void SceneChangeFinish();
        public Transform fishList;
        public Transform bulletList;
        public Transform bg;

        public AudioClip[] sbg;

        public static FishGameScene instance;
        private int waitCount;
        /// <summary>
        /// -1 means no scene has been set yet. Otherwise the value selects both the bg prefab (kind
        /// + 1) and the sbg clip.
        /// </summary>
        public static int sceneKind = -1;
        Transform currentScenebg;
        Transform temScenebg;
        SceneChangeFinish callBack;
        void Awake()
        {
            instance = this;
            InvokeRepeating("Init", 0.1f, 0.1f);
            InitPath();
        }

        void Init()
        {
            waitCount++;
            // After more than 50 polls, about five seconds, this falls back to scene 0 and still
            // loads it in the same call.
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
            float x = Screen.width;
            // Stretches bg to the screen aspect; for example, 1920x1080 gives x = 1920/1080*1.03,
            // about 1.83.
            transform.Find("bg").localScale = new Vector3(x / Screen.height * 1.03f, 1.03f, 1.1f);
            GameObject go = ResourcesLoader.instance.Load("bg" + (sceneKind + 1), bg);
            go.name = sceneKind + string.Empty;
            currentScenebg = go.transform;
            HNBehaviourSingleton<HNAudioManager>.Instance.PlayBackground(sbg[sceneKind]);
        }
        private void InitPath()
        {

        }

        public void NextScene(int sk, SceneChangeFinish call = null)
        {
            // Relies on Init having already set currentScenebg.
            sceneKind = sk;
            GameObject go = ResourcesLoader.instance.Load("bg" + (sceneKind + 1), bg);
            temScenebg = go.transform;
            currentScenebg.localPosition = new Vector3(0, -0.1f, 0);
            temScenebg.Find("wave").gameObject.SetActive(true);
            BgAnim anim = go.GetComponent<BgAnim>();
            anim.Play();
            anim.sceneFinish = TweenFinish;
            anim.enabled = true;
            callBack = call;
        }
        void OnApplicationPause(bool pause)
        {
        }
        void TweenFinish()
        {
            temScenebg.localPosition = currentScenebg.localPosition;
            temScenebg.Find("wave").gameObject.SetActive(false);
            Destroy(currentScenebg.gameObject);
            currentScenebg = temScenebg;
            HNBehaviourSingleton<HNAudioManager>.Instance.PlayBackground(sbg[sceneKind]);
            // Fish and the formation are cleared only after the swap animation ends.
            FishManager.instance.ClearFish();
            FishArray.instance.FinishArray(null);
            if (callBack != null)
            {
                callBack();
            }
        }

        void OnDestroy()
        {
            // Empties the bullet and fish factories when the scene goes away and drops the static
            // instance.
            HNSingleton<BulletFactroy>.Instance.CleanObjects();
            HNSingleton<FishFactory>.Instance.ClearFishs();
            instance = null;
        }
    }
}
