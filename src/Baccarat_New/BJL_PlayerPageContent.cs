/*
 * Content component for the player list page. AddView attaches a BJL_PlayerPageView to the same
 * object if none is there, and CopyData defers entirely to BaseContent. PlayerInfoList returns the
 * backing list itself, so callers can change its contents.
 */
using System.Collections.Generic;
using UnityEngine;
using RoomInterface;

namespace Baccarat_New
{
    public class BJL_PlayerPageContent : BaseContent
    {

        private List<RoomPlayer> playerInfoList = new List<RoomPlayer>();

        public List<RoomPlayer> PlayerInfoList
        {
            get { return playerInfoList; }
        }

        protected override void AddView()
        {
            base.AddView();
            if (this.transform.GetComponent<BJL_PlayerPageView>() == null)
            {
                this.gameObject.AddComponent<BJL_PlayerPageView>();
            }
        }

        protected override void CopyData(object obj, GameState state, bool IsNamal = true)
        {
            base.CopyData(obj, state, IsNamal);
            
        }
    }
}
