/*
 * Runs the spin cycle. BeginTurn adds any pending win to iMoney, checks funds, sends the start
 * request with base-score index, multiple and line count, swaps to the stop button and hides
 * lines. The server's reply reaches GameResultFun, which stores the result in GameConfig, prepares
 * ShowTurnResult's sprites and calls Play, which sets state 2 and starts every TurnItemControl.
 * StopTurn sets each item's turnNum to 7; Play does the same when the stop button is already
 * hidden.
 */
using System.Linq;
using EventHandleModel;
using Tools;
using UnityEngine;
using UnityEngine.UI;

namespace GoldenDragon
{
    public class TurnControl : MonoBehaviour
    {
        public static TurnControl instance;
        public Transform[] bornTransforms;
        public Transform[] endTransforms;
        public float[] speed = new float[] {1, 2, 3, 4 };
        public Sprite[] cardSprites;
        public bool canMove;
        public Button beginBtn;
        public Button stopBtn;
        public GameObject[] turnItems;
        public Image[] resultItems;
        private void Awake()
        {
            instance = this;
        }
        public void OnEnable()
        {
            AddEventListener();
            
        }

        public void OnDisable()
        {
            RemoveEventListener();
        }

        private void AddEventListener()
        {
            HNBehaviourSingleton<EventCenter>.Instance.AddEventListener(GameEventID.Game_RollResultBack, GameResultFun);
            
        }

      
        private void RemoveEventListener()
        {
            if (HNBehaviourSingleton<EventCenter>.Instance != null)
            {
                HNBehaviourSingleton<EventCenter>.Instance.RemoveEventListener(GameEventID.Game_RollResultBack, GameResultFun);
              
            }
        }
        public void GameResultFun(IEvent ive)
        {
            GameRollResultBack rollResultBack =(ive as GameRollResultBack);
            HNSingleton<GameConfig>.Instance.iFreeGames = rollResultBack.data.iFreeGames;
            // The balance comes from the server before the win is shown; the win stays apart in
            // iWinMoney.
            HNSingleton<GameConfig>.Instance.iMoney = rollResultBack.data.lUserMoney;
            GameUIControl.instance.SetMoney();
            HNSingleton<GameConfig>.Instance.iEndLines = rollResultBack.data.iLine;
            HNSingleton<GameConfig>.Instance.iFreeGames = rollResultBack.data.iFreeGames;
            HNSingleton<GameConfig>.Instance.iPondType = rollResultBack.data.iPondType;
            HNSingleton<GameConfig>.Instance.iWinMoney = rollResultBack.data.iWinMoney;
            HNSingleton<GameConfig>.Instance.iWinPond = rollResultBack.data.i64WinPond;
            HNSingleton<GameConfig>.Instance.iTypeImgid = rollResultBack.data.iTypeImgid;
            // Sprites are loaded before the reels start, so they are ready when ShowTurnResult
            // stops them.
            ShowTurnResult.instance.SetResultSprite();
            Play();
        }
        public void Play()
        {
            canMove = true;
          
            HNSingleton<GameConfig>.Instance.GameState = 2;
            HNSingleton<GameConfig>.Instance.changeState = false;
            GoldenDragonAudioManager.instance.PlayPaomaAudio();
            for (int i = 0; i < turnItems.Length; i++)
            {
                
                    turnItems[i].GetComponent<TurnItemControl>().canMove = true;
                    turnItems[i].GetComponent<TurnItemControl>().turnNum = 0;
                    // StopTurn hides the stop button, so a stop pressed before the reply arrived
                    // starts every item at 7, as StopTurn does.
                    if (!stopBtn.gameObject.activeSelf)
                    {
                        turnItems[i].GetComponent<TurnItemControl>().turnNum = 7;
                    }
            }
        }
        /// <summary>
        /// 点击开始
        /// </summary>
        public void BeginTurn()
        {
            GoldenDragonAudioManager.instance.PlayBeginAudio();
            if (HNSingleton<GameConfig>.Instance.iWinMoney != 0)
            {
                // Example: money 100 with a pending win of 60 becomes 160, so a bet of 150 passes
                // the check below.
                HNSingleton<GameConfig>.Instance.iMoney += HNSingleton<GameConfig>.Instance.iWinMoney;
                HNSingleton<GameConfig>.Instance.iWinMoney = 0;
                GameUIControl.instance.SetMoney();
            }
            
            if (HNSingleton<GameConfig>.Instance.iMoney < HNSingleton<GameConfig>.Instance.BetNum)
            {
                PopMessageView.Instance.ShowPopMessage("金币不足,请返回大厅充值!");
                return;
            }
            CMD_C_StartRoll startRoll = new CMD_C_StartRoll();
            // The base score is sent as its index in BetDiFen; IndexOf gives -1 when BetBaseNum is
            // not in the list.
            startRoll.byDeposit = HNSingleton<GameConfig>.Instance.BetDiFen.ToList().IndexOf(HNSingleton<GameConfig>.Instance.BetBaseNum);
            startRoll.byBeiShu = HNSingleton<GameConfig>.Instance.BetMultiple;
            // LineControl keeps the count within 1 to 25, so it fits in a byte.
            startRoll.byLines = (byte)HNSingleton<GameConfig>.Instance.BetLineNum;
            GameLogicTable.Instance.SendData(ProtocolID.ASS_C_START_ROLL, startRoll);
            
            SetStop(false);
            LineControl.instance.HideLines();
        }
        /// <summary>
        /// 开始还是停止
        /// </summary>
        public void SetStop(bool isStop)
        {
            // true shows the begin button and hides stop; false does the reverse.
            beginBtn.gameObject.SetActive(isStop);
            stopBtn.gameObject.SetActive(!isStop);
        }
        /// <summary>
        /// 点击停止
        /// </summary>
        public void StopTurn()
        {
            for (int i = 0; i < turnItems.Length; i++)
            {
                turnItems[i].GetComponent<TurnItemControl>().turnNum = 7;
            }
            SetStop(true);
            
        }
        private void Update()
        {

        }
    }
}
