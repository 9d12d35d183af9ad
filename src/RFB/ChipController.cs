/*
 * Animates the betting chips and pools their objects. GetChip reuses an entry of cycleList when
 * one exists, and otherwise instantiates the prefab loaded in Awake. Each chip it hands out sits
 * in chipList until it is recycled. A manual bet flies from a seat to a point clamped inside the
 * leftTop/rightBottom rectangle. Fast and auto bets split an amount into chip counts and fly each
 * chip to a random point near the black, red or center anchor. On the RecycleChips event,
 * ShowChipsBack sends the chips to winners or to the other-players position, then moves everything
 * left in chipList into cycleList.
 */
using UnityEngine;
using System.Collections.Generic;
using EventHandleModel;
using Tools;

namespace RFB
{
    public class ChipController : MonoBehaviour
    {
        /// <summary>
        /// 筹码放置时的位置
        /// </summary>
        public Transform chipParent;
        /// <summary>
        /// 其他玩家的位置
        /// </summary>
        public Transform otherPlayer;

        /// <summary>
        /// Start point for the local player's chips: GetStartPos returns it for index
        /// chipValuesCount (9).
        /// </summary>
        public Transform myPosition;

        /// <summary>
        /// 左边玩家的位置
        /// </summary>
        public Transform[] LeftPlayer;
        /// <summary>
        /// 右边玩家的位置
        /// </summary>
        public Transform[] RighitPlayer;
        /// <summary>
        /// 筹码随机出现的最大值，以前中心为中心随机，下同
        /// </summary>
        public float randomX = 1f;
        /// <summary>
        /// 筹码随机出现的最大值，以前中心为中心
        /// </summary>
        public float randomY = 1f;
        /// <summary>
        /// 各个类型的筹码的坐标
        /// </summary>
        public Transform black;
        public Transform red;
        public Transform center;
        /// <summary>
        /// 放置筹码的矩形范围
        /// </summary>
        public Transform leftTop;
        /// <summary>
        /// With leftTop this bounds the table: leftTop gives the minimum x and maximum y,
        /// rightBottom the maximum x and minimum y.
        /// </summary>
        public Transform rightBottom;

        /// <summary>
        /// 用于加载筹码
        /// </summary>
        ChipShow chipDemo;

        /// <summary>
        /// 筹码预制体集合
        /// </summary>
        List<ChipShow> chipList = new List<ChipShow>();
        /// <summary>
        /// 备用筹码预制体集合
        /// </summary>
        List<ChipShow> cycleList = new List<ChipShow>();

        /// <summary>
        /// 筹码移动到指定位置的时间
        /// </summary>
        float MoveTime = 0.5f;
        /// <summary>
        /// 快速下注，移动时间
        /// </summary>
        float fastMoveTime = 0.01f;

        void Awake()
        {
            // The listener is added before the prefab lookup, so it is registered even if the
            // lookup fails; OnDestroy removes it.
            Tools.HNBehaviourSingleton<EventCenter>.Instance.AddEventListener(GameEvent.RecycleChips, DealRecycleChips);

            // If this lookup fails, chipDemo stays null and GetChip returns null, so no chip is
            // ever shown.
            GameObject tempChip = Tools.HNSingleton<ResourceCacheManager>.Instance.GetGameObject("chipPrefab");
            if (tempChip == null)
            {
                Debug.LogError("找不到物体，物体名：chipPrefab");
                return;
            }
            chipDemo = tempChip.GetComponent<ChipShow>();

            if(chipDemo == null)
            {
                Debug.LogError("在预制体上没找到chipDemo");
            }
        }

        void DealRecycleChips(IEvent evt)
        {
            RECYCLE_CHIPS recylcearg = evt as RECYCLE_CHIPS;
            // The event's list is copied to an array and treated as one money change per entry.
            ShowChipsBack(recylcearg.data.ToArray());
        }

