using UnityEngine;
using Tools;

namespace Forest
{
    /// <summary>
    /// 显示结算界面
    /// </summary>
    public class State_ShowResultUI : State<SystemControl>
    {

        static State_ShowResultUI Instance;
        float t;
        bool IsExcuted;
        public AnimalItem CenterAnimal;
        /// <summary>
        /// 得到当前的游戏状态类(单例模式)
        /// </summary>
        public static State_ShowResultUI GetInstance()
        {
            if (Instance == null)
            {
                Instance = new State_ShowResultUI();
            }
            return Instance;
        }
        public override void Enter(SystemControl entity_Type)
        {

            Forest_LabelInfoManager.Instance.gameStatus.text = "结算得分：";
            SenceFireControl.Instance.Hide();
            HNSingleton<Toolkit>.Instance.PrintEnterState(this);

            t = 0;
            IsExcuted = false;
            entity_Type.IsShowingUI = true;
        }
        public override void Execute(SystemControl entity_Type)
        {
            t += Time.deltaTime;

            // Resets the board at 60% of the display time, once; the single & still evaluates both
            // sides.
            if (t > DuraTime * 0.6f & !IsExcuted)
            {

                ReSetGameState(entity_Type);
                IsExcuted = true;
            }
            // The server's next-game flag cuts the result screen short.
            if (Datacinfig.Instance.IsReadyNextGame || t >= DuraTime)
            {
                State_Bet.GetInstance().SetDuraTime(ReceiveData.Instance.BetTimeCount);
                entity_Type.ChangeState(State_Bet.GetInstance());
            }


        }
        public override void Exit(SystemControl entity_Type)
        {

            Forest_GameUIController.Instance.HideResult();
            entity_Type.ClearChipResult();
            // Guarantees the reset still runs when leaving before the 60% mark.
            if (!IsExcuted)
            {
                ReSetGameState(entity_Type);
                IsExcuted = true;
            }

            // The result is cleared only after the reset, which may still need it.
            entity_Type.ClearResult();

            entity_Type.IsShowingUI = false;

        }

        private void ReSetGameState(SystemControl entity_Typ)
        {
            if (CenterAnimal != null)
            {
                CenterAnimal.MoveBack();
            }
            entity_Typ.InitToNextGame();
            Forest_GameUIController.Instance.InitShow();
            BigThreeAnimalManager.Instance.HideAll();

            // Records the animal order for the next round after the board reset.
            ReceiveData.Instance.RecordAnimalOrder();
        }
    }
}
