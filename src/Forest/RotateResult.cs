/*
 * Holds class-based copies of round results. ResultHistory mirrors THistory, and RotateResult
 * copies a T_SC_Result's fields and arrays into its own preallocated arrays and ten-slot history
 * through Clone or the SetThistory overloads, with byHistoryLen counting the filled history slots.
 */
using System;
using Tools;

namespace Forest
{
    public class ResultHistory
    {
        public byte byHistoryPic;      //历史记录图片编号 动物 颜色 都从0开始
        public byte byMultiple;        //该图片对应的赔率
        public byte byChildStep;
        public ResultHistory() { 
            
        }
        public ResultHistory(THistory t) {
            clone(t);
        }

        public void clone(THistory t)
        {
            this.byHistoryPic = t.byHistoryPic;
            this.byMultiple = t.byMultiple;
            this.byChildStep = t.byChildStep;
        }
    }

    public class RotateResult
    {
        //轮盘是第几轮游戏开始
        public int byplaytime;
        //轮盘类型
        public byte bySetpType;
        //此次轮盘产生的排序号（从0开始）
        public byte byResultNum;
        //被选中的多少动物动物(从0开始)
        public byte bySelectNum;
        //该区域对应赔率
        public byte byMultiple;
        //存储12动物受向
        public byte[] byfirstAnimal = new byte[12];
        //中奖数组对应的停止动物
        public byte[] byStopRunAinamalNum = new byte[12];
        //指针位置号(客户端用的是0-23中的偶数位置0-22但实际chageAnimalorder的时候用的是这个数的一半)
        public byte[] byFinger = new byte[12];

        public byte ByWinAreaNum;//中奖区域数

        //存储中奖区域
        public byte[] bywinArea = new byte[11];

        //历史记录数据
        public ResultHistory[] tHistory = new ResultHistory[10];

        //玩家此次中奖数据
        public byte[] byResultAnimal = new byte[11];
        public byte[] byResultColor = new byte[11];//(11)
        public byte byHistoryLen;//thistory的实际长度

        public RotateResult() { }

        /// <summary>
        /// 设置历史记录数据
        /// </summary>
        /// <param name="th"></param>
        public void SetThistory(THistory[] th, int length)
        {
            // length must not exceed 10 or th.Length. Existing ResultHistory objects are reused
            // and overwritten, and missing ones are created.
            for (int i = 0; i < length; i++)
            {
                if (tHistory[i] == null)
                {
                    tHistory[i] = new ResultHistory();
                }
                tHistory[i].clone(th[i]);
            }
           byHistoryLen=(byte) length;
        }

        /// <summary>
        /// Unlike the THistory overload, this stores the caller's objects, so later changes to them
        /// show up here.
        /// </summary>
        public void SetThistory(ResultHistory[] th, int length) {
            for (int i = 0; i < length; i++)
            {
                tHistory[i] = th[i] ;
            }
           byHistoryLen =(byte) length;   
        }
        /// <summary>
        /// Source arrays must be no longer than this object's, or Array.Copy throws: 12 for
        /// byfirstAnimal, byStopRunAinamalNum and byFinger, and 11 for bywinArea, byResultAnimal
        /// and byResultColor. History entries are rebuilt as new ResultHistory objects for the
        /// first byHistoryLen items, which must not exceed 10.
        /// </summary>
        public void Clone(T_SC_Result other) {
            this.bySetpType = other.bySetpType;
            this.byResultNum = other.byResultNum;
            this.bySelectNum = other.bySelectNum;
            this.byMultiple = other.byMultiple;
            this.ByWinAreaNum = other.ByWinAreaNum;
            Array.Copy(other.byfirstAnimal, this.byfirstAnimal, other.byfirstAnimal.Length);
            Array.Copy(other.byStopRunAinamalNum, this.byStopRunAinamalNum, other.byStopRunAinamalNum.Length);
            Array.Copy(other.byFinger, this.byFinger, other.byFinger.Length);
            Array.Copy(other.bywinArea, this.bywinArea, other.bywinArea.Length);
            this.byHistoryLen = other.byHistoryLen;
            for (int i = 0; i < byHistoryLen; i++) {
                this.tHistory[i] = new ResultHistory(other.tHistory[i]);
            }
            Array.Copy(other.byResultAnimal, this.byResultAnimal, other.byResultAnimal.Length);
            Array.Copy(other.byResultColor, this.byResultColor, other.byResultColor.Length);
            
            
        }
    }
}
