/*
 * Gives other code one place to drive the game screen. Its public methods forward to the panel
 * singletons for the bet areas, chip row, utility buttons, top bar and labels, and they show or
 * hide the SettleUI node found in Awake. Those singletons must already exist when a method is
 * called. ReturnToHall leaves the game through GameController and passes DestroyThisGame as the
 * callback that tears down GameLogicTable.
 */
using UnityEngine;
using Tools;
using UnityEngine.UI;

namespace Forest
{
    public class Forest_GameUIController : MonoBehaviour
    {
        public static Forest_GameUIController Instance;
        /// <summary>
        /// Never assigned, so BetAll and ClearAllBet pass null to handlers that ignore the
        /// argument.
        /// </summary>
        private GameObject go;
        private GameObject SettleUI;
        void Awake()
        {
            Instance = this;           
            SettleUI = transform.Find("FrontUI/SettleUI").gameObject;
        }

        public void Submit()
        {
            HNSingleton<PlayerData>.Instance.SubmitBet();
        }
        public void BetAll()
        {
            Forest_BetOtherFunction.Instance.OnAllBetClick(go);
        }

        public void ClearAllBet()
        {
            Forest_BetOtherFunction.Instance.OnClearClick(go);
        }

        public void UseLastBet()
        {
            Forest_BetButton.Instance.UseLastBet();
        }


        /// <summary>
        /// Reloads the odds and the per-area amounts from whatever PlayerData currently holds.
        /// </summary>
        public void cleanShow()
        {
            Forest_BetAnimal.Instance.Init();   
        }

        public void ShowTime(int time)
        {         
            Forest_UpUIController.Instance.ShowTime(time); 
        }

        public void SetBonus(int bonus)
        {
            Forest_UpUIController.Instance.SetBonus(bonus);
        }
         
        public void ShowResult()
        {        
            SettleUI.SetActive(true); 
        }

        public void HideResult()
        {
            SettleUI.SetActive(false);
        }

        public void InitAddBets()
        {
            Forest_BetAnimal.Instance.Init();
        }
        public void UpdateOdds()
        {
            Forest_BetAnimal.Instance.UpdateOdds();
        }

        //检查初始化某些显示值
        public void InitShow()
        {
        Forest_LabelInfoManager.Instance.InitShow();
        cleanShow();
        ShowTime(0);
        SetBonus(0);
        }

        public void ReturnToHall()
        {
            // QuitPlayGame decides when DestroyThisGame runs.
            GameController.Instance.RoomContent.QuitPlayGame(DestroyThisGame,BLMGameRunState.InRoom);
        }
        void DestroyThisGame()
        {
            GameLogicTable.Instance.DestroySelf();
        }
    }
}
