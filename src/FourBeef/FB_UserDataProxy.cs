/*
 * Keeps the four players' table data in a fixed four-slot array and converts between server seat
 * order and client display order. InitUserArray fills the slots, which start null. The Copy
 * methods take server-ordered input and write slot i, treating i as the desk station checked
 * through FBNetWorkMessageHandler.Instance. The Get methods build client-ordered output where
 * entry i comes from the slot found by GetServerNo(i). Missing players are skipped on write and
 * read back as defaults, -1 or null, and each miss logs an error through CheckUserExist or
 * GetServerNo.
 */
using UnityEngine;

namespace FourBeef
{
    public class FB_UserDataProxy : FBTools_SingletonMono<FB_UserDataProxy>
    {
        /// <summary>
        /// Four slots, one per seat; a slot's index is also the desk station the Copy methods pass
        /// to CheckUserExist.
        /// </summary>
        private FB_UserData[] UserArray = new FB_UserData[4];
        public FB_UserDataProxy()
        {
        }

        /// <summary>
        /// 初始化玩家数组
        /// </summary>
        /// <param name="MyServerNo">1.主玩家在服务器的座位号</param>
        public void InitUserArray(int MyServerNo)
        {
            // The first constructor argument always equals the slot index, and each case fixes the
            // second. For MyServerNo 1 the second arguments are 1,0,2,3, swapping slots 0 and 1;
            // for 2 they are 2,1,0,3, swapping 0 and 2; for 3 they are 1,2,3,0. Any other value
            // leaves the array as it was.
            switch (MyServerNo)
            {
                case 0:
                    for (int i = 0; i < UserArray.Length; i++)
                    {
                        FB_UserData datainit = new FB_UserData(i, i);
                        UserArray[i] = datainit;
                    }
                    break;
                case 1:
                    FB_UserData user0 = new FB_UserData(0, 1);
                    FB_UserData user1 = new FB_UserData(1, 0);
                    FB_UserData user2 = new FB_UserData(2, 2);
                    FB_UserData user3 = new FB_UserData(3, 3);
                    UserArray[0] = user0;
                    UserArray[1] = user1;
                    UserArray[2] = user2;
                    UserArray[3] = user3;
                    break;
                case 2:
                    FB_UserData user_0 = new FB_UserData(0, 2);
                    FB_UserData user_1 = new FB_UserData(1, 1);
                    FB_UserData user_2 = new FB_UserData(2, 0);
                    FB_UserData user_3 = new FB_UserData(3, 3);
                    UserArray[0] = user_0;
                    UserArray[1] = user_1;
                    UserArray[2] = user_2;
                    UserArray[3] = user_3;
                    break;
                case 3:
                    FB_UserData u0 = new FB_UserData(0, 1);
                    FB_UserData u1 = new FB_UserData(1, 2);
                    FB_UserData u2 = new FB_UserData(2, 3);
                    FB_UserData u3 = new FB_UserData(3, 0);
                    UserArray[0] = u0;
                    UserArray[1] = u1;
                    UserArray[2] = u2;
                    UserArray[3] = u3;
                    break;
            }
        }

        //拷贝牌《 idx = clientNo*5 ~ clientNo*5+5 》
        public void CopyCardData(byte[] cardData)
        {
            // cardData is read in server order, five bytes per seat: seat i takes cardData[i*5]
            // through cardData[i*5+4], so seat 2 takes indices 10 to 14. Absent seats keep their
            // previous cards.
            for (int i = 0; i < UserArray.Length; i++)
            {
                if (CheckUserExist(i))
                {
                    for (int j = 0; j < 5; j++)
                    {
                        int realIndex = i * 5 + j;
                        // With four slots realIndex tops out at 3*5+4 = 19, so the else branch is
                        // reached only if the array grows.
                        if (realIndex < 20)
                        {
                            UserArray[i].CardData[j] = cardData[realIndex];
                        }
                        else
                        {
                            Debug.LogError("卡片角标不对：i:" + i + "  j:" + j);
                        }
                    }
                }
            }
        }

