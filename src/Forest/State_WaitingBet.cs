using UnityEngine;
using Tools;

namespace Forest
{
    /// <summary>
    /// 等待游戏恢复开始
    /// </summary>
	public class State_WaitingBet : State<SystemControl>
	{

        static State_WaitingBet Instance;
        /// <summary>
        /// 得到当前的游戏状态类(单例模式)
        /// </summary>
        public static State_WaitingBet GetInstance()
        {
            if (Instance == null)
            {
                Instance = new State_WaitingBet();
            }
            return Instance;
        }
        public override void Enter(SystemControl entity_Type)
        {

        }
        public override void Execute(SystemControl entity_Type)
        {
            // Stays idle until the server marks the next game ready, then starts betting with the
            // full bet time.
            if (Datacinfig.Instance.IsReadyNextGame) {
                State_Bet.GetInstance ().SetDuraTime (ReceiveData.Instance.BetTimeCount);
                entity_Type.ChangeState (State_Bet.GetInstance ());
            }
        }
        public override void Exit(SystemControl entity_Type)
        {

        }


	}
}
