/*
 * Draws one desk tile: its number, the table sprite for the current room and one UIDeskSeat per
 * seat. UIDesk calls Init and then ShowInfo on each spawned tile, and then routes sit and leave
 * events to it. The tile passes each event to the seat indexed by station, forcing station 0 in
 * the 180 layout. It also sets or clears the "me" image when the local user is involved.
 */
using ClientPlat;
using ShareData;
using System;
using Tools;
using UnityEngine;
using UnityEngine.UI;

namespace HallUI
{
    public class UIDeskItem : MonoBehaviour
    {
        public Text UILbl_DeskNum;
        public Image UITexture_Desk;
        public Image UITexture_Me;
        [NonSerialized]
        public int DeskNo;
        public UIDeskSeat[] UIDeskSeatArrays;

        /// <summary>
        /// 初始化 设置座位的索引
        /// </summary>
        public void Init()
        {
            // Gives each seat its array index as DeskStation and a link back to this tile, and
            // hides its player sprite. A pooled tile therefore starts empty.
            for (int i = 0; i < UIDeskSeatArrays.Length; i++)
            {
                UIDeskSeatArrays[i].DeskStation = i;
                UIDeskSeatArrays[i].DeskItem = this;
                UIDeskSeatArrays[i].UISprite_Player.gameObject.SetActive(false);
                UIDeskSeatArrays[i].ShowInfo();
            }
        }

        public uint GetCurrentNameID()
        {
            return HallUIControl.Instance.CurrunRoom.NameID;
        }
        private int GetDeskUserCount()
        {
            return (int)HallUIControl.Instance.CurrunRoom.DeskUserCount;
        }

        /// <summary>
        /// 显示游戏类型信息
        /// </summary>
        public void ShowInfo()
        {
            if (UILbl_DeskNum != null)
            {
                // Desk numbers are shown from 1, so DeskNo 0 appears as 1号.
                UILbl_DeskNum.text = (DeskNo + 1) + "号";
            }

            if (UITexture_Desk != null)
            {
                int nameId = (int)GetCurrentNameID();

                // The table sprite is Table_{NameID} from the room's desk bundle and is drawn at
                // its native size.
                string spriteName = string.Format("Table_{0}", nameId);
                Sprite spr = ResourceCacheManager.Instance.GetSprite(spriteName, AssetBundleStr.GetDeskBundle(nameId));
                UITexture_Desk.sprite = spr;
                UITexture_Desk.SetNativeSize();
            }
        }

        /// <summary>
        /// 用户坐下
        /// </summary>
        public void Action_UserSit(int UserID, int deskNo, int LogicSeat, bool isBoy)
        {
            // The logic seat is the seat index on this tile. In the 180 layout the tile itself is
            // the seat, so the index becomes 0.
            int uDeskStation = LogicSeat;
            int uDeskPeople = GetDeskUserCount();
            if (uDeskPeople == (int)GameDefine.DeskUserType.Type_180)
            {
                uDeskStation = 0;
            }

            if (UserID == GameController.Instance.UserContent.Detail.UserID && UITexture_Me != null)
            {
                int nameId = (int)GetCurrentNameID();

                // The local user's highlight uses Table_{NameID}_Me from the same bundle.
                string spriteName = string.Format("Table_{0}_Me", nameId);
                Sprite spr = ResourceCacheManager.Instance.GetSprite(spriteName, AssetBundleStr.GetDeskBundle(nameId));
                UITexture_Me.sprite = spr;
                UITexture_Me.SetNativeSize();
            }
            // A seat index outside the seat array is logged and ignored. The "me" image above is
            // still set.
            if (uDeskStation >= UIDeskSeatArrays.Length || uDeskStation < 0)
            {
                Debug.LogError("坐下错误！ iDeskStation:" + uDeskStation);
                return;
            }
            UIDeskSeatArrays[uDeskStation].Action_UserSit(UserID, isBoy);
        }

        /// <summary>
        /// 用户离开
        /// </summary>
        public void Action_UserLeave(int userID, int deskStation)
        {
            // In the 180 layout a desk tile holds a single seat, so every leave clears seat 0.
            if (GetDeskUserCount() == (int)GameDefine.DeskUserType.Type_180)
            {
                deskStation = 0;
            }
            if (userID == GameController.Instance.UserContent.Detail.UserID && UITexture_Me != null)
            {
                // Clearing the sprite removes the local user's highlight from the tile.
                UITexture_Me.sprite = null;
            }
            if (deskStation >= UIDeskSeatArrays.Length || deskStation < 0)
            {
                Debug.LogError("离开错误！ deskStation:" + deskStation);
                return;
            }
            UIDeskSeatArrays[deskStation].Action_UserLeave();
        }
    }
}