        public byte[] GetCardData()
        {

            // Twenty bytes, five per client seat; the entries for a seat that GetServerNo cannot
            // resolve stay 0 because the block below is skipped.
            byte[] returnValue = new byte[20];
            for (int i = 0; i < UserArray.Length; i++)
            {
                int serverNo = GetServerNo(i);
                if (serverNo >= 0 && serverNo <= 3)
                {
                    // Example: if client seat 1 resolves to server seat 2, bytes 5 to 9 come from
                    // slot 2's CardData. A player who is not prepared gets five zeros and an error
                    // log.
                    if (UserArray[serverNo].IsPrepare)
                    {
                        for (int j = 0; j < UserArray[serverNo].CardData.Length; j++)
                        {
                            returnValue[i * 5 + j] = UserArray[serverNo].CardData[j];
                        }
                    }
                    else
                    {
                        //玩家未准备
                        Debug.LogError("ServerNo：" + serverNo + "玩家未准备");
                        for (int j = 0; j < 5; j++)
                        {
                            returnValue[i * 5 + j] = 0;
                        }
                    }
                }
            }
            return returnValue;
        }

        //拷贝牌《 idx = 0 ~ 8 》
        public void CopyCardIndex(int[] cardIndexData)
        {
            // cardIndexData holds two entries per server seat, given as positions in the 20-card
            // layout; subtracting i*5 turns them into positions 0 to 4 within that seat's hand.
            // Example: seat 2 with entry 12 stores 12 - 10 = 2. A value outside the seat's own
            // five cards is logged and leaves the stored index unchanged.
            for (int i = 0; i < UserArray.Length; i++)
            {
                if (CheckUserExist(i))
                {
                    for (int j = 0; j < 2; j++)
                    {
                        int darkRealIndex = i * 2 + j;
                        int realIndex = cardIndexData[darkRealIndex] - (i * 5);
                        if (realIndex >= 0 && realIndex <= 4)
                        {
                            UserArray[i].CardIndexInArray[j] = realIndex;
                        }
                        else
                        {
                            Debug.LogError("转换牛角标出错：serverNo_" + i + "RealIndex_" + realIndex);
                        }
                    }
                }
            }
        }

        public int[] GetCardIndex()
        {
            // Eight entries, two per client seat, holding positions within each hand (0 to 4)
            // rather than in the 20-card layout; an unprepared player gets -1 for both, and an
            // unresolved seat keeps 0.
            int[] returnValue = new int[8];
            for (int i = 0; i < UserArray.Length; i++)
            {
                int serverNo = GetServerNo(i);
                if (serverNo >= 0 && serverNo <= 3)
                {
                    if (UserArray[serverNo].IsPrepare)
                    {
                        for (int j = 0; j < UserArray[serverNo].CardIndexInArray.Length; j++)
                        {
                            returnValue[i * 2 + j] = UserArray[serverNo].CardIndexInArray[j];
                        }
                    }
                    else
                    {
                        //未准备
                        Debug.LogError("ServerNo：" + serverNo + "玩家未准备");
                        for (int j = 0; j < 2; j++)
                        {
                            returnValue[i * 2 + j] = -1;
                        }
                    }
                }
            }
            return returnValue;
        }

        //复制玩家数据
        public void CopyUserInfo()
        {
            // Fills name, icon and gold from the room data for each present seat; the icon name is
            // "hall_icon_" followed by the avatar id, so id 3 gives "hall_icon_3". Because it goes
            // through FBNetWorkMessageHandler.Instance, calling it creates the network handler if
            // none exists.
            for (int i = 0; i < UserArray.Length; i++)
            {
                if (CheckUserExist(i))
                {
                    string name = FBNetWorkMessageHandler.Instance.GetNickNamebyLogicSeat(i);
                    string icon = "hall_icon_" + FBNetWorkMessageHandler.Instance.GetAvataIdBySeatNo(i);
                    long gold = FBNetWorkMessageHandler.Instance.GetUserByDeskStation(i).Money;
                    UserArray[i].UserName = name;
                    UserArray[i].HeadIcon = icon;
                    UserArray[i].UserGold = gold;
                }
            }
        }

        public string[] GetUserIcon()
        {
            // Entry i is the icon of the slot GetServerNo(i) points to, or null when that seat has
            // no player.
            string[] returnValue = new string[4];
            for (int i = 0; i < UserArray.Length; i++)
            {
                int serverno = GetServerNo(i);

                if (CheckUserExist(serverno))
                {
                    returnValue[i] = UserArray[serverno].HeadIcon;
                }
                else
                {
                    returnValue[i] = null;
                }

            }
            return returnValue;
        }

