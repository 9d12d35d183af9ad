/*
 * Per-seat player state: profile and balance, the link between the server's logical seat and the
 * on-screen client seat, round flags, hand value, money change and five card bytes. The
 * constructor sets only the two seat numbers; every other field keeps its default.
 */
using UnityEngine;

namespace FourBeef
{
    public class FB_UserData
    {
        public string HeadIcon;                 //玩家头像
        public long UserGold;                   //玩家余额
        public string UserName;                 //玩家昵称
        public int ServerSeat;                  //玩家的逻辑座位号
        public int ClientSeat;                  //玩家在客户端的位置

        public bool IsZhuang;                   //是否当庄
        public bool IsPrepare;                  //是否准备
        public bool IsShowCard;                 //是否已经摊牌

        public int NiuNum;                      //牛的数量(0代表无牛)

        public long ChangeMoney;                 //玩家金币改变量
        public byte[] CardData = new byte[5];   //牌数据
        public int[] CardIndexInArray = new int[2];

        public FB_UserData(int ServerNo,int ClientNo)
        {
            this.ServerSeat = ServerNo;
            this.ClientSeat = ClientNo;
        }

    }
}
