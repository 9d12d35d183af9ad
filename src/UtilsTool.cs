/*
 * Static helpers for a Unity UI: transform and layout resets, screen-to-world and aspect
 * adaptation, spring-style smoothing, platform checks, and formatting of amounts with Chinese
 * units, thousands separators and uppercase numerals. The money formatters build on each other:
 * GetMoneyStringByLongPic picks between GetMoneyStringByLongWithSymbol and GetMoneyStringByLong,
 * then swaps unit characters for punctuation. The two EncryptString overloads share PackXor to
 * remove a repeating-key XOR from marked payloads. No state is kept between calls, and the screen
 * helpers read Screen and Camera.main each time they run.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Networking;
using System.Text;
using DalnoRa;

public class UtilsTool
{
    /// <summary>
    /// Puts the transform at its parent's origin with no rotation and unit scale; only local values
    /// change, so the world result still depends on the parent.
    /// </summary>
    public static void ResetTransform(Transform trans)
    {
        trans.localPosition = Vector3.zero;
        trans.localScale = Vector3.one;
        trans.localEulerAngles = Vector3.zero;
    }

    /// <summary>
    /// Stretches the rect to fill its parent exactly: anchors at both corners and zero offsets make
    /// its size equal the parent's, with the pivot centred.
    /// </summary>
    public static void checkGB(RectTransform bg)
    {
        bg.anchorMin = Vector2.zero;
        bg.anchorMax = Vector2.one;
        bg.pivot = new Vector2(0.5f, 0.5f);
        bg.offsetMax = Vector2.zero;
        bg.offsetMin = Vector2.zero;
    }

    /// <summary>
    /// Gets the angle in degrees between dir1 and dir2 from the arccosine of their dot product, so
    /// both must be unit length, because Acos of a value outside -1..1 gives NaN. dir3 only chooses
    /// the sign, negating the angle when its dot with dir1 is positive.
    /// </summary>
    public static float GetAngle(Vector3 dir1, Vector3 dir2, Vector3 dir3)
    {
        float vb = Vector3.Dot(dir1, dir3);
        float angle = Vector3.Dot(dir1, dir2);
        angle = Mathf.Acos(angle) * Mathf.Rad2Deg;
        if (vb > 0)
        {
            angle = -angle;
        }
        return angle;
    }
    /// <summary>
    /// Maps a point given in a 1400 by 900 layout whose y grows downward onto the current screen,
    /// then into world space. Example on a 2800 by 1800 screen: (700, 100) flips to y 800 and
    /// scales to (1400, 1600). It reaches Camera.main with z 0, since the Vector2 converts to a
    /// Vector3 with z 0.
    /// </summary>
    public static Vector3 TransPos(Vector2 pos)
    {
        pos.y = 900f - pos.y;
        pos.x = pos.x / 1400 * Screen.width;
        pos.y = pos.y / 900 * Screen.height;
        Vector3 topPos = Camera.main.ScreenToWorldPoint(pos);
        return topPos;
    }

    /// <summary>
    /// Sets the layer on this object and, by recursion into each child, on every descendant.
    /// </summary>
    public static void SetLayer(Transform transform, int tolayer)
    {
        transform.gameObject.layer = tolayer;
        int childcount = transform.childCount;
        if (childcount > 0)
        {
            for (int i = 0; i < childcount; i++)
            {
                SetLayer(transform.GetChild(i), tolayer);
            }
        }
    }

    /// <summary>
    /// Shortens a count to two decimals with 亿, 千万 or 万. The tests are strict, so exactly 100000000
    /// falls to the 千万 branch as 10.00千万 and exactly 10000 stays 10000. Example: 123456 becomes
    /// 12.35万, because f2 rounds 12.3456.
    /// </summary>
    public static string ShortNumString(long BigNum)
    {
        string showStr = BigNum.ToString();
        if (BigNum > 100000000)
        {
            showStr = ((BigNum * 1.0) / 100000000).ToString("f2") + "亿";
        }
        else if (BigNum > 10000000)
        {
            showStr = ((BigNum * 1.0) / 10000000).ToString("f2") + "千万";
        }
        else if (BigNum > 10000)
        {
            showStr = ((BigNum * 1.0) / 10000).ToString("f2") + "万";
        }
        return showStr;
    }

    /// <summary>
    /// With withSymbol, positive values gain a leading + and negative ones keep their -; zero and
    /// unsigned calls use the plain unit string. Afterwards 万 becomes a colon, or, only when no 万
    /// is present, 亿 becomes a semicolon. Example: 50000 with withSymbol gives +5万, then +5:.
    /// </summary>
    public static string GetMoneyStringByLongPic(long value, bool withSymbol = true)
    {
        string result = string.Empty;
        if(withSymbol && value > 0)
        {
            result = "+" + GetMoneyStringByLongWithSymbol(value);
        }
        else if(withSymbol && value < 0)
        {
            result = GetMoneyStringByLongWithSymbol(value);
        }
        else
        {
            result = GetMoneyStringByLong(value);
        }

        if (result.Contains("万"))
        {
            string told = result.Replace("万", ":");
            return told;
        }
        else if (result.Contains("亿"))
        {
            string toly = result.Replace("亿", ";");
            return toly;
        }
        return result;
    }

    /// <summary>
    /// 金币满足条件转换为单位：万,亿
    /// </summary>
    /// <param name="BigNum"></param>
    /// <param name="minNum">最小值</param>
    /// <returns></returns>
    public static string IntegerNumString(long BigNum, long minNum = 0)
    {
        // Only exact multiples are shortened, and the largest unit that divides evenly wins. Each
        // branch also needs BigNum above minNum; otherwise the plain digits come back. Examples:
        // 300000 gives 3十万, 2500 gives 25百 because 1000 does not divide it, and 123 stays 123.
        string showStr = BigNum.ToString();
        if (BigNum >= 100000000 && BigNum % 100000000 == 0 && BigNum > minNum)
        {
            long ml = (BigNum / 100000000);
            showStr = ml.ToString() + "亿";
        }
        else if (BigNum >= 10000000 && BigNum % 10000000 == 0 && BigNum > minNum)
        {
            long ml = (BigNum / 10000000);
            showStr = ml.ToString() + "千万";
        }
        else if (BigNum >= 1000000 && BigNum % 1000000 == 0 && BigNum > minNum)
        {
            long ml = (BigNum / 1000000);
            showStr = ml.ToString() + "百万";
        }
        else if (BigNum >= 100000 && BigNum % 100000 == 0 && BigNum > minNum)
        {
            long ml = (BigNum / 100000);
            showStr = "十万";
            // A count of one shows the bare unit, so 100000 reads 十万 rather than 1十万.
            if (ml > 1)
            {
                showStr = ml.ToString() + showStr;
            }
        }
        else if (BigNum >= 10000 && BigNum % 10000 == 0 && BigNum > minNum)
        {
            showStr = (BigNum / 10000).ToString() + "万";
        }
        else if (BigNum >= 1000 && BigNum % 1000 == 0 && BigNum > minNum)
        {
            showStr = (BigNum / 1000).ToString() + "千";
        }
        else if (BigNum >= 100 && BigNum % 100 == 0 && BigNum > minNum)
        {
            showStr = (BigNum / 100).ToString() + "百";
        }
        return showStr;
    }

    /// <summary>
    /// Moves _From toward _To by the fraction the scalar SpringLerp returns for this strength and
    /// elapsed time.
    /// </summary>
    public static Vector2 SpringLerp(Vector2 _From, Vector2 _To, float _Strength, float _DeltaTime)
    {
        return Vector2.Lerp(_From, _To, SpringLerp(_Strength, _DeltaTime));
    }

    /// <summary>
    /// Simulates the elapsed time in 1 ms steps, each closing 0.001 times _Strength of the
    /// remaining gap from 0 to 1, so the result is 1 - (1 - 0.001 * _Strength)^steps. Elapsed time
    /// is capped at one second, limiting the loop to 1000 steps. Example: strength 10 over 0.1 s
    /// runs 100 steps at 0.01 each, giving about 0.634.
    /// </summary>
    public static float SpringLerp(float _Strength, float _DeltaTime)
    {
        if (_DeltaTime > 1f)
        {
            _DeltaTime = 1f;
        }
        // Rounding means an elapsed time under 0.5 ms yields zero steps and no movement.
        int Steps = Mathf.RoundToInt(_DeltaTime * 1000f);
        _DeltaTime = 0.001f * _Strength;
        float Progress = 0f;
        for (int i = 0; i < Steps; i++)
        {
            Progress = Mathf.Lerp(Progress, 1f, _DeltaTime);
        }
        return Progress;
    }
    /// <summary>
    /// Uses the same stepping as the fraction-only overload but applies it directly to _From, so it
    /// matches lerping by that fraction.
    /// </summary>
    public static float SpringLerp(float _From, float _To, float _Strength, float _DeltaTime)
    {
        if (_DeltaTime > 1f)
        {
            _DeltaTime = 1f;
        }
        int Steps = Mathf.RoundToInt(_DeltaTime * 1000f);
        _DeltaTime = 0.001f * _Strength;
        for (int i = 0; i < Steps; i++)
        {
            _From = Mathf.Lerp(_From, _To, _DeltaTime);
        }
        return _From;
    }
    /// <summary>
    /// A zero resting velocity makes the velocity decay toward zero.
    /// </summary>
    public static Vector2 SpringDampen(ref Vector2 _Velocity, float _Strength, float _DeltaTime)
    {
        return SpringDampen(ref _Velocity, _Strength, _DeltaTime, Vector2.zero);
    }
    /// <summary>
    /// Integrates in 1 ms steps over at most one second. Each step adds 0.06 times the current
    /// velocity to the returned offset, then moves the velocity 0.001 * _Strength of the way to
    /// _DefaultVelocity. The caller's velocity is updated through ref, so per-frame calls carry the
    /// damping across frames. Example: strength 1000 makes the blend 1, so after the first step the
    /// velocity equals the default.
    /// </summary>
    public static Vector2 SpringDampen(ref Vector2 _Velocity, float _Strength, float _DeltaTime, Vector2 _DefaultVelocity)
    {
        if (_DeltaTime > 1f)
        {
            _DeltaTime = 1f;
        }
        float Drag = 1f - _Strength * 0.001f;
        int Steps = Mathf.RoundToInt(_DeltaTime * 1000f);
        Vector2 TotalOffset = Vector2.zero;
        for (int i = 0; i < Steps; i++)
        {
            TotalOffset += _Velocity * 0.06f;
            _Velocity = _Velocity + (1f - Drag) * (_DefaultVelocity - _Velocity);
        }
        return TotalOffset;
    }

    /// <summary>
    /// 判断是否移动平台
    /// </summary>
    public static bool isMobile
    {
        // True only for Android and iPhone players; every other platform, the editor included,
        // returns false.
        get
        {
            RuntimePlatform platform = Application.platform;
            switch (platform)
            {
                case RuntimePlatform.Android:
                case RuntimePlatform.IPhonePlayer:
                    return true;
                default:
                    return false;
            }

        }
    }

    /// <summary>
    /// 判断是否是windows平台
    /// </summary>
    public static bool isWindow
    {
        // Matches only the Windows standalone player, not the Windows editor.
        get { return (Application.platform == RuntimePlatform.WindowsPlayer); }
    }

    /// <summary>
    /// 判断是否编辑器模式
    /// </summary>
    public static bool isEditor
    {
        // True only for the Windows and macOS editors.
        get { return (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.OSXEditor); }
    }

    /// <summary>
    /// 把金币数转换成带单位的string
    /// </summary>
    /// <returns>The money string by long.</returns>
    /// <param name="value">Money.</param>
    public static string GetMoneyStringByLong(long value)
    {
        string result = string.Empty;
        // Truncates before dividing, so each band keeps fixed precision. Below 10000 the digits
        // print as they are; up to 1000000 it uses two decimals of 万 (123456 becomes 123400,
        // printed 12.34万); below 100000000 whole 万 (1234567 prints 123万); below 10000000000 two
        // decimals of 亿; above that whole 亿. The 0.## format drops trailing zeros, so 120000
        // prints 12万. Every negative value lands in the first branch.
        if (value < 10000)
        {
            result = value.ToString();
        }
        else if (value < 1000000)  //a万
        {
            value = value / 100 * 100;
            result = string.Format("{0:0.##}万", value / 10000.0f);
        }
        else if (value < 100000000) //a万
        {
            value = value / 10000 * 10000;
            result = string.Format("{0:0}万", value / 10000.0f);
        }
        else if (value < 10000000000) //亿级别 a亿
        {
            value = value / 1000000 * 1000000;
            result = string.Format("{0:0.##}亿", value / 100000000.0f);
        }
        else
        {
            value = value / 100000000 * 100000000;
            result = string.Format("{0:0}亿", value / 100000000.0f);
        }
        return result;
    }

    /// <summary>
    /// 把负的long型数值转换为有负数符号的带单位的string
    /// </summary>
    /// <param name="value"></param>
    /// <returns></returns>
    public static string GetMoneyStringByLongWithSymbol(long value)
    {
        // Zero and positive values pass straight through; a negative value is formatted by its
        // magnitude with a leading minus, so -25000 gives -2.5万.
        if (value >= 0)
        {
            return GetMoneyStringByLong(value);
        }
        long absValue = -value;
        string result = "-" + GetMoneyStringByLong(absValue);
        return result;
    }

    /// <summary>
    /// Maps each decimal digit to its uppercase numeral one for one, with no place units; any other
    /// character, such as a minus sign, is dropped, so -12 gives 壹貳.
    /// </summary>
    public static string GetTraditionalChinses(long value)
    {
        System.Text.StringBuilder builder = new System.Text.StringBuilder();
        string valueStr = value.ToString();
        for (int i = 0; i < valueStr.Length; i++)
        {
            switch (valueStr[i])
            {
                case '0':
                    builder.Append("零");
                    break;
                case '1':
                    builder.Append("壹");
                    break;
                case '2':
                    builder.Append("貳");
                    break;
                case '3':
                    builder.Append("叁");
                    break;
                case '4':
                    builder.Append("肆");
                    break;
                case '5':
                    builder.Append("伍");
                    break;
                case '6':
                    builder.Append("陆");
                    break;
                case '7':
                    builder.Append("柒");
                    break;
                case '8':
                    builder.Append("捌");
                    break;
                case '9':
                    builder.Append("玖");
                    break;
                default:
                    break;
            }
        }
        return builder.ToString();
    }

    /// <summary>
    /// 转换成大写金额
    /// </summary>
    public static string CmycurD(long num)
    {

        // The digit string is indexed by digit value; the unit string, read from its end, runs 分,
        // 角, 元, 拾, 佰, 仟, 万, up through 亿 to a final 万, and it is trimmed below so each digit lines
        // up with its unit.
        string strUpperMoney1 = "零壹贰叁肆伍陆柒捌玖";
        string strUnMoney = "万仟佰拾亿仟佰拾万仟佰拾元角分";

        string strUpperMoney = string.Empty;             /*  从来接受转换的金额的每一位*/
        string strNumber = string.Empty;                 /*转换为字符串类型的金额*/
        string str = string.Empty;                       /*获得的大写人民币金额(可能不正确)*/
        int j;                      /*循环变量*/
        int k;                      /*字符串长度*/
        string m = string.Empty;                         /*临时变量*/
        string n = string.Empty;                         /*临时变量*/
        // f counts the zero digits seen since the last nonzero one; it decides when a 零 is written
        // before the next digit.
        int f = 0;

        /*金额乘以100，把"元"化为"分"，*/

        strNumber = (num * 100).ToString();

        // Because of the scaling by 100, the 15-character limit allows at most 13 digits of whole
        // amount.
        k = strNumber.Length;
        /*检查金额数的整数长度，如果大于15，返回"溢出"信息*/
        if (k > 15)
        {
            return "溢出";
        }

        // Aligns units to digits from the right: for 105 the text is 10500, k is 5 and the units
        // become 佰拾元角分.
        strUnMoney = strUnMoney.Substring(15 - k);

        for (j = 0; j < k; j++)
        {
            strUpperMoney = strNumber.Substring(j, 1);

            var value = int.Parse(strUpperMoney);


            // Positions k-3, k-7, k-11 and k-15 are the 元, 万, 亿 and leading 万 places. A zero
            // anywhere else prints nothing and only increases f.
            if (j != k - 3 && j != k - 7 && j != k - 11 && j != k - 15)
            {
                if (strUpperMoney == "0")    /*如果对应位为0，那么对应的转换后的数值置为空*/
                {
                    m = string.Empty;       /*大写数字置为空*/
                    n = string.Empty;       /*对应的单位置为空*/
                    f = f + 1;   //连续为0的数量
                }
                else if (strUpperMoney != "0" && f != 0)
                {
                    // A nonzero digit after a run of zeros gets a single 零 in front, however long
                    // the run was.
                    m = "零" + strUpperMoney1.Substring(value * 1, 1); /*写当前的对应大写的数值*/
                    n = strUnMoney.Substring(j, 1);    /*对应的单位*/
                    f = 0;
                }
                else
                {
                    m = strUpperMoney1.Substring(value * 1, 1);
                    /*写对应的大写金额*/
                    n = strUnMoney.Substring(j, 1);
                    /*对应的单位*/
                    f = 0;
                }

            }
            else
            {
                if (strUpperMoney != "0" && f != 0)   /*当位数为11、7、3时，数值为0时，不能隐藏单位*/
                {
                    m = "零" + strUpperMoney1.Substring(value * 1, 1);
                    n = strUnMoney.Substring(j, 1);
                    f = 0;
                }
                else if (strUpperMoney != "0" && f == 0)
                {
                    m = strUpperMoney1.Substring(value * 1, 1);
                    n = strUnMoney.Substring(j, 1);
                    f = 0;
                }
                else if (strUpperMoney == "0" && f >= 3)
                {
                    // A zero at one of the group places after three or more zeros adds neither
                    // digit nor unit, so an all-zero group leaves no trace.
                    m = string.Empty;
                    n = string.Empty;
                    f = f + 1;
                }
                else
                {
                    if (k >= 11)
                    {
                        m = string.Empty;
                        f = f + 1;
                    }
                    else
                    {
                        m = string.Empty;
                        n = strUnMoney.Substring(j, 1);
                        f = f + 1;
                    }

                }

            }
            if (j == k - 11 || j == k - 3)       /*当判断到"万"或者"元"时强制显示单位*/
            {
                n = strUnMoney.Substring(j, 1);
            }
            str = str + m + n;
            /*连接字符*/
        }
        // Zero is returned here, before the trim below, which needs at least one character.
        if (num == 0)
        {
            return "零";
        }


        // Trace for 105: the loop yields 壹佰, nothing for the zero, 零伍元 at the 元 place, then
        // nothing for 角 and 分, giving 壹佰零伍元; dropping the last character leaves 壹佰零伍.
        str = str.Substring(0, str.Length - 1);   /*去掉最后一个字符*/

        return str;
    }
    #region 加密
    /// <summary>
    /// 异或运算
    /// </summary>
    /// <param name="_data"></param>
    /// <param name="_len"></param>
    private static void PackXor(byte[] _data, int _len, int offset)
    {
        // XORs each byte from offset up to _len with the key characters in turn, restarting the
        // key after its last character. XOR is its own inverse, so the same call both applies and
        // removes the mask. The array is changed in place.
        var EndPos = _len;
        int index = 0;
        string key = "piv#mlb|7102.";
        for (int i = offset; i < EndPos; i++)
        {
            if (index >= key.Length)
            {
                index = 0;
            }

            _data[i] ^= (byte)key[index++];
        }
    }

    /// <summary>
    /// 字符串解密方法
    /// </summary>
    /// <param name="text"></param>
    /// <returns></returns>
    public static string EncryptString(string text)
    {
        // Only input whose UTF-8 bytes start with the four-byte marker tested below is unmasked;
        // the marker is skipped and the rest decoded as UTF-8. Anything else is returned
        // unchanged.
        var textArray = UTF8Encoding.UTF8.GetBytes(text);
        if (textArray.Length >= 4 && textArray[0] == 20 && textArray[1] == 17 && textArray[2] == 8 && textArray[3] == 7)
        {
            PackXor(textArray, textArray.Length, 4);
            var result = UTF8Encoding.UTF8.GetString(textArray, 4, textArray.Length - 4);
            return result;
        }
        return text;
    }

    /// <summary>
    /// 字符串解密方法
    /// </summary>
    /// <param name="data"></param>
    /// <returns></returns>
    public static string EncryptString(byte[] data)
    {
        // Unmasking happens in the caller's array, so data no longer holds the masked bytes
        // afterwards. Unmarked data is decoded whole as UTF-8.
        var textArray = data;
        if (textArray.Length >= 4 && textArray[0] == 20 && textArray[1] == 17 && textArray[2] == 8 && textArray[3] == 7)
        {
            PackXor(textArray, textArray.Length, 4);
            return UTF8Encoding.UTF8.GetString(textArray, 4, textArray.Length - 4);
        }
        else
        {
            return UTF8Encoding.UTF8.GetString(textArray, 0, textArray.Length);
        }
    }

    /// <summary>
    /// 获取当前的时间戳
    /// </summary>
    /// <returns></returns>
    public static long GetNowUnixTime()
    {
        // Local now is converted to UTC inside ToUnixTime, so the result does not depend on the
        // device's time zone.
        return ToUnixTime(DateTime.Now);
    }

    /// <summary>
    /// 当前时间转换为Unix时间戳
    /// </summary>
    /// <param name="date"></param>
    /// <returns></returns>
    public static long ToUnixTime(DateTime date)
    {
        try
        {
            // Returns milliseconds, not seconds, since the Unix epoch. ToUniversalTime treats a
            // Local or Unspecified date as local time, and any exception during the conversion
            // yields -1.
            DateTime UTCBaseTime = new System.DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
            TimeSpan TS = date.ToUniversalTime() - UTCBaseTime;
            return Convert.ToInt64(TS.TotalMilliseconds);
        }
        catch (Exception)
        {
            return -1;
        }
    }

    /// <summary>
    /// 金币量给图片做数字加符号处理
    /// </summary>
    /// <param name="money"></param>
    /// <returns></returns>
    public static string GetMoneyAddSymbolString(long money)
    {
        // Splits the digits into groups of three from the right, with the leftmost group keeping
        // the one to three digits left over, then joins them with commas. Example: 1234567 gives
        // groups 567, 234 and 1, then 1,234,567.
        string tempStr = money.ToString();
        int len;
        if (tempStr.Length % 3 == 0)
        {
            len = tempStr.Length / 3;
        }
        else
        {
            len = tempStr.Length / 3 + 1;
        }
        // strAry is filled from the right, so index 0 holds the last three digits.
        string[] strAry = new string[len];
        for (int i = 0; i < len; i++)
        {
            if (i != len - 1)
            {
                strAry[i] = tempStr.Substring(tempStr.Length - (i + 1) * 3, 3);
            }
            else
            {
                int length = 0;
                if (tempStr.Length % 3 == 0)
                {
                    length = 3;
                }
                else
                {
                    length = tempStr.Length % 3;
                }
                strAry[i] = tempStr.Substring(0, length);
            }
        }
        tempStr = string.Empty;
        for (int i = 0; i < strAry.Length; i++)
        {
            if (i != strAry.Length - 1)
            {
                // Prepending builds the text right to left, so the commas fall between groups in
                // reading order.
                tempStr = "," + strAry[i] + tempStr;
            }
            else
            {
                tempStr = strAry[i] + tempStr;
            }
        }
        return tempStr;
    }

    /// <summary>
    /// 给金币量添加逗号分割号
    /// </summary>
    /// <returns>The money add symbol string.</returns>
    /// <param name="money">Money.</param>
    public static string GetMoneyAddSymbolString(string money)
    {
        // Applies the same grouping as the long overload to the text as given, so it expects
        // digits only; an empty string gives zero groups and returns empty.
        string tempStr = money;
        int len;
        if (tempStr.Length % 3 == 0)
        {
            len = tempStr.Length / 3;
        }
        else
        {
            len = tempStr.Length / 3 + 1;
        }
        string[] strAry = new string[len];
        for (int i = 0; i < len; i++)
        {
            if (i != len - 1)
            {
                strAry[i] = tempStr.Substring(tempStr.Length - (i + 1) * 3, 3);
            }
            else
            {
                int length = 0;
                if (tempStr.Length % 3 == 0)
                {
                    length = 3;
                }
                else
                {
                    length = tempStr.Length % 3;
                }
                strAry[i] = tempStr.Substring(0, length);
            }
        }
        tempStr = string.Empty;
        for (int i = 0; i < strAry.Length; i++)
        {
            if (i != strAry.Length - 1)
            {
                tempStr = "," + strAry[i] + tempStr;
            }
            else
            {
                tempStr = strAry[i] + tempStr;
            }
        }
        return tempStr;
    }


    /// <summary>
    /// 给数字整型转化为带逗号的字符串
    /// </summary>
    /// <param name="money"></param>
    /// <returns></returns>
    public static string GetMoneyAddSymbolString(int money)
    {
        // Applies the same grouping as the long overload to the int's decimal text.
        string tempStr = money.ToString();
        int len;
        if (tempStr.Length % 3 == 0)
        {
            len = tempStr.Length / 3;
        }
        else
        {
            len = tempStr.Length / 3 + 1;
        }
        string[] strAry = new string[len];
        for (int i = 0; i < len; i++)
        {
            if (i != len - 1)
            {
                strAry[i] = tempStr.Substring(tempStr.Length - (i + 1) * 3, 3);
            }
            else
            {
                int length = 0;
                if (tempStr.Length % 3 == 0)
                {
                    length = 3;
                }
                else
                {
                    length = tempStr.Length % 3;
                }
                strAry[i] = tempStr.Substring(0, length);
            }
        }
        tempStr = string.Empty;
        for (int i = 0; i < strAry.Length; i++)
        {
            if (i != strAry.Length - 1)
            {
                tempStr = "," + strAry[i] + tempStr;
            }
            else
            {
                tempStr = strAry[i] + tempStr;
            }
        }
        return tempStr;
    }

    /// <summary>
    /// 设置对象本地缩放大小
    /// </summary>
    /// <param name="trans"></param>
    public static void ScreenAspect(Transform trans)
    {
        // Scales y by the 16:9 ratio divided by the screen's width-to-height ratio and forces x
        // and z to 1. Example: a 2400 by 1080 screen has a ratio of about 2.22, giving a factor of
        // 0.8. The factor multiplies the current y scale, so repeated calls compound it. Any
        // exception is swallowed and the scale is left unchanged.
        try
        {
            float tempHeight = Screen.height;
            float tempWidth = Screen.width;
            float scalc = 1.7777778f / (tempWidth / tempHeight);
            trans.localScale = new Vector3(1, trans.localScale.y * scalc, 1);
        }
        catch(Exception)
        {

        }
        
    }

    /// <summary>
    /// When the screen is wider than the reference resolution, the scaler matches height (1);
    /// otherwise it matches width (0). Example: a 1920 by 1080 reference on a 2400 by 1080 screen
    /// compares 1.78 with 2.22, so height is matched. A null scaler is ignored.
    /// </summary>
    public static void AdpaterFullScreen(CanvasScaler scale)
    {
        if (scale != null)
        {
            float rate = scale.referenceResolution.x / scale.referenceResolution.y;
            float screenRate = UnityEngine.Screen.width * 1.0f / UnityEngine.Screen.height;
            if (rate < screenRate)
            {
                scale.matchWidthOrHeight = 1;
            }
            else
            {
                scale.matchWidthOrHeight = 0;
            }
        }
    }
    #endregion

}
