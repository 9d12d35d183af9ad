/*
 * Base class for UI pages. Create loads a prefab, makes sure it has a component of type T, and
 * calls Show. Show parents the page under the UIRoot layer that matches its type, then Refresh
 * activates it. The type and uiCollider values decide which shared mask button the page uses:
 * SetBgAndEvent subscribes ActiveBindEvent on enable, and Hide and OnDisable unsubscribe it.
 * Subclasses fill in Init, GameObjectBind, EventBind, EventRemove and Destructure, which are
 * called from Awake, OnEnable/OnDisable and OnDestroy. Helpers cover child lookup, a timeout
 * coroutine driven by isConneting, and pop-up and message calls.
 */
using UnityEngine;
using UnityEngine.UI;
using Tools;
using System;
using DG.Tweening;
using System.Collections;

namespace CellInteraction
{
    /// <summary>
    /// 界面基类
    /// </summary>
    public class UIPageBase : RichBehaver
    {
        public int id = -1;
    
        private bool isAsyncUI;
        /// <summary>
        /// Every TimeOut overload sets this to true, and Dispose or an expiring timeout sets it to
        /// false. Clearing it before the time runs out makes the waiting coroutine exit without a
        /// pop-up.
        /// </summary>
        public bool isConneting;
    
        public string uiPath = string.Empty;
    
        public UIType type;//UI类型 是Normal 还是Fixed还是PopUp
    
        public UIMode mode;//UI的动画类型
    
        public UICollider uiCollider;//UI遮罩类型
    
        /// <summary>
        /// Unity calls Awake inside Instantiate when the prefab is saved active. In that case these
        /// hooks run in Create before uiPath, type, mode and uiCollider are assigned, so Init and
        /// GameObjectBind must not depend on them.
        /// </summary>
        protected virtual void Awake()
        {
            Init();
            GameObjectBind();
        }
    
        /// <summary>
        /// This runs on every activation, including the SetActive(true) in Refresh. Each run adds
        /// one ActiveBindEvent subscription, which OnDisable removes again.
        /// </summary>
        protected virtual void OnEnable()
        {
            EventBind();
            SetBgAndEvent();
        }
    
        protected virtual void OnDisable()
        {
            // Removing a delegate that is not subscribed has no effect in C#. So this removal is
            // harmless after Hide has already unsubscribed.
            EventRemove();
            if (UIRoot.Instance == null) return;
            switch (type)
            {
                case UIType.Normal:
                    break;
                case UIType.Fixed:
                    UIRoot.Instance.fixedBgEvent -= ActiveBindEvent;
                    break;
                case UIType.PopUp:
                    UIRoot.Instance.popupBgEvent -= ActiveBindEvent;
                    break;
                case UIType.None:
                    break;
                default:
        
                    break;
            }
        }
    
        /// <summary>
        /// (缓存界面第一次利用)刷新界面
        /// </summary>
        public virtual void Refresh()
        {
            // Fixed pages pop in: scale starts at zero and DOTween grows it to 1 over 0.3 s with
            // OutBack easing, which overshoots slightly. All other types just activate.
            if (type == UIType.Fixed)
            {
                gameObject.SetActive(true);
                gameObject.transform.localScale = Vector3.zero;
                gameObject.transform.DOScale(1, 0.3f).SetEase(Ease.OutBack);
            }
            else
            {
                gameObject.SetActive(true);
            }
        }
    
        /// <summary>
        /// 通过询问是否能隐藏事件 供遮罩 或者 该界面调用
        /// </summary>
        public virtual void ActiveBindEvent()
        {
            // SetBgAndEvent subscribes this method to fixedBgEvent or popupBgEvent. Overrides can
            // change what a mask event does to the page.
            Hide();
        }
    