        //下注时正常调用的方法
        /// <summary>
        /// 显示正常的筹码
        /// </summary>
        /// <param name="chipNum">筹码的数值</param>
        /// <param name="startIndex">开始的位置，1-6和9</param>
        /// <param name="desPos">移动的目标位置</param>
        public void ShowChipNormal(long chipNum, int startIndex, Vector3 desPos)
        {
            // desPos is a world position; it is clamped to the betting rectangle before the chip
            // moves for MoveTime.
            Vector3 localPosition = GetRealPosInWorld(desPos);
            ShowChip(chipNum, startIndex, localPosition, MoveTime);
        }

        /// <summary>
        /// 将世界坐标限制在下注范围内
        /// </summary>
        /// <param name="desPos"></param>
        /// <returns></returns>
        Vector3 GetRealPosInWorld(Vector3 desPos)
        {
            // Each axis is clamped separately. Example: leftTop (-2, 1), rightBottom (2, -1) and
            // desPos (3, 0.5) give (2, 0.5). z is left unchanged.
            if (desPos.x < leftTop.position.x)
            {
                desPos.x = leftTop.position.x;
            }

            if (desPos.x > rightBottom.position.x)
            {
                desPos.x = rightBottom.position.x;
            }

            if (desPos.y > leftTop.position.y)
            {
                desPos.y = leftTop.position.y;
            }

            if (desPos.y < rightBottom.position.y)
            {
                desPos.y = rightBottom.position.y;
            }
            return desPos;
        }

        /// <summary>
        /// 快速移动筹码，断线或自动下注使用
        /// </summary>
        /// <param name="data"></param>
        public void ShowFastChip(long[] data)
        {
            // Index i is the betting area (0 black, 1 red, 2 center). Non-positive amounts are
            // skipped. Every chip starts at the other-players position and moves for fastMoveTime.
            for (int i = 0; i < data.Length; i++)
            {
                if (data[i] <= 0)
                {
                    continue;
                }
                // The amount is split greedily into counts per chip value. With values 10, 50 and
                // 100, an amount of 260 becomes two 100s, one 50 and one 10.
                int[] datacounts = GetSperateNums.GetAllKindsOfChipCounts(data[i]);
                CreateChipsByArray(datacounts, i, ConstData.chipValuesCount - 1, fastMoveTime);
            }
        }

        /// <summary>
        /// 根据生成筹码
        /// </summary>
        /// <param name="lis">数量列表</param>
        /// <param name="desIndex">位置</param>
        /// <param name="startIndex">开始的位置</param>
        void CreateChipsByArray(int[] lis, int desIndex, int startIndex = ConstData.chipValuesCount - 1, float moveTime = 0.01f)
        {
            // A null array arrives when game data is gone, because GetAllKindsOfChipCounts returns
            // null then.
            if (lis == null)
            {
                return;
            }
            for (int i = 0; i < lis.Length; i++)
            {
                if (lis[i] == 0)
                {
                    continue;
                }
                for (int j = 0; j < lis[i]; j++)
                {
                    // Index i of the counts is also the chipValues index, so lis must follow the
                    // order of chipValues.
                    long chipNum = RFB_GameData.Instance.chipValues[i];
                    ShowChipFast(chipNum, startIndex, desIndex, moveTime);
                }
            }
            // The sound plays once per call, even when every count is zero.
            AudioPlayer.PlaySound(ConstData.Eft_AutoBet);
        }

        void ShowChipFast(long chipNum, int startIndex, int endIndex,float moveTime = 0.01f)
        {
            // The chip moves in local coordinates toward a random point near the area's anchor.
            Vector3 localDes = GetRandomDesByIndex(endIndex);
            ShowChipLocalMove(chipNum,startIndex, localDes, moveTime);
        }

        /// <summary>
        /// 通过筹码位置，获得一个随机的世界坐标
        /// </summary>
        /// <param name="index">筹码位置</param>
        /// <returns></returns>
        Vector3 GetRandomDesByIndex(int index)
        {
            switch (index)
            {
                case 0:
                    return GetRandomPos(black);
                case 1:
                    return GetRandomPos(red);
                case 2:
                    return GetRandomPos(center);
                default:
                    // Indices outside 0 to 2 send the chip to the origin.
                    return Vector3.zero;
            }
        }

