using UnityEngine;
using Tools;

namespace Forest
{
    /// <summary>
    /// 显示送灯数字
    /// </summary>
    public class State_ShowSendLightNum : State<SystemControl>
    {

        static State_ShowSendLightNum Instance;
        /// <summary>
        /// 得到当前的游戏状态类(单例模式)
        /// </summary>
        public static State_ShowSendLightNum GetInstance()
        {
            if (Instance == null)
            {
                Instance = new State_ShowSendLightNum();
            }
            return Instance;
        }
        public override void Enter(SystemControl entity_Type)
        {
            HNSingleton<Toolkit>.Instance.PrintEnterState(this);
            ShowRotateNumUI(entity_Type);
            Forest_GameUIController.Instance.ShowTime(0);
            
        }
        public override void Execute(SystemControl entity_Type)
        {
            // Leaves only once DuraTime is negative, so a zero duration still waits one more
            // frame.
            if (DuraTime >= 0)
            {
                DuraTime -= Time.deltaTime;
            }
            else {
                State_Rotate.GetInstance().SetDuraTime(ReceiveData.Instance.RotationTime);
                entity_Type.ChangeState(State_Rotate.GetInstance());
            }
                

        }
        public override void Exit(SystemControl entity_Type)
        {

        }




        public void ShowRotateNumUI(SystemControl entity_Type)
        {
            GameType type = entity_Type.GetGameType();
            if (type == GameType.GS_CHILD_SEND_LAMP)
            {
                RotateResult result = entity_Type.GetRotateResult();
                if (result == null)
                {
                    HNLogger.ErrorInfo("T_SC_Result is null", "State_ShowSendLightNum", "ShowRotateNumUI");
                    return;
                }
                int CurruntResultIndex = entity_Type.GetCurruntRotate();

                HNLogger.Log("CurruntResultIndex:" + CurruntResultIndex, "State_ShowSendLightNum", "ShowRotateNumUI");

                byte shownum = result.bySelectNum;
                HNLogger.Log("bySelectNum:" + shownum, "State_ShowSendLightNum", "ShowRotateNumUI");
                int iSelectNum = HNSingleton<Toolkit>.Instance.ByteToInt(shownum);
                // The shown count drops by one per spin, for example select number 5 on spin index
                // 2 shows 3.
                int iShowNum = iSelectNum - CurruntResultIndex;

                HNLogger.Log("显示数字:" + iShowNum, "State_ShowSendLightNum", "ShowRotateNumUI");
                Forest_ShowRotateNum.Instance.ShowNum(iShowNum);
            }
            else
            {
                // Non-send-lamp modes skip the number display at the next frame.
                DuraTime = 0;
            }

        }

  

    }
}
