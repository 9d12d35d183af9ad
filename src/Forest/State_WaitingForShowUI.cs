using UnityEngine;
using Tools;

namespace Forest
{
    /// <summary>
    /// 等待结算结果
    /// </summary>
    public class State_WaitingForShowUI : State<SystemControl>
    {

        static State_WaitingForShowUI Instance;
        /// <summary>
        /// 得到当前的游戏状态类(单例模式)
        /// </summary>
        public static State_WaitingForShowUI GetInstance()
        {
            if (Instance == null)
            {
                Instance = new State_WaitingForShowUI();
            }
            return Instance;
        }
        public override void Enter(SystemControl entity_Type)
        {
            HNSingleton<Toolkit>.Instance.PrintEnterState(this);
        }
        public override void Execute(SystemControl entity_Type)
        {

            ///等到拿到结果
            /// 
            ///检测当前时间结果队列中是否有数据
            ///如果有就处理显示
            if (HNSingleton<ReceiveData>.Instance.haveFinishedResult())
            {
                entity_Type.ReadChipResult();
              
                Forest_LabelInfoManager.Instance.gameStatus.text = "结算得分：";
                State_ShowResultUI.GetInstance().SetDuraTime(ReceiveData.Instance.ShowResultUITime);
                entity_Type.ChangeState(State_ShowResultUI.GetInstance());
            }
        }
        public override void Exit(SystemControl entity_Type)
        {

            Forest_GameUIController.Instance.ShowResult();

            // Applies the server's final chip and gold totals; a missing result leaves balances
            // unchanged and only warns.
            GameEndResult result = entity_Type.GetFinishedResult();
            if (result != null)
            {
                long iOwerNote = result.iOwerNote;
                long iOwerMoney = result.iOwerMoney;
                HNSingleton<PlayerData>.Instance.SetChip(iOwerNote);
                HNSingleton<PlayerData>.Instance.SetGold(iOwerMoney);
            }
            else {
                HNLogger.WarningInfo("GameEndResult==null", "State_WaitingForShowUI", "Exit");
            }
        }
    }
}
