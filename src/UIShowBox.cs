/*
 * A singleton confirm dialog. ShowBoxMsg stores fresh confirm and cancel callbacks, sets the text
 * and backdrop, shows or hides the close button, and pops the box in from zero scale. Each button
 * takes its callback, hides the box and then invokes the callback. Hiding deactivates the object,
 * and OnDisable then resets scale and isShowing. The buttons are wired in Start and so rely on
 * FindChild having found them in Awake.
 */
using DG.Tweening;
using Tools;
using UnityEngine;
using UnityEngine.UI;


/// <summary>
/// UI弹出框
/// </summary>
public class UIShowBox : MonoBehaviour
{
    //静态实例
    public static UIShowBox Instance = null;
    protected Text UILbl_NoteMsg;
    protected Button UIBtn_Close;
    protected Button UIBtn_OK;
    protected Image UIImg_Bk;
    //确定事件
    CallBack okPress;
    //关闭事件
    CallBack canclePress;

    //是否显示中
    public bool isShowing = false;

    protected virtual void Awake()
    {
        Instance = this;

        FindChild();
    }

    void Start()
    {
        UIBtn_OK.onClick.AddListener(OnBtnOKPress);
        UIBtn_Close.onClick.AddListener(OnBtnClosePress);
    }

    protected virtual void FindChild()
    {
        // Needs the children Content, Grid/CloseButton, Grid/SureButton and Bk_sprite; a missing
        // one throws here.
        UILbl_NoteMsg = base.transform.Find("Content").GetComponent<Text>();
        UIBtn_Close = base.transform.Find("Grid/CloseButton").GetComponent<Button>();
        UIBtn_OK = base.transform.Find("Grid/SureButton").GetComponent<Button>();
        UIImg_Bk = base.transform.Find("Bk_sprite").GetComponent<Image>();
    }

    void OnDisable()
    {
        ResetTween();
        isShowing = false;
    }

    /// <summary>
    /// 提示框
    /// </summary>
    /// <param name="msg">提示文字</param>
    /// <param name="confirmEvent">null则点击默认消失窗口</param>
    /// <param name="CancelEvent">null则点击默认消失窗口</param>
    /// <param name="isOnlyConfirm">是否只有确认</param>
    public void ShowBoxMsg(string msg, CallBack confirmEvent = null, CallBack CancelEvent = null, bool isOnlyConfirm = false)
    {
        HNLogger.Log(msg, "UIShowBox", "ShowBoxMsg");
        // Black backdrop at 25% opacity.
        UIImg_Bk.color = new Color(0f, 0f, 0f, 0.25f);
        isShowing = true;
        // 特效
        transform.localScale = Vector3.zero;
        PlayTween();

        // Cleared first so that callbacks from an earlier message never run for this one. A null
        // argument leaves that button only closing the box.
        okPress = null;
        canclePress = null;
        if (confirmEvent != null)
        {
            okPress = confirmEvent;
        }
        if (CancelEvent != null)
        {
            canclePress = CancelEvent;
        }

        UILbl_NoteMsg.text = HNNetToolKit.Instance.SliptString(msg);
        if (isOnlyConfirm == true)
        {
            UIBtn_Close.gameObject.SetActive(false);
        }
        else
        {
            UIBtn_Close.gameObject.SetActive(true);
        }

        base.gameObject.SetActive(true);
    }
    /// <summary>
    /// 强制隐藏
    /// </summary>
    public void ForceHide()
    {
        Hide();
    }

    void PlayTween()
    {
        // A one-second scale to 1 with OutExpo easing, so most of the growth happens early.
        transform.DOScale(new Vector3(1, 1, 1), 1).SetEase(Ease.OutExpo);
    }
    void ResetTween()
    {
        transform.localScale = Vector3.zero;
    }

    public void OnBtnClosePress()
    {
        CallBack cancelEvent = canclePress;
        // The dialog is hidden before the callback runs, so the callback can reopen it.
        Hide();
        if (cancelEvent != null)
        {
            cancelEvent();
        }
    }

    protected virtual void Hide()
    {
        // Stops the pop tween before deactivating; OnDisable then sets scale to zero and isShowing
        // to false.
        transform.DOKill();
        base.gameObject.SetActive(false);
    }

    /// <summary>
    /// 按确定所走的事件
    /// </summary>
    public void OnBtnOKPress()
    {
        // Uses the same hide-then-invoke order as the close button.
        CallBack confirmEvent = okPress;
        Hide();
        if (confirmEvent != null)
        {
            confirmEvent();
        }
    }
}
