/*
 * Provides a confirm dialog with a sure button and an optional cancel button inside a child Panel.
 * Each MessageBoxShow overload sets the content text, stores callbacks, shows the panel, sets
 * isShowing and resets the button labels. Either button, or ForceHide, clears both callbacks,
 * hides the panel and clears isShowing. GameObjectBind must find Panel, Content and both buttons,
 * and Start wires the click listeners to them.
 */
using UnityEngine;
using UnityEngine.UI;
using CellInteraction;

public class MessageBoxView1 : UIPageBase
{
    public bool isShowing = false;
    System.Action sureCallBack;
    System.Action cancelCallBack;
    Transform Panel;
    Button ButtonSure;
    Button ButtonCancel;
    Text Text;
    public static MessageBoxView1 Instance;

    protected override void Init()
    {
        type = UIType.PopUp;
        uiCollider = UICollider.None;
        mode = UIMode.DoNothing;
    }

    void Start()
    {
        ButtonSure.onClick.AddListener(BtnSureClick);
        ButtonCancel.onClick.AddListener(BtnCancelClick);
    }

    protected override void GameObjectBind()
    {
        base.GameObjectBind();
        Panel = transform.Find("Panel");
        Text = Panel.Find("Content").GetComponent<Text>();
        ButtonSure = Panel.Find("ButtonSure").GetComponent<Button>();
        ButtonCancel = Panel.Find("ButtonCancel").GetComponent<Button>();
    }

    /// <summary>
    /// This overload stores no callbacks. After a button click or ForceHide both fields are null,
    /// so a click then only hides the panel.
    /// </summary>
    public void MessageBoxShow(string content)
    {
        Text.text = content;
        ButtonCancel.gameObject.SetActive(true);
        Panel.gameObject.SetActive(true);
        isShowing = true;
        SetDefaultShow();
    }

    public void MessageBoxShow(string content, System.Action sureCall)
    {
        Text.text = content;
        sureCallBack = sureCall;
        ButtonCancel.gameObject.SetActive(true);
        Panel.gameObject.SetActive(true);
        isShowing = true;
        SetDefaultShow();
    }

    public void MessageBoxShow(string content, System.Action sureCall, System.Action cancelCall)
    {
        Text.text = content;
        sureCallBack = sureCall;
        cancelCallBack = cancelCall;
        ButtonCancel.gameObject.SetActive(true);
        Panel.gameObject.SetActive(true);
        isShowing = true;
        SetDefaultShow();
    }

    /// <summary>
    /// When ounyShowSure is true, only the sure button shows; the cancel callback field is cleared
    /// in either case.
    /// </summary>
    public void MessageBoxShow(string content, System.Action sureCall, System.Action cancelCall, bool ounyShowSure)
    {
        Text.text = content;
        sureCallBack = sureCall;
        cancelCallBack = null;
        ButtonCancel.gameObject.SetActive(!ounyShowSure);
        Panel.gameObject.SetActive(true);
        isShowing = true;
        SetDefaultShow();
    }

    /// <summary>
    /// The fields are cleared and the panel hidden before the callback runs, so a callback can open
    /// a new box.
    /// </summary>
    public void BtnSureClick()
    {
        System.Action callBack = sureCallBack;
        sureCallBack = null;
        cancelCallBack = null;
        Panel.gameObject.SetActive(false);
        isShowing = false;
        if (callBack != null)
        {
            callBack();
        }
    }

    public void BtnCancelClick()
    {
        // The cancel callback is captured before both fields are cleared, matching the order in
        // BtnSureClick.
        System.Action callBack = cancelCallBack;
        sureCallBack = null;
        cancelCallBack = null;
        Panel.gameObject.SetActive(false);
        isShowing = false;
        if (callBack != null)
        {
            callBack();
        }
    }

    /// <summary>
    /// Every MessageBoxShow ends with SetDefaultShow, so custom labels must be set after showing or
    /// they are overwritten.
    /// </summary>
    public void SetButtonText(string sureText,string cancelText)
    {
        ButtonSure.transform.Find("Text").GetComponent<Text>().text = sureText;
        ButtonCancel.transform.Find("Text").GetComponent<Text>().text = cancelText;
    }

    public void SetDefaultShow()
    {
        ButtonSure.transform.Find("Text").GetComponent<Text>().text = "确定";
        ButtonCancel.transform.Find("Text").GetComponent<Text>().text = "取消";
    }

    /// <summary>
    /// Closes the dialog without running any callback.
    /// </summary>
    public void ForceHide()
    {
        isShowing = false;
        sureCallBack = null;
        cancelCallBack = null;
        Panel.gameObject.SetActive(false);
    }
}
