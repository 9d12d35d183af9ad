/*
 * Holds the seating data behind the desk-player view: the list of room users, the eight desk seats
 * and one money value per seat. AddView attaches BJL_DeskPlayerView if it is missing, and
 * OnDestroy clears the seat references and the user list.
 */
using Tools;
using UnityEngine;
using System.Collections.Generic;
using RoomInterface;
namespace Baccarat_New
{
    /// <summary>
    /// 座位玩家数据中心
    /// </summary>
    public class BJL_DeskPlayerContent : BaseContent
    {
        List<RoomPlayer> _userData = new List<RoomPlayer>();
        /// <summary>
        /// 桌子上的8个座位玩家
        /// </summary>
        RoomPlayer[] _deskUser = new RoomPlayer[8];
        long[] _deskUserMoney = new long[8];
        public List<RoomPlayer> UserData
        {
            get
            {
                return this._userData;
            }
        }
        /// <summary>
        /// The getter hands out the live array, so callers edit the seats in place; the setter
        /// swaps in a whole new array.
        /// </summary>
        public RoomPlayer[] DeskUser
        {
            get
            {
                return _deskUser;
            }

            set
            {
                _deskUser = value;
            }
        }

        public long[] DeskUserMoney
        {
            get
            {
                return _deskUserMoney;
            }

            set
            {
                _deskUserMoney = value;
            }
        }

        #region 基类接口

        //界面加载
        protected override void AddView()
        {
            if (transform.GetComponent<BJL_DeskPlayerView>() == null)
            {
                gameObject.AddComponent<BJL_DeskPlayerView>();
            }
        }
        //数据拷贝
        public void CopyData(object obj, GameState state, bool IsNamal = true)
        {
            base.CopyData(obj, state, IsNamal);
        }
        //内存释放
        void OnDestroy()
        {
            // Seats are nulled one by one rather than replacing the array, so anyone still holding
            // the array sees it emptied.
            for (int i = 0; i < DeskUser.Length; i++)
            {
                DeskUser[i] = null;
            }
            UserData.Clear();
        }

        #endregion
    }
}
