using UnityEngine;
using Tools;

namespace Forest
{
    /// <summary>
    /// 送灯数字转动
    /// </summary>
    public class State_Rotate_Num : State<SystemControl>
    {

        static State_Rotate_Num Instance;

        /// <summary>
        /// 得到当前的游戏状态类(单例模式)
        /// </summary>
        static public State_Rotate_Num GetInstance()
        {
            if (Instance == null)
            {
                Instance = new State_Rotate_Num();
            }
            return Instance;
        }

        int PointerPosition;

        bool IsSendLamp;

        int ResuletNum;
        public override void Enter(SystemControl entity_Type)
        {
            HNSingleton<Toolkit>.Instance.PrintEnterState(this);
            Forest_GameUIController.Instance.ShowTime(0);
            Init(entity_Type);
            // Only step type 5 spins the pointer to the selected number; other types skip straight
            // on with a zero duration.
            if (IsSendLamp)
            {
                entity_Type.ShowNums();
                TurnTableControl.Instance.rotate(PointerPosition, DuraTime);
            }
            else {
                DuraTime = 0;
            }

        }
        public override void Execute(SystemControl entity_Type)
        {
            DuraTime -= Time.deltaTime;
            // Waits for both the timer and the turntable spin, so a slow spin holds the state past
            // its duration.
            if (DuraTime <= 0 && entity_Type.RotatingIsOver())
            {
                State_ShowSendLightNum.GetInstance().SetDuraTime(ReceiveData.Instance.ShowSendLightNumTime);
                entity_Type.ChangeState(State_ShowSendLightNum.GetInstance());
            }
        }
        public override void Exit(SystemControl entity_Type)
        {
            if (IsSendLamp)
            {
                entity_Type.HideNums();
                GameResource.Instance.Play("prize_light");
            }

        }



        public void Init(SystemControl entity_Type)
        {
            RotateResult result = entity_Type.GetRotateResult();

            if (result == null)
            {
                HNLogger.ErrorInfo("T_SC_Result is null", "State_Rotate_Num", "Init");
                return;
            }
            byte setp = result.bySetpType;
            IsSendLamp = setp == 5;

            byte shownum = result.bySelectNum;
            HNLogger.Log("Result.bySelectNum--ShowNum:" + shownum, "State_Rotate_Num", "Init");

            ResuletNum = result.byResultNum;
            if (IsSendLamp)
            {
                // Converted only for send-lamp; otherwise PointerPosition keeps its previous
                // value.
                PointerPosition = HNSingleton<Toolkit>.Instance.NumToPosition(shownum);
            }
        }
    }
}
