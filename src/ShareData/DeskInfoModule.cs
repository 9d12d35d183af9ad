namespace ShareData
{
    using Common;
    using Tools;

    /// <summary>
    /// 桌子信息模块: the desks of the room the player is in and the state of each.
    /// </summary>
    public class DeskInfoModule : HNSingleton<DeskInfoModule>, IDestroy
    {
        private byte[] deskStatus = new byte[0];

        public int DeskCount
        {
            get { return deskStatus.Length; }
            set { deskStatus = new byte[value < 0 ? 0 : value]; }
        }

        /// <summary>
        /// Forgets every desk's state (on leaving the room or switching account).
        /// </summary>
        public void ClearDeskStatus()
        {
            deskStatus = new byte[0];
        }

        public void DestroySelf()
        {
            ClearDeskStatus();
        }
    }
}
