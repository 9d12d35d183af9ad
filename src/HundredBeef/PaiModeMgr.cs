/*
 * Takes the opening-card data (KAI_PAI), splits its 25 cards into five areas of five, and reorders
 * each area. A group of three cards totalling a multiple of ten moves to the front; when there is
 * no such group and a card of suit value 4 or more is present, the best pair moves to the last two
 * slots instead. SetPaiModeData must run before ShowNiu, which draws the reordered hands. The
 * dealing animation from SetPaiModeDataEx reads the cards in received order, round by round from
 * the configured send position. Card shapes go to HBNiuNumberUI unchanged.
 */
using System.Collections.Generic;

using UnityEngine;

namespace HundredBeef
{
    /// <summary>
    /// 描述：牌的显示数据设置
    /// 创建时间：8/18/2015 11:07:15 AM
    /// </summary>
    public class PaiModeMgr : Singleton<PaiModeMgr>
    {
        /// <summary>
        /// Holds one area's five cards, copied byte by byte from the received array, so reordering
        /// here leaves Pais untouched.
        /// </summary>
        private class AreaCards
        {
            public byte[] mCards = new byte[5];

            public AreaCards()
            {
            }

            /// <summary>
            /// The pair ordering runs only when no three cards total a multiple of ten and at least
            /// one card has a suit value of 4 or more.
            /// </summary>
            public void ReplaceCard()
            {
                if (!PartlySortCardsByNiu())
                {
                    if (HasWang())
                    {
                        PartlySortCardsByMaxPoint();
                    }
                }
            }

            /// <summary>
            /// Points 10 to 13 count as 10 and every other point is kept, so a 12 and an 8 give 10
            /// and 8.
            /// </summary>
            private int GetNiuPoint(byte byIndex)
            {
                int point = Pai.GetPaiPoint(byIndex);
                return (point >= 10 && point <= 13) ? 10 : point;
            }

            /// <summary>
            /// Tries every triple i &lt; j &lt; k. The break leaves only the innermost loop, so a
            /// later matching triple overwrites an earlier one and the last found in scan order is
            /// kept. Cards whose point is above 13 never join a triple.
            /// </summary>
            private bool PartlySortCardsByNiu()
            {
                int[] sortIndex = new int[3];
                bool sorted = false;
                for (int i = 0; i < mCards.Length; i++)
                {
                    int point_0 = GetNiuPoint(mCards[i]);
                    if (point_0 > 13)
                    {
                        continue;
                    }

                    for (int j = i + 1; j < mCards.Length; j++)
                    {
                        int point_1 = GetNiuPoint(mCards[j]);
                        if (point_1 > 13)
                        {
                            continue;
                        }

                        for (int k = j + 1; k < mCards.Length; k++)
                        {
                            int point_2 = GetNiuPoint(mCards[k]);
                            if (point_2 > 13)
                            {
                                continue;
                            }

                            // For example, points 10, 7 and 3 sum to 20, a multiple of ten.
                            if (((point_0 + point_1 + point_2) % 10) == 0)
                            {
                                sortIndex[0] = i;
                                sortIndex[1] = j;
                                sortIndex[2] = k;
                                sorted = true;
                                break;
                            }
                        }
                    }
                }

                // Swaps the found cards into slots 0, 1 and 2. The indices are ascending, so each
                // swap moves only cards not yet placed: for (1, 3, 4), slot 0 gets card 1, slot 1
                // gets card 3 and slot 2 gets card 4.
                if (sorted)
                {
                    //找到凑成十的三张牌，将它放到开头，让玩家能显示出来
                    for (int i = 0; i < 3; i++)
                    {
                        if (sortIndex[i] == i)
                        {
                            continue;
                        }

                        byte temp = mCards[i];
                        mCards[i] = mCards[sortIndex[i]];
                        mCards[sortIndex[i]] = temp;
                    }
                }
                return sorted;
            }

