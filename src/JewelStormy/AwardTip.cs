namespace JewelStormy
{
    /// <summary>
    /// 中奖提示: a cleared group shown by PopWindow.
    /// </summary>
    public class AwardTip
    {
        public JewelType GemKind;
        public int Count;
        public int money;
    }
}
