/*
 * Forwards an animation event straight to HBDiceMode.ShowPNumber through its singleton.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

namespace HundredBeef
{
    public class DicAnimotor : SingletonMono<DicAnimotor>
    {
        //骰子动画的关键帧回调函数，用于骰子动画的结束，骰子文字的显示
        public void AnimotorJieSu()
        {
            HBDiceMode.GetInstance.ShowPNumber();
        }
    }
}