        /// <summary>
        /// 隐藏相关逻辑
        /// </summary>
        public virtual void Hide()
        {
            // Without a UIRoot, Hide returns early and the page stays visible.
            if (UIRoot.Instance == null) return;
            // Holds the shared mask button for this page's type. It is hidden together with the
            // page, so the mask disappears with it.
            Button change = null;
            switch (type)
            {
                case UIType.Normal:
                    break;
                case UIType.Fixed:
                    change = UIRoot.Instance.fixedBg;
                    // Unsubscribing here stops further mask events reaching this page while the
                    // 0.3 s shrink tween is still running.
                    UIRoot.Instance.fixedBgEvent -= ActiveBindEvent;
                    break;
                case UIType.PopUp:
                    change = UIRoot.Instance.popupBg;
                    UIRoot.Instance.popupBgEvent -= ActiveBindEvent;
                    break;
                case UIType.None:
                    break;
                default:
        
                    break;
            }
            if (type == UIType.Fixed)
            {
                // Fixed pages shrink from 1 to 0 over 0.3 s with InBack easing. Deactivation and
                // hiding the mask wait for OnComplete, so OnDisable only fires after the tween
                // ends.
                gameObject.transform.localScale = new Vector3(1, 1, 1);
                gameObject.transform.DOScale(0, 0.3f).SetEase(Ease.InBack).OnComplete(() =>
                {
                    gameObject.SetActive(false);
                    if (change != null)
                    {
                        change.gameObject.SetActive(false);
                    }
                });
            }
            else
            {
                gameObject.SetActive(false);
                if (change != null)
                {
                    change.gameObject.SetActive(false);
                }
            }
        }
    
        /// <summary>
        /// 设置窗体的基本信息
        /// </summary>
        public virtual void SetWindowBaseInfo(UIType uitype, UIMode mod, UICollider col)
        {
            // Only the fields are set here. Anchoring and mask setup read them later, in Show and
            // OnEnable, so call this before the page is enabled or shown.
            this.type = uitype;
            this.mode = mod;
            this.uiCollider = col;
            // Type.ToString gives the namespace-qualified name, for example
            // CellInteraction.HallView.
            name = GetType().ToString();
        }
    
        public virtual void Dispose()
        {
            // Clearing the flag makes any running TimeOutEnumerator leave its loop without showing
            // a pop-up.
            isConneting = false;
            if (gameObject != null)
            {
                // Unity carries out Destroy at the end of the frame, and OnDestroy then runs
                // EventRemove, StopAllCoroutines and Destructure.
                Destroy(gameObject);
            }
        }
    
        /// <summary>
        /// 创建相关UI
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="uiPath"></param>
        /// <returns></returns>
        public static T Create<T>(string uiPath) where T : UIPageBase
        {
            // Lookup order: Resources first, then the hall/halluiprefab bundle, then
            // hall/spritepack1 to hall/spritepack4. The search stops at the first hit.
            GameObject uiPrefabs = Resources.Load<GameObject>(uiPath);
            if (uiPrefabs == null)
            {
                // Only the second path segment is kept as the asset name. For example,
                // UIPrefabs/HallUI becomes HallUI.
                uiPath = uiPath.Split('/')[1];
                uiPrefabs = ResourceCacheManager.Instance.GetGameObject(uiPath, "hall/halluiprefab");
                if (uiPrefabs == null)
                {
                    for (int i = 1; i <= 4; i++)
                    {
                        uiPrefabs = ResourceCacheManager.Instance.GetGameObject(uiPath, "hall/spritepack" + i);
                        if (uiPrefabs != null)
                        {
                            break;
                        }
                    }
                }
            }
    
            // In this overload, type, mode and uiCollider keep the prefab's serialized values, or
            // the defaults of a newly added component. uiPath is not stored on the page.
            GameObject instanceObj = UnityEngine.Object.Instantiate(uiPrefabs);
    
            // An existing T on the root object is reused. Otherwise AddComponent creates one, and
            // its Awake runs at once if the object is active.
            UIPageBase ui = instanceObj.GetComponent<T>() as UIPageBase;
            if (ui == null)
            {
                //然后给该物体添加该类型组件
                ui = (UIPageBase)instanceObj.AddComponent<T>();
            }
            ui.name = ui.GetType().ToString();
    
            // Show anchors the page and then activates it through Refresh.
            ui.Show();
            return (T)ui;
        }
    
