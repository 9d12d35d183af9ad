using UnityEngine;
using Tools;

namespace Forest
{
	/// <summary>
	/// 用于下注的状态
	/// </summary>
	public class State_Bet : State<SystemControl>
	{
		
		static State_Bet Instance;

        private float t;

		/// <summary>
		/// 得到当前的游戏状态类(单例模式)
		/// </summary>
		public static State_Bet GetInstance()
		{
            if (Instance == null)
			{
                Instance = new State_Bet();
			}
            return Instance;
		}
		public override void Enter(SystemControl entity_Type)
		{
            HNSingleton<Toolkit>.Instance.PrintEnterState(this);
            // Starting at -1 delays the first tick to two seconds after entry, so the first shown
            // value is held a little longer.
            t = -1f;
            ColorItemControl.Instance.PlayLayoutTween();
            HNSingleton<PlayerData>.Instance.ResetBetData();
            Forest_GameUIController.Instance.cleanShow();
            Forest_LabelInfoManager.Instance.gameStatus.text = "下注倒计时：";
            Forest_GameUIController.Instance.ShowTime((int)DuraTime);
            GameResource.Instance.PlayBackground("Wait");
            entity_Type.BetAllowable = true;
            Forest_UIMoveController.Instance.MoveUp();
            HNSingleton<ReceiveData>.Instance.ClearFishedResultQueue();
            HNSingleton<ReceiveData>.Instance.ClearResultQueue();
            entity_Type.ClearChipResult();
            entity_Type.ClearResult();
            entity_Type.ShowCurruntColorOrder();
            entity_Type.ShowCurruntAnimalOrder();

        }
		public override void Execute(SystemControl entity_Type)
		{
            // Counts down in whole seconds: DuraTime drops by 1 each time a second of frame time
            // has accumulated.
            if (Checktime())
            {
                DuraTime--;
                Forest_GameUIController.Instance.ShowTime((int)DuraTime);
            }

            // Betting also ends early when betting is disallowed or the server result has already
            // arrived; a positive remainder then means the local clock lagged the server.
            if (DuraTime <= 0 ||!entity_Type.BetAllowable||HNSingleton<ReceiveData>.Instance.haveGameResult())
            {
                entity_Type.ChangeState(State_WaitingForResult.GetInstance());

                if (DuraTime > 0)
                {
                    Debug.LogError("与服务器时间不同步，误差："+DuraTime);
                }
            }
            // Runs after a state change too, because ChangeState does not return from this method.
            CheckInput();
            HNSingleton<ReceiveData>.Instance.ReadLastMulplying();
            Forest_GameUIController.Instance.UpdateOdds();
		}
		public override void Exit(SystemControl entity_Type)
		{
            DuraTime = 0;
            Forest_GameUIController.Instance.ShowTime((int)DuraTime);
            entity_Type.BetAllowable = false;
            // Bets are submitted on exit, so every way out of betting sends them once.
            SubmitBetResult();
            Datacinfig.Instance.IsReadyNextGame = false;
		}


        private bool Checktime()
        {
            t += Time.deltaTime;
            if (t >= 1f)
            {
                t = 0;
                return true;
            }
            return false;
        }

        private void SubmitBetResult()
        {
            Forest_GameUIController.Instance.Submit();
        }


        private void CheckInput()
        {

            if (Input.GetKeyDown(KeyCode.F1))
            {
                Forest_GameUIController.Instance.UseLastBet();
            }

            if (Input.GetKeyDown(KeyCode.Space))
            {
                Forest_GameUIController.Instance.BetAll();
            }

            // Escape clears both the stored player bets and the shown bets.
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                HNSingleton<PlayerData>.Instance.CleanBet();
                Forest_GameUIController.Instance.ClearAllBet();
            }
        }

	}
}