            /// <summary>
            /// Picks the first pair with the highest last digit of its point sum, where a sum
            /// ending in 0 counts as 10, and moves it into slots 3 and 4. maxSum stays 0 only when
            /// fewer than two cards pass the point filter, since any pair scores at least 1.
            /// </summary>
            private void PartlySortCardsByMaxPoint()
            {
                int[] sortIndex = new int[2];
                int maxSum = 0;
                for (int i = 0; i < mCards.Length; i++)
                {
                    int point_0 = GetNiuPoint(mCards[i]);
                    if (point_0 > 13)
                    {
                        continue;
                    }

                    for (int j = i + 1; j < mCards.Length; j++)
                    {
                        int point_1 = GetNiuPoint(mCards[j]);
                        if (point_1 > 13)
                        {
                            continue;
                        }

                        int sum = (point_0 + point_1) % 10;
                        if (sum == 0)
                        {
                            sum = 10;
                        }
                        if (sum > maxSum)
                        {
                            sortIndex[0] = i;
                            sortIndex[1] = j;
                            maxSum = sum;
                        }
                    }
                }
                if (maxSum != 0)
                {
                    // 第二张牌已在位置3时，第一张牌换到位置4
                    if (sortIndex[1] == 3)
                    {
                        // Without this reorder, pair (0, 3) would send card 0 into slot 3 and card
                        // 3 out to slot 0, then skip index 3 and split the pair. As (3, 0), card 3
                        // stays in slot 3 and card 0 goes to slot 4.
                        sortIndex[1] = sortIndex[0];
                        sortIndex[0] = 3;
                    }

                    // 只需交换两个动画牌
                    for (int i = 0; i < 2; i++)
                    {
                        // A card already in slot 3 or 4 stays where it is, so pair (1, 4) only
                        // swaps card 1 into slot 3.
                        if (sortIndex[i] == 3 || sortIndex[i] == 4)
                        {
                            continue;
                        }

                        byte temp = mCards[i + 3];
                        mCards[i + 3] = mCards[sortIndex[i]];
                        mCards[sortIndex[i]] = temp;
                    }
                }
            }

            /// <summary>
            /// 描述：判断是否出现大王和小王
            /// </summary>
            /// <returns></returns>
            private bool HasWang()
            {
                for (int i = 0; i < 5; i++)
                {
                    if (Pai.GetPaiHua(mCards[i]) >= 4)
                    {
                        return true;
                    }
                }

                return false;
            }
        }

        /// <summary>
        /// 描述：牌的数据
        /// </summary>
        KAI_PAI kai_pai_data;

        /// <summary>
        /// 描述：牌数据
        /// </summary>
        byte[] Pais;

        /// <summary>
        /// 描述：每个区域的牌记录
        /// </summary>
        private Dictionary<int, AreaCards> beefPoint = new Dictionary<int, AreaCards>();

        /// <summary>
        /// 描述：牛点数
        /// </summary>
        private int[] computeAreas;

        /// <summary>
        /// 描述：牛类型
        /// </summary>
        private int[] paiShape;

        /// <summary>
        /// 描述：每个玩家点数数据
        /// </summary>
        public int[] iComputePoint = new int[4];

        /// <summary>
        /// 描述：发牌顺序
        /// </summary>
        private int pai_index;

