// Stand-in for the game's servers: the bull rule of the three bull games (HundredBeef, RALNEVO, FourBeef),
// whose PaiShape enums each count from EBCT_TYPE_NO_POINT (1000, no bull) and end at EBCT_TYPE_BULL_BULL (1012).
using System.Collections.Generic;

namespace ServerStandIn
{
    public static class BullHand
    {
        public const int NoPoint = 1000;
        public const int BullBull = 1012;

        private static int Point(byte card)
        {
            int rank = card & 15;
            return rank >= 10 ? 10 : rank;
        }

        /// <summary>The hand's PaiShape: three cards making a ten leave the bull of the other two (rest).</summary>
        public static int Shape(IList<byte> pai, int from, out int[] rest)
        {
            rest = null;
            int sum = 0;
            for (int i = 0; i < 5; i++)
            {
                sum += Point(pai[from + i]);
            }
            for (int a = 0; a < 5; a++)
            {
                for (int b = a + 1; b < 5; b++)
                {
                    if ((sum - Point(pai[from + a]) - Point(pai[from + b])) % 10 == 0)
                    {
                        rest = new[] { a, b };
                        int bull = (Point(pai[from + a]) + Point(pai[from + b])) % 10;
                        return bull == 0 ? BullBull : NoPoint + bull;
                    }
                }
            }
            return NoPoint;
        }
    }
}
