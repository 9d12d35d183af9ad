/*
 * Keeps a copy of one round's finish result so it can wait in a queue until shown. clone allocates
 * new byColor and byAnimal arrays of the source's lengths and copies the scalar fields, so later
 * changes to the source's arrays do not reach a queued copy.
 */
using System;

namespace Forest
{
    /// <summary>
    /// 一局结算结果 (T_SC_GameFinishResult 的副本), 排队等待显示
    /// </summary>
    public class GameEndResult
    {
        public byte[] byColor;
        public byte[] byAnimal;
        public byte Point;                      //指针停的位置
        public long i64dWinMoney;               //赢分
        public long i64dNoteMoney;              //该玩家下注额
        public long iOwerNote;                  //该玩家当局下注额
        public long iOwerMoney;                 //当前玩家分数

        public void clone(T_SC_GameFinishResult other)
        {
            // Both source arrays must be non-null, or Array.Copy throws before any field is set.
            byColor = new byte[other.byColor.Length];
            Array.Copy(other.byColor, byColor, other.byColor.Length);
            byAnimal = new byte[other.byAnimal.Length];
            Array.Copy(other.byAnimal, byAnimal, other.byAnimal.Length);
            Point = other.Point;
            i64dWinMoney = other.i64dWinMoney;
            i64dNoteMoney = other.i64dNoteMoney;
            iOwerNote = other.iOwerNote;
            iOwerMoney = other.iOwerMoney;
        }
    }
}
