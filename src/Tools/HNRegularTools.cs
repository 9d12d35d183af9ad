using System.Text.RegularExpressions;

namespace Tools
{
    /// <summary>
    /// 正则校验
    /// </summary>
    public class HNRegularTools
    {
        /// <summary>
        /// 手机号: 11 digits starting with 1
        /// </summary>
        public static bool IsHandset(string text)
        {
            return !string.IsNullOrEmpty(text) && Regex.IsMatch(text, @"^1\d{10}$");
        }

        /// <summary>
        /// 身份证号: 15 digits, or 17 digits and a digit or X
        /// </summary>
        public static bool IsIDcard(string text)
        {
            return !string.IsNullOrEmpty(text) && Regex.IsMatch(text, @"^(\d{15}|\d{17}[\dXx])$");
        }

        public static bool IsNumber(string text)
        {
            return !string.IsNullOrEmpty(text) && Regex.IsMatch(text, @"^\d+$");
        }
    }
}