        /// <summary>
        /// 创建相关的UI
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="uiPath"></param>
        /// <returns></returns>
        public static T Create<T>(UIType uitype, UIMode mod, UICollider col, string uiPath) where T : UIPageBase
        {
            // This overload loads only from Resources, with no asset-bundle fallback.
            GameObject uiPrefabs = Resources.Load<GameObject>(uiPath);
            GameObject instanceObj = GameObject.Instantiate(uiPrefabs);
            // The page is deactivated before its fields are set. It is activated again just
            // before Show, which fires OnEnable, so SetBgAndEvent and anchoring use the type and
            // mask assigned below.
            instanceObj.gameObject.SetActive(false);
    
            UIPageBase ui = instanceObj.GetComponent<T>() as UIPageBase;
            if (ui == null)
            {
                //然后给该物体添加该类型组件
                ui = (UIPageBase)instanceObj.AddComponent<T>();
            }
            // Unlike the string-only overload, this one stores the load path on the page.
            ui.uiPath = uiPath;
            ui.type = uitype;
            ui.mode = mod;
            ui.uiCollider = col;
            ui.name = ui.GetType().ToString();
            ui.gameObject.SetActive(true);
            ui.Show();
            return (T)ui;
        }
    
        /// <summary>
        /// 初始化
        /// </summary>
        protected virtual void Init()
        {
        }
    
        /// <summary>
        /// Unity also calls OnDisable before OnDestroy on an active page, so EventRemove can run
        /// twice and overrides must allow repeat calls. Stopping coroutines here also ends any
        /// pending timeout, so no pop-up appears after destruction.
        /// </summary>
        void OnDestroy()
        {
            EventRemove();
            StopAllCoroutines();
            Destructure();
        }
        /// <summary>
        /// 显示相关逻辑
        /// 窗体显示的时候调用
        /// </summary>
        public virtual void Show()
        {
            // AnchorUIGameObject returns early unless the page is active and enabled. So a page
            // that is inactive when Show runs is activated by Refresh but is not reparented during
            // this call.
            AnchorUIGameObject();
            Refresh();
        }
    
        /// <summary>
        /// 初始化UI相关物体
        /// </summary>
        public virtual void InitUIGameObject()
        {
            // Unity objects must be touched from the main thread. The work runs directly when
            // already on it, and otherwise is queued through Loom.DispatchToMainThread.
            if (Loom.CheckIfMainThread())
            {
                AnchorUIGameObject();
                SetBgAndEvent();
            }
            else
            {
                Loom.DispatchToMainThread(() =>
                {
                    AnchorUIGameObject();
                    SetBgAndEvent();
                });
            }
        }
    
        /// <summary>
        /// 将UI与相关物体进行挂载
        /// </summary>
        protected virtual void AnchorUIGameObject()
        {
            if (UIRoot.Instance == null) { return; }
            //此处判断当前UI是否激活
            if (!base.isActiveAndEnabled)
            {
                return;
            }
    
            // Normal pages go under normalRoot, Fixed under fixedRoot and PopUp under popupRoot. A
            // None page keeps its current parent but is still resized below.
            if (type == UIType.Fixed)
            {
                base.transform.SetParent(UIRoot.Instance.fixedRoot);
            }
            else if (type == UIType.Normal)
            {
                base.transform.SetParent(UIRoot.Instance.normalRoot);
            }
            else if (type == UIType.PopUp)
            {
                base.transform.SetParent(UIRoot.Instance.popupRoot);
            }
            //先将窗口的大小初始化          
            RectTransform trans = base.transform as RectTransform;
            // Both anchors are set to the centre (0.5, 0.5), so sizeDelta is the absolute size and
            // anchoredPosition is measured from the parent's centre. That is why copying UIRoot's
            // sizeDelta makes the page the same size as the root, centred: a root of 1920x1080
            // gives a 1920x1080 page.
            trans.anchorMin = Vector2.one / 2;
            trans.anchorMax = Vector2.one / 2;
            RectTransform rect = this.GetComponent<RectTransform>();
            if (rect != null)
            {
                rect.anchoredPosition = Vector3.zero;
                rect.sizeDelta = UIRoot.Instance.GetComponent<RectTransform>().sizeDelta;
                rect.localScale = Vector3.one;
            }
        }
    
