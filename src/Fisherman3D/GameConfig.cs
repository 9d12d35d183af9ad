/*
 * Holds game settings and per-session values in one shared instance obtained through HNSingleton.
 * ClearData resets auto-attack, the total count, the bullet multiple, the player count index, the
 * own seat base and the bullet type. It leaves iShopMoney, bullet speed, bulletID and the fish
 * arrays unchanged. Init only reallocates killFishMessage.
 */
using Tools;

namespace Fisherman3D
{
    /// <summary>
    /// 游戏设置
    /// </summary>
    public class GameConfig : HNSingleton<GameConfig>
    {
        public bool IsAutoAttack = false;       //自动攻击
        public int iShopMoney;                  //币种类型索引
        public float bullecMoveSpeed = 1.2f;    //子弹移动速度
        public int iBulletMulriple = 10;        //子弹倍率
        public long totalCount;

        public int iMaxPlayers = 0;             //游戏人数索引
        /// <summary>
        /// -1 marks an unset seat base, and ClearData restores it.
        /// </summary>
        public int iViewSeatBase = -1;          //自己座位基数

        public int[] fish_multiple = { 2, 2, 3, 4, 5, 6, 7, 8, 9, 9, 10, 12, 15, 18, 20, 25, 30, 40, 50, 100 };//鱼的倍率
        public int buttelType = 1;              //子弹的类型
        public int bulletID = 1;                //击中子弹的id

        /// <summary>
        /// Both arrays have six slots. Init zeroes killFishMessage, but fish_score keeps its
        /// values.
        /// </summary>
        public long[] fish_score = new long[6]; //大鱼捕获的分数
        public int[] killFishMessage = new int[6];        //大鱼捕获的分数,用于消息显示

        public void ClearData()
        {
            IsAutoAttack = false;
            totalCount = 0;
            iBulletMulriple = 10;
            iMaxPlayers = 0;
            iViewSeatBase = -1;
            totalCount = 0;
            buttelType = 1;
        }

        public void Init()
        {
            killFishMessage = new int[6];
        }
    }
}
