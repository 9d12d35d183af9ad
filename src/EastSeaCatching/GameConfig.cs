/*
 * Holds shared game settings and per-session state in one instance reached through
 * HNSingleton<GameConfig>, which other code reads and writes directly. GameLogicTable fills
 * iMaxPlayers, iViewSeatBase and both fish multiple tables from server data.
 */
using Tools;
using UnityEngine;

namespace EastSeaCatching
{
    public class GameConfig : HNSingleton<GameConfig>
    {
        public int iShotSpeed = 5;
        public int iBulletMulriple = 10;
        public int iViewSeatBase = -1;

        public int buttelType = 1;  //1、普通炮弹 2、火炮弹 3、奋激炮弹 4、激光炮弹
        public bool isShootOver = true;
        public bool IsAutoAttack;
        public int oneAdd_bullet_multiple=10;
        public int bulletID = 1;//子弹Id

        public int iShopMoney;//积分  
        public long[] fish_score = new long[6];//鱼死后的钱数
        public long totalCount; //当前鱼的总数
        public int[] killFishMessage = new int[6];

        /// <summary>
        /// These are default tables of 27 entries. InitGameState replaces both arrays by reference
        /// with the server's arrays when scene data arrives.
        /// </summary>
        public int[] fish_multiple_min = new int[27] { 2, 2, 3, 4, 5, 6, 7, 8, 9, 10, 12, 15, 18, 20, 25, 30, 35, 40, 120, 320, 40, 20, 10, 20, 22, 32, 32 };
        public int[] fish_multiple_max = new int[27] { 2, 2, 3, 4, 5, 6, 7, 8, 9, 10, 12, 15, 18, 20, 25, 30, 35, 40, 120, 320, 40, 20, 10, 20, 22, 32, 32 };
        public int iMaxPlayers;
        public int pillarNumber;
        public void Init()
        {
            // Swaps in a fresh six-slot array, so earlier kill counts are dropped and not cleared
            // in place.
            killFishMessage = new int[6];
        }

    }
}
