/*
 * Shows the settlement page with the game result carried by ShowSettlePage.
 */
using UnityEngine;

namespace RALNEVO
{
    /// <summary>
    /// 结算界面的Mediator
    /// </summary>
    public class SettleMediator : MediatorBehaviour<SettleView>
    {
        protected override void AddListener()
        {
            base.AddListener();
            //gameResult
            Dispatcher.Instance.AddListener(ViewEvent.ShowSettlePage, ShowSettlePage);
        }
        //游戏最终数据
        void ShowSettlePage(object payload)
        {
            // A direct cast, so a payload that is not SC_MSG_GAME_RESULT throws.
            SC_MSG_GAME_RESULT data = (SC_MSG_GAME_RESULT)payload;
            view.ShowSettlePage(data);
        }

        protected override void RemoveListener()
        {
            base.RemoveListener();
            Dispatcher.Instance.RemoveListener(ViewEvent.ShowSettlePage, ShowSettlePage);
        }
    }
}
