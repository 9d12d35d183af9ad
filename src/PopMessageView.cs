/*
 * Shows a floating text message that rises, lingers and then rises away, one message at a time.
 * ShowPopMessage clones the Template child, sets its text and color, and tweens it up to local y
 * 300 over 0.5 s. When that tween completes, a coroutine waits the given time, tweens the message
 * to y 600 over 0.5 s, destroys it and clears isShowing through the static Instance. While
 * isShowing is set, further calls are dropped.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using UnityEngine.UI;
using CellInteraction;

public class PopMessageView : UIPageBase
{
    public bool isShowing = false;
    public static PopMessageView Instance;
    override protected void GameObjectBind()
    {
        Template = transform.Find("Template").gameObject;
    }

    override protected void Init()
    {
        type = UIType.PopUp;
        uiCollider = UICollider.None;
        mode = UIMode.DoNothing;
    }
    /// <summary>
    /// 弹出提示框
    /// </summary>
    /// <param name="value">提示值</param>
    public void ShowPopMessage(string value)
    {
        // With zero delay the message starts leaving as soon as it reaches y 300, so it is on
        // screen about 1 s in total.
        ShowPopMessage(value, 0);
    }

    /// <summary>
    /// 弹出提示框
    /// </summary>
    /// <param name="value">提示值</param>
	/// <param name="time">延时</param>
    public void ShowPopMessage(string value,float time)
    {
        ShowPopMessage(value, time, Color.white);
    }

    public GameObject Template;
    //显示
    void ShowPop()
    {

    }

    void Show()
    {
        AnchorUIGameObject();
        Refresh();
    }

    void ShowMessageBox()
    {
    }

    /// <summary>
    /// Removes every sibling of the template except ones sharing its name, and resets isShowing.
    /// </summary>
    public void ForceHide()
    {
        for (int i = Template.transform.parent.childCount - 1; i >= 0; i--)
        {
            if (Template.transform.parent.GetChild(i).name != Template.name)
            {
                Template.transform.parent.GetChild(i).DOKill();
                Template.transform.parent.GetChild(i).gameObject.SetActive(false);
                Destroy(Template.transform.parent.GetChild(i).gameObject, 0.1f);
            }
        }
        // Stopping coroutines cancels any pending DelayDestory wait, so isShowing is reset here
        // because those completion callbacks will no longer do it.
        StopAllCoroutines();
        isShowing = false;
    }

    /// <summary>
    /// 弹出提示框
    /// </summary>
    /// <param name="value">提示值</param>
    /// <param name="time">延时关闭时间</param>
	/// <param name="color">文字颜色</param>
    public void ShowPopMessage(string value, float time, Color color)
    {
        // Calls made while a message is on screen are ignored, not queued.
        if (isShowing == true)
        {
            return;
        }
        isShowing = true;
        GameObject showGO = Instantiate(Template);

        showGO.transform.Find("Text").GetComponent<Text>().text = value;
        showGO.transform.Find("Text").GetComponent<Text>().color = color;

        showGO.transform.SetParent(transform);
        showGO.transform.localPosition = Vector3.zero;
        showGO.transform.localScale = Vector3.one;
        showGO.gameObject.SetActive(true);

        showGO.transform.DOLocalMoveY(300, 0.5f, false).OnComplete(() =>
        {
            StartCoroutine(DelayDestory(showGO, time));
        });
    }

    System.Collections.IEnumerator DelayDestory(GameObject go, float time)
    {
        yield return new WaitForSeconds(time);
        go.transform.DOLocalMoveY(600, 0.5f, false).OnComplete(() =>
        {
            Destroy(go);
            Instance.isShowing = false;
        });
    }

    public override void ActiveBindEvent()
    {
    }

    /// <summary>
    /// Clears the static Instance so that callers do not reach a destroyed view.
    /// </summary>
    void OnDestroy()
    {
        PopMessageView.Instance = null;
        StopAllCoroutines();
    }
}
