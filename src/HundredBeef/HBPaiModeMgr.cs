/*
 * Takes a round's 25 card bytes, from either a live reveal message or a reconnect snapshot, splits
 * them into five areas of five cards and reorders each area so a scoring group comes first. The
 * raw bytes drive the dealing animation through HBPaiMode. The reordered AreaCards in beefPoint
 * are what ShowNiu later shows face up, and paiShape goes to HBNiuNumberUI. SetPaiModeData or
 * SetPaiModeDataReload must run before ShowNiu, because ShowNiu reads beefPoint keys 0 to 4.
 */
using HundredBeef;
using System.Collections.Generic;
using UnityEngine;

namespace HundredBeef
{
    public class HBPaiModeMgr : Singleton<HBPaiModeMgr>
    {
        /// <summary>
        /// Keyed by area index 0 to 4. It is cleared and refilled on each data set and holds each
        /// area's cards after ReplaceCard has reordered them.
        /// </summary>
        private Dictionary<int, AreaCards> beefPoint = new Dictionary<int, AreaCards>();
        /// <summary>
        /// Each data set replaces this with the message's own array, so it then refers to that
        /// array instead of these four slots.
        /// </summary>
        public int[] iComputePoint = new int[4];

        #region 外部Data输入

        KAI_PAI kai_pai_data;
        public void SetPaiModeData(KAI_PAI data)
        {
            kai_pai_data = data;

            #region 数据结构
            // Pais must hold at least 25 bytes laid out area by area, with area i owning indices
            // i*5 to i*5+4; a shorter array throws while the areas are filled.
            Pais = kai_pai_data.pai;
            // Countdown that flushes the log line once every five cards, giving one line per area.
            int lines = 5;
            string debugInterString = string.Empty;

            beefPoint.Clear();
            for (int i = 0; i < 5; i++)  //5组  
            {
                AreaCards areaCards = new AreaCards();

                for (int j = 0; j < 5; j++)     //每组5张 
                {
                    byte iValue = Pais[i * 5 + j];

                    // The byte is copied into the area's own array, so the reordering below leaves
                    // Pais in its received order.
                    areaCards.mCards[j] = iValue;

                    #region Debug
                    string s = string.Empty;
                    switch (Pai.GetPaiHua(iValue))
                    {
                        case 0:
                            s = "方片";
                            break;
                        case 1:
                            s = "梅花";
                            break;
                        case 2:
                            s = "红桃";
                            break;
                        case 3:
                            s = "黑桃";
                            break;
                        case 4:
                            s = "王";
                            break;
                    }
                    debugInterString += string.Format("{0}{1}  ", s, Pai.GetPaiPoint(iValue));
                    if(--lines == 0)
                    {
                        lines = 5;
                        Debug.LogError(debugInterString);
                        debugInterString = string.Empty;
                    }
                    #endregion
                }

                beefPoint[i] = areaCards;

            }

            // Each area is reordered in place and then logged again, so the log shows every area
            // before and after reordering.
            foreach (var areaCards in beefPoint.Values)
            {
                areaCards.ReplaceCard();
                debugInterString = string.Empty;
                for (int j = 0; j < 5; j++)     //每组5张 
                {
                    byte iValue = areaCards.mCards[j];
                    string s = string.Empty;
                    switch (Pai.GetPaiHua(iValue))
                    {
                        case 0:
                            s = "方片";
                            break;
                        case 1:
                            s = "梅花";
                            break;
                        case 2:
                            s = "红桃";
                            break;
                        case 3:
                            s = "黑桃";
                            break;
                        case 4:
                            s = "王";
                            break;
                    }
                    debugInterString += string.Format("{0}{1}  ", s, Pai.GetPaiPoint(iValue));
                }
                Debug.LogError(debugInterString);
            }
            #endregion

            computeAreas = kai_pai_data.iComputePoint;
            paiShape = kai_pai_data.paiShape;

            iComputePoint = data.iComputePoint;

            SetPaiModeDataEx();
            SetNiuNumberUIDataEx();
        }

        /// <summary>
        /// Holds one area's five card bytes and reorders them in place. A three-card group summing
        /// to a multiple of ten goes to slots 0 to 2, or, when there is none and a card has suit
        /// code 4 or above, the best pair goes toward slots 3 and 4.
        /// </summary>
        class AreaCards
        {
            public byte[] mCards = new byte[5];

            public AreaCards()
            {
            }

