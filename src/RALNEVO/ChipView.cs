/*
 * Flies bet chips from seat anchors to random spots in four bet areas, then sends them back to
 * seats after a round. Each created chip is tracked in chipsList in creation order and named after
 * its starting seat. ShowChipsBack splits the tracked chips among winning seats in proportion to
 * their winnings. It gives each seat a run of chips from the front of the list, and any chips
 * still in the list afterwards fly to anchor 8. Every chip that flies back is destroyed when its
 * tween completes. DestroyChips and ShowOldChips give reset and reconnect paths that bypass the
 * tweens.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

namespace RALNEVO
{
    public class ChipView:ViewBehaviour
    {
        private Transform chipsParent;
        private GameObject chipPrefab;

        /// <summary>
        /// Ten seat anchors Pos0 to Pos9 where chips start and return; anchors 8 and 9 also receive
        /// chips that no winning seat takes.
        /// </summary>
        private Transform[] startPos=new Transform[10];
        /// <summary>
        /// Four bet-area anchors end0 to end3; chips land at a random point around one of them.
        /// </summary>
        private Transform[] endPos = new Transform[4];
        /// <summary>
        /// Chips made by CreateChips, in creation order; ShowChipsBack consumes it from the front,
        /// so this order decides which chips fly to which seat.
        /// </summary>
        private List<GameObject> chipsList=new List<GameObject>();

        protected override void BindObjects()
        {
            base.BindObjects();
            // One loop binds both arrays; end anchors are looked up only for the first four
            // indices because endPos has four slots.
            for (int i = 0; i < startPos.Length; i++)
            {
                startPos[i] = RichBehaver.SearchChild<Transform>(transform, "Pos"+i);
                if (i < endPos.Length)
                {
                    endPos[i] = RichBehaver.SearchChild<Transform>(transform, "end" + i);
                }
            }
            chipsParent = RichBehaver.SearchChild<Transform>(transform, "list");
            chipPrefab = Tools.HNSingleton<ResourceCacheManager>.Instance.GetGameObject("newChipPrefab");
        }
        /// <summary>
        /// 显示飞筹码
        /// </summary>
        public void ShowChip(int startIndex,int chipIndex,long chipNum,int endIndex)
        {
            // The bounds match the data: ten start anchors, chip sprites newchip0 to newchip4, and
            // four end anchors.
            if (startIndex < 0 || startIndex > 9 || chipIndex < 0 || chipIndex > 4||endIndex<0||endIndex>3)
            {
                Debug.LogError("sorry man,the parameter went wrong when create a chip");
                return;
            }

            GameObject go=CreateChips(startIndex);
            SetChipSprite(go, chipIndex,chipNum);
            Vector3 endPos = GetEndPos(endIndex);

            RALNEVOMusicManager.PlaySound("Bet");
            // The chip stays in chipsList after landing, so ShowChipsBack or DestroyChips can find
            // it later.
            go.transform.DOLocalMove(endPos, 0.4f);
        }
        /// <summary>
        /// 获得终点坐标
        /// </summary>
        /// <param name="endIndex"></param>
        private Vector3 GetEndPos(int endIndex)
        {
            // The landing spot is random within 80 units either side horizontally and 200
            // vertically of the anchor; an anchor at (100, 50) gives x in 20..180 and y in
            // -150..250, with z fixed at 1.
            float x =80f;
            float y =200f;
            float endpos1 = UnityEngine.Random.Range(endPos[endIndex].localPosition.x - x, endPos[endIndex].localPosition.x + x);
            float endpos2 = UnityEngine.Random.Range(endPos[endIndex].localPosition.y - y, endPos[endIndex].localPosition.y + y);
            return new Vector3(endpos1, endpos2,1f);
        }
        /// <summary>
        /// 设置每个筹码显示的内容
        /// </summary>
        /// <param name="go"></param>
        /// <param name="chipIndex"></param>
        private void SetChipSprite(GameObject go,int chipIndex,long chipNum)
        {
            // The first Image and the first Text under the prefab are used, so the prefab's child
            // order decides which components get the sprite and amount.
            Image icon = go.GetComponentInChildren<Image>();         
            Text amountText = go.GetComponentInChildren<Text>();
            icon.sprite = Tools.HNSingleton<ResourceCacheManager>.Instance.GetSprite("newchip"+chipIndex);
            amountText.text = UtilsTool.GetMoneyStringByLong(chipNum);
        }
        /// <summary>
        /// 创建筹码
        /// </summary>
        /// <param name="startIndex"></param>
        /// <returns></returns>
        private GameObject CreateChips(int startIndex)
        {
            GameObject go = GameObject.Instantiate(chipPrefab);
            go.transform.SetParent(chipsParent);
            go.transform.localScale = Vector3.one;
            go.transform.localPosition = startPos[startIndex].localPosition;
            // The name records the starting seat; MoveChipsToPlayer matches on it to find a seat's
            // own chips.
            go.name = startIndex.ToString();

            chipsList.Add(go);

            return go;
        }
        /// <summary>
        /// 显示赢钱后的飞筹码
        /// </summary>
        /// <param name="playerMoneyChange"></param>
        public void ShowChipsBack(long[] playerMoneyChange)
        {
            //初始筹码数
            int chipsCount = chipsList.Count;
            //总赢钱数
            long totalwinCount = GetTotalWin(playerMoneyChange);


            //移动所有的筹码到真实的玩家位置
            MoveAllChipsToOtherPlayer(totalwinCount);

            //根据金币比例，将筹码再分配
            int[] newChipsCount = ShareAllChips(playerMoneyChange,chipsCount,totalwinCount);

            //根据分配后的数量，排列移除
            MoveChipsToDes(newChipsCount);

            //所有位置都没有中途退出，最后匹配剩余的筹码
            CheckPossibleChips();
        }
        /// <summary>
        /// 获得赢钱总数
        /// </summary>
        /// <param name="playerMoneyChange"></param>
        /// <returns></returns>
        private long GetTotalWin(long[] playerMoneyChange)
        {
            // Only positive changes count, so losses and zeros add nothing; [300, -200, 100]
            // totals 400.
            long totalWinMoney=0;
            for (int i = 0; i < playerMoneyChange.Length; i++)
            {
                if (playerMoneyChange[i] > 0)
                {
                    totalWinMoney += playerMoneyChange[i];
                }
            }
            return totalWinMoney;
        }
        /// <summary>
        /// 将所有本应飞回来的筹码，飞给其他玩家
        /// 或者如果客户端没有这个玩家，就飞回庄托
        /// </summary>
        private void MoveAllChipsToOtherPlayer(long totalwinMoney)
        {
            // Returns at once for a zero or positive total; otherwise every child of chipsParent
            // flies to seat anchor 8, is destroyed when its tween ends, and the list is emptied.
            if (totalwinMoney >= 0)
            {
                return;
            }

            foreach (Transform chip in chipsParent)
            {
                GameObject go = chip.gameObject;
                //飞回9，庄托位置，通过判断数值确定移动目标坐标
                go.transform.DOLocalMove(startPos[8].localPosition, 0.5f).OnComplete(() =>
                {
                    GameObject.DestroyObject(go);
                });
            }
            chipsList.Clear();
        }
        /// <summary>
        /// 分配筹码应该飞行的位置
        /// </summary>
        /// <param name="playerMoneyChange"></param>
        /// <param name="chipscount"></param>
        /// <param name="totalwincount"></param>
        /// <returns></returns>
        private int[] ShareAllChips(long[] playerMoneyChange,int chipscount,long totalwincount)
        {
            // Nine slots, one per entry of playerMoneyChange, which must therefore hold at most
            // nine entries; slot 8 also collects the chips lost to rounding.
            int[] des = new int[9];
            int isUse = 0;
            for (int i = 0; i < playerMoneyChange.Length; i++)
            {
                //当玩家赢钱的时候才分配筹码
                if (playerMoneyChange[i] > 0)
                {
                    //分配比例
                    float count =  (float)chipscount* playerMoneyChange[i] /totalwincount;
                    //当赢的钱过少是，只要不亏钱，就无法分配到筹码
                    if (count < 1&&playerMoneyChange[i]>0)
                    {
                        // A share below one becomes zero, the same result the int cast below
                        // gives.
                        count = 0;
                    }
                    int newChipsCount =(int)count;
                    des[i] = newChipsCount;

                    isUse += newChipsCount;
                }
            }
            // Only a shortfall is added to slot 8; in the example 7 + 2 = 9, so slot 8 gets 1 and
            // all 10 chips are assigned.
            if (isUse < chipscount)
            {
                des[8] += chipscount - isUse;
            }

            return des;
        }
        /// <summary>
        /// 根据分配后的筹码数来飞到正确的位置
        /// </summary>
        /// <param name="arr"></param>
        private void MoveChipsToDes(int[] arr)
        {
            // Expects all nine slots produced by ShareAllChips.
            if (arr.Length < 9)
            {
                return;
            }

            for (int i = 0; i < arr.Length; i++)
            {
                if (arr[i] <= 0)
                {
                    continue;
                }
                int chipCount =arr[i];
                // Each slot takes its chips from the front of chipsList; the front is trimmed
                // after the slot is served, so the next slot starts at the next chips.
                for (int j = 0; j < arr[i]; j++)
                {
                    if (j > chipsList.Count-1)
                    {
                        break;
                    }
                    //筹码
                    GameObject go = chipsList[j];
                    if (go == null)
                    {
                        continue;
                    }
                    // Slot 8 is sent to seat anchor 9, while CheckPossibleChips and
                    // MoveAllChipsToOtherPlayer use anchor 8.
                    Vector3 destination = i == 8? startPos[9].localPosition : startPos[i].localPosition;
                    // go is declared inside the loop, so each completion callback destroys its own
                    // chip.
                    go.transform.DOLocalMove(destination, 0.5f).OnComplete(() =>
                    {
                        GameObject.DestroyObject(go);
                    });

                    chipCount--;
                }
                // The served chips are removed from the front only when every chip the slot asked
                // for was found and non-null; otherwise they stay in the list.
                if (chipCount <= 0)
                {
                    chipsList.RemoveRange(0, arr[i]);
                }
                
            }

        }
        /// <summary>
        ///将漏网的筹码全部找到 
        /// </summary>
        private void CheckPossibleChips()
        {
            // Whatever is still listed flies to seat anchor 8 and is destroyed on arrival;
            // clearing the list afterwards makes the next round start empty.
            if (chipsList.Count == 0)
            {
                return;
            }
            for (int i = 0; i < chipsList.Count; i++)
            {
                GameObject go = chipsList[i];
                if (go == null)
                {
                    continue;
                }
                go.transform.DOLocalMove(startPos[8].localPosition, 0.5f).OnComplete(() =>
                {
                    GameObject.DestroyObject(go);
                });
            }
            chipsList.Clear();
        }
        /// <summary>
        /// 移动自己的筹码到自己的位置
        /// </summary>
        /// <param name="i"></param>
        private void MoveChipsToPlayer(int i)
        {
            // Finds chips by the seat name set in CreateChips, so only chips that started at seat
            // i fly back to it; chipsList is not updated here.
            Vector3 des = startPos[i].localPosition;
            foreach (Transform item in chipsParent)
            {
                if (item.name == i.ToString())
                {
                    item.DOLocalMove(des, 0.5f).OnComplete(() =>
                    {
                        GameObject.DestroyObject(item.gameObject);
                    });
                }
             }
            
        }


        //断线重连后
        /// <summary>
        /// 显示断线重练后的筹码显示
        /// </summary>
        /// <param name="index">下注区域</param>
        /// <param name="chipCount">每一种筹码的数目</param>
        /// <param name="chipNum">每一个筹码的币值</param>
        public void ShowOldChips(int index,List<int> chipCount,long[] chipNum)
        {
            // Areas outside 0 to 3 or more than five chip types are rejected; chipNum must hold
            // one value per entry of chipCount.
            if (chipCount == null)
            {
                return;
            }
            //修正传出来的数据
            if (index > 3 || index < 0 || chipCount.Count > 5)
            {
                return;
            }
            //控制不同筹码循环
            for (int i = 0; i < chipCount.Count; i++)
            {
                if (chipCount[i] <=0 )
                {
                    continue;
                }
                //每个筹码显示的数量
                for (int j = 0; j < chipCount[i]; j++)
                {
                    // Each restored chip gets a random seat name (integer Random.Range excludes
                    // 10, so 0 to 9) and is then placed directly at a random spot in area index,
                    // with no tween or sound.
                    GameObject go = CreateChips(UnityEngine.Random.Range(0,10));
                    SetChipSprite(go, i, chipNum[i]);
                    go.transform.localPosition = GetEndPos(index);
                }
            }
        }
        /// <summary>
        /// 强制摧毁桌子上所有筹码，怕托子飞回来的时候漏网
        /// </summary>
        public void DestroyChips()
        {
            // Destroys every child of chipsParent and empties the list, covering chips whose tween
            // callbacks have not run yet.
            if (chipsParent.childCount<=0)
            {
                return;
            }
            // Unity defers Destroy to the end of the frame, so destroying children while iterating
            // the transform does not skip any.
            foreach (Transform item in chipsParent)
            {
                GameObject.Destroy(item.gameObject);
            }
            chipsList.Clear();
        }
    }
}
