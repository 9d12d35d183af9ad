/*
 * Keeps the shared user info in step with the server for the game screen. GameStationResult copies
 * the station message's money, bet limits, step, rates and odds into GameConfig and the user info.
 * RequstGameBgein sends the start-roll request with the current bet multiple.
 */
using UnityEngine;
using Common;
using EventHandleModel;
using Tools;

namespace ColorFul
{
    public class ColorfulGameContent : ContentBase
    {
        protected override void Init()
        {
            base.Init();
            _userInfo = new ViewProperty();
            try
            {
                // Replaces the fresh object with the controller's UserInfo, so content and
                // controller share one instance. If the lookup throws, the fresh local object
                // stays.
                _userInfo = ColorfulGameController.Instance.UserInfo;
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
        }

        protected override void RemoveEventListenerFuc()
        {
            base.RemoveEventListenerFuc();
            RemoveEventListener(GameEventID.Game_agree, GameStationResult);
        }

        public void RequstGameBgein()
        {
            if (GameConfig.Instance.iScrollMode == 1 && GameConfig.Instance.iNextScrollMode != 1)
            {
                ColorfulGameController.Instance.GetViewPage<RateView>(PageEnum.RateView).HideFreeMount();
            }

            // The empty branch is taken whenever iNextScrollMode is not 0. So the accumulated
            // total win is reset only when the next spin is a normal roll (mode 0); during free
            // spins it keeps adding up.
            if ((GameConfig.Instance.iScrollMode == GameConfig.Instance.iNextScrollMode && GameConfig.Instance.iScrollMode == 1)
                || GameConfig.Instance.iNextScrollMode != 0)
            {
            }
            else
            {
                GameConfig.Instance.iTotalWinMoney = 0;
                _userInfo._totalWinMoney = GameConfig.Instance.iTotalWinMoney;
            }

            CMD_C_StartRoll data = new CMD_C_StartRoll();
            data.byDeposit = GameConfig.Instance.BetMultiple;
            GameLogicTable.Instance.SendData(ProtocolID.ASS_C_START_ROLL, data);
            Debug.Log("Send！");
        }

        void GameStationResult(IEvent evt)
        {
            GameStationArgee e = evt as GameStationArgee;
            GameConfig.Instance.iMoney = e.data.i64UserMoney;
            GameConfig.Instance.BetMinMultiple = e.data.iMinScore;
            GameConfig.Instance.BetMaxMultiple = e.data.iMaxScore;
            GameConfig.Instance.BetBaseNum = e.data.iAddScore;
            GameConfig.Instance.iPondRate = e.data.iBasket;
            GameConfig.Instance.FruitOdds = e.data.iFruitOdds_Base;
            // iCellScore seeds the multiple only on the first station message. Later messages keep
            // the player's chosen multiple but still refresh the limits and step.
            if (!GameConfig.Instance.IsFirstTime)
            {
                GameConfig.Instance.BetMultiple = e.data.iCellScore;
                GameConfig.Instance.IsFirstTime = true;
            }
            _userInfo._userMoney = GameConfig.Instance.iMoney;
            _userInfo._singleBet = GameConfig.Instance.BetMultiple;

            EventCenter.Instance.TriggerEvent(new ContentToViewBasketRateResult());
        }

        public override void Dispose()
        {
            base.Dispose();
        }
    }
}
