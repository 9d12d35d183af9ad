using System;
using UnityEngine;
using Tools;

namespace Forest
{
    /// <summary>
    /// 加载场景
    /// </summary>
    public class LoadingManager : MonoBehaviour
    {

        public static LoadingManager Instance;
        public AsyncOperation async;

        public GameObject Tween;

        public GameObject SenceObject;

        public UnityEngine.UI.Text WaitingInfo;

        public float t;

        public int i = 1;

        void Awake()
        {
        }

        // Use this for initialization
        void Start()
        {
            // Survives the scene switch so End can be called from the main game.
            DontDestroyOnLoad(this.gameObject);
            async = null;
            // 预加载场景
            Application.backgroundLoadingPriority = ThreadPriority.Low;
            // Uses the legacy level API; the scene is held back from activating until allowed.
            async = Application.LoadLevelAsync("MainGame");
            // 不允许asyn自动切换到目标场景
            async.allowSceneActivation = false;

            // 记录当前正在使用的LoadingManager
            Instance = this;
            GC.Collect();
            GameResource.Instance.PlayBackground("Loading");
        }

        // Update is called once per frame
        void Update()
        {
            // With activation blocked, progress stops at 0.9, so that value means loading
            // finished; the scene also waits for config init.
            if (async.progress >= 0.9f && Datacinfig.Instance.InitFinished)
            {
                // 预加载完成，允许asyn切换场景
                async.allowSceneActivation = true;
                // Stops Update so activation is requested once.
                this.enabled = false;

            }

            ShowInfo();
        }


        bool checkTimeOut()
        {
            t += Time.deltaTime;
            if (t >= 1f)
            {
                t = 0;
                // i advances here and again in ShowInfo, so it rises by two per second.
                i++;
                return true;
            }
            return false;
        }


        void ShowInfo()
        {

            if (checkTimeOut())
            {
                i++;
                // With i rising by two, j alternates between two values, for example i 3 gives 1
                // and i 5 gives 3, so the two-dot text never shows.
                int j = i % 3 + 1;
                switch (j)
                {
                    case 3: WaitingInfo.text = "."; break;
                    case 2: WaitingInfo.text = ".."; break;
                    case 1: WaitingInfo.text = "..."; break;
                }

            }
        }


        void OnLevelWasLoaded(int level)
        {
        }

        public void End()
        {
            Destroy(this.gameObject);

        }
    }
}