            /// <summary>
            /// When there is no triple and no card of suit code 4 or above, the area keeps its
            /// received order.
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
            /// Points 10 to 13 count as 10 and every other point passes through unchanged, so
            /// values above 13 stay above 13 and the callers skip those cards.
            /// </summary>
            int GetNiuPoint(byte byIndex)
            {
                int point = Pai.GetPaiPoint(byIndex);
                return 10 <= point && point <= 13 ? 10 : point;
            }
            /// <summary>
            /// Tests every i&lt;j&lt;k triple. The break exits only the innermost loop, so the
            /// search goes on and a later qualifying triple overwrites an earlier one. Example: 5,
            /// 2, 3 qualifies because 5+2+3 = 10.
            /// </summary>
            bool PartlySortCardsByNiu()
            {
                int[] paiIndex = new int[3];
                bool bPartlySortCards = false;
                for (int i = 0; i < mCards.Length; i++)
                {
                    int first = GetNiuPoint(mCards[i]);
                    if (first > 13) continue;
                    for (int j = i + 1; j < mCards.Length; j++)
                    {
                        int second = GetNiuPoint(mCards[j]);
                        if (second > 13) continue;
                        for (int k = j + 1; k < mCards.Length; k++)
                        {
                            int third = GetNiuPoint(mCards[k]);
                            if (third > 13) continue;
                            if (((first + second + third) % 10) == 0)
                            {
                                paiIndex[0] = i;
                                paiIndex[1] = j;
                                paiIndex[2] = k;
                                bPartlySortCards = true;
                                break;
                            }
                        }
                    }
                }
                if (bPartlySortCards)
                {
                    // The chosen indices rise and each is at least its slot, so swapping slot by
                    // slot brings them to the front. With picks 1, 3, 4 on cards c0..c4: swapping
                    // 0 and 1 gives c1 c0 c2 c3 c4, swapping 1 and 3 gives c1 c3 c2 c0 c4, and
                    // swapping 2 and 4 gives c1 c3 c4 c0 c2.
                    for (int i = 0; i < 3; i++)
                    {
                        if(paiIndex[i] != i)
                        {
                            byte temp = mCards[i];
                            mCards[i] = mCards[paiIndex[i]];
                            mCards[paiIndex[i]] = temp;
                        }
                    }
                }
                return bPartlySortCards;
            }
            /// <summary>
            /// Scores each pair as the last digit of its sum, with 0 counted as 10, so 7 and 3
            /// score 10 while 6 and 8 score 4. Only a strictly higher score replaces the best, so
            /// among ties the first pair found is kept.
            /// </summary>
            void PartlySortCardsByMaxPoint()
            {
                int[] paiIndex = new int[2];

                int point = 0;
                for (int i = 0; i < mCards.Length; i++)
                {
                    int first = GetNiuPoint(mCards[i]);
                    if (first > 13) continue;
                    for (int j = i + 1; j < mCards.Length; j++)
                    {
                        int second = GetNiuPoint(mCards[j]);
                        if (second > 13) continue;
                        int result = (first + second) % 10;
                        if (result == 0) result = 10;
                        if (result > point)
                        {
                            paiIndex[0] = i;
                            paiIndex[1] = j;
                            point = result;
                        }
                    }
                }
                // Any scored pair yields 1 to 10, so point stays 0 only when fewer than two cards
                // have a point of 13 or less.
                if (point != 0)
                {
                    // Swaps the best pair toward slots 3 and 4 and leaves a pick already in slot 3
                    // or 4 where it is. With best pair 1 and 2, slot 3 is swapped with 1 and slot
                    // 4 with 2, which leaves the pair in slots 3 and 4.
                    for (int i = 0; i < 2; i++)
                    {
                        if(paiIndex[i] != 3 && paiIndex[i] != 4)
                        {
                            byte temp = mCards[i + 3];
                            mCards[i + 3] = mCards[paiIndex[i]];
                            mCards[paiIndex[i]] = temp;
                        }
                    }
                }
            }
            bool HasWang()
            {
                for (int i = 0; i < 5; i++)
                {
                    if (Pai.GetPaiHua(mCards[i]) >= 4)
                        return true;
                }
                return false;
            }
        }

        private byte[] Pais;

        /// <summary>
        /// Deals in rounds: outer i is the card slot, and the inner loop visits the five areas
        /// starting from GameConfig.iSendCardPosition and wrapping after 4. Five increments bring
        /// the index back to where it started, so every round begins at the same area. With a start
        /// of 2, areas 2, 3, 4, 0, 1 receive slot 0, and the same order follows for each later
        /// slot, while pai_index runs 0 to 24.
        /// </summary>
        void SetPaiModeDataEx()
        {
            #region //别牌动画

            int iStartAreaIndex = Singleton<GameConfig>.GetInstance.iSendCardPosition;

            pai_index = 0;
            Singleton<GameConfig>.GetInstance.paiAllShow.Clear();
            for (int i = 0; i < 5; i++)    //5区域手牌数   总数*5   区域号
            {
                for (int j = 1; j < 6; j++)    //5张张数
                {
                    // Reads Pais in received order, not the reordered AreaCards.
                    SingletonMono<HBPaiMode>.GetInstance.InstancePai(i, iStartAreaIndex, Pais[iStartAreaIndex * 5 + i], pai_index);

                    iStartAreaIndex++;
                    if (iStartAreaIndex > 4)
                    {
                        iStartAreaIndex = 0;
                    }
                    pai_index++;
                }
            }
            #endregion
        }

