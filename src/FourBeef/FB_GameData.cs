/*
 * Holds table settings: an auto-play flag, the current phase, countdown seconds for each phase
 * with their starting values, and an eleven-entry odds table.
 */
using UnityEngine;

namespace FourBeef
{
    public class FB_GameData
    {
  
        public bool     IsAutoPlay;
        public GameState currentState;
        public float GameFreeTime = 1;
        public float PrepareTime = 10;
        public float AskZhuangTime = 5;
        public float CardTime = 2;
        public float SettleMoneyTime = 10;
        public float CountTime = 4;
        public int[] NiuRate = new int[] { 0, 1, 2, 3, 4, 5, 6, 7, 8, 9, 10 };
    }
}
