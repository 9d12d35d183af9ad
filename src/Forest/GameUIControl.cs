/*
 * Central controller for the game screen, exposed through the static instance set in Awake.
 * Betting actions check SystemControl.BetAllowable, change the PlayerData bets, and refresh the
 * AddBetsControl panels and the LableInfoManager totals. Every betting action except a plain
 * Submit then calls SubmitBet. The AddBets list is not filled here and must be filled elsewhere
 * before these methods do anything. The result panel is shown and hidden purely by activating it,
 * and its own OnEnable and OnDisable do the work.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using Tools;

namespace Forest
{
    /// <summary>
    /// 游戏界面控制（除了右侧有关积分的部分，其余的控制全在这里）
    /// </summary>
    public class GameUIControl : MonoBehaviour
    {
        void Awake()
        {
            instance = this;
            FindChild();
        }

        void FindChild()
        {
            displayResult = transform.Find("DisplayResult");
            // Despite the local names, BonusLable is bound to the bonus label and TimeCountLable
            // to the countdown label.
            Transform timecounttrans = transform.Find("LeftTop/Bonus/BonusNum");
            BonusLable = timecounttrans.GetComponent<Text>();
            Transform bonustrans = transform.Find("RightTop/TimeCutDown/timeCut");
            TimeCountLable = bonustrans.GetComponent<Text>();
            ChaoDuanButton = transform.Find("LeftTop/Buttons/SuperControlButton");
            Transform BackHall = transform.Find("LeftTop/Buttons/ReturnHallButton");
            Button BackHallButton = BackHall.GetComponent<Button>();
            BackHallButton.onClick.RemoveAllListeners();
            // The back-to-hall button calls ReturnToHall directly, without the confirmation box
            // that ReturnHallButton shows.
            BackHallButton.onClick.AddListener(ReturnToHall);
            VFX = transform.Find("VFX");
        }
        public void ShowVFX(bool IsActive)
        {
            VFX.gameObject.SetActive(IsActive);
        }
        /// <summary>
        ///玩家确定按钮
        /// </summary>
        public void Submit()
        {
            Tools.HNSingleton<PlayerData>.Instance.SubmitBet();
        }
        /// <summary>
        /// 改变倍数
        /// </summary>
        /// <param name="betting"></param>
        public void ChangeBetting(int betting)
        {
            // betting is an index into the configured note values; the chosen value becomes the
            // per-click amount.
            int iNoteValue = Tools.HNSingleton<ReceiveData>.Instance.iNoteValue[betting];
            //定义倍数
            MultiplesBetting = iNoteValue;
            GameResource.Instance.PlayUISelect();
        }
        /// <summary>
        /// 全下注
        /// </summary>
        public void BetAll()
        {
            //判断可否下注
            if (!SystemControl.Instance.BetAllowable)
            {
                return;
            }
            //下全部动物
            for (int i = 0; i < AddBets.Count; i++)
            {
                AddBetsControl abc = AddBets[i];
                abc.AddBet();
            }
            GameResource.Instance.PlayUISelect();
            //下注
            Tools.HNSingleton<PlayerData>.Instance.SubmitBet();
        }
        /// <summary>
        /// 清楚所有下注
        /// </summary>
        public void ClearAllBet()
        {
            if (!SystemControl.Instance.BetAllowable)
            {
                GameResource.Instance.PlayUIFail();
                return;
            }
            //玩家数据清除
            Tools.HNSingleton<PlayerData>.Instance.CleanBet();
            ShowAllBetNum();
            LableInfoManager.Instance.ShowAllBets();
            GameResource.Instance.PlayUISelect();
            //清楚后，提交
            Tools.HNSingleton<PlayerData>.Instance.SubmitBet();
        }
        /// <summary>
        /// 使用上局下注
        /// </summary>
        public void UseLastBet()
        {
            if (!SystemControl.Instance.BetAllowable)
            {
                GameResource.Instance.PlayUIFail();
                return;
            }
            Tools.HNSingleton<PlayerData>.Instance.UseLastBet();
            ShowAllBetNum();
            LableInfoManager.Instance.ShowAllBets();
            GameResource.Instance.PlayUISelect();
            Tools.HNSingleton<PlayerData>.Instance.SubmitBet();
        }
        public void cleanShow()
        {
            for (int i = 0; i < AddBets.Count; i++)
            {
                AddBets[i].Init();
            }
            // The select sound plays only during betting, so InitShow stays silent otherwise.
            if (SystemControl.Instance.BetAllowable)
            {
                GameResource.Instance.PlayUISelect();
            }
        }
        void ShowAllBetNum()
        {
            for (int i = 0; i < AddBets.Count; i++)
            {
                AddBetsControl abc = AddBets[i];
                abc.ShowBetNum();
            }
        }
        public void ShowTime(int time)
        {
            TimeCountLable.text = time.ToString();
            // While betting, each call at 5 or below plays the tick; a countdown from 5 to 0 plays
            // it six times.
            if (SystemControl.Instance.BetAllowable && time <= 5)
            {
                GameResource.Instance.Play("game_countdown");
            }
        }
        public void SetBonus(int bonus)
        {
            BonusLable.text = bonus.ToString();
        }
        /// <summary>
        /// 显示游戏结果
        /// </summary>
        public void ShowGameResult()
        {
            displayResult.gameObject.SetActive(true);
        }
        /// <summary>
        /// 隐藏游戏结果
        /// </summary>
        public void HideGameResult()
        {
            displayResult.gameObject.SetActive(false);
        }
        /// <summary>
        /// 初始化加注信息
        /// </summary>
        public void InitAddBets()
        {
            for (int i = 0; i < AddBets.Count; i++)
            {
                AddBetsControl abc = AddBets[i];
                abc.Init();
            }
        }
        public void UpdateOdds()
        {
            for (int i = 0; i < AddBets.Count; i++)
            {
                AddBetsControl abc = AddBets[i];
                abc.UpdateOdds();
            }
        }
        /// <summary>
        /// Puts the screen back to its default state: info labels, bet panels, timer 0 and bonus 0.
        /// </summary>
        public void InitShow()
        {
            //初始化右侧的信息
            LableInfoManager.Instance.InitShow();
            //初始化加注信息
            cleanShow();
            //将轮次信息显示缺省状态
            ShowTime(0);
            //初始化奖池
            SetBonus(0);
        }
        public void TestExit()
        {
            Application.Quit();
        }
        public void ShowChaoDuan(bool show)
        {
            // Non-super clients never see the button change.
            if (!Tools.HNSingleton<ReceiveData>.Instance.IsSuperClient)
            {
                return;
            }
            ChaoDuanButton.gameObject.SetActive(show);
            // Hiding the button also disables the super panel; showing it re-enables the panel's
            // confirm button, and either call acts only while that panel is open.
            if (!show)
            {
                PopWindowManager.Instance.HideChaoduanWindow();
            }
            else
            {
                PopWindowManager.Instance.EnableChaoWindow();
            }
        }
        //回到大厅
        public void ReturnHallButton()
        {
            MessageBox.Show("您正在游戏中，是否强行退出游戏", ReturnToHall);
        }

        public void ReturnToHall()
        {
            // Leaves to the room state; once quitting completes, the game-logic singleton is torn
            // down.
            GameController.Instance.RoomContent.QuitPlayGame(DestroyThisGame, BLMGameRunState.InRoom);
        }
        //清理单例
        void DestroyThisGame()
        {
            GameLogicTable.Instance.DestroySelf();
        }
        public static GameUIControl instance;
        Transform displayResult;
        Text TimeCountLable;
        Text BonusLable;
        [HideInInspector]
        public List<AddBetsControl> AddBets = new List<AddBetsControl>();
        [HideInInspector]
        public int MultiplesBetting = 100;
        Transform VFX;
        //超级按钮
        Transform ChaoDuanButton;
    }
}
