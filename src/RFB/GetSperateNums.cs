/*
 * Helpers over byte lists and chip amounts. GetUsefulList removes trailing entries equal to a
 * given value, in place. GetLineNums and GetByteListByCount first trim trailing 255 entries. The
 * first then counts value changes from the end; the second keeps only the last count entries.
 * GetAllKindsOfChipCounts splits an amount into counts per RFB_GameData.chipValues entry, highest
 * index first.
 */
using System.Collections.Generic;
using UnityEngine;

namespace RFB
{
    public class GetSperateNums
    {
        /// <summary>
        /// 根据请求的个数，在牌堆中找到该数的相应个数，并返回索引位置
        /// </summary>
        /// <param name="sourceData">资源char数据</param>
        /// <param name="startIndex">开始位置索引</param>
        /// <param name="requireLength">需求长度</param>
        /// <returns>找到的长度</returns>
        public static int GetLineNums(List<byte> sourceData, out int startIndex, int requireLength = 20)
        {
            if (sourceData.Count < 1)
            {
                startIndex = 0;
                return 0;
            }

            // The trim works in place, so the caller's list also loses its trailing 255 entries.
            sourceData = GetUsefulList(sourceData, 255);
            if (sourceData.Count < 1)
            {
                startIndex = 0;
                return 0;
            }

            int currentNums = 1;
            byte currentValue = sourceData[sourceData.Count - 1];
            // Walks from the end, starting a new run at each change of value. Example: {1,1,2,3,3}
            // with requireLength 2 stops at index 1 and returns 2 with startIndex 2. With fewer
            // runs than requireLength, it returns the run count and startIndex 0.
            for (int lis = sourceData.Count - 1; lis >= 0; lis--)
            {
                if (sourceData[lis] != currentValue)
                {
                    if (currentNums == requireLength)
                    {
                        startIndex = lis + 1;
                        return requireLength;
                    }
                    currentNums++;
                    currentValue = sourceData[lis];
                }
            }

            startIndex = 0;
            return currentNums;
        }

        public static List<byte> GetByteListByCount(List<byte> resouce , int count)
        {
            // A null list, or one shorter than count, is returned as is without trimming.
            if (resouce == null || resouce.Count < count)
            {
                return resouce;
            }

            resouce = GetSperateNums.GetUsefulList(resouce, 255);

            if (resouce.Count <= count)
            {
                return resouce;
            }

            // Example: 7 entries left after trimming and count 5 drop the first 2, keeping the
            // last 5 in place.
            int skipcounts = resouce.Count - count;
            resouce.RemoveRange(0, skipcounts);
            return resouce;
        }

        /// <summary>
        /// 把数据末尾的255去掉
        /// </summary>
        /// <param name="resource"></param>
        /// <param name="defautValue"></param>
        /// <returns></returns>
        public static List<byte> GetUsefulList(List<byte> resource,byte defautValue)
        {
            if (resource == null || resource.Count < 1)
            {
                return resource;
            }

            int count = resource.Count;
            int index = -1;
            for (int i = count - 1; i > -1; i--)
            {
                if (resource[i] != defautValue)
                {
                    index = i;
                    break;
                }
            }
            // If every entry equals defautValue, index stays -1 and the whole list is cleared;
            // {3,255,255} becomes {3}.
            resource.RemoveRange(index + 1, count - index - 1);
            return resource;  
        }

        /// <summary>
        /// 把金额拆分成各个面值筹码的数量，从大面值开始计算
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public static int[] GetAllKindsOfChipCounts(long data)
        {
            if (!RFB_GameData.IsAlive)
            {
                return null;
            }

            int chipValuesCount = RFB_GameData.Instance.chipValues.Count;
            int[] countlist = new int[chipValuesCount];

            List<long> chiplist = RFB_GameData.Instance.chipValues;
            // Greedy from the last index down, skipping zero values so there is no division by
            // zero. Example: values {10,50,100} and 170 give {2,1,1}. Anything left below the
            // smallest value is dropped.
            for (int i = chiplist.Count - 1; i > -1; i--)
            {
                if (chiplist[i] == 0)
                {
                    continue;
                }

                int currentCount = (int)(data / chiplist[i]);
                countlist[i] = currentCount;

                data -= currentCount * chiplist[i];
                if (data <= 0)
                {
                    return countlist;
                }
            }
            return countlist;

        }
    }
}
