/*
 * Builds display strings: a chip's background sprite name from its value, a jackpot number padded
 * with zeros to nine digits, and the message for a numbered bet error.
 */
using UnityEngine;

namespace RFB
{
    public class GetString
    {
        public static string GetChipBgName(long chipNum)
        {
            if (!RFB_GameData.IsAlive)
            {
                Debug.LogError("RFB_GameData is killed by somebody!");
                return ConstData.chipName + 0;
            }
            // Exactly chipValuesCount values are required. Otherwise, or without game data, it
            // logs and falls back to the index-0 name.
            if (RFB_GameData.Instance.chipValues.Count != ConstData.chipValuesCount)
            {
                Debug.LogError("chipValues has something wrong！");
                return ConstData.chipName + 0;
            }

            // A value not found in chipValues also maps to index 0; a value at index 4 gives
            // chipName followed by 4.
            int index = 0;
            for (int i = 0; i < RFB_GameData.Instance.chipValues.Count; i++)
            {
                if (chipNum == RFB_GameData.Instance.chipValues[i])
                {
                    index = i;
                    break;
                }
            }

            return ConstData.chipName + index;
        }

        public static string GetJackpotStr(long data)
        {
            // Values above maxJackpotNum are capped to it, so the result never exceeds nine
            // digits.
            if (data > ConstData.maxJackpotNum)
            {
                return ConstData.maxJackpotNum.ToString();
            }

            string str = data.ToString();

            int strLength = str.Length;
            // Pads on the left, for example 1234 becomes 000001234.
            for (int i = 0; i < ConstData.JackpotNumDigit - strLength; i++)
            {
                str = "0" + str;
            }
            return str;
        }

        public static string GetErrorBetRemind(int data)
        {
            // Codes 1 to 9 each return a fixed message; any other code returns the unknown-error
            // text.
            switch (data)
            {
                //中区超过最大下注
                case 1:
                    return "该区域下注额已满，请选择其他区域下注！";
                //最大下注额
                case 2:
                    return "已达个人下注金额上限！";
                //余额不足
                case 3:
                    return "金币不足，请兑换金币后重试！";
                //中区是否为 0 1/3/4 下注同时下注了红黑中区
                case 4:
                    return "不可同时下注红黑两个区域！";
                //重复押注 下注金额超过总注额
                case 5:
                    return "重复押注失败，下注超过个人总注！";
                //重复押注 用户余额不足
                case 6:
                    return "重复押注失败，金币不足！";
                //重复押注 下注红黑两区
                case 7:
                    return "重复押注失败，不可同时押注红黑区域！";
                //重复押注 无上局下注数据
                case 8:
                    return "重复押注失败，暂无上局押注数据！";
                //无筹码金额
                case 9:
                    return "请先选择下注金额！";
                default:
                    return "未知错误！";
            }
        }
    }
}