        /// <summary>
        /// 描述：设置开牌元数据
        /// </summary>
        public void SetPaiModeData(KAI_PAI data)
        {
            // Replaces any previous opening: beefPoint is cleared and refilled with areas 0 to 4,
            // where area i holds cards i*5 to i*5+4 of the 25-byte array.
            kai_pai_data = data;

            Pais = kai_pai_data.pai;

            int count = 5;

            string s = string.Empty;

            beefPoint.Clear();

            for (int i = 0; i < 5; i++)
            {
                AreaCards area = new AreaCards();
                for (int j = 0; j < 5; j++)
                {
                    var card = Pais[i * 5 + j];
                    area.mCards[j] = card;

                    string paiHua = string.Empty;
                    switch (Pai.GetPaiHua(card))
                    {
                        case 0:
                            paiHua = "方片";
                            break;
                        case 1:
                            paiHua = "梅花";
                            break;
                        case 2:
                            paiHua = "红桃";
                            break;
                        case 3:
                            paiHua = "黑桃";
                            break;
                        case 4:
                            paiHua = "王";
                            break;
                    }
                    s += string.Format("{0}{1}  ", paiHua, Pai.GetPaiPoint(card));

                    // count starts at 5 and is reset after every fifth card, so each log line
                    // covers one area's cards with suit name and point.
                    if (--count == 0)
                    {
                        count = 5;

                        Debug.LogError(s);
                        s = string.Empty;
                    }
                }
                beefPoint[i] = area;
            }

            //牌重新排序
            foreach (var item in beefPoint.Values)
            {
                // Reorders each area in place, then logs the new order.
                item.ReplaceCard();

                s = string.Empty;

                for (int j = 0; j < 5; j++)
                {
                    var card = item.mCards[j];

                    string paiHua = string.Empty;
                    switch (Pai.GetPaiHua(card))
                    {
                        case 0:
                            paiHua = "方片";
                            break;
                        case 1:
                            paiHua = "梅花";
                            break;
                        case 2:
                            paiHua = "红桃";
                            break;
                        case 3:
                            paiHua = "黑桃";
                            break;
                        case 4:
                            paiHua = "王";
                            break;
                    }
                    s += string.Format("{0}{1}  ", paiHua, Pai.GetPaiPoint(card));
                }

               Debug.LogError(s);
            }

            // computeAreas and iComputePoint both take the received iComputePoint array; paiShape
            // is handed to the shape display.
            computeAreas = kai_pai_data.iComputePoint;
            paiShape = kai_pai_data.paiShape;
            iComputePoint = data.iComputePoint;

            SetPaiModeDataEx();


            SetNiuNumberUIDataEx();
        }

        /// <summary>
        /// 描述：设置每个区域的牌-多方显示做出了调整
        /// </summary>
        private void SetPaiModeDataEx()
        {
            // Deals in rounds: for each card slot j, one card goes to each of the five areas,
            // starting at iSendCardPosition and wrapping from 4 back to 0. With a start of 3, each
            // round goes to areas 3, 4, 0, 1, 2, and pai_index counts 0 to 24 across all 25 cards.
            // The inner counter i only sets the five repeats.
            int iTempSendPosition = Singleton<GameConfig>.GetInstance.iSendCardPosition;

            pai_index = 0;
            Singleton<GameConfig>.GetInstance.paiAllShow.Clear();


            for (int j = 0; j < 5; j++)
            {
                for (int i = 1; i < 6; i++)
                {
                    // Cards come from Pais in received order, not from the reordered beefPoint
                    // hands.
                    SingletonMono<HBPaiMode>.GetInstance.InstancePai(j, iTempSendPosition, Pais[iTempSendPosition * 5 + j],pai_index);

                    iTempSendPosition += 1;

                    

                    if (iTempSendPosition > 4)
                    {
                        iTempSendPosition = 0;
                    }

                    pai_index += 1;
                }
            }
        }

        /// <summary>
        /// 描述：设置每个区域的牌类型
        /// </summary>
        private void SetNiuNumberUIDataEx()
        {
            SingletonMono<HBNiuNumberUI>.GetInstance.ShowNumberUI(paiShape);
        }

        /// <summary>
        /// 描述：强制隐藏的牌显示
        /// </summary>
        public void ShowNiu()
        {
            // Clears the dealt cards and redraws every slot of every area directly from beefPoint,
            // so the reordered hands appear. beefPoint must hold areas 0 to 4 from SetPaiModeData,
            // or the lookup throws.
            SingletonMono<HBPaiMode>.GetInstance.DeletPaiList();

            for (int areaId = 0; areaId < 5; areaId++)
            {
                AreaCards area = beefPoint[areaId];

                // 此前牌没有绘制出来, 补上
                for (int i = 0; i < area.mCards.Length; i++)
                {
                    SingletonMono<HBPaiMode>.GetInstance.ShowPaiDirect(i,areaId, area.mCards[i]);
                }
            }
        }
    }
}
