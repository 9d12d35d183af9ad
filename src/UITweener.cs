using UnityEngine;
using DG.Tweening;



/// <summary>
/// UITween的基类
/// </summary>
public class UITweener : MonoBehaviour
{
    /// <summary>
    /// 执行时间
    /// </summary>
    public float DuraTime = 1f;
    /// <summary>
    /// 开始前的延时时间
    /// </summary>
    public float Delay;
    /// <summary>
    /// 执行方式
    /// </summary>
    public Ease easeType = Ease.Linear;
    /// <summary>
    /// 播放类型
    /// </summary>
    public TweenPlayType playType;
    //用来播放的Tween
    protected Tweener tween;
    /// <summary>
    /// 是否循环
    /// </summary>
    public bool Isloop;
    /// <summary>
    /// 循环次数
    /// </summary>
    public int loops;
    /// <summary>
    /// 循环模式
    /// </summary>
    public LoopType loopType;
    /// <summary>
    /// 完成之后的回调
    /// </summary>
    protected Tools.CallBack Finished;

    void OnEnable()
    {
 
        // On re-enable, a missing tween is built and played, and a stopped one restarts from the
        // beginning including its delay.
        if (playType == TweenPlayType.OnEnablePlay)
        {
            if (tween == null)
            {
                PlayForward();
            }
            else if(tween.IsPlaying()==false)
            {
                tween.Restart(true);
            }
        }
 
    }
    /// <summary>
    /// 在这儿应该杀死原始动画
    /// </summary>
    void OnDisable()
    {
        if (tween != null)
        {
            // Kill(false) skips OnComplete, so Finished is not called when the object is disabled
            // mid-tween.
            tween.Kill(false);
        }
        this.tween = null;
    }

    /// <summary>
    /// 初始化并且播放动画
    /// </summary>
    public void PlayForward()
    {
        Init();
        // Init builds the tween only once; later calls replay the same tween.
        tween.PlayForward();
    }

    /// <summary>
    /// 创建注需要重写
    /// </summary>
    protected virtual void CreatTween()
    {

    }

    /// <summary>
    /// 初始化
    /// </summary>
    void Init()
    {
        //只能初始化一次
        if (tween == null)
        {
            CreatTween();
            SetTween();
        }
    }

    protected virtual void SetTween()
    {
        //初始化各种状态
        tween.SetDelay(Delay);
        tween.SetEase(easeType);
        tween.OnComplete(OnFinished);
        if (Isloop)
        {
            // Per DOTween, loops of -1 means infinite, in which case OnComplete and Finished never
            // fire.
            tween.SetLoops(loops, loopType);
        }
        // Autokill is why OnFinished drops the reference for a non-looping tween.
        tween.SetAutoKill();
    }

    /// <summary>
    /// 反向播放动画
    /// </summary>
    public virtual void PlayReverse()
    {
        Init();
        tween.PlayBackwards();
    }

    /// <summary>
    /// 重置为动画开始之前的位置
    /// </summary>
    public virtual void ResetToBeginning()
    {

    }

    public  bool isPlaying
    {
        get
        {
            if (tween != null)
            {
                return tween.IsPlaying();
            }
            return false;
        }
    }
    public void AddOnFinished(Tools.CallBack call)
    {
        // Replaces rather than adds: only one callback is kept.
        Finished = call;
    }
    public void ClearOnFinished()
    {
        Finished = null;
    }

    /// <summary>
    /// Tween完成的回调
    /// </summary>
    protected void OnFinished()
    {
       
        if (Finished != null)
        {
            Finished();
        }
        //只有循环动画才保留tween
        if (Isloop == false || loops != -1)
        {
            // Dropping the dead tween lets the next PlayForward or OnEnable build a fresh one.
            tween = null;
        }
    }

    /// <summary>
    /// 设置动画播放速度  默认为1 设置为2实际运行速度为2倍
    /// </summary>
    /// <param name="time"></param>
    public void SetTimeScale(int time)
    {
        // Throws if no tween exists yet, before the first play or after it finishes.
        tween.timeScale = time;
    }
}
