// Stand-in for the game's servers: ColorFul's table (ColorFul.GameLogicTable), a 3x3 fruit slot.
// The station (GS_WAIT_ARGEE) gives the multiple limits, the fruit odds and the basket rates; a
// spin (82, the multiple) costs multiple x 40 (GameConfig.BetLineNum) and is answered 62 with 9
// fruits 0..9 (the client's FruitsSprite) drawn at random. Each of the 8 lines of the 3x3 board
// (3 rows, 3 columns, 2 diagonals) holding one fruit three times pays that fruit's odds x the
// multiple. iUserScore is the money after the stake: the client adds the win itself (WinPanelView).
// Players at the desk are told of each other (3) and of money changes (101). Random is the table's dice.
using System;
using ColorFul;
using Sockets;
using Tools;

namespace ServerStandIn
{
    public class ColorFulHook : GameHook
    {
        public override string GameName
        {
            get { return "ColorFul"; }
        }

        private const int Lines = 40;
        private const int MinMultiple = 1;
        private const int MaxMultiple = 10;
        private static readonly int[] Odds = { 2, 3, 4, 5, 6, 8, 10, 15, 20, 50 };
        private static readonly int[] Basket = { 500, 300, 200, 100, 50, 20 };
        private static readonly int[][] Board = {
            new[] { 0, 1, 2 }, new[] { 3, 4, 5 }, new[] { 6, 7, 8 },
            new[] { 0, 3, 6 }, new[] { 1, 4, 7 }, new[] { 2, 5, 8 },
            new[] { 0, 4, 8 }, new[] { 2, 4, 6 } };

        public Random Random = new Random();

        public override byte Station(RoomUser user)
        {
            return (byte)GameState.GS_WAIT_ARGEE;
        }

        /// <summary>The snapshot; the players already at the desk and the newcomer are told of each other.</summary>
        public override byte[] StationData(RoomUser user)
        {
            foreach (RoomUser other in AtDesk(user.Desk))
            {
                if (other != user)
                {
                    Send(user, ProtocolID.ASS_GR_Desk_UserInfo_Join, DeskUser(other));
                    Send(other, ProtocolID.ASS_GR_Desk_UserInfo_Join, DeskUser(user));
                }
            }
            CMD_S_GameStation station = new CMD_S_GameStation();
            station.iGameState = (byte)GameState.GS_WAIT_ARGEE;
            station.i64UserMoney = Money(user);
            station.iCellScore = MinMultiple;
            station.iMinScore = MinMultiple;
            station.iMaxScore = MaxMultiple;
            station.iAddScore = 1;
            station.iFruitOdds_Base = (int[])Odds.Clone();
            station.iBasket = (int[])Basket.Clone();
            return HNNetToolKit.Instance.StructToBytes(station);
        }

        /// <summary>82 CMD_C_StartRoll: a multiple out of the limits or money short of the stake gets no spin.</summary>
        public override void OnGameMessage(RoomUser user, NetPackage package)
        {
            if (package.AssID != ProtocolID.ASS_C_START_ROLL)
            {
                base.OnGameMessage(user, package);
                return;
            }
            CMD_C_StartRoll roll = (CMD_C_StartRoll)HNNetToolKit.Instance.BytesToStruct(package.GetData(), typeof(CMD_C_StartRoll));
            int multiple = roll.byDeposit;
            if (multiple < MinMultiple || multiple > MaxMultiple || !Pay(user, -(long)multiple * Lines))
            {
                return;
            }
            CMD_S_TypeScroll result = new CMD_S_TypeScroll();
            result.iTypeImgid = new int[9];
            result.iTypeImgHit = new byte[9];
            result.iTypeSuspend = new byte[9];
            for (int i = 0; i < 9; i++)
            {
                result.iTypeImgid[i] = Random.Next(Odds.Length);
            }
            foreach (int[] line in Board)
            {
                int fruit = result.iTypeImgid[line[0]];
                if (result.iTypeImgid[line[1]] == fruit && result.iTypeImgid[line[2]] == fruit)
                {
                    result.iWinScore += Odds[fruit] * multiple;
                    foreach (int cell in line)
                    {
                        result.iTypeImgHit[cell] = 1;
                    }
                }
            }
            result.iWinType = result.iWinScore > 0 ? 1 : 0;
            result.iPondType = -1;
            result.iUserScore = Money(user);
            Pay(user, result.iWinScore);
            Send(user, ProtocolID.ASS_S_ROLL_RESULT, result);

            CMD_S_Update_UserMoney money = new CMD_S_Update_UserMoney();
            money.userId = user.Account.UserID;
            money.i64Money = Money(user);
            foreach (RoomUser other in AtDesk(user.Desk))
            {
                if (other != user)
                {
                    Send(other, ProtocolID.ASS_S_Win_Update_UserMoney, money);
                }
            }
        }

        private MSG_GP_Desk_UserData DeskUser(RoomUser user)
        {
            MSG_GP_Desk_UserData data = new MSG_GP_Desk_UserData();
            data.userId = user.Account.UserID;
            data.i64Money = Money(user);
            data.logoID = (int)user.Account.LogoID;
            data.szName = TcpStandIn.Field(user.Account.NickName ?? "", 64);
            return data;
        }
    }
}
