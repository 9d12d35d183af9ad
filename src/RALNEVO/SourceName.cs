namespace RALNEVO
{
    /// <summary>
    /// Audio clip names passed to RALNEVOMusicManager; each value must match a clip name the resource
    /// cache can find, or the sound plays nothing.
    /// </summary>
    public class SourceName
    {
        /// <summary>
        /// 游戏开始
        /// </summary>
        public const string GameStart = "beginGame";
        /// <summary>
        /// 下注倒计时声音
        /// </summary>
        public const string ChipSound = "Bet";
        /// <summary>
        /// 发牌声音
        /// </summary>
        public const string CardSound = "sendcard";
        /// <summary>
        /// 下注筹码
        /// </summary>
        public const string ChipClick = "ChipClick";
        /// <summary>
        /// 胜利音效
        /// </summary>
        public const string GameWin = "GameWin";
        /// <summary>
        /// 失败音效
        /// </summary>
        public const string GameLose = "GameLose";
        /// <summary>
        /// 经典大厅背景音乐
        /// </summary>
        public const string GameBg = "GameBg";
        /// <summary>
        /// 经典下注背景
        /// </summary>
        public const string GameBetBg = "BetBg";
        /// <summary>
        /// 下注倒计时结束
        /// </summary>
        public const string BetOver = "BetOver";
        /// <summary>
        /// 下注失败
        /// </summary>
        public const string Warn = "Warning";
        /// <summary>
        /// 比较大小
        /// </summary>
        public const string Compare = "Compare";
        /// <summary>
        /// 按钮点击
        /// </summary>
        public const string ButtonClick = "Button";
    }
}