        int pai_index = 0;
        #region
        void SetNiuNumberUIDataEx()
        {
            SingletonMono<HBNiuNumberUI>.GetInstance.ShowNumberUI(paiShape);
        }
        /// <summary>牌数据</summary>
        private int[] computeAreas;
        /// <summary>计算牌型</summary>
        private int[] paiShape;
        #endregion
        //动画播放完后将牌型和牌正面显示
        public void ShowNiu()
        {
            for (int j = 0; j < 5; j++)  //5手牌区域
            {
                // Indexing throws if no data set has filled keys 0 to 4 yet.
                AreaCards areaCards = beefPoint[j];
                for (int i = 0; i < areaCards.mCards.Length; i++)    //5张张数
                {
                    // Shows the reordered cards, so an area's face-up order can differ from the
                    // order SetPaiModeDataEx dealt.
                    SingletonMono<HBPaiMode>.GetInstance.ShowPaiDirect(i, j, areaCards.mCards[i]);
                }
            }
        }
        #endregion
        
        #region 断线重连
        TagGameStation_OpenCard kai_paiReload_data;
        public void SetPaiModeDataReload(TagGameStation_OpenCard data)
        {
            kai_paiReload_data = data;

            #region 数据结构
            Pais = kai_paiReload_data.byCard;
            int lines = 5;
            string debugInterString = string.Empty;

            beefPoint.Clear();
            for (int i = 0; i < 5; i++)  //5组  
            {
                AreaCards areaCards = new AreaCards();

                for (int j = 0; j < 5; j++)     //每组5张 
                {
                    byte iValue = Pais[i * 5 + j];

                    areaCards.mCards[j] = iValue;

                    #region Debug
                    string s = string.Empty;
                    switch (Pai.GetPaiHua(iValue))
                    {
                        case 0:
                            s = "方片";
                            break;
                        case 1:
                            s = "梅花";
                            break;
                        case 2:
                            s = "红桃";
                            break;
                        case 3:
                            s = "黑桃";
                            break;
                        case 4:
                            s = "王";
                            break;
                    }
                    debugInterString += string.Format("{0}{1}  ", s, Pai.GetPaiPoint(iValue));
                    if(--lines == 0)
                    {
                        lines = 5;
                        Debug.LogError(debugInterString);
                        debugInterString = string.Empty;
                    }
                    #endregion
                }

                beefPoint[i] = areaCards;

            }

            foreach (var areaCards in beefPoint.Values)
            {
                areaCards.ReplaceCard();
                debugInterString = string.Empty;
                for (int j = 0; j < 5; j++)     //每组5张 
                {
                    byte iValue = areaCards.mCards[j];
                    string s = string.Empty;
                    switch (Pai.GetPaiHua(iValue))
                    {
                        case 0:
                            s = "方片";
                            break;
                        case 1:
                            s = "梅花";
                            break;
                        case 2:
                            s = "红桃";
                            break;
                        case 3:
                            s = "黑桃";
                            break;
                        case 4:
                            s = "王";
                            break;
                    }
                    debugInterString += string.Format("{0}{1}  ", s, Pai.GetPaiPoint(iValue));
                }
                Debug.LogError(debugInterString);
            }
            #endregion

            computeAreas = kai_paiReload_data.iComputePoint;
            paiShape = kai_paiReload_data.paiShape;

            iComputePoint = data.iComputePoint;

            // When iRemaindTime is above 15, the full deal and the normal shape display run;
            // otherwise the cards are placed without the flip. ShowNumberUIReload runs after
            // either branch, so in the first case both shape display calls are made.
            if (data.iRemaindTime > 15)
            {
                SetPaiModeDataEx();
                SetNiuNumberUIDataEx();
            }
            else
            {
                SetPaiModeReloadDataEx();
            }

            SetSetNiuNumberUIDataExReload();
        }

        void SetPaiModeReloadDataEx()
        {
            #region //别牌动画

            int iStartAreaIndex = Singleton<GameConfig>.GetInstance.iSendCardPosition;

            pai_index = 0;
            Singleton<GameConfig>.GetInstance.paiAllShow.Clear();
            for (int i = 0; i < 5; i++)    //5区域手牌数   总数*5   区域号
            {
                for (int j = 1; j < 6; j++)    //5张张数
                {
                    // Uses the same area rotation and pai_index numbering as SetPaiModeDataEx, but
                    // calls ShowPaiWithoutFanPai.
                    SingletonMono<HBPaiMode>.GetInstance.ShowPaiWithoutFanPai(i, iStartAreaIndex, Pais[iStartAreaIndex * 5 + i], pai_index);

                    iStartAreaIndex++;
                    if (iStartAreaIndex > 4)
                    {
                        iStartAreaIndex = 0;
                    }

                    pai_index++;

                }
            }
            #endregion
        }

        void SetSetNiuNumberUIDataExReload()
        {
            SingletonMono<HBNiuNumberUI>.GetInstance.ShowNumberUIReload(paiShape);
        }
        #endregion
    }
}