        public string[] GetUserName()
        {
            // Same reordering as GetUserIcon, applied to names.
            string[] returnValue = new string[4];
            for (int i = 0; i < UserArray.Length; i++)
            {
                int serverno = GetServerNo(i);

                if (CheckUserExist(serverno))
                {
                    returnValue[i] = UserArray[serverno].UserName;
                }
                else
                {
                    returnValue[i] = null;
                }

            }
            return returnValue;
        }

        //金币
        public void CopyUserGold(long[] userGold)
        {
            // The loop runs over userGold's length, not the array's, and writes slot i only when
            // that slot's own ServerSeat equals i; unlike the other Copy methods, it does not call
            // CheckUserExist.
            for (int i = 0; i < userGold.Length; i++)
            {
                
                    if (UserArray[i].ServerSeat == i)
                    {
                        UserArray[i].UserGold = userGold[i];
                    }
            }
        }

        public long[] GetUserGold()
        {
            // -1 marks a seat without a player, kept apart from a real balance of 0.
            long[] returnValue = new long[4];
            for (int i = 0; i < UserArray.Length; i++)
            {
                int serverno = GetServerNo(i);
                if (CheckUserExist(serverno))
                {
                    returnValue[i] = UserArray[serverno].UserGold;
                }
                else
                {
                    returnValue[i] = -1;
                }
            }
            return returnValue;
        }

        //庄家
        public void CopyUserZhuang(int ZhuangServerNo)
        {
            // Sets IsZhuang only on the present slot whose index equals ZhuangServerNo and clears
            // it on the other present slots, so a value outside 0 to 3 clears every present slot.
            // Absent slots keep their old flag.
            for (int i = 0; i < UserArray.Length; i++)
            {
                if (CheckUserExist(i))
                {
                    if (ZhuangServerNo == i)
                    {
                        UserArray[i].IsZhuang = true;
                    }
                    else
                    {
                        UserArray[i].IsZhuang = false;
                    }
                }
            }
        }

        public int GetUserZhuang()
        {
            // Returns the first present slot flagged IsZhuang as a server-ordered index, or 100
            // when none is flagged.
            for (int i = 0; i < UserArray.Length; i++)
            {
                if (CheckUserExist(i))
                {
                    if (UserArray[i].IsZhuang)
                    {
                        return i;
                    }
                }
            }
            return 100;
        }

        //准备状态
        public void CopyUserPrepare(bool[] UserReady)
        {
            // UserReady is indexed by server seat and needs an entry at the index of every present
            // seat.
            for (int i = 0; i < UserArray.Length; i++)
            {
                if (CheckUserExist(i))
                {
                    UserArray[i].IsPrepare = UserReady[i];
                }
            }
        }

        public void SetUerPrepare(int ServerNo)
        {
            // Unlike CopyUserPrepare, this matches on the slot's ServerSeat rather than the slot
            // index and does not check that the player exists.
            for (int i = 0; i < UserArray.Length; i++)
            {
                if (UserArray[i].ServerSeat == ServerNo)
                {
                    UserArray[i].IsPrepare = true;
                }
            }
        }

        public bool[] GetUserPrepare()
        {
            // Client-ordered flags; an unresolved seat stays false.
            bool[] returnValue = new bool[4];
            for (int i = 0; i < UserArray.Length; i++)
            {
                int clientNum = GetServerNo(i);
                if (clientNum >= 0 && clientNum <= 3)
                {
                    returnValue[i] = UserArray[clientNum].IsPrepare;
                }
            }
            return returnValue;
        }

        //是否显示牌
        public void CopyUserShowCard(int ServerNo, bool isShow = true)
        {
            // The argument is used directly as a slot index after the presence check, so it must
            // be a server seat.
            if (CheckUserExist(ServerNo))
            {
                UserArray[ServerNo].IsShowCard = isShow;
            }
        }

        public bool[] GetUserShow()
        {
            // Same reordering as GetUserPrepare; an unresolved seat stays false.
            bool[] returnValue = new bool[4];
            for (int i = 0; i < UserArray.Length; i++)
            {
                int clientNum = GetServerNo(i);
                if (clientNum >= 0 && clientNum <= 3)
                {
                    returnValue[i] = UserArray[clientNum].IsShowCard;
                }
            }
            return returnValue;
        }

