namespace ClientPlat.TablePlay.ToGame.ClientPlat
{
    /// <summary>
    /// VIP permission bits read by the games, beside UserInterface.VipPermission (which ends at 0x80).
    /// </summary>
    public struct UserVipPermission
    {
        /// <summary>
        /// 游戏超级用户
        /// </summary>
        public const int GameSuperUserAllow = 0x100;
    }
}
