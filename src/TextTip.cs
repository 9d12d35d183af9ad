/*
 * Drives a tip panel. Non-loading tips go to PopMessageView, while loading tips use this panel,
 * with a spinning icon, an optional click blocker and a background that scales in. A loading
 * ShowTip resets Duration and sets IsEnable, then either just updates the text of a panel already
 * showing, or resets the panel with HideInit and plays the show animation. Update adds to Duration
 * while IsEnable, isShowing and isAutoHide are all true, and calls StartHide once Duration passes
 * ShowTime. HideInit performs the shared reset of Duration, isShowing, spinner and blocker before
 * a new panel is shown and when it is hidden.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using UnityEngine.UI;

/// <summary>
/// 文本提示等待框
/// </summary>
public class TextTip : MonoBehaviour
{
    public static TextTip Instance;
    /// <summary>
    /// 等待动画
    /// </summary>
    Image dynamic = null;

    Image Background;
    /// <summary>
    /// 等待文字
    /// </summary>
    Text Tip;

    /// <summary>
    /// 屏蔽点击
    /// </summary>
    Transform Collission;

    Image dynamic_bk;
    /// <summary>
    /// 是否是等待框提示
    /// </summary>
    public bool isLoadingTip = false;
    /// <summary>
    /// 是否在显示
    /// </summary>
    public bool isShowing = false;

    /// <summary>
    /// 是否运行消失动画
    /// </summary>
    public bool IsEnable = false;
    /// <summary>
    /// 自动等待时间
    /// </summary>
    public float ShowTime = 3f;
    /// <summary>
    /// 是否自动消失
    /// </summary>
    public bool isAutoHide = true;


    /// <summary>
    /// 持续时间
    /// </summary>
    public float Duration = 0;

    float TweenTime = 0.1f;
    Tweener tween;
    public virtual void Awake()
    {
        // The last instance to run Awake wins.
        Instance = this;
        FindChild();
    }

    void Start()
    {
        ShowDynamic(false);
        //初始化
        isShowing = false;
    }

    public virtual void FindChild()
    {
        // Expects the children Content, Content/Text, Content/dynamic_bk and
        // Content/dynamic_bk/dynamic, and a missing one makes its chained GetComponent throw. Only
        // collisionPanel may be absent, which is why later uses check it for null.
        Transform trans = base.gameObject.transform.Find("Content");
        Background = trans.GetComponent<Image>();
        Tip = trans.Find("Text").GetComponent<Text>();
        dynamic = trans.Find("dynamic_bk/dynamic").GetComponent<Image>();
        dynamic_bk = trans.Find("dynamic_bk").GetComponent<Image>();
        Collission = transform.Find("collisionPanel");

    }

    void Update()
    {
        // With the default ShowTime of 3, the sum passes 3 about three seconds after ShowTip
        // resets Duration to 0, and the panel hides. A tip shown with isAutoHide false stays until
        // StartHide is called.
        if (IsEnable && isShowing && isAutoHide)
        {
            Duration += Time.deltaTime;
            if (Duration > ShowTime)
            {
                StartHide();
                isShowing = false;
            }
        }
    }

    void ShowDynamic(bool isShow)
    {
        dynamic_bk.gameObject.SetActive(isShow);
        //执行旋转动画
        if (isShow)
        {
            // A relative -360 degree Z turn lasting 1 second, with loops of -1 and linear easing,
            // gives a steady spin of one turn per second.
            Tweener tween = dynamic.transform.DOLocalRotate(new Vector3(0, 0, -360), 1);
            tween.SetLoops(-1, LoopType.Restart).SetRelative().SetEase(Ease.Linear);
        }
        else
        {
            // Stops the endless rotation on the spinner when it is hidden.
            dynamic.transform.DOKill();
        }
    }

    /// <summary>
    /// 显示提示,自动消失
    /// </summary>
    /// <param name="tip">文字</param>
    /// <param name="ShowTime">提示时间</param>
    public void ShowTip(string tip, float ShowTime)
    {
        ShowTip(tip, ShowTime, Color.white);
    }

    public void ShowTip(string tip, float showTime, Color color)
    {
        PopMessageView.Instance.ShowPopMessage(tip, showTime, color);
    }
    /// <summary>
    /// 显示文字提示
    /// </summary>
    /// <param name="tip">文字</param>
    /// <param name="isLoadingTip">是否显示等待脸，默认flase</param>
    /// <param name="isAutoHide">是否自动隐藏，默认true</param>
    /// <param name="ShowTime">自动隐藏时间，默认3s</param>
    /// <param name="canClick">是否可以退出，默认false</param>
    public void ShowTip(string tip, bool isLoadingTip = false, bool isAutoHide = true, float ShowTime = 3, bool canClick = false)
    {
        // Plain tips go to PopMessageView and leave this panel's fields untouched.
        if (isLoadingTip == false)
        {
            PopMessageView.Instance.ShowPopMessage(tip,ShowTime, Color.white);
            return;
        }
        this.isLoadingTip = isLoadingTip;
        this.isAutoHide = isAutoHide;
        this.ShowTime = ShowTime;

        // Resetting Duration here restarts the auto-hide countdown, even when an open panel only
        // gets new text.
        Duration = 0;
        IsEnable = true;

        if (isShowing == true)
        {
            //已经存在提示框，直接显示文字
            ShowTipContent(tip);
            return;
        }
        //需要创建新的提示框
        HideInit();//先初始化
        // HideInit has just set the background scale to zero, so ShowAnimation grows it from zero
        // to one.
        ShowTipContent(tip);//显示文字
        ShowAnimation();//显示动画
        //屏蔽点击
        if (Collission != null)
        {
            // When canClick is false, collisionPanel is activated to block clicks behind the
            // panel.
            Collission.gameObject.SetActive(!canClick);
        }
        isShowing = true;//正在显示
    }

    /// <summary>
    /// 无tween动画手动关闭
    /// </summary>
    /// <param name="tip"></param>
    public void ShowTipWithoutTween(string tip)
    {
        TextTipView.Instance.ShowTip(tip, 10);
    }
    /// <summary>
    /// 显示提示文字
    /// </summary>
    /// <param name="tip"></param>
    void ShowTipContent(string tip)
    {
        //先调整dynamic代表的旋转加载动画及底图
        ShowDynamic(isLoadingTip);
        //设置文本长度
        Tip.text = tip;
        float defaultWidth = 100; //默认空白宽度
        // Width estimate is the sum of glyph advances, plus the Text's preferred width, plus 100.
        // For a loading tip the floor is 100 + spinner height + 50 + 100. For example, a height of
        // 60 gives a floor of 310, and any width at or below it becomes 310 × 1.618 = 501.58.
        float width = UGUITools.GetFontSize(Tip) + Tip.preferredWidth + 100;

        float minWidth = defaultWidth;//minWidth为提示文字最小的宽度
        if (isLoadingTip)
        {
            minWidth += dynamic.rectTransform.sizeDelta.y + 50;
            minWidth += 100;
        }
        if (width <= minWidth)
        {
            width = minWidth * 1.618f;
        }
    }

    /// <summary>
    /// 显示动画
    /// </summary>
    void ShowAnimation()
    {
        this.IsEnable = true;
        // A 0.1 second tween scales the background to 1. ShowObject activates this GameObject when
        // the tween starts, so an inactive panel becomes visible.
        tween = Background.rectTransform.DOScale(new Vector3(1, 1, 1), TweenTime);
        tween.OnStart(ShowObject);
    }

    /// <summary>
    /// 自动隐藏
    /// </summary>
    /// <returns></returns>
    IEnumerator HideTween()
    {
        // Waits one frame at a time, adding deltaTime, until Duration reaches ShowTime, then calls
        // Hide.
        while (Duration < ShowTime)
        {
            yield return new WaitForEndOfFrame();
            Duration += Time.deltaTime;
        }
        Hide();
    }

    void Hide()
    {
        tween = Background.rectTransform.DOScale(Vector3.zero, TweenTime);
        tween.OnComplete(HideObject);
        // Clearing IsEnable stops the countdown in Update.
        IsEnable = false;
        HideInit();
    }

    /// <summary>
    /// 隐藏整体页面
    /// </summary>
    void HideObject()
    {
        this.gameObject.SetActive(false);
    }

    /// <summary>
    /// 显示背景
    /// </summary>
    void ShowObject()
    {
        this.gameObject.SetActive(true);
    }

    void HideInit()
    {
        Duration = 0;
        isShowing = false;
        Background.rectTransform.DOKill();
        Background.transform.localScale = Vector3.zero;

        if (dynamic_bk.gameObject.activeSelf)
        {
            ShowDynamic(false);
        }
        if (Collission != null)
        {
            Collission.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 延时开始消失动画
    /// </summary>
    /// <param name="delay">延时时间</param>
    /// <param name="value">提示语</param>
    public void StartHide(float delay, string value)
    {
        // Unity cannot start a coroutine on an inactive GameObject, so this panel must be active
        // when this is called. After delay seconds it hides and shows value as a one-second pop
        // message.
        StartCoroutine(Wait(delay, value));
    }

    IEnumerator Wait(float delay, string value)
    {
        yield return new WaitForSeconds(delay);
        Hide();
        PopMessageView.Instance.ShowPopMessage(value, 1);
    }

    /// <summary>
    /// 延时开始消失动画
    /// </summary>
    /// <param name="delay">延时时间</param>
    public void StartHide(float delay)
    {
        // Works like the two-argument form, but the pop message is the fixed text inside Wait
        // below.
        StartCoroutine(Wait(delay));
    }

    IEnumerator Wait(float delay)
    {
        yield return new WaitForSeconds(delay);
        Hide();
        PopMessageView.Instance.ShowPopMessage("未能成功连接到服务器", 1);
    }



    /// <summary>
    /// 直接开始消失动画
    /// </summary>
    public void StartHide()
    {
        // Hides at once, with no delay and no pop message.
        Hide();
    }
}
