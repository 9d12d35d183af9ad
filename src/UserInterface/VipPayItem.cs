namespace UserInterface
{
    /// <summary>
    /// VIP特权购买项
    /// One VIP privilege on sale: its name, its price in diamonds and, while discounted, the
    /// discounted price and the discount's end (Unix time in seconds).
    /// </summary>
    public class VipPayItem
    {
        public string _name = string.Empty;
        public int _originPrice;
        public int _diamond;
        public bool _bDiscount;
        public int _nDeadLine;
    }
}
