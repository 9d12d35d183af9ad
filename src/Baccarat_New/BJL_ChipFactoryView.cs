/*
 * Spawns, animates and clears the chip objects on the baccarat table. For each bet result it picks
 * a chip prefab by matching the amount against the configured denominations, starts the chip at
 * the bettor's seat anchor and tweens it to a random point inside the bet area. Reconnect data
 * instead rebuilds chips directly in place by splitting each area's total into denominations.
 * Every chip created goes into chipsList, which ShowChipsBack and CleanChips empty at the end of a
 * round or on reconnect. BindObjects fills both anchor lists and runs in Awake, so it must run
 * before any position lookup.
 */
using Tools;
using DG.Tweening;
using UnityEngine;
using System.Collections.Generic;
using EventHandleModel;
using RoomInterface;
namespace Baccarat_New
{
    //下注/筹码控制器
    public class BJL_ChipFactoryView : RichBehaver
    {
        //筹码预制
        GameObject chipPrefab;
        //创建的筹码集合
        List<GameObject> chipsList = new List<GameObject>();
        //桌面区域
        List<Transform> deskAreas = new List<Transform>();
        //UI区域
        List<Transform> userPoses = new List<Transform>();
        /// <summary>
        /// Lazily filled cache of the six chip prefabs, indexed like BJL_Gameconfig.ChipsNums;
        /// CreateChips loads an entry the first time it is needed.
        /// </summary>
        GameObject[] chipPrefabs = new GameObject[6];
        #region 参数
        /// <summary>
        /// 筹码区域随机范围
        /// </summary>
        readonly float xRandomRange = 80;
        /// <summary>
        /// Half-widths of the scatter box around an area's anchor, scaled per area in
        /// GetChipEndPos.
        /// </summary>
        readonly float yRandomRange = 80;
        #endregion

        void Awake()
        {
            BindObjects();
        }

        #region 外部调用函数
        //展示一个筹码
        public void ShowChips(UserBetResult data, float delay = 0)
        {
            // An amount that matches no configured denomination falls back to chip index 0, so an
            // odd bet still shows the smallest chip.
            int chipIndex = GetIndexByMoney((int)data.betMoney);
            //起始点
            Vector3 startPos = GetStartPos(data.logicNo);
            //终点
            Vector3 endPos = GetChipEndPos(data.betArea);
            //创建并移动
            GetChipPrefabAndMoveIt(chipIndex, startPos, endPos, data.betMoney, delay);
        }

        void GetChipPrefabAndMoveIt(int index, Vector3 startPos, Vector3 endPos, long money, float delay)
        {
            GameObject go = CreateChips(index, startPos);

            if (go == null)
            {
                return;
            }

            BJL_Chip chip = go.GetComponent<BJL_Chip>();
            chip.SetChipNum(money);
            chip.SetStartPos(startPos, transform);
            // delay is added to the tween duration rather than postponing its start, so a delayed
            // chip moves more slowly over the same path.
            chip.transform.DOLocalMove(endPos, 0.3f + delay);
            chip.PlayMoveChipSound();
        }

        /// <summary>
        /// 展示旧的筹码
        /// </summary>

        void ShowOldChips(int index, Vector3 endPos, long money)
        {
            // Reconnect path: the chip is created at its final spot with no tween and no sound.
            GameObject go = CreateChips(index, endPos);
            if (go == null)
            {
                return;
            }
            var chip = go.GetComponent<BJL_Chip>();
            chip.SetStartPos(endPos, transform);
            chip.SetChipNum(money);
        }

        GameObject CreateChips(int index, Vector3 startPos)
        {
            // Only indices 0–5 have prefabs; anything else yields null, and both callers then skip
            // the chip.
            if (index < 0 || index > 5)
            {
                return null;
            }

            if (chipPrefabs[index] == null)
            {
                chipPrefabs[index] = ResourceCacheManager.Instance.GetGameObject("chipPrefab" + index, (int)E_PreloadType.DYNAMIC);
            }

            GameObject go = Instantiate(chipPrefabs[index]) as GameObject;
            // Tracking the instance here is what lets ShowChipsBack and CleanChips find and
            // destroy it later.
            chipsList.Add(go);
            return go;
        }

        int GetIndexByMoney(int money)
        {
            // Linear search over the denominations; the first equal value wins.
            for (int i = 0; i < BJL_Gameconfig.Instance.ChipsNums.Count; i++)
            {
                if (money == BJL_Gameconfig.Instance.ChipsNums[i])
                {
                    return i;
                }
            }
            return 0;
        }

