/*
 * Shows a centered text tip over a transparent pop-up background and hides itself through a flag
 * that Update watches. ShowTip sets the text, raises isShowing, activates the object and the
 * background, and usually starts an AutoHide coroutine. AutoHide and Hide only clear isShowing;
 * the next Update of the active object then deactivates it and the background. Init marks the view
 * so that its first OnEnable turns it off again, keeping it hidden until the first ShowTip.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using CellInteraction;

public class TextTipView : UIPageBase
{
    [SerializeField]
    public bool isShowing = false;
    public static TextTipView Instance;
    Text showText;

    bool isInit = false;

    #region -------------- Method -------------
    protected override void GameObjectBind()
    {
        base.GameObjectBind();
        showText = transform.Find("Text").GetComponent<Text>();
    }

    protected override void Init()
    {
        base.Init();
        //重置界面类型，设置所属类型为弹出类型
        type = UIType.PopUp;
        //设置UI射线类型，设置为全屏射线遮罩
        uiCollider = UICollider.Normal;
        //设置UI模式，不影响其它界面
        mode = UIMode.DoNothing;
        isInit = true;
    }

    public void ShowTip()
    {
        // Default tip, auto-hidden after 10 seconds.
        ShowTip("正在连接服务器", 10f);
    }
    /// <summary>
    /// Without autoHide no timer is started, and any previous timer is cancelled.
    /// </summary>
    public void ShowTip(string value,bool autoHide)
    {
        showText.text = value;
        isShowing = true;
        gameObject.SetActive(true);
        SetBg();
        if (autoHide)
        {
            DoAutoHide(5f);
        }
        else
        {
            StopAllCoroutines();
        }
    }

    protected override void OnEnable()
    {
        EventBind();
        // Runs only on the first enable after Init; later enables leave the object active.
        if (isInit)
        {
            isInit = false;
            this.gameObject.SetActive(false);
            UIRoot.Instance.popupBgEvent -= ActiveBindEvent;
            UIRoot.Instance.popupBg.gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// 设置UI挂载点
    /// </summary>
    protected override void AnchorUIGameObject()
    {
        //检测根部是否激活
        if (UIRoot.Instance == null)
        {
            return;
        }
        // The object is deactivated before reparenting and reappears only through ShowTip.
        gameObject.SetActive(false);
        //将界面根部挂载到界面根节点
        if (type == UIType.Fixed)
        {
            transform.SetParent(UIRoot.Instance.fixedRoot);
        }
        else if (type == UIType.Normal)
        {
            transform.SetParent(UIRoot.Instance.normalRoot);
        }
        else if (type == UIType.PopUp)
        {
            transform.SetParent(UIRoot.Instance.popupRoot);
        }

        RectTransform rect = transform as RectTransform;
        // Anchors the tip at the center and gives it the UI root's size, so it spans the whole
        // root area.
        rect.anchorMin = Vector2.one / 2f;
        rect.anchorMax = Vector2.one / 2f;

        
        //根据分类设置其本地坐标为中心或者界面原点坐标
        if (GetComponent<RectTransform>() != null)
        {
            GetComponent<RectTransform>().anchoredPosition = Vector3.zero;
            
            //自适应屏幕大小
            GetComponent<RectTransform>().sizeDelta = UIRoot.Instance.GetComponent<RectTransform>().sizeDelta;
            GetComponent<RectTransform>().localScale = Vector3.one;
        }
    }
    public void ShowTip(string value,float time=10f)
    {
        showText.text = value;
        isShowing = true;
        gameObject.SetActive(true);
        SetBg();
        DoAutoHide(time);
    }

    void DoAutoHide(float time)
    {
        // Stopping all coroutines first means only the latest timer counts. A 10 s tip shown 3 s
        // after a 5 s tip hides 10 s after the second call.
        StopAllCoroutines();
        StartCoroutine(AutoHide(time));
    }

    IEnumerator AutoHide(float autoHideTime)
    {
        yield return new WaitForSeconds(autoHideTime);
        isShowing = false;
        showText.text = string.Empty;
    }

    /// <summary>
    /// 设置弹出提示框背景为透明背景
    /// </summary>
    void SetBg()
    {
        UIRoot.Instance.popupBg.gameObject.SetActive(true);
        // Alpha 0 keeps the background active but invisible.
        UIRoot.Instance.popupBg.gameObject.GetComponent<Image>().color = new Color(0f, 0f, 0f, 0f);
    }

    void Update()
    {
        if (isActiveAndEnabled == false)
        {
            return;
        }
        // The actual hiding happens here, on the first frame after the flag clears.
        if (isShowing == false)
        {
            gameObject.SetActive(false);
            UIRoot.Instance.popupBg.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 隐藏
    /// </summary>
    public void Hide()
    {
        // Only the flag changes here; Update performs the actual hiding while the object is
        // active.
        isShowing = false;
    }
    public override void ActiveBindEvent()
    {
    }
    /// <summary>
    /// 销毁
    /// </summary>
    void OnDestroy()
    {
    }
    #endregion
}
