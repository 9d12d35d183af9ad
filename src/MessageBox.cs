/*
 * Builds a pop-up dialog from a prefab with a message and one or two buttons, each with its own
 * optional callback. The static Show overloads create the box and go through chained SetDetail
 * overloads that supply default labels, ending in the six-argument form that sets text, callbacks,
 * labels and layout. A click on either button runs its callback, logs any exception from it, and
 * then disposes the box. ShowError turns a numeric code into a message through a fixed table.
 */
using UnityEngine;
using System.Collections.Generic;
using CellInteraction;
using System;
using UnityEngine.UI;
using EventHandleModel;
using UnityEngine.Events;
using Common;

public class MessageBox : UIPageBase
{
    Text _Content;
    Button _BtnLeft;
    Button _BtnRight;
    Text _TextLeftBtn;
    Text _TextRightBtn;
    Vector3 _posLeftBtn;
    Vector3 _posRightBtn;

    CallBack _BtnLeftCallBack;
    CallBack _BtnRightCallBack;

    public delegate void CallBack();
    /// <summary>
    /// Codes missing from the table fall back to the default text in ShowError. Keys must stay
    /// unique, since a duplicate makes the static initializer throw on first use of the type.
    /// </summary>
    static Dictionary<uint, string> _ErrorCodes = new Dictionary<uint, string>()
    {
        { 7, "密码禁止效验" },
        { 8, "不指定地址" },
        { 9, "正在获取部分游戏列表" },
        { 10, "获取全部游戏列表" },
        { 11, "此账号已经登录" },
        { 12, "此昵称已经存在" },
        { 13, "未法字符" },
        { 14, "IP已满" },
        { 15, "锁定机器成功" },
        { 16, "机器已经处于锁定状态" },
        { 17, "解除锁定成功" },
        { 18, "未锁定机器" },
        { 19, "机器码不匹配，解锁失败" },
        { 20, "本账号锁定了某台机器，登录失败" },
        { 21, "设备已被锁定" },
        { 30, "用户不存在" },
        { 31, "用户已过期" },
        { 50, "本账号异地登陆" },
        { 125, "邮件不存在"},
        { 126, "邮件已领取"},
        { 127, "已经签到过了"},
        { 101, "房间socket收到的他人登陆账号" },
        { 103, "账号不存在" },
        { 131, "商店中没有该配置"},
        { 132, "钻石不足"},
        { 133, "物品已使用"},
        { 134, "物品不存在"},
        { 130, "未知异常"},
        { 135, "已领取过"},
        { 140, "不可重复领取"},
        { 141, "活动结束"},
        { 142, "不满足领取条件"},
    };


    protected override void GameObjectBind()
    {
        // The left button is the cancel button and the right one the confirm button; their
        // starting positions are saved so SingleButton can restore them after centering.
        _BtnLeft = RichBehaver.BindButtonClick(transform, "Panel/ButtonCancel", OnBtn1Click);
        _BtnRight = RichBehaver.BindButtonClick(transform, "Panel/ButtonSure", OnBtn2Click);
        _Content = RichBehaver.SearchChild<Text>(transform, "Panel/Content");
        _TextLeftBtn = RichBehaver.SearchChild<Text>(_BtnLeft.transform, "Text");
        _TextRightBtn = RichBehaver.SearchChild<Text>(_BtnRight.transform, "Text");
        _posLeftBtn = _BtnLeft.transform.localPosition;
        _posRightBtn = _BtnRight.transform.localPosition;
        _BtnLeftCallBack = null;
        _BtnRightCallBack = null;
    }


    void SetCallBack(CallBack CallL, CallBack CallR)
    {
        _BtnLeftCallBack = CallL;
        _BtnRightCallBack = CallR;
    }

    /// <summary>
    /// Dispose runs even when the callback throws, so the box closes after every click.
    /// </summary>
    void OnBtn1Click()
    {
        try
        {
            if (_BtnLeftCallBack != null)
                _BtnLeftCallBack();
        }
        catch (Exception e)
        {
            Debug.LogException(e);
        }
        OnInvokeComplate();
    }

