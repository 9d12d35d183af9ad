/*
 * Sends the local player's requests to join or leave the banker queue and keeps the banker status
 * label in step. Both request methods first call CheckIsZhuang, which looks for MySeatNo in
 * GameConfig's ZhuangList and iNowZhuang and, as a side effect, sets or hides HBBankerActionUI's
 * zhuangStatus text. The request itself is a SHANG_ZHUANG handed to GameLogicTable.ApplyToRanker,
 * with shang 1 to join and 0 to leave. SetApplayXiaZhuangUIData refreshes that label and tells
 * HBBankerActionUI which state to show.
 */
using UnityEngine;
using Tools;
using RoomInterface;
using UnityEngine.UI;

namespace HundredBeef
{
    public class HBBankerActionUIMgr : Singleton<HBBankerActionUIMgr>
    {
        public void ApplyZhuangSendMsg()
        {
            //是否已在庄列表中
            if (CheckIsZhuang())
            {
                return;
            }

            // A seat with no RoomPlayer sends nothing and shows no message.
            RoomPlayer mInfo = GameLogicTable.Instance.GetUserByDeskStation(GameLogicTable.Instance.MySeatNo);
            if (mInfo == null)
            {
                return;
            }
            // Joining is refused with a popup when HBUserInfoMgr's balance is below
            // i64ShangZhuangLimit; equal money passes, e.g. a limit of 1000 with money 1000 sends
            // the request.
            if (SingletonMono<HBUserInfoMgr>.GetInstance.user_info.money < Singleton<GameConfig>.GetInstance.i64ShangZhuangLimit)
            {
                PopMessageView.Instance.ShowPopMessage("金币不足，不能上庄！");
                return;
            }
            else
            {
                SHANG_ZHUANG zhuang;
                zhuang = new SHANG_ZHUANG();
                zhuang.shang = 1;
                GameLogicTable.Instance.ApplyToRanker(zhuang);
            }
        }
        public void XiaZhuangSendMsg()
        {
            if (CheckIsZhuang())
            {
                SHANG_ZHUANG zhuang;
                zhuang = new SHANG_ZHUANG();
                zhuang.shang = 0;
                GameLogicTable.Instance.ApplyToRanker(zhuang);
                // Leaving is sent both from the queue and from the banker seat; only the current
                // banker also gets the nextXiaZuang popup, shown after the request is sent.
                if (GameLogicTable.Instance.MySeatNo == Singleton<GameConfig>.GetInstance.iNowZhuang)//自己是庄家并申请下庄
                {
                    PopMessageView.Instance.ShowPopMessage(Singleton<GameConfig>.GetInstance.nextXiaZuang);
                }
            }
        }
        public void SetApplayXiaZhuangUIData()
        {
            // Passes true when the seat is neither queued nor banker, and false otherwise.
            SetApplyXiaZhuangUIDataEx(!CheckIsZhuang());
        }
        //检查自己是否在庄列表中 并设置UI
        bool CheckIsZhuang()
        {
            // Reads a fixed 180 entries, so ZhuangList must hold at least that many; a queue match
            // returns first, so a seat in both places shows the waiting label.
            for (int i = 0; i < 180; i++)
            {
                int user_seat = Singleton<GameConfig>.GetInstance.ZhuangList[i];
                if (user_seat == GameLogicTable.Instance.MySeatNo)
                {
                    SingletonMono<HBBankerActionUI>.GetInstance.zhuangStatus.GetComponent<Text>().text = "等待上庄";
                    SingletonMono<HBBankerActionUI>.GetInstance.zhuangStatus.gameObject.SetActive(true);
                    return true;
                }
            }
            if (Singleton<GameConfig>.GetInstance.iNowZhuang == GameLogicTable.Instance.MySeatNo)
            {
                SingletonMono<HBBankerActionUI>.GetInstance.zhuangStatus.GetComponent<Text>().text = "庄主";
                SingletonMono<HBBankerActionUI>.GetInstance.zhuangStatus.gameObject.SetActive(true);
                return true;
            }
            // The label is hidden only when the seat is neither queued nor banker.
            SingletonMono<HBBankerActionUI>.GetInstance.zhuangStatus.gameObject.SetActive(false);
            return false;
        }
        void SetApplyXiaZhuangUIDataEx(bool isApply)
        {
            SingletonMono<HBBankerActionUI>.GetInstance.ShowBankerStatus(isApply);
        }
    }
}
