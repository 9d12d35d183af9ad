/*
 * Static helpers: one turns banker-request error codes into messages, and the other splits a bet
 * amount into a count for each chip value in GameData.ChipsNum.
 */
using System.Collections.Generic;
using UnityEngine;
namespace RALNEVO
{
   public class RALNEVOTools
    {
       /// <summary>
       /// 根据错误码获取信息
       /// </summary>
       /// <param name="errorCode"></param>
       /// <returns></returns>
       public static string GetErrorMsgOfZhuang(int errorCode)
      {
          switch (errorCode)
          {
              case -1:
                  return "金币不足";
              case -2:
                  return "当前不允许上庄";
              // Codes other than -1 and -2 give an empty string.
              default:
                  return string.Empty;
          }
      }
       /// <summary>
       /// 根据下注金额选出表格
       /// </summary>
       /// <param name="AreaBetMoney"></param>
       /// <returns></returns>
       public static List<int> GetChipsNumByBetMoney(long AreaBetMoney)
       {
           List<int> NumList = new List<int>();
           List<long> cacheList = new List<long>();
           cacheList.AddRange(GameData.Instance.ChipsNum);
           // This is a greedy split from the last chip value down. For example, ChipsNum {10, 100,
           // 1000} with 2350 gives 2, 3, 5, which is reversed to {5, 3, 2} to match ChipsNum
           // order. Any remainder below the first value is dropped.
           for (int i = GameData.Instance.ChipsNum.Length - 1; i > -1; i--)
           {
               // A zero chip value logs an error and returns null.
               if(GameData.Instance.ChipsNum[i]==0)
               {
                   Debug.LogError("被除数为0");
                   return null;
               }
               int TempInt = (int)(AreaBetMoney / GameData.Instance.ChipsNum[i]);
               if (TempInt > 0)
                    AreaBetMoney -= TempInt * GameData.Instance.ChipsNum[i];
               NumList.Add(TempInt);
           }
           NumList.Reverse();
           return NumList;
       }
    }
}
