namespace HundredBeef
{
    public enum PaiShape
    {
        /// <summary>
        /// Starts at 1000 so shapes increase with strength; BULL_ONE through BULL_NINE are 1001 to
        /// 1009.
        /// </summary>
        EBCT_TYPE_NO_POINT = 1000,  //没牛
        EBCT_TYPE_BULL_ONE,     //牛一	
        EBCT_TYPE_BULL_TWO,     //牛二		
        EBCT_TYPE_BULL_THREE,       //牛三		
        EBCT_TYPE_BULL_FOUR,        //牛四		
        EBCT_TYPE_BULL_FIVE,        //牛五		
        EBCT_TYPE_BULL_SIX,     //牛六	
        EBCT_TYPE_BULL_SEVEN,       //牛七		
        EBCT_TYPE_BULL_EIGHT,       //牛八		
        EBCT_TYPE_BULL_NINE,        //牛九		
        /// <summary>
        /// The two joker members differ only in case; the comments give their meaning.
        /// </summary>
        EBCT_TYPE_BULL_joker,       //炸弹		
        EBCT_TYPE_BULL_JOKER,       //五花牛		
        EBCT_TYPE_BULL_BULL,        //对子
    }
}
