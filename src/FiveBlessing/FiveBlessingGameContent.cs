/*
 * Sends spin requests to the server and applies server replies to shared game state.
 * RequstGameBgein builds and sends a CMD_C_StartRoll. The Game_agree handler copies room and
 * free-game settings into the HNSingleton<GameConfig> instance, then mirrors money and bet into
 * _userInfo from those fresh values. The Game_PondRefresh handler stores the new pond value and
 * forwards the old and new values to FiveBlessingGameView, which uses them for its count-up.
 */
using UnityEngine;
using Tools;
using DG.Tweening;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
namespace FiveBlessing
{
    public class FiveBlessingGameContent : ContentBase
    {
        FiveBlessingGameView fiveBlessingGameView;
        protected override void Init()
        {
            base.Init();
            // Starts with a fresh ViewProperty so _userInfo stays non-null if the controller
            // lookup below throws.
            _userInfo = new ViewProperty();
            try
            {
                _userInfo = FiveBlessingGameController.Instance.UserInfo;
            }
            catch (System.NullReferenceException)
            {
                Debug.Log("ColorfulGameController is null!");
            }
        }
        protected override void AddEventListenerFuc()
        {
            base.AddEventListenerFuc();
            AddEventListener(GameEventID.Game_agree, GameStationResult);
            AddEventListener(GameEventID.Game_PondRefresh, GamePondRefreshResult);
        }

        protected override void RemoveEventListenerFuc()
        {
            base.RemoveEventListenerFuc();
            RemoveEventListener(GameEventID.Game_agree, GameStationResult);
            RemoveEventListener(GameEventID.Game_PondRefresh, GamePondRefreshResult);
        }
        /// <summary>
        /// 开始押分
        /// </summary>
        public void RequstGameBgein(int requestState, int freeType = 0)
        {
            CMD_C_StartRoll msg = new CMD_C_StartRoll();
            // A requestState of 0 is a bet-funded spin using BetMultiple as the note score; any
            // other state sends freeType in that field instead.
            if (requestState == 0)
            {
                // When both the current and next scroll modes are 1, the accumulated win is kept
                // across spins. In every other case it is cleared to 0 and mirrored into _userInfo
                // before sending.
                if (HNSingleton<GameConfig>.Instance.iScrollMode == 1 && HNSingleton<GameConfig>.Instance.iNextScrollMode == 1)
                {
                }
                else
                {
                    HNSingleton<GameConfig>.Instance.iTotalWinMoney = 0;
                    _userInfo._totalWinMoney = HNSingleton<GameConfig>.Instance.iTotalWinMoney;
                }

                msg.iNoteScore = HNSingleton<GameConfig>.Instance.BetMultiple;

            }
            else
            {
                msg.iNoteScore = freeType;
            }

            msg.iRequestSation = requestState;
            GameLogicTable.Instance.SendData(ProtocolID.ASS_C_START_ROLL, msg);
            Debug.Log("Send！");
        }

        private void GameStationResult(EventHandleModel.IEvent evt)
        {
            var e = evt as GameStationArgee;
            HNSingleton<GameConfig>.Instance.iMoney = e.data.i64UserMoney;
            HNSingleton<GameConfig>.Instance.BetMinMultiple = e.data.iMinScore;
            HNSingleton<GameConfig>.Instance.BetMaxMultiple = e.data.iMaxScore;
            HNSingleton<GameConfig>.Instance.BetBaseNum = e.data.iAddScore;
            // BetMultiple is taken from the server only on the first agree message. Later ones
            // keep the player's chosen bet until FiveBlessingGameView.DestroyThisGame clears
            // IsFirstTime.
            if (!HNSingleton<GameConfig>.Instance.IsFirstTime)
            {
                HNSingleton<GameConfig>.Instance.BetMultiple = e.data.iCellScore;
                HNSingleton<GameConfig>.Instance.IsFirstTime = true;
            }
            // Free-game counters are only updated when the server reports scroll mode 1; otherwise
            // the previous values stay in GameConfig.
            if (e.data.iScrollMode == 1)
            {
                HNSingleton<GameConfig>.Instance.iFreeGames = e.data.freeCount;
                HNSingleton<GameConfig>.Instance.iTotalFreeGames = e.data.iMaxFreeCount;
                HNSingleton<GameConfig>.Instance.iScrollMode = e.data.iScrollMode;
                HNSingleton<GameConfig>.Instance.iNextScrollMode = e.data.iNextScrollMode;
                HNSingleton<GameConfig>.Instance.iWildType = e.data.iSeletFreeMode;
                _userInfo._freeTime= HNSingleton<GameConfig>.Instance.iFreeGames;
            }
            _userInfo._userMoney = HNSingleton<GameConfig>.Instance.iMoney;
            _userInfo._singleBet = HNSingleton<GameConfig>.Instance.BetMultiple;

        }

        void GamePondRefreshResult(EventHandleModel.IEvent evt)
        {
            var e = evt as GamePondResult;
            // The old pond is read before it is overwritten so the view can count up from it.
            long forePond = HNSingleton<GameConfig>.Instance.iPond;
            long Pond = e.data.i64Pond;
            HNSingleton<GameConfig>.Instance.iPond = e.data.i64Pond;

            if (fiveBlessingGameView == null)
            {
                // The view is looked up on the first refresh and cached for later ones.
                fiveBlessingGameView = FiveBlessingGameController.Instance.GetViewPage<FiveBlessingGameView>(PageEnum.FiveBlessingGameView);
            }
            fiveBlessingGameView.RefrePond(Pond, forePond);
        }

        public override void Dispose()
        {
            base.Dispose();

        }
    }
}
