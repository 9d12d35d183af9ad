/*
 * Exposes one private FB_GameData instance through properties, so the rest of the game reads and
 * writes phase timings, the countdown value, the auto-play flag, the current state and the rate
 * array in one place. Every getter and setter forwards straight to a member of that instance with
 * no validation or change notice, so each value is whatever the last setter stored.
 */
using UnityEngine;
using UnityEngine.UI;

namespace FourBeef
{
    public class FB_GameDataProxy : FBTools_SingletonMono<FB_GameDataProxy>
    {
        /// <summary>
        /// Created with the proxy and never replaced, so all properties share this one backing
        /// object.
        /// </summary>
        private FB_GameData gameData = new FB_GameData();

        public FB_GameDataProxy()
        {

        }

        public float GameFreeTime
        {
            get
            {
                return gameData.GameFreeTime;
            }
            set
            {
                gameData.GameFreeTime = value;
            }
        }


        public float PrepareTime
        {
            get
            {
                return gameData.PrepareTime;
            }
            set
            {
                gameData.PrepareTime = value;
            }
        }

        public float AskZhuangTime
        {
            get
            {
                return gameData.AskZhuangTime;
            }
            set
            {
                gameData.AskZhuangTime = value;
            }
        }

        public float CardTime
        {
            get
            {
                return gameData.CardTime;
            }
            set { gameData.CardTime = value; }
        }

        public float SettleMoneyTime
        {
            get
            {
                return gameData.SettleMoneyTime;
            }
            set
            {
                gameData.SettleMoneyTime = value;
            }
        }
        //计时数值
        public float CountTime
        {
            get
            {
                return gameData.CountTime;
            }
            set
            {
                gameData.CountTime = value;
            }
        }

        /// <summary>
        /// Named AutoPlay here but backed by IsAutoPlay.
        /// </summary>
        public bool AutoPlay
        {
            get
            {
                return gameData.IsAutoPlay;
            }
            set
            {
                gameData.IsAutoPlay = value;
            }
        }

        public GameState currentState
        {
            get {
                return gameData.currentState;
            }
            set {
                gameData.currentState = value;
            }
        }

        /// <summary>
        /// Named NiuNum here but backed by NiuRate; the proxy itself makes no copy of the array.
        /// </summary>
        public int[] NiuNum
        {
            get
            {
                return gameData.NiuRate;
            }
            set
            {
                gameData.NiuRate = value;
            }
        }
    }
}
