using UnityEngine;
using DG.Tweening;

/// <summary>
/// UI物体的位移Tween
/// </summary>
public class TweenPosition : UITweener
{
    RectTransform Rtran;
    //起始位置
    public Vector3 Form;
    //终止位置
    public Vector3 To;
    // Use this for initialization
    void Awake()
    {
        //获取一个RecttTransform的引用
        RectTransform rtran = GetComponent<RectTransform>();
    }
    /// <summary>
    /// 创建Tween
    /// </summary>
    protected override void CreatTween()
    {
        //如果取到的是NULL说明获取的不是RectTransform，是一个普通的Transform
        if (Rtran != null)
        {
            // Relative mode: To is an offset from the current position, not a target.
            tween = Rtran.DOLocalMove(To, DuraTime);
            tween.SetRelative(true);
        }
        else
        {
            // For a plain Transform, To is an absolute local position.
            tween = transform.DOLocalMove(To, DuraTime);
        }
    }

    /// <summary>
    /// 重置为原始状态
    /// </summary>
    public override void ResetToBeginning()
    {
        // This only restores Form; it doesn't touch a tween already created.
        transform.localPosition = Form;
    }
}