        /// <summary>
        /// 自动下注，筹码从下注玩家的位置飞出
        /// </summary>
        /// <param name="betMoney">各区域下注金额</param>
        /// <param name="userSeatNo">下注玩家的座位号</param>
        public void AutoBet(long[] betMoney, byte userSeatNo)
        {
            for (int i = 0; i < betMoney.Length; i++)
            {
                if (betMoney[i] <= 0)
                {
                    continue;
                }
                int[] datacounts = GetSperateNums.GetAllKindsOfChipCounts(betMoney[i]);
                // The seat index is drawn again for each area, so one other player's chips for
                // different areas can start at different random seats.
                int startIndex = GetSeatIndexBySeatNo(userSeatNo);
                CreateChipsByArray(datacounts, i, startIndex, MoveTime);
            }
        }

        /// <summary>
        /// 自己的座位返回自己的位置，其他玩家随机一个位置
        /// </summary>
        /// <param name="userSeatNo"></param>
        /// <returns></returns>
        int GetSeatIndexBySeatNo(byte userSeatNo)
        {
            int mySeatNo = RFB_GameLogicTable.Instance.MySeatNo;
            // The local seat maps to chipValuesCount (myPosition). Any other seat gets a random
            // index from 0 to chipValuesCount - 1, since the integer Random.Range excludes its
            // upper bound; index chipValuesCount - 1 is the other-players position.
            return userSeatNo == mySeatNo ? ConstData.chipValuesCount : Random.Range(0, ConstData.chipValuesCount);
        }

        /// <summary>
        /// 通过筹码区域，获得一个世界坐标
        /// </summary>
        /// <param name="desTran"></param>
        /// <returns></returns>
        Vector3 GetRandomPos(Transform desTran)
        {
            if (desTran == null)
            {
                return Vector3.zero;
            }


            // The offset is added to the anchor's localPosition and z is set to 0. Example: anchor
            // x of 1 with randomX 1 gives an x between 0 and 2.
            float x = desTran.localPosition.x;
            float y = desTran.localPosition.y;
            x += Random.Range(-randomX, randomX);
            y += Random.Range(-randomY, randomY);
            return new Vector3(x, y, 0f);
        }

        /// <summary>
        /// 移动本地坐标的筹码
        /// </summary>
        /// <param name="chipNum">筹码数量</param>
        /// <param name="startIndex">开始位置</param>
        /// <param name="desPos">目标位置</param>
        /// <param name="MoveTime">移动时间</param>
        void ShowChipLocalMove(long chipNum, int startIndex, Vector3 desPos, float MoveTime)
        {
            // GetChip has already put the chip into chipList, so it is recycled with the rest at
            // settlement.
            ChipShow curChip = GetChip();

            if (curChip == null)
            {
                return;
            }

            // The chip is set to its value and placed under chipParent before its move starts.
            curChip.InitChip(chipNum, chipParent);

            Vector3 chipstarPos = GetStartPos(startIndex);
            GetLocalDesPos(desPos);
            curChip.MoveLocalChip(chipstarPos, desPos, MoveTime);
        }

        /// <summary>
        /// 获得在本地坐标系内矩形区域的范围
        /// </summary>
        /// <param name="desPos"></param>
        void GetLocalDesPos(Vector3 desPos)
        {
            if (desPos.x < leftTop.localPosition.x)
            {
                desPos.x = leftTop.localPosition.x;
            }

            if (desPos.x > rightBottom.localPosition.x)
            {
                desPos.x = rightBottom.localPosition.x;
            }

            if (desPos.y > leftTop.localPosition.y)
            {
                desPos.y = leftTop.localPosition.y;
            }

            if (desPos.y < rightBottom.localPosition.y)
            {
                desPos.y = rightBottom.localPosition.y;
            }
        }

