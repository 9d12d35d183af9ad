/*
 * Shows a full-screen loading overlay with a game's background, name and a fill-bar percentage
 * while a game scene loads. Callers get the overlay through Instance, which builds it from the
 * GameLoadBg prefab on demand. They then call InitByInfo to fill and show it, SetLoadAnime to move
 * the bar through its first part, and SetLoadTransitionalScene to let a scene AsyncOperation drive
 * the bar. The static sprite and title outlive any one overlay, so the parameterless InitByInfo
 * reuses the last values given. The shared showAnime flag stops the frame-by-frame animation once
 * scene progress takes over.
 */
using Tools;
using UnityEngine;
using UnityEngine.UI;

namespace HallUI
{
    public class GameLoadingBg : MonoBehaviour
    {
        /// <summary>
        /// 游戏背景
        /// </summary>
        public static Sprite spriteForShow;

        /// <summary>
        /// 游戏名称
        /// </summary>
        public static string textForShow;

        /// <summary>
        /// 游戏背景图片
        /// </summary>
        private Image spriteBg;

        /// <summary>
        /// 进度条
        /// </summary>
        private Image SliderPercent;

        /// <summary>
        /// 加载百分比
        /// </summary>
        private Text LoadingPercent;

        /// <summary>
        /// 游戏名称
        /// </summary>
        private Text Text_GameName;

        /// <summary>
        /// 加载字样
        /// </summary>
        private Text Text_Loading;

        /// <summary>
        /// 显示动画
        /// </summary>
        private bool showAnime;

        private static GameLoadingBg instance;
        public static GameLoadingBg Instance
        {
            get
            {
                // A new overlay is built whenever the cached one is missing or hidden, so a hidden
                // overlay is not reused and a fresh copy is created on the next access.
                if (instance == null || instance.gameObject.activeSelf == false)
                {
                    //创建Prefab
                    GameObject loadingInstance = (GameObject)GameObject.Instantiate(Resources.Load<GameObject>("GameLoadBg"));
                    // The copy stays inactive until InitByInfo shows it. Because it is inactive,
                    // Awake does not run on AddComponent, which is why FindChild is called
                    // directly below.
                    loadingInstance.gameObject.SetActive(false);
                    // Parents the overlay under the Transitional object when one exists, otherwise
                    // under HallUI.
                    GameObject tran = GameObject.Find("Transitional");
                    if (tran != null)
                    {
                        loadingInstance.transform.parent = tran.transform;
                    }
                    else
                    {
                        loadingInstance.transform.parent = GameObject.Find("HallUI").transform;
                    }
                    loadingInstance.transform.localScale = Vector3.one;
                    // Being the last sibling makes it render above the other children of its
                    // parent.
                    loadingInstance.transform.SetAsLastSibling();

                    var rect = loadingInstance.transform as RectTransform;
                    // Zero offsets make the rect match its anchors, so with stretched anchors it
                    // covers the whole parent.
                    rect.offsetMin = Vector2.zero;
                    rect.offsetMax = Vector2.zero;
                    instance = loadingInstance.AddComponent<GameLoadingBg>();
                    instance.FindChild();
                }
                return instance;
            }
        }

        private void FindChild()
        {
            spriteBg = transform.Find("spriteBg").GetComponent<Image>();
            SliderPercent = transform.Find("Sliders/Sliderpercent").GetComponent<Image>();
            LoadingPercent = transform.Find("Sliders/Text").GetComponent<Text>();
            Text_GameName = transform.Find("Text_GameName").GetComponent<Text>();
            Text_Loading = transform.Find("Text_Loading").GetComponent<Text>();
        }

        void Awake()
        {
            FindChild();
        }

        public void SetQuit(bool value)
        {
            if (!value)
            {
                Text_Loading.text = "加载游戏中...";
            }
            else
            {
                Text_Loading.text = "正在退出游戏..";
            }
        }

        public void InitByInfo(string title, Sprite sprite)
        {
            spriteForShow = sprite;
            textForShow = title;
            InitByInfo();
        }

        public void InitByInfo()
        {
            // Resets the overlay to a loading state: loading label, image and title from the
            // statics, bar at 0 and text at 0%, then activates it.
            SetQuit(false);
            showAnime = true;
            spriteBg.sprite = spriteForShow;
            Text_GameName.text = textForShow;
            SliderPercent.fillAmount = 0.0f;
            // Rich-text size tags draw the number at size 60 and the percent sign at size 40.
            LoadingPercent.text = string.Format("<size=60>{0}</size><size=40>%</size>", 0);
            transform.gameObject.SetActive(true);
        }

        /// <summary>
        /// 显示动画
        /// 使用线程会出现卡顿现象
        /// 使用循环会出现闪动（进度条出现回退）
        /// </summary>
        public void SetLoadAnime()
        {
            showAnime = true;
            StartCoroutine(SetAnime());
        }

        System.Collections.IEnumerator SetAnime()
        {
            // Trace: the value starts at 0 and gains 0.1 each frame while it is at most 0.6, so
            // the bar shows 0%, 10%, 20% and so on, then holds at about 60–70% until showAnime is
            // cleared.
            float frameCount = 0;
            while (showAnime)
            {
                SliderPercent.fillAmount = frameCount;
                LoadingPercent.text = string.Format("<size=60>{0}</size><size=40>%</size>", Mathf.FloorToInt(frameCount * 100));
                if (frameCount <= 0.6f)
                {
                    frameCount += 0.1f;
                }
                yield return null;
            }
        }

        /// <summary>
        /// 异步进入新场景
        /// 加载场景后面50%进度
        /// </summary>
        /// <param name="async"></param>
        public void SetLoadTransitionalScene(AsyncOperation async)
        {
            // Clearing the flag ends the SetAnime loop on its next frame, so the two coroutines do
            // not both write the bar.
            showAnime = false;
            // Coroutines cannot start on an inactive object, so no progress is tracked while the
            // overlay is hidden.
            if (gameObject.activeSelf)
            {
                StartCoroutine(SetTransitionalPercent(async));
            }

        }

        System.Collections.IEnumerator SetTransitionalPercent(AsyncOperation async)
        {
            while (async != null)
            {
                if (async.progress != 0)
                {
                    // Maps load progress onto the upper half of the bar: progress 0.4 gives 0.5 +
                    // 0.2 = 0.7, shown as 70%. Zero progress is skipped, so the bar is not set
                    // before loading has begun.
                    SliderPercent.fillAmount = async.progress * 0.5f + 0.5f;
                    LoadingPercent.text = string.Format("<size=60>{0}</size><size=40>%</size>",
                        Mathf.FloorToInt((async.progress * 0.5f + 0.5f) * 100));
                    yield return null;
                }
                // Once the operation is done, the coroutine waits on the operation itself if
                // activation is allowed, then ends.
                if (async.isDone)
                {
                    if (async.allowSceneActivation)
                    {
                        yield return async;
                    }
                    yield break;
                }
                yield return null;
            }

        }


        void Start()
        {
        }

        void Update()
        {
        }
    }
}
