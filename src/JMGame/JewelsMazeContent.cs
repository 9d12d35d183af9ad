/*
 * Connects the game screen to the server. RequestGameBegin sends the chosen bet notes as a begin
 * request. The Game_agree handler copies the server's money, bet notes and odds into the shared
 * player data and GameConfig. The listener is added and removed through the base class hooks.
 */
using UnityEngine;
using Tools;

namespace JMGame
{
    public class JewelsMazeContent : ContentBase
    {
        protected override void AddEventListenerFuc()
        {
            AddEventListener(GameEventID.Game_agree,GameStationAgreeReult);
        }
        protected override void RemoveEventListenerFuc()
        {
            RemoveEventListener(GameEventID.Game_agree, GameStationAgreeReult);
        }
        protected override void Init()
        {
            base.Init();
            // A default object is set first, so when JMGameController.Instance is null and the
            // lookup throws, this default stays in use.
            _userInfo = new JewelsMazeProperty();
            try
            {
                _userInfo = JMGameController.Instance.UserInfo;
            }
            catch (System.NullReferenceException)
            {
                Debug.Log("JMGameController is null!");
            }
        }

        public void RequestGameBegin(int[] notes)
        {
            C_S_Game_Begin data = new C_S_Game_Begin();
            data.nKindNote = notes;
            GameLogicTable.Instance.SendData(ProtocolID.ASS_S_GAME_BEGIN, data);
        }

        private void GameStationAgreeReult(EventHandleModel.IEvent evt)
        {
            GameStationArgee data = evt as GameStationArgee;
            _userInfo._userMoney = data.data.i64GameMoney;
            // Server notes are copied into GameConfig only on the first join. Later agrees keep
            // the notes already in GameConfig, and those notes then become the single bet.
            if (HNSingleton<GameConfig>.Instance.IsFirstJionGame)
            {
                HNSingleton<GameConfig>.Instance.Notes = data.data.nKindNote;
                HNSingleton<GameConfig>.Instance.IsFirstJionGame = false;
            }
            _userInfo._singleBet = HNSingleton<GameConfig>.Instance.Notes;
            HNSingleton<GameConfig>.Instance.Kind_Odds = data.data.Kind_Odds;
        }

        public override void Dispose()
        {
            base.Dispose();
        }
    }
}
