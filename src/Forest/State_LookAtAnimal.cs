using UnityEngine;
using Tools;

namespace Forest
{
    /// <summary>
    /// 镜头注视动物
    /// </summary>
    public class State_LookAtAnimal : State<SystemControl>
    {

        static State_LookAtAnimal Instance;
        int position;
        /// <summary>
        /// 得到当前的游戏状态类(单例模式)
        /// </summary>
        public static State_LookAtAnimal GetInstance()
        {
            if (Instance == null)
            {
                Instance = new State_LookAtAnimal();
            }
            return Instance;
        }

        public override void Enter(SystemControl entity_Type)
        {
            HNSingleton<Toolkit>.Instance.PrintEnterState(this);

            TurnTableControl.Instance.DisplayStage();
            // The camera turn spans the whole state duration, ending just as the move state
            // begins.
            MainCaremaControl.Instance.RotateToLookAtAnimal(this.position, this.DuraTime);
            GameResource.Instance.PlayBackground("WaitforAnimal");
            SenceFireControl.Instance.Play();

        }

        public override void Execute(SystemControl entity_Type)
        {
            DuraTime -= Time.deltaTime;
            // Strictly below zero, so a zero duration still runs one frame.
            if (DuraTime < 0)
            {
                // Position must be passed on, since each state singleton keeps its own copy.
                State_AnimalMove.GetInstance().SetPosition(this.position);
                State_AnimalMove.GetInstance().SetDuraTime(ReceiveData.Instance.MoveToCenterTime);
                entity_Type.ChangeState(State_AnimalMove.GetInstance());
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
