/*
 * Holds shared game settings and per-seat counters in one HNSingleton instance, which
 * ShootPlatform reads through HNSingleton<GameConfig>.Instance. It keeps six slots each for
 * fish_score (a score per seat) and killFishMessage (a count per seat).
 */
using UnityEngine;
using Common;
using EventHandleModel;
using Tools;

namespace WuKongWithSeaEx
{
    public class GameConfig : HNSingleton <GameConfig>
    {
        /// <summary>
        /// 开关发射子弹
        /// </summary>
        public bool IsAutoAttack = false;
        public int iShopMoney;
        public int iShotSpeed = 10;
        /// <summary>
        /// 子弹倍数.
        /// </summary>
        public int iBulletMulriple = 10;

        /// <summary>
        /// 每次增加的子弹倍数.
        /// </summary>
        public int oneAdd_bullet_multiple = 10;

        public long totalCount;//子弹总数
        /// <summary>
        /// Evaluates to -1.
        /// </summary>
        public int iViewSeatBase = 0 - 1;
        public int buttelType = 1;
        public int bulletID = 1;
        public int iMaxPlayers;  //最大玩家数
        public int pillarNumber;
        /// <summary>
        /// These two arrays stay null until something assigns them.
        /// </summary>
        public int[] fish_multiple_min;
        public int[] fish_multiple_max;
        /// <summary>
        /// 金币总数
        /// </summary>
        public long[] fish_score = new long[6];

        public int[] killFishMessage = new int[6];
        public GameConfig()
        {

        }

        /// <summary>
        /// Reallocates killFishMessage, resetting all six counters to zero; fish_score keeps its
        /// values.
        /// </summary>
        public void Init()
        {
            killFishMessage = new int[6];
        }
    }
}
