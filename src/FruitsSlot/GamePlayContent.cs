/*
 * Content page that takes spin and win results from the event hub, copies them into the shared
 * GameConfig singleton and the player ViewProperty, and then tells the matching view to show them.
 * A roll result calls GamePlayView.GamePlay, which starts the reels. A win-score result updates
 * the money and opens the WinPanel. Both views are fetched from FruitsSlotGameController on first
 * use and kept for later results.
 */
using System;
namespace FruitsSlot
{
    public class GamePlayContent : ContentBase
    {
        GamePlayView gamePlayView;

        WinPanel winPanel;

        protected override void Init()
        {
            base.Init();
            // A fresh ViewProperty is kept if reading the controller's UserInfo throws a
            // NullReferenceException, so that failure does not leave _userInfo null.
            _userInfo = new ViewProperty();
            try
            {
                _userInfo = FruitsSlotGameController.Instance.UserInfo;
            }
            catch (NullReferenceException)
            {
                UnityEngine.Debug.Log("ColorfulGameController is null!");
            }
        }
        protected override void AddEventListenerFuc()
        {
            base.AddEventListenerFuc();
            AddEventListener(GameEventID.Game_RollResultBack, RollResultBackFuc);
            AddEventListener(GameEventID.Game_WinScoreResult, GameGetMoneyResultFuc);
        }
        protected override void RemoveEventListenerFuc()
        {
            base.RemoveEventListenerFuc();
            RemoveEventListener(GameEventID.Game_RollResultBack, RollResultBackFuc);
            RemoveEventListener(GameEventID.Game_WinScoreResult, GameGetMoneyResultFuc);
        }
        public void RequestMali()
        {
            //发送玛丽
            LittleView.Instance.GetMali();
            // Saves the current auto flag into historyAuto and switches auto off, so that IfAutoOn
            // in the main view can restore it later; GamePlayView.RequestMali does the same steps.
            Tools.HNSingleton<GameConfig>.Instance.historyAuto = Tools.HNSingleton<GameConfig>.Instance.IsAuto;
            Tools.HNSingleton<GameConfig>.Instance.IsAuto = false;
        }

        /// <summary>
        /// 请求领取得分
        /// </summary>
        public void RequesGetMoney()
        {
            // Sends an EGST_OK score claim with the C_GetWinScore id; the win panel opens when a
            // Game_WinScoreResult event is handled.
            CMD_C_GetScore getScore = new CMD_C_GetScore();
            getScore.iGetType = (int)GameEnum.GameEnums.EGetScoreType.EGST_OK;
            GameLogicTable.Instance.SendData((uint)GameEnum.GameEnums.SendPlayID.C_GetWinScore, getScore);
        }
        private void RollResultBackFuc(EventHandleModel.IEvent evt)
        {
            //接收到滚动结果然后赋值给配置
            GameRollResultBack rollResult = evt as GameRollResultBack;
            // All fields are copied before GamePlay runs, because StartGame reads iTypeImgid and
            // ShowResult and NormalWinAnimation read the win fields.
            Tools.HNSingleton<GameConfig>.Instance.iMoney = rollResult.data.i64UserMoney;
            Tools.HNSingleton<GameConfig>.Instance.iWinMoney = rollResult.data.iWinScore;
            Tools.HNSingleton<GameConfig>.Instance.isMary = rollResult.data.isMary;
            Tools.HNSingleton<GameConfig>.Instance.isPond = rollResult.data.isPond;
            Tools.HNSingleton<GameConfig>.Instance.iTypeImgid = rollResult.data.iTypeImgid;
            Tools.HNSingleton<GameConfig>.Instance.iWinType = rollResult.data.iWinType;
            Tools.HNSingleton<GameConfig>.Instance.m_LineType = rollResult.data.ilinWin;
            Tools.HNSingleton<GameConfig>.Instance.iTypeImgHit = rollResult.data.iTypeImgHit;
            Tools.HNSingleton<GameConfig>.Instance.ExtraAward = rollResult.data.ExtraAward;
            // A free count of zero or less is stored as -1, so the freeCount > 0 test in
            // ShowResult treats it as no free spins.
            if (rollResult.data.freeCount > 0)
            {
                Tools.HNSingleton<GameConfig>.Instance.freeCount = rollResult.data.freeCount;
            }
            else
            {
                Tools.HNSingleton<GameConfig>.Instance.freeCount = -1;
            }
            _userInfo._userMoney = Tools.HNSingleton<GameConfig>.Instance.iMoney;
            if (gamePlayView == null)
            {
                gamePlayView = FruitsSlotGameController.Instance.GetViewPage<GamePlayView>(PageEnum.GamePlayView);
            }
            //通知视图显示滚动结果
            gamePlayView.GamePlay();
        }
        private void GameGetMoneyResultFuc(EventHandleModel.IEvent evt)
        {
            //接收到得分结果然后赋值给配置
            GameWinScoreResult WinResult = evt as GameWinScoreResult;
            Tools.HNSingleton<GameConfig>.Instance.iWinMoney = WinResult.data.iWinScore;
            Tools.HNSingleton<GameConfig>.Instance.iMoney = WinResult.data.iUser64Money;
            // The player info keeps the win amount, while GameConfig keeps both the win and the
            // new money total.
            _userInfo._totalWinMoney = Tools.HNSingleton<GameConfig>.Instance.iWinMoney;
            //通知视图显示得分结果
            if (winPanel == null)
            {
                winPanel = FruitsSlotGameController.Instance.GetViewPage<WinPanel>(PageEnum.WinPanel);
            }
            winPanel.ShowPanel();
        }
        /// <summary>
        /// 释放内存资源
        /// </summary>
        public override void Dispose()
        {
            base.Dispose();
        }
        private void Start()
        {

        }
        private void Update()
        {

        }
    }
}
