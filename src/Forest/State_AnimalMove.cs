using UnityEngine;
using Tools;

namespace Forest
{
    /// <summary>
    /// 动物移动至中心
    /// </summary>
    public class State_AnimalMove : State<SystemControl>
    {

        static State_AnimalMove Instance;
        int position;
        AnimalItem ai;
        /// <summary>
        /// 得到当前的游戏状态类(单例模式)
        /// </summary>
        public static State_AnimalMove GetInstance()
        {
            if (Instance == null)
            {
                Instance = new State_AnimalMove();
            }
            return Instance;
        }

        public override void Enter(SystemControl entity_Type)
        {

            HNSingleton<Toolkit>.Instance.PrintEnterState(this);

            this.ai = AnimalItemControl.Instance.GetSpecifyAnimal(this.position);

            ai.MoveToCenterMyItween(this.DuraTime);
            // The camera move takes twice the animal move time, with a delay of half of it.
            MainCaremaControl.Instance.MoveDown(this.DuraTime * 2f, this.DuraTime*0.5f, this.ai);
        }

        public override void Execute(SystemControl entity_Type)
        {
            DuraTime -= Time.deltaTime;
            if (DuraTime <= 0)
            {
                State_ShowAnimation.GetInstance().SetPosition(this.position);
                State_ShowAnimation.GetInstance().SetDuraTime(ReceiveData.Instance.ShowAinimation);
                entity_Type.ChangeState(State_ShowAnimation.GetInstance());
            }
        }

        public override void Exit(SystemControl entity_Type)
        {

        }

        public void SetPosition(int position)
        {
            this.position = position;
        }
    }
}