        //筹码返回玩家
        public void ShowChipsBack(long mywin)
        {
            //赢钱后的筹码移动
            int count = chipsList.Count;
            // Sum of all positive winnings this round: each desk player's positive change plus the
            // local player's win. Losses are left out so they cannot shrink the shares computed
            // below.
            long totalWinMoney = 0;
            for (int i = 0; i < BJL_Gameconfig.Instance.DeskPlayerBetChangeMoney.Length; i++)
            {
                if (BJL_Gameconfig.Instance.DeskPlayerBetChangeMoney[i] > 0)
                {
                    totalWinMoney += BJL_Gameconfig.Instance.DeskPlayerBetChangeMoney[i];
                }
            }
            if (mywin > 0)
            {
                totalWinMoney += mywin;
            }
            if (totalWinMoney <= 0)
            {
                // Nobody won: every chip flies to GetStartPos(-1), which resolves to userPoses[9]
                // unless a seated or local seat number equals -1, and is destroyed when its tween
                // ends.
                for (int i = 0; i < chipsList.Count; i++)
                {
                    var go = chipsList[i];
                    go.transform.DOLocalMove(GetStartPos(-1), 0.5f).OnComplete(() =>
                    {
                        Destroy(go);
                    });
                }
                chipsList.Clear();
                return;
            }
            for (int i = 0; i < BJL_Gameconfig.Instance.DeskPlayerBetChangeMoney.Length; i++)
            {
                if (BJL_Gameconfig.Instance.DeskPlayerBetChangeMoney[i] > 0)
                {
                    // This desk player's share is proportional to their win. Example: 10 chips,
                    // this player won 300 and the total is 500, so temp = 10 * 300 / 500 = 6. A
                    // winner whose share falls below 1 is raised to one chip, and the cast
                    // truncates fractions.
                    float temp = (float)count * BJL_Gameconfig.Instance.DeskPlayerBetChangeMoney[i] / totalWinMoney;
                    if (temp < 1 && BJL_Gameconfig.Instance.DeskPlayerBetChangeMoney[i] > 0)
                    {
                        temp = 1;
                    }
                    int number = (int)temp;
                    for (int j = 0; j < chipsList.Count; j++)
                    {
                        if (number <= 0)
                        {
                            break;
                        }
                        var go = chipsList[j];
                        // Winning chips head to the anchor found by the player's logic seat and
                        // are removed from chipsList, so the later passes do not move them again.
                        Vector3 endPos = GetStartPos(BJL_Gameconfig.Instance.DeskPlayer[i].LogicSeat);
                        go.transform.DOLocalMove(endPos, 0.5f).OnComplete(() =>
                        {
                            Destroy(go);
                        });
                        chipsList.RemoveAt(j);
                        number--;
                    }
                }

            }
            //等待玩家移动
            if (chipsList.Count == 0)
            {
                // If desk winners took every chip, nothing is left for the local player's pass.
                return;
            }
            // The same proportional rule applies to the local player using mywin; a zero or
            // negative win gives no chips. Whatever remains after the local share returns to
            // GetStartPos(-1).
            float tempMy = (float)count * mywin / totalWinMoney;
            if (tempMy < 1 && mywin > 0)
            {
                tempMy = 1;
            }
            int myNum = (int)tempMy;

            for (int j = 0; j < chipsList.Count; j++)
            {
                var go = chipsList[j];
                if (myNum > 0)
                {
                    go.transform.DOLocalMove(GetStartPos(BJL_GameLogicTable.Instance.MySeatNo), 0.5f).OnComplete(() =>
                    {
                        Destroy(go);
                    });
                    myNum--;
                }
                else
                {
                    go.transform.DOLocalMove(GetStartPos(-1), 0.5f).OnComplete(() =>
                    {
                        Destroy(go);
                    });
                }
            }
            chipsList.Clear();
        }
        #endregion


        Vector3 GetChipEndPos(int betArea)
        {
            // Only five areas exist; any other index returns the local origin.
            if (betArea < 0 || betArea > 4)
            {
                return Vector3.zero;
            }

            // Areas 0 and 3 use a wide, flat box (x ±120, y ±32 around the anchor); the others use
            // x ±48, y ±40. z is forced to 0.
            Vector3 videmos = deskAreas[betArea].localPosition;
            float xfloat = 0.6f;
            float yfloat = 0.5f;
            if (betArea == 0 || betArea == 3)
            {
                xfloat = 1.5f;
                yfloat = 0.4f;
            }
            float x = UnityEngine.Random.Range(-xRandomRange * xfloat + videmos.x, xRandomRange * xfloat + videmos.x);
            float y = UnityEngine.Random.Range(-yRandomRange * yfloat + videmos.y, yRandomRange * yfloat + videmos.y);
            videmos = new Vector3(x, y, 0);
            return videmos;
        }