        /// <summary>
        /// 根据当前UI的类型给相应的bg绑定相应的实现遮罩层的方法
        /// </summary>
        protected void SetBgAndEvent()
        {
            // Without a UIRoot, neither the subscription nor the mask is set up.
            if (UIRoot.Instance == null) return;
            // For Normal and None types this stays null, so every collider case below leaves the
            // mask alone.
            Button mgBtn = null;
            switch (type)
            {
                case UIType.Normal:
                    break;
                case UIType.Fixed:
                    // Each call adds one more subscription. OnDisable and Hide each remove one.
                    UIRoot.Instance.fixedBgEvent += ActiveBindEvent;
                    mgBtn = UIRoot.Instance.fixedBg;
                    break;
                case UIType.PopUp:
                    UIRoot.Instance.popupBgEvent += ActiveBindEvent;
                    mgBtn = UIRoot.Instance.popupBg;
                    break;
                case UIType.None:
                    break;
                default:
                    break;
            }
    
            // None hides the mask, and Normal shows it fully transparent (alpha 0) but still
            // active. WithBg and Fuzzy both show it as black at 0.4 alpha.
            switch (uiCollider)
            {
                case UICollider.None:
                    if (mgBtn != null)
                    {
                        mgBtn.gameObject.SetActive(false);
                    }
                    break;
                case UICollider.Normal:
                    if (mgBtn == null) break;
                    // Clearing the sprite makes the Image draw a plain rectangle in the colour set
                    // next.
                    mgBtn.GetComponent<Image>().sprite = null;
                    mgBtn.GetComponent<Image>().color = new Color(0f, 0f, 0f, 0f);
                    mgBtn.gameObject.SetActive(true);
                    break;
                case UICollider.WithBg:
                    if (mgBtn == null) break;
                    mgBtn.GetComponent<Image>().sprite = null;
                    mgBtn.GetComponent<Image>().color = new Color(0f, 0f, 0f, 0.4f);
                    mgBtn.gameObject.SetActive(true);
                    break;
                case UICollider.Fuzzy:
                    if (mgBtn == null) break;
                    mgBtn.GetComponent<Image>().sprite = null;
                    mgBtn.GetComponent<Image>().color = new Color(0f, 0f, 0f, 0.4f);
                    mgBtn.gameObject.SetActive(true);
                    break;
                default:
                    if (mgBtn != null)
                    {
                        mgBtn.gameObject.SetActive(false);
                    }
                    break;
            }
        }
    
        /// <summary>
        /// UI上物体绑定
        /// </summary>
        protected virtual void GameObjectBind()
        {
        }
    
        /// <summary>
        /// UI打开时事件绑定
        /// </summary>
        protected virtual void EventBind()
        {
        }
    
        /// <summary>
        /// UI关闭时事件移除
        /// </summary>
        protected virtual void EventRemove()
        {
        }
    
        /// <summary>
        /// 析构
        /// </summary>
        protected virtual void Destructure()
        {
        }
    
        /// <summary>
        /// 绑定
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="path"></param>
        /// <returns></returns>
        public T Bind<T>(string path)
        {
            // The path is relative to this page's transform, for example Panel/OkButton. If no
            // child matches, Find returns null and the chained GetComponent call throws.
            return transform.Find(path).GetComponent<T>();
        }
        /// <summary>
        /// 绑定
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="trans"></param>
        /// <returns></returns>
        public T Bind<T>(Transform trans)
        {
            return trans.GetComponent<T>();
        }
    
    
        /// <summary>
        /// 绑定
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="path"></param>
        /// <returns></returns>
        public T Bind<T>(MonoBehaviour Trans, string path)
        {
            // Here the path is resolved from the given component's transform instead of this page.
            return Trans.transform.Find(path).GetComponent<T>();
        }
    
        /// <summary>
        /// 绑定
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="path"></param>
        /// <returns></returns>
        public T Bind<T>(Transform Trans, string path)
        {
            return Trans.Find(path).GetComponent<T>();
        }
    
        /// <summary>
        /// 5秒的超时处理
        /// 若5秒还收不到服务器数据则结束等待
        /// </summary>
        protected void TimeOut()
        {
            // Uses the default 5 seconds and the default message. Every call starts another
            // coroutine, and all of them share the single isConneting flag.
            isConneting = true;
            StartCoroutine(TimeOutEnumerator(5, "未能收到服务器数据"));
        }
    
        /// <summary>
        /// time超时处理
        /// 若超时没有收到服务器数据则结束等待
        /// 时间为秒
        /// </summary>
        protected void TimeOut(float time)
        {
            isConneting = true;
            StartCoroutine(TimeOutEnumerator(time, "未能收到服务器数据"));
        }
    
        /// <summary>
        /// 5秒的超时处理
        /// 若5秒还收不到服务器数据则结束等待,并指定超时返回的话语
        /// </summary>
        protected void TimeOut(string content)
        {
            isConneting = true;
            StartCoroutine(TimeOutEnumerator(5, content));
        }
    
