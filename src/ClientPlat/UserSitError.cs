/*
 * Result codes for a user's attempt to sit at a game table, each paired through HNPropertiesDesc
 * with the message text for that case. The explicit numbers identify each case, so reordering
 * members changes nothing, but renumbering one changes which code maps to which message.
 */
namespace ClientPlat
{
    /// <summary>
    /// 用戶座位错误ID
    /// </summary>
    public enum UserSitError : uint
    {
        /// <summary>
        /// 50 is the success code; each member after it carries its own message text through the
        /// attribute.
        /// </summary>
        [HNPropertiesDesc("成功坐下")]
        ERR_GR_SIT_SUCCESS = 50,	/**<用戶坐下成功*/

        [HNPropertiesDesc("游戏已经开始，请选择其他游戏桌")]
        ERR_GR_BEGIN_GAME = 51,		/**<游戏已经开始*/

        [HNPropertiesDesc("该座位已经被别人捷足先登啦。请选择其他座位")]
        ERR_GR_ALREAD_USER = 52,	/**<其他玩家已经坐下*/

        [HNPropertiesDesc("密码错误")]
        ERR_GR_PASS_ERROR = 53,		/**<密码输入错误*/

        [HNPropertiesDesc("IP 相同")]
        ERR_GR_IP_SAME = 54,		/**<相同机器*/

        [HNPropertiesDesc(" 断线率太高")]
        ERR_GR_CUT_HIGH = 55,		/**<用戶断线率过高*/

        [HNPropertiesDesc("经验值太低")]
        ERR_GR_POINT_LOW = 56,		/**<游戏积分值过低*/

        [HNPropertiesDesc("经验值太高")]
        ERR_GR_POINT_HIGH = 57,		/**<游戏积分值过高*/

        [HNPropertiesDesc("不受欢迎")]
        ERR_GR_NO_FRIEND = 58,		/**<不受欢迎的用戶*/

        [HNPropertiesDesc("您的金币不够,无法游戏!")]
        ERR_GR_POINT_LIMIT = 59,    /**<游戏限制分数*/

        /// <summary>
        /// Has no explicit value, so it takes 60, one more than ERR_GR_POINT_LIMIT, which keeps the
        /// run from 50 to 71 without gaps.
        /// </summary>
        [HNPropertiesDesc("不能离开")]
        ERR_GR_CAN_NOT_LEFT,		/**<不能离开游戏桌*/

        [HNPropertiesDesc("不是这位置")]
        ERR_GR_NOT_FIX_STATION = 61,    /**<不是这个位置*/

        [HNPropertiesDesc("比赛结束")]
        ERR_GR_MATCH_FINISH = 62,		/**<游戏比赛结束*/

        [HNPropertiesDesc("金币太低")]
        ERR_GR_MONEY_LIMIT = 63,		/**<金币太低，不能游戏*/

        [HNPropertiesDesc("比赛场排队提示")]
        ERR_GR_MATCH_WAIT = 64,		/**<比赛场排队提示*/

        [HNPropertiesDesc("IP前3 相同")]
        ERR_GR_IP_SAME_3 = 65,		/**<相同IP 前3位 一样*/

        [HNPropertiesDesc("IP前4 相同")]
        ERR_GR_IP_SAME_4 = 66,		/**<相同IP 前4位 一样*/

        [HNPropertiesDesc("不允许旁观")]
        ERR_GR_UNENABLE_WATCH = 67,	/**<不允许旁观*/

        [HNPropertiesDesc("欢乐30秒 桌子座位满了，无法分配座位给玩家 ")]
        ERR_GR_DESK_FULL = 68,		/**<欢乐30秒 桌子座位满了，无法分配座位给玩家 */

        [HNPropertiesDesc("快速坐下失败")]
        ERR_GR_FAST_SIT = 69,		/**<快速坐下失败的时候 只能换房间快速坐下 */

        [HNPropertiesDesc("系统请你离开房间")]
        ERR_GP_Make_UserOffLine = 70,	/**<系统请你离开房间*/

        [HNPropertiesDesc("换桌中..")]
        ERR_GP_USER_CHANGE_DESK = 71,	/**<换桌中..*/

        /// <summary>
        /// Jumps to 201, so no member here uses the values 72 to 200.
        /// </summary>
        [HNPropertiesDesc("游戏过程中不允许退出")]
        ERR_GP_Can_Not_Exit = 201,		/**<游戏过程中不允许退出*/
    };
}
