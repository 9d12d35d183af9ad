using UnityEngine;
using Tools;

namespace Forest
{
    /// <summary>
    /// 展示中奖动物
    /// </summary>
    public class State_ShowAnimation : State<SystemControl>
    {

        static State_ShowAnimation Instance;
        private Vector3 cameramainposition;
        public AnimalItem animal;

        int position;

        public bool AppearOnTheStage;
        /// <summary>
        /// 得到当前的游戏状态类(单例模式)
        /// </summary>
        public static State_ShowAnimation GetInstance()
        {
            if (Instance == null)
            {
                Instance = new State_ShowAnimation();
            }
            return Instance;
        }

        public override void Enter(SystemControl entity_Type)
        {
            HNSingleton<Toolkit>.Instance.PrintEnterState(this);

            animal = AnimalItemControl.Instance.GetSpecifyAnimal(this.position);
            // Cached on entry so Exit zooms out only when this round actually used the stage
            // camera.
            AppearOnTheStage = entity_Type.AppearOnTheStage();
            // Winner flag is cleared on Exit; Enter and Exit must stay paired or the animal keeps
            // winning.
            animal.IsWinner = true;
            entity_Type.IsShowAnimation = true;
        }

        public override void Execute(SystemControl entity_Type)
        {
            DuraTime -= Time.deltaTime;
            if (DuraTime <= 0)
            {
                NextState(entity_Type);
            }
        }

        public override void Exit(SystemControl entity_Type)
        {
            if (AppearOnTheStage)
            {
                MainCaremaControl.Instance.ZoomOut(2);
            }
            animal.IsWinner = false;
            entity_Type.IsShowAnimation = false;
        }

        public void SetPosition(int position)
        {
            this.position = position;
        }

        private void NextState(SystemControl entity_Type)
        {
            // After the last spin go to settlement; otherwise show the next send-lamp number and
            // spin again.
            if (entity_Type.RotateIsOver())
            {
                entity_Type.ChangeState(State_WaitingForShowUI.GetInstance());
            }
            else
            {
                State_ShowSendLightNum.GetInstance().SetDuraTime(ReceiveData.Instance.ShowSendLightNumTime);
                entity_Type.ChangeState(State_ShowSendLightNum.GetInstance());
            }
        }
    }
}
