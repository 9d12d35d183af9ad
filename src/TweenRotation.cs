using UnityEngine;
using DG.Tweening;

/// <summary>
/// UI中的Tween
/// </summary>
public class TweenRotation : UITweener
{
    //起始角度
    public Vector3 Form;
    //终止角度
    public Vector3 To;

    /// <summary>
    /// 创建Tween
    /// </summary>
    protected override void CreatTween()
    {
        // FastBeyond360 keeps full turns, so a To of 720 spins twice instead of being normalized.
        tween = transform.DOLocalRotate(To, DuraTime, RotateMode.FastBeyond360);
    }

    /// <summary>
    /// 重置为起始状态
    /// </summary>
    public override void ResetToBeginning()
    {
        transform.localEulerAngles = Form;
    }
}
