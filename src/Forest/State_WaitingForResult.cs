using UnityEngine;
using Tools;

namespace Forest
{
    /// <summary>
    /// 用于等待结果
    /// </summary>
    public class State_WaitingForResult : State<SystemControl>
    {

        static State_WaitingForResult Instance;
        /// <summary>
        /// 得到当前的游戏状态类(单例模式)
        /// </summary>
        public static State_WaitingForResult GetInstance()
        {
            if (Instance == null)
            {
                Instance = new State_WaitingForResult();
            }
            return Instance;
        }
        public override void Enter(SystemControl entity_Type)
        {
            HNSingleton<Toolkit>.Instance.PrintEnterState(this);
        }
        public override void Execute(SystemControl entity_Type)
        {

            Forest_LabelInfoManager.Instance.gameStatus.text = "下注倒计时：" ;
            ///等到拿到结果
            /// 
            ///检测当前时间结果队列中是否有数据
            ///如果有就处理显示
            if (entity_Type.HaveResult)
            {
                State_ShowGameType.GetInstance().SetDuraTime(ReceiveData.Instance.ShowGameTypeTime);
                entity_Type.ChangeState(State_ShowGameType.GetInstance());
                return;
            }
            else
            {

                if (HNSingleton<ReceiveData>.Instance.haveGameResult())
                {
                    entity_Type.ReadResult();
                }
            }
            
        }
        public override void Exit(SystemControl entity_Type)
        {
            // Lowers the UI as betting closes, for every path through this state.
            Forest_UIMoveController.Instance.MoveDown();
        }


    }
}