        /// <summary>
        /// Lookup order matters. Logic seat 251 maps to slot 9, then seated desk players map to
        /// slots 0–7 by their index in DeskPlayer, then the local player maps to slot 8, and
        /// everyone else shares slot 9. A local player who also sits at the desk therefore resolves
        /// to the desk slot.
        /// </summary>
        Vector3 GetStartPos(int logicNo)
        {
            //银行家逻辑位置
            if (logicNo == 251)
            {
                return userPoses[9].transform.localPosition;
            }
            //判断有没有这个玩家


            RoomPlayer[] mydeskUser = BJL_Gameconfig.Instance.DeskPlayer;
            for (int i = 0; i < mydeskUser.Length; i++)
            {
                // Empty seats are skipped so a null entry never matches.
                if (mydeskUser[i] == null)
                {
                    continue;
                }
                if (mydeskUser[i].LogicSeat == logicNo)
                {
                    return userPoses[i].transform.localPosition;
                }
            }

            //判断是不是自己
            if (logicNo == BJL_GameLogicTable.Instance.MySeatNo)
            {
                return userPoses[8].transform.localPosition;
            }
            else
            {
                return userPoses[9].transform.localPosition;
            }
        }

        #region 旧筹码

        /// <summary>
        /// 重连清除筹码
        /// </summary>
        public void CleanChips()
        {
            // Count is captured first so RemoveRange clears exactly the destroyed entries.
            int count = chipsList.Count;

            for (int i = 0; i < count; i++)
            {
                DestroyObject(chipsList[i]);
            }

            if (count > 0)
            {
                chipsList.RemoveRange(0, count);
            }
        }

        /// <summary>
        /// 展示旧的筹码
        /// </summary>
        /// <param name="data"></param>
        public void ShowOldChips(BetData data)
        {
            // Existing chips are removed first so a rebuild on reconnect does not duplicate them.
            CleanChips();

            for (int i = 0; i < data.TotalBet.Length; i++)
            {
                // Each area's total is split into denominations, and each resulting chip gets its
                // own random spot in area i via GetChipEndPos.
                var chips = GetChipsNumByBetMoney(data.TotalBet[i]);

                for (int j = 0; j < chips.Count; j++)
                {
                    if (chips[j] > 0)
                    {
                        for (int k = 0; k < chips[j]; k++)
                        {
                            ShowOldChips(j, GetChipEndPos(i), BJL_Gameconfig.Instance.ChipsNums[j]);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 根据下注金额计算筹码的数量
        /// </summary>
        /// <param name="AreaBetMoney">某区域下注金额</param>
        /// <returns></returns>
        public List<int> GetChipsNumByBetMoney(long AreaBetMoney)
        {
            List<int> chipNumsData = new List<int>();
            List<int> ChipsNums = new List<int>();
            ChipsNums.AddRange(BJL_Gameconfig.Instance.ChipsNums);

            //值越大 筹码越大  必须从筹码最大的开始减
            for (int i = ChipsNums.Count - 1; i > -1; i--)
            {
                // Greedy split from the largest denomination down. Example with denominations 10,
                // 50, 100 and 260: 2×100 leaves 60, 1×50 leaves 10, 1×10 leaves 0. That gives
                // [2,1,1] in loop order, reversed to [1,1,2] so index i lines up with
                // ChipsNums[i]. A remainder smaller than the smallest chip is dropped.
                int chipCount = (int)(AreaBetMoney / ChipsNums[i]);

                if (chipCount > 0)
                {
                    AreaBetMoney -= chipCount * ChipsNums[i];
                }
                chipNumsData.Add(chipCount);
            }
            //反转才是我们需要的
            chipNumsData.Reverse();
            return chipNumsData;
        }
        #endregion

        #region 绑定组件

        //绑定组件
        public void BindObjects()
        {
            // player0–player4 are added in this loop and player5–player9 in the next, so
            // userPoses[i] is the node named player{i}; deskAreas holds area0–area4.
            for (int i = 0; i < 5; i++)
            {
                deskAreas.Add(SearchChild<Transform>(transform, string.Format("area{0}", i)));
                userPoses.Add(SearchChild<Transform>(transform, string.Format("player{0}", i)));
            }

            for (int i = 5; i < 10; i++)
            {
                userPoses.Add(SearchChild<Transform>(transform, string.Format("player{0}", i)));
            }

            chipPrefab = ResourceCacheManager.Instance.GetGameObject("chipPrefab", (int)E_PreloadType.DYNAMIC);
        }

        #endregion

        void OnDestroy()
        {
        }
    }
}
