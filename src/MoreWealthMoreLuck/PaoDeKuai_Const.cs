/*
 * Holds this game's state codes and the numeric message IDs exchanged with the server. GameState
 * is byte-backed, so it fits a one-byte field; its values jump from 1 to 20 and skip 22.
 * ProtocolID keeps server-to-client and client-to-server codes together as int constants in one
 * struct, so the direction of a code is known only from the comment above it.
 */
using Localization;
using UnityEngine;

//一趟快跑(牧马人)协议
namespace MoreWealthMoreLuck
{
    public enum GameState : byte
    {
        GS_WAIT_SETGAME = 0,		//游戏等待状态
        /// <summary>
        /// Takes the value 1 by implicit increment after 0.
        /// </summary>
        GS_WAIT_ARGEE,		//等待玩家开始状态
        GS_PLAY_GAME = 20,		//游戏中状态
        /// <summary>
        /// Implicitly 21; GS_WAIT_NEXT is set to 23, which leaves 22 without a name.
        /// </summary>
        GS_WAIT_BACK,		    //等待结算界面
        GS_WAIT_NEXT = 23,		    //等待玩家进入下一局
    };

    public struct ProtocolID
    {
        //开奖结果
        public const int ASS_S_GAME_BEGIN = 51;

        //服务器返回摇奖结果
        public const int ASS_S_ROLL_RESULT = 62;

        //控制数据包
        public const int S_C_MSG_SETTING = 64;

        //库存包
        public const int S_C_MSG_STORE = 65;

        //玩家下注
        public const int ASS_S_MSG_ADD_BeiShu = 66;

        //玩家加入和玩家退出 合并为一个包 前端通过isLeave判断(1:玩家退出 0:玩家进入)
        public const int ASS_GR_Desk_UserInfo_Join = 3;

        //获ASS_S_SMALLGAME_RESULT取中奖玩家列表
        public const int ASS_S_Win_User_Pond = 67;

        //小游戏结果包
        public const int ASS_S_SMALLGAME_RESULT = 72;

        //petrol bomb池子刷新
        public const int ASS_S_UPDATE_POND = 83;

        //中奖玩家列表包
        public const int ASS_S_Win_User_Pond_List = 100;

        //中奖玩家刷新玩家金币包
        public const int ASS_S_Win_Update_UserMoney = 101;

        //开始摇奖(客户端->服务器)
        public const int ASS_C_START_ROLL = 82;

        //大小游戏结果(切换场景：服务器->客户端 客户端->服务器)
        public const int ASS_C_DAXIAO_RESULT = 92;

        //刷新用户信息（修改用户积分）
        public const int C_S_UPDATE_USERINTO = 83;

        //请求库存 
        public const int C_S_QUERY_STORE = 89;

        //请求配置表信息
        public const int C_S_QUERY_SETTING = 90;

        //清除库存
        public const int C_S_CLEAR_STORE = 91;

        //增加库存
        public const int C_S_ADD_STORE = 94;

        //减少库存
        public const int C_S_SUB_STORE = 93;

        //配牌
        public const int C_S_PEIPAI = 95;

        //同步游戏数据
        public const int ASS_C_SYNC_GAMEDATA = 96;
    }
}