        /// <summary>
        /// 显示筹码，用于刚进入游戏
        /// </summary>
        /// <param name="chipNum">筹码值</param>
        /// <param name="startIndex">开始位置</param>
        /// <param name="desPos">终点</param>
        /// <param name="MoveTime">移动时间</param>
        void ShowChip(long chipNum, int startIndex, Vector3 desPos, float MoveTime)
        {
            // Same steps as the local move, but in world space: the start comes from
            // Transform.position, and desPos has already been clamped in world coordinates.
            ChipShow curChip = GetChip();

            if (curChip == null)
            {
                return;
            }

            curChip.InitChip(chipNum, chipParent);

            Vector3 chipstarPos = GetStartPos(startIndex);
            curChip.MoveChip(chipstarPos, desPos, MoveTime);
        }

        public void ShowChipsBack(long[] playerMoneyChange)
        {
            // The count is taken before any chip moves, and ShareAllChips divides this number
            // among the winners.
            int chipcount = chipList.Count;
            long totalwincount = GetTotalWin(playerMoneyChange);

            // Takes effect only when nobody has a positive change; every chip then flies to the
            // other-players position.
            MoveAllChipsToOtherPlayer(totalwincount);

            int[] arr = ShareAllChips(playerMoneyChange, chipcount, totalwincount);

            MoveChipsToDes(arr);
            // Chips not handed out to a winner are sent away here, and CycleChips must come last
            // because it empties chipList.
            CheckPossibleChips();
            CycleChips();
        }

        public void CleanChips()
        {
            // Hides every chip at once without animation, then pools them.
            foreach (var item in chipList)
            {
                item.HideSelf();
            }
            CycleChips();
        }

        /// <summary>
        /// 处理断线重连的场景下，有些筹码没有被移到回收区
        /// </summary>
        void CheckPossibleChips()
        {
            if (chipList.Count == 0)
            {
                return;
            }

            for (int i = 0; i < chipList.Count; i++)
            {
                ChipShow curChip = chipList[i];
                if (curChip == null)
                {
                    continue;
                }
                // Each chip still in chipList flies to the other-players position and hides.
                curChip.MoveAndHideChip(GetStartPos(ConstData.chipValuesCount - 1), MoveTime);
            }
        }

        void MoveChipsToDes(int[] arr)
        {
            // One count per start index is needed; ShareAllChips always returns chipValuesCount
            // entries.
            if (arr.Length < ConstData.chipValuesCount)
            {
                return;
            }
            for (int i = 0; i < arr.Length; i++)
            {
                if (arr[i] <= 0)
                {
                    continue;
                }
                int count = arr[i];
                for (int j = 0; j < arr[i]; j++)
                {
                    if (j > chipList.Count - 1)
                    {
                        break;
                    }

                    ChipShow curChip = chipList[j];
                    if (curChip == null)
                    {
                        continue;
                    }

                    // The chips counted for entry i fly to GetStartPos(i).
                    Vector3 desPosition = GetStartPos(i);
                    curChip.MoveAndHideChip(desPosition, MoveTime);
                    count--;
                }

                // count reaches zero only when all arr[i] chips were available. Those chips then
                // leave the front of chipList for cycleList, so the next entry starts at
                // chipList[0] with chips that have not moved yet.
                if (count <= 0)
                {
                    cycleList.AddRange(chipList.GetRange(0, arr[i]));
                    chipList.RemoveRange(0, arr[i]);
                }
            }
        }

        long GetTotalWin(long[] playerMoneyChange)
        {
            long totalwincount = 0;
            for (int i = 0; i < playerMoneyChange.Length; i++)
            {
                // Only positive changes are added; for example {300, -200, 100} gives 400.
                if (playerMoneyChange[i] > 0)
                {
                    totalwincount += playerMoneyChange[i];
                }
            }
            return totalwincount;
        }

        void MoveAllChipsToOtherPlayer(long totalwinMoney)
        {
            // Any positive total means chips go to winners instead, so this step is skipped.
            if (totalwinMoney>0)
            {
                return;
            }

            foreach (var item in chipList)
            {
                item.MoveAndHideChip(otherPlayer.position, MoveTime);
            }
        }

        void CycleChips()
        {
            cycleList.AddRange(chipList);
            chipList.Clear();
        }

