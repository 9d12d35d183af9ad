/*
 * Handles results coming back from the server. A roll result is copied into the GameConfig
 * singleton and into _userInfo, then GamePlayView.GamePlay is called. A free-time result stores
 * the wild type and free-game counts, then raises ContentToViewFreeTimeResult, which
 * FiveBlessingPanel handles. Both handlers write GameConfig before they notify the view, because
 * the views read their values from there.
 */
using DG.Tweening;
using System;
using Tools;
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// 所有游戏数据处理
/// </summary>
namespace FiveBlessing
{
    public class GamePlayContent : ContentBase
    {
        private GamePlayView gamePlayView;

        protected override void Init()
        {
            base.Init();
            // A fresh ViewProperty is assigned first so that _userInfo is not null even if the
            // controller lookup throws and only the log line runs.
            _userInfo = new ViewProperty();
            try
            {
                _userInfo = FiveBlessingGameController.Instance.UserInfo;

            }
            catch (NullReferenceException)
            {
                Debug.Log("ColorfulGameController is null!");
            }
        }
        protected override void AddEventListenerFuc()
        {
            base.AddEventListenerFuc();
            AddEventListener(GameEventID.Game_RollResultBack, RollResultBackFuc);
            AddEventListener(GameEventID.Game_FreeTime_Result, GameFreeTimeResultFuc);
        }
        protected override void RemoveEventListenerFuc()
        {
            base.RemoveEventListenerFuc();
            RemoveEventListener(GameEventID.Game_RollResultBack, RollResultBackFuc);
            RemoveEventListener(GameEventID.Game_FreeTime_Result, GameFreeTimeResultFuc);
        }
        //滚动结果返回
        private void RollResultBackFuc(EventHandleModel.IEvent evt)
        {
            // The as-cast yields null for any other event type, and the next line would then
            // throw.
            GameRollResultBack result = evt as GameRollResultBack;
            HNSingleton<GameConfig>.Instance.iMoney = result.data.iUserScore;
            HNSingleton<GameConfig>.Instance.iWinMoney = result.data.iWinScore;
            HNSingleton<GameConfig>.Instance.iScrollMode = result.data.iScrollMode;
            HNSingleton<GameConfig>.Instance.iNextScrollMode = result.data.iNextScrollMode;
            HNSingleton<GameConfig>.Instance.ExtraAward = result.data.ExtraAward;

            // When iScrollMode is 1, the remaining free count comes from the server and the local
            // _freeTime counter is decremented by one. In any other mode, both the free count and
            // _freeTime are set to -1.
            if (HNSingleton<GameConfig>.Instance.iScrollMode == 1)
            {
                HNSingleton<GameConfig>.Instance.iFreeGames = result.data.freeCount;
                _userInfo._freeTime--;
            }
            else
            {
                HNSingleton<GameConfig>.Instance.iFreeGames = -1;
                _userInfo._freeTime = HNSingleton<GameConfig>.Instance.iFreeGames;
            }
            HNSingleton<GameConfig>.Instance.iHitImg = result.data.iTypeImgHit;
            HNSingleton<GameConfig>.Instance.iTypeImgid = result.data.iTypeImgid;
            HNSingleton<GameConfig>.Instance.iWinMoney = result.data.iWinScore;
            HNSingleton<GameConfig>.Instance.iWinPond = result.data.iPond;
            // Both the win score and the pond payout are added on every roll, so a roll with 50
            // won and 200 pond raises the total by 250; nothing in this class resets the total.
            HNSingleton<GameConfig>.Instance.iTotalWinMoney += result.data.iWinScore;
            HNSingleton<GameConfig>.Instance.iTotalWinMoney += result.data.iPond;
            HNSingleton<GameConfig>.Instance.iWinType = result.data.iWinType;
            HNSingleton<GameConfig>.Instance.iEndLines = result.data.iTypeLineHit;
            HNSingleton<GameConfig>.Instance.iPondType = result.data.iPondType;
            HNSingleton<GameConfig>.Instance.TypeImgOdds = result.data.TypeImgOdds;
            HNSingleton<GameConfig>.Instance.iNextTotalFreeGames = result.data.iMaxFreeCount;
            
            _userInfo._userMoney = HNSingleton<GameConfig>.Instance.iMoney;

            // The view is looked up lazily on the first roll and then cached.
            if (gamePlayView == null)
            {
                gamePlayView = FiveBlessingGameController.Instance.GetViewPage<GamePlayView>(PageEnum.GamePlayView);
            }
            // Called last, so the view sees every value from this roll already stored in
            // GameConfig.
            gamePlayView.GamePlay();


        }
        #region 五福游戏福字类型返回
        private void GameFreeTimeResultFuc(EventHandleModel.IEvent evt)
        {
            GameFreeTimeResult result = evt as GameFreeTimeResult;
            // FiveBlessingPanel subtracts 13 from this value to index its five slots, so it is
            // expected to fall between 13 and 17.
            HNSingleton<GameConfig>.Instance.iWildType = result.data.wildType;//免费次数类型
            HNSingleton<GameConfig>.Instance.iFreeGames = result.data.iFreeCount;//免费次数
            // iTotalFreeGames keeps the starting count, while iFreeGames is overwritten by each
            // free roll.
            HNSingleton<GameConfig>.Instance.iTotalFreeGames = result.data.iFreeCount;
            _userInfo._freeTime = HNSingleton<GameConfig>.Instance.iFreeGames;
            //进入免费游戏 免费游戏类型滚动页面触发
            HNBehaviourSingleton<EventHandleModel.EventCenter>.Instance.TriggerEvent(new ContentToViewFreeTimeResult());
        }
        #endregion
        public override void Dispose()
        {
            base.Dispose();
        }

        void Start()
        {
        }
        private void Update()
        {
        }
    }
}