    void OnBtn2Click()
    {
        try
        {
            if (_BtnRightCallBack != null)
                _BtnRightCallBack();
        }
        catch (Exception e)
        {
            Debug.LogException(e);
        }
        OnInvokeComplate();
    }

    void OnInvokeComplate()
    {
        Dispose();
    }

    void SetBtnText(string textL, string textR)
    {
        _TextLeftBtn.text = textL;
        _TextRightBtn.text = textR;
    }

    void Start()
    {

    }

    void Update()
    {

    }

    protected override void Init()
    {
        type = UIType.PopUp;
        uiCollider = UICollider.None;
        mode = UIMode.DoNothing;
    }

    /// <summary>
    /// In single mode only the right button shows, moved to the midpoint of the two saved
    /// positions. Example: left at (-100,0) and right at (100,0) put it at (0,0).
    /// </summary>
    void SingleButton(bool bSingle)
    {
        if (bSingle)
        {
            _BtnLeft.gameObject.SetActive(false);
            _BtnRight.gameObject.SetActive(true);
            _BtnRight.transform.localPosition = (_posLeftBtn + _posRightBtn) / 2;
        }
        else
        {
            _BtnLeft.gameObject.SetActive(true);
            _BtnRight.gameObject.SetActive(true);
            _BtnLeft.transform.localPosition = _posLeftBtn;
            _BtnRight.transform.localPosition = _posRightBtn;
        }
    }

    void SetDetail(string content)
    {
        SetDetail(content, null);
    }

    void SetDetail(string content, CallBack cr)
    {
        SetDetail(content, cr, "确定");
    }

    /// <summary>
    /// Passing only a right callback gives a single-button box; the left callback is null and its
    /// label is never visible.
    /// </summary>
    void SetDetail(string content, CallBack cr, string tr)
    {
        SetDetail(content, null, cr, "取消", tr, true);
    }

    void SetDetail(string content, CallBack cl, CallBack cr, bool bOneBtn)
    {
        SetDetail(content, cl, cr, "取消", "确定", bOneBtn);
    }

    void SetDetail(string content, CallBack cl, CallBack cr, string tl, string tr, bool bOneBtn)
    {
        _Content.text = content;
        SetCallBack(cl, cr);
        SetBtnText(tl, tr);
        SingleButton(bOneBtn);
    }

    #region staticFun
    static public MessageBox Show(string _content)
    {
        MessageBox temp = CreateBox();
        // When CreateBox returns null no detail is set and the null is returned to the caller.
        if (temp != null)
            temp.SetDetail(_content);
       return temp;
    }

    static public MessageBox Show(string _content, CallBack cr)
    {
        MessageBox temp = CreateBox();
        if (temp != null)
            temp.SetDetail(_content, cr);
        return temp;
    }

    static public MessageBox Show(string _content, CallBack cr, string tr)
    {
        MessageBox temp = CreateBox();
        if (temp != null)
            temp.SetDetail(_content, cr, tr);
        return temp;
    }

    /// <summary>
    /// bOneBtn defaults to false, so both buttons show; with true the left callback is stored but
    /// its button is hidden.
    /// </summary>
    static public MessageBox Show(string content, CallBack cl, CallBack cr, bool bOneBtn = false)
    {
        MessageBox temp = CreateBox();
        if (temp != null)
            temp.SetDetail(content, cl, cr, bOneBtn);
        return temp;
    }

    static public MessageBox Show(string _content, CallBack cl, CallBack cr, string tl, string tr, bool bOneBtn = false)
    {
        MessageBox temp = CreateBox();
        if (temp != null)
            temp.SetDetail(_content, cl, cr, tl, tr, bOneBtn);
        return temp;
    }

	static private MessageBox CreateBox()
    {
        return Create<MessageBox>("PopPrefabs/MessageBoxView");
    }

    /// <summary>
    /// Goes through the one-argument Show, so the box has a single confirm button with no callback.
    /// </summary>
    static public MessageBox ShowError(uint error_code)
    {
        string messageText = "未知错误";
        if (_ErrorCodes.ContainsKey(error_code))
        {
            messageText = _ErrorCodes[error_code];
        }

        return Show(messageText);
    }
    
    #endregion
}
