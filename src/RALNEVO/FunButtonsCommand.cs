/*
 * Turns button-click view events into game state: the chosen chip index and the repeat-bet flag
 * are written to GameData, and a banker request is checked locally and then sent to
 * RALNEVO_GameLogicTable. The handlers are registered through the base class's Awake.
 */
using UnityEngine;

namespace RALNEVO
{
    public class FunButtonsCommand : CommandBehaviour
    {

        protected override void BindEvents()
        {
            base.BindEvents();
            Dispatcher.Instance.AddListener(ViewEvent.ShangZhuangBtnClick, OnShangZhuangClick);
            Dispatcher.Instance.AddListener(ViewEvent.RepeatBtnClick, OnRepeatClick);
            Dispatcher.Instance.AddListener(ViewEvent.BetButtonClick, OnBetButtonClick);
        }

        /// <summary>
        /// 下注选择
        /// </summary>
        /// <param name="o"></param>
        void OnBetButtonClick(object o)
        {
            int index = (int)o;
            // Only indices 0 to 4 are stored, so -1 or 5 leaves the previous choice in place.
            if (index > -1 && index < 5)
               GameData.Instance.betChipIndex = index;
        }

        void OnRepeatClick(object o)
        {
            bool isRepeat = (bool)o;
            GameData.Instance.playerAutoBet = isRepeat;
        }
        //申请上庄
        void OnShangZhuangClick(object o)
        {
            byte cur = GameData.Instance.isZhuang;
            byte mySeatNo = (byte)RALNEVO_GameLogicTable.Instance.MySeatNo;
            // When isZhuang is 0 and my seat is the banker seat, the request is refused with a
            // message; otherwise ShangZhuang inverts the flag and sends it.
            if (cur == 0 && mySeatNo == GameData.Instance.zhuangLogicNo)
            {
                PopMessageView.Instance.ShowPopMessage("您已经是庄主，不可再次上庄");
                return;
            }
            RALNEVO_GameLogicTable.Instance.ShangZhuang(cur);
        }
        void OnDestroy()
        {
        }
    }
}
