/*
 * Handles bet changes. RequestBetInfo sends a bet request through GameLogicTable, and the reply
 * comes back in GameNoteResultFuc as a GameNoteResult event, which stores the per-colour bets. The
 * listener is added during construction, through the base constructor's Init call, and removed by
 * Dispose.
 */
using EventHandleModel;
using Common;
using Tools;
using UnityEngine;

namespace JMGame
{
    /// <summary>
    /// 押注面板内容管理
    /// </summary>
    public class BetPanelContent : ContentBase
    {
        public BetPanelContent()
        {
        }

        protected override void Init()
        {
            base.Init();

            // If JMGameController.Instance is null, the exception is caught and this new object
            // stays; if the controller exists, its UserInfo replaces it even when that is null.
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

        protected override void AddEventListenerFuc()
        {
            base.AddEventListenerFuc();
            AddEventListener(GameEventID.Game_NoteResult, GameNoteResultFuc);
        }

        protected override void RemoveEventListenerFuc()
        {
            base.RemoveEventListenerFuc();
            RemoveEventListener(GameEventID.Game_NoteResult, GameNoteResultFuc);
        }

        /// <summary>
        /// 请求服务器下注
        /// </summary>
        /// <param name="isAdd">0 减注,1 加注</param>
        /// <param name="type">加减注类型</param>
        public void RequestBetInfo(byte isAdd, int type)
        {
            var note = new C_S_Game_Note();
            note.IsAdd = isAdd;
            note.NoteType = type;
            GameLogicTable.Instance.SendData(ProtocolID.ASS_S_ADD_Note, note);
        }

        /// <summary>
        /// 服务器下注返回数据
        ///  下注结果,返回的下注结果不区分玩家,统一由自己下注结果界面处理,上次下注也是使用前面界面抛事件
        ///  至房间服务器,此界面处理
        /// </summary>
        /// <param name="evt"></param>
        void GameNoteResultFuc(IEvent evt)
        {
            var _evt = evt as GameNoteResult;
            // Both assignments share one array reference, so GameConfig.Instance.Notes and
            // _userInfo._singleBet always hold the same values.
            GameConfig.Instance.Notes = _evt.data.nKindNote;
            _userInfo._singleBet = GameConfig.Instance.Notes;
        }

        public override void Dispose()
        {
            base.Dispose();
        }

        void Start()
        {

        }

        void Update()
        {

        }
    }
}