        int[] ShareAllChips(long[] playerMoneyChange, int chipscount, long totalwincount)
        {
            int[] chipsCount = new int[ConstData.chipValuesCount];

            int count = 0;
            for (int i = 0; i < playerMoneyChange.Length; i++)
            {
                if (playerMoneyChange[i] > 0)
                {
                    // Each winner gets a share proportional to its winnings, truncated. Example:
                    // 10 chips with {300, 0, 100} and a total of 400 give 7.5 → 7 and 2.5 → 2.
                    // That leaves one chip for the last slot.
                    float curCount = chipscount * playerMoneyChange[i] / (float)totalwincount;

                    if (curCount < 1&&playerMoneyChange[i] > 0)
                    {
                        curCount = 0;
                    }

                    int currentCalCount = (int)curCount;

                    chipsCount[i] = currentCalCount;
                    count += currentCalCount;
                }
            }
            if (count < chipscount)
            {
                // Chips lost to truncation, or all chips when nobody won, go to the other-players
                // slot.
                chipsCount[ConstData.chipValuesCount - 1] += (chipscount - count);
            }

            return chipsCount;
        }

        /// <summary>
        /// 通过索引获取指定位置的矢量。
        /// </summary>
        /// <param name="startIndex"></param>
        /// <returns></returns>
        Vector3 GetStartPos(int startIndex)
        {
            // chipValuesCount - 1 maps to otherPlayer and chipValuesCount to myPosition; other
            // indices map to seats.
            if (startIndex == ConstData.chipValuesCount - 1)
            {
                return otherPlayer.position;
            }
            if (startIndex == ConstData.chipValuesCount)
            {
                return myPosition.position;
            }
            // Example with four seats on each side: indices 0 to 3 give LeftPlayer[index], 4 gives
            // RighitPlayer[0], 5 gives LeftPlayer[0], and 6 and 7 give RighitPlayer[2] and [3].
            int leftcount = startIndex - LeftPlayer.Length;
            if (leftcount == 0)
            {
                return RighitPlayer[0].position;
            }
            if (leftcount == 1)
            {
                return LeftPlayer[0].position;
            }
            if (leftcount > 0 && leftcount < RighitPlayer.Length)
            {
                return RighitPlayer[leftcount].position;
            }

            return LeftPlayer[startIndex].position;
        }

        /// <summary>
        /// 获取一个对象，如果为空则创建一个新的。
        /// </summary>
        /// <returns></returns>
        ChipShow GetChip()
        {
            // A chip is instantiated only when the pool is empty and chipDemo exists; otherwise a
            // pooled chip is reused, or null is returned without chipDemo. A new chip is always added to chipList and
            // moved to the top of the draw order.
            if (cycleList.Count < 1 && chipDemo != null)
            {
                GameObject go = GameObject.Instantiate(chipDemo.gameObject) as GameObject;
                ChipShow ChipShow = go.GetComponent<ChipShow>();
                chipList.Add(ChipShow);
                go.transform.SetAsLastSibling();
                return ChipShow;
            }

            if (chipDemo == null)
            {
                return null;
            }

            // The last pooled chip is reused, reactivated and moved to the end of the sibling
            // order so it draws above the others.
            int index = cycleList.Count - 1;
            ChipShow tempChipshow = cycleList[index];
            tempChipshow.gameObject.SetActive(true);
            tempChipshow.transform.SetAsLastSibling();
            cycleList.Remove(tempChipshow);
            chipList.Add(tempChipshow);

            return tempChipshow;
        }

        void OnDestroy()
        {
            // Both lists are emptied and dropped. The listener is removed only if EventCenter
            // still exists during teardown.
            chipList.Clear();
            cycleList.Clear();
            chipList = null;
            cycleList = null;
            if (HNBehaviourSingleton<EventCenter>.Instance != null)
            {
                HNBehaviourSingleton<EventCenter>.Instance.RemoveEventListener(GameEvent.RecycleChips, DealRecycleChips);
            }
        }
    }
}