        //牛几
        public void CopyUserNiuNum(int[] NiuData)
        {
            // NiuData is read in server order, one value per present seat.
            for (int i = 0; i < UserArray.Length; i++)
            {
                if (CheckUserExist(i))
                {
                    UserArray[i].NiuNum = NiuData[i];
                }
            }
        }

        public int[] GetUserNiuNum()
        {
            // Client-ordered; an unresolved seat reads 0, the same as a stored value of 0.
            int[] returnValue = new int[4];
            for (int i = 0; i < UserArray.Length; i++)
            {
                int clientNum = GetServerNo(i);
                if (clientNum >= 0 && clientNum <= 3)
                {
                    returnValue[i] = UserArray[clientNum].NiuNum;
                }
            }
            return returnValue;
        }

        //金币变化
        public void CopyUserMoneyChange(long[] MoneyData)
        {
            // MoneyData is read in server order; absent seats keep their previous change value.
            for (int i = 0; i < UserArray.Length; i++)
            {
                if (CheckUserExist(i))
                {
                    UserArray[i].ChangeMoney = MoneyData[i];
                }
            }
        }

        public long[] GetMoneyChange()
        {
            // Client-ordered; an unresolved seat reads 0.
            long[] returnValue = new long[4];
            for (int i = 0; i < UserArray.Length; i++)
            {
                int clientNum = GetServerNo(i);
                if (clientNum >= 0 && clientNum <= 3)
                {
                    returnValue[i] = UserArray[clientNum].ChangeMoney;
                }
            }
            return returnValue;
        }

        /// <summary>
        /// 将逻辑座位号对照服务器座位号 获得数据
        /// </summary>
        /// <param name="ClientNo"></param>
        /// <returns></returns>
        public int GetServerNo(int ClientNo)
        {
            // Only present slots are searched, and the first slot whose ClientSeat matches wins.
            // With no match it logs and returns -1, which the 0-to-3 range checks in the Get
            // methods treat as an entry to skip.
            for (int i = 0; i < UserArray.Length; i++)
            {
                if (CheckUserExist(i))
                {
                    if (UserArray[i].ClientSeat == ClientNo)
                    {
                        return UserArray[i].ServerSeat;
                    }
                }
            }
            Debug.LogError("找不到座位号为" + ClientNo + "的用户信息");
            return -1;
        }

        /// <summary>
        /// 将服务器座位号对照逻辑座位号
        /// </summary>
        /// <param name="ServerNo"></param>
        /// <returns></returns>
        public int GetClientNo(int ServerNo)
        {
            // Unlike GetServerNo, slots are not checked for a present player, so empty seats can
            // be found here, but every slot must already have been filled by InitUserArray.
            for (int i = 0; i < UserArray.Length; i++)
            {
                if (UserArray[i].ServerSeat == ServerNo)
                {
                    return UserArray[i].ClientSeat;
                }
            }
            Debug.LogError("找不到座位号为" + ServerNo + "的用户信息");
            return -1;
        }

        private int GetIndexOfCardData(int ClientNo)
        {
            // Gives a client seat's first card position in the 20-byte layout: ClientNo * 5 for 0
            // to 3, and 1000 for any other value.
            switch (ClientNo)
            {
                case 0:
                    return 0;
                case 1:
                    return 5;
                case 2:
                    return 10;
                case 3:
                    return 15;
                default:
                    return 1000;
            }
        }

        /// <summary>
        /// 检查用户是否存在
        /// </summary>
        /// <param name="ServerNo"></param>
        /// <returns></returns>
        public bool CheckUserExist(int ServerNo)
        {
            // Presence depends only on whether the room returns a RoomPlayer for that desk
            // station; each miss logs an error, so a loop over all four slots logs once for every
            // empty seat.
            RoomInterface.RoomPlayer room = FBNetWorkMessageHandler.Instance.GetUserByDeskStation(ServerNo);
            if (room != null)
            {
                return true;
            }
            else
            {
                Debug.LogError("没有ServerNo为:" + ServerNo + "的玩家数据");
                return false;
            }
        }
    }
}
