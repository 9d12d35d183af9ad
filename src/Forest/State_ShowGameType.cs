using UnityEngine;
using Tools;

namespace Forest
{
    /// <summary>
    /// 显示类型
    /// </summary>
    public class State_ShowGameType : State<SystemControl>
    {

        static State_ShowGameType Instance;

        /// <summary>
        /// 得到当前的游戏状态类(单例模式)
        /// </summary>
        public static State_ShowGameType GetInstance()
        {
            if (Instance == null)
            {
                Instance = new State_ShowGameType();
            }
            return Instance;
        }

        private GameType gametype = GameType.GS_CHILD_NORMAL;

        public override void Enter(SystemControl entity_Type)
        {
            HNSingleton<Toolkit>.Instance.PrintEnterState(this);
            SetGameType(entity_Type);

            entity_Type.ShowGameTypeMusic(this.gametype);

           // When no type animation is shown, the zero duration moves on at the next frame.
           if( !entity_Type.ShowGameType(gametype)){
                DuraTime = 0;
            }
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

        }

        private void SetGameType(SystemControl entity_Type)
        {
            gametype = entity_Type.GetGameType();
        }


        private void NextState(SystemControl entity_Type)
        {
            State_Rotate_Num.GetInstance().SetDuraTime(ReceiveData.Instance.RotationTime);
            entity_Type.ChangeState(State_Rotate_Num.GetInstance());
        }
    }
}
