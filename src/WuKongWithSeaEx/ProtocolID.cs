/*
 * Message ids shared with the server: values 100 to 129 label server-to-client messages that
 * GameLogicTable switches on, and values 2 to 17 label client requests that it passes to SendData.
 */
namespace WuKongWithSeaEx
{
    public class ProtocolID
    {

        /// <summary>
        /// Each value must match the id the server uses; changing one breaks routing of that
        /// message.
        /// </summary>
        public const uint SUB_S_GAME_CONFIG = 100;            // 游戏配置
        public const uint SUB_S_FISH_TRACE = 101;                // 添加鱼
        public const uint SUB_S_FISH_GROUP_TRACE = 102;        // 添加一组鱼
        public const uint SUB_S_EXCHANGE_FISHSCORE = 103;    // 游戏中兑鱼分
        public const uint SUB_S_USER_FIRE = 104;                // 玩家子弹
        public const uint SUB_S_CATCH_FISH = 105;                // 服务端捕获鱼
        public const uint SUB_S_BULLET_ION_TIMEOUT = 106;    // 子弹范围效果时间到
        public const uint SUB_S_LOCK_TIMEOUT = 107;            // 锁定定时器超时
        public const uint SUB_S_CATCH_SWEEP_FISH = 108;        // 服务端捕获鱼
        public const uint SUB_S_CATCH_SWEEP_FISH_RESULT = 109;// 捕获鱼网结果
        public const uint SUB_S_HIT_FISH_LK = 110;            // 打中鱼王
        public const uint SUB_S_SWITCH_SCENE = 111;            // Scene Pattern Has Been Switched
        public const uint SUB_S_STOCK_OPERATE_RESULT = 112;    // 库存操作结果
        public const uint SUB_S_SCENE_END = 113;                // 场景结束
        /// <summary>
        /// 115 is listed before 114 and 126 sits at the end of the block; only the numeric values,
        /// not the order, decide dispatch.
        /// </summary>
        public const uint SUB_S_CATCH_SWEEP_FISH_RESULT_EX = 115;//全部广播打鱼效果 
        public const uint SUB_S_GAMEOUT = 114;                //服务端强制玩家退回
        public const uint SUB_S_LITTLE_FISH_ARRAY = 116;            // 小鱼队列
        public const uint SUB_S_USER_COME = 120;//用户进入信息  
        public const uint S_C_UPDATE_CONTROL_INFO_SIG = 121;//小控制权重信息
        public const uint S_C_UPDATE_SPECIAL_INFO_SIG = 123;//特殊概率信息 
        /// <summary>
        /// 124 has no case in ProcessGameLogic, so this message is ignored when it arrives.
        /// </summary>
        public const uint S_C_END_SPECIAL_INFO_SIG = 124;
        public const uint S_C_UPDATE_ONLINEUSER_INFO_SIG = 125;//当前在线列表信息
        public const uint S_C_SWITCH_INFO_SIG = 127;//开关信息
        public const uint S_C_UPDATE_FISH_NAME_SIG = 128;//鱼名称发送
        public const uint S_C_SUPER_CONFIG_SIG = 129;//权限
        public const uint S_C_END_UPDATE_ONLINEUSER_INFO_SIG = 126;//结束用户列表  

        /// <summary>
        /// Client request ids form a separate low range; 1, 7, 8 and 9 are not assigned in this
        /// list.
        /// </summary>
        public const uint SUB_C_USER_FIRE = 2;        // 玩家开火
        public const uint SUB_C_CATCH_FISH = 3;        // 玩家捕获鱼
        public const uint SUB_C_CATCH_SWEEP_FISH = 4;// 玩家捕获网鱼(或炸弹)
        public const uint SUB_C_HIT_FISH_I = 5;// 打中I型鱼王(炸弹鱼、闪电鱼 == 扫射全屏))
        public const uint SUB_C_STOCK_OPERATE = 6;
        public const uint SUB_C_ANDROID_BULLET_MUL = 10;// 控制机器人的子弹倍率
        public const uint C_S_UPDATE_SUPER_INFO_SIG = 11;//超端请求当前信息
        public const uint C_S_ADD_CONTROL_INFO_SIG = 12;//增加小控制权重
        public const uint C_S_DELETE_CONTROL_INFO_SIG = 13;//删除小控制权重
        public const uint C_S_ADD_SPECIAL_SIG = 14;//开启特殊概率
        public const uint C_S_DELETE_SPECIAL_SIG = 15;//关闭特殊概率
        public const uint C_S_SWITCH_CONTROL_SIG = 16;//小控制开关
        public const uint C_S_SWITCH_SPECIAL_SIG = 17;//特殊概率开关

    }
}