        /// <summary>
        /// time超时处理
        /// 若超时没有收到服务器数据则结束等待
        /// 时间为秒，并指定超时返回的话语
        /// </summary>
        protected void TimeOut(float time, string content)
        {
            isConneting = true;
            StartCoroutine(TimeOutEnumerator(time, content));
        }
    
    
        /// <summary>
        /// Adds Time.deltaTime once per frame, waiting for the end of each frame, until the elapsed
        /// time reaches time or the flag is cleared. At 60 fps with time 5, that is about 300
        /// passes.
        /// </summary>
        protected IEnumerator TimeOutEnumerator(float time, string content)
        {
            float timeSpan = 0.0f;
            while (timeSpan < time && isConneting)
            {
                timeSpan += Time.deltaTime;
                yield return new WaitForEndOfFrame();
            }
            //超时后直接返回
    
            if (isConneting)
            {
                // The shared flag is cleared before the pop-up is shown. Other timeout coroutines
                // still running then leave their loops without a second pop-up.
                isConneting = false;
                ShowPop(content);
            }
            else
            {
                yield break;
            }
        }
    
        /// <summary>
        /// 弹出方法
        /// </summary>
        protected void ShowPop(string value)
        {
            // Calls PopMessageView directly on the main thread, and otherwise queues the call
            // through Loom.
            if (Loom.CheckIfMainThread())
            {
                PopMessageView.Instance.ShowPopMessage(value);
            }
            else
            {
                Loom.DispatchToMainThread(() =>
                {
                    PopMessageView.Instance.ShowPopMessage(value);
                });
            }
        }
    
        /// <summary>
        /// 重载的Pop方法
        /// 增加过时时间控制
        /// </summary>
        /// <param name="value"></param>
        protected void ShowPop(string value, float time)
        {
            if (Loom.CheckIfMainThread())
            {
                PopMessageView.Instance.ShowPopMessage(value, time);
            }
            else
            {
                Loom.DispatchToMainThread(() =>
                {
                    PopMessageView.Instance.ShowPopMessage(value, time);
                });
            }
        }
    
        /// <summary>
        /// 显示Tip提示
        /// </summary>
        protected void ShowTextTip()
        {
            // Unlike HideTextTip, both ShowTextTip overloads call TextTipView directly, with no
            // Loom dispatch.
            TextTipView.Instance.ShowTip();
        }
    
        /// <summary>
        /// 显示指定内容的Tip提示
        /// 10秒后过时关闭
        /// </summary>
        /// <param name="value"></param>
        protected void ShowTextTip(string value)
        {
            // The 10f is the timeout, in seconds, after which the tip closes.
            TextTipView.Instance.ShowTip(value, 10f);
        }
    
        /// <summary>
        /// 隐藏Tip提示
        /// </summary>
        protected void HideTextTip()
        {
            if (Loom.CheckIfMainThread())
            {
                TextTipView.Instance.Hide();
            }
            else
            {
                Loom.DispatchToMainThread(() =>
                {
                    TextTipView.Instance.Hide();
                });
            }
        }
    
        /// <summary>
        /// 显示弹出框
        /// </summary>
        /// <param name="content"></param>
        protected void ShowMessageBox(string content)
        {
            MessageBox.Show(content);
        }
    
        /// <summary>
        /// 指定关闭回调显示弹出框
        /// </summary>
        /// <param name="content"></param>
        /// <param name="sureCall"></param>
        protected void ShowMessageBox(string content, Action sureCall)
        {
            // The lambda reads sureCall only when MessageBox invokes the callback.
            MessageBox.Show(content, () => { sureCall.Invoke(); });
        }
    
        /// <summary>
        /// 指定关闭和取消回调显示弹出框
        /// </summary>
        /// <param name="content"></param>
        /// <param name="sureCall"></param>
        /// <param name="cancelCall"></param>
        protected void ShowMessageBox(string content, Action sureCall, Action cancelCall)
        {
            // The cancel callback is passed before the confirm callback, followed by false. Keep
            // this argument order when changing the call.
            MessageBox.Show(content, () => { cancelCall.Invoke(); }, () => { sureCall.Invoke(); }, false);
        }
    }
}
