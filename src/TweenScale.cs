using UnityEngine;
using DG.Tweening;

/// <summary>
/// UI物体的缩放Tween
/// </summary>
public class TweenScale : UITweener
{
    //起始缩放值
    public Vector3 Form;
    //终止缩放值
    public Vector3 To;
    /// <summary>
    /// 创建Tween
    /// </summary>
    protected override void CreatTween()
    {
        // Scales to To from whatever scale is current; call ResetToBeginning first to start from
        // Form.
        tween = transform.DOScale(To, DuraTime);
    }

    /// <summary>
    /// 重置为起始状态
    /// </summary>
    public override void ResetToBeginning()
    {
        transform.localScale = Form;
    }
}
