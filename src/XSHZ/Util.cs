/*
 * Formats money into a short string using the 万 (10^4) and 亿 (10^8) units, with at most one
 * truncated decimal.
 */
namespace XSHZ
{
    using System.Runtime.CompilerServices;
    using UnityEngine;

    public class Util
    {
        public static string ConvertMoney(long value)
        {
            string str = string.Empty;
            if (value < 0x2710L)
            {
                return value.ToString();
            }
            if (value < 0x5f5e100L)
            {
                // For example, 12345 gives "1.2万", while 20500 gives "2万" because a zero decimal
                // is dropped.
                return (((value / 0x2710L) + ((((value / 0x3e8L) % 10L) != 0L) ? ("." + ((value / 0x3e8L) % 10L)) : string.Empty)) + "万");
            }
            return (((value / 0x5f5e100L) + ((((value / 0x989680L) % 10L) != 0L) ? ("." + ((value / 0x989680L) % 10L)) : string.Empty)) + "亿");
        }
    }
}
