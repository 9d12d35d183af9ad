/*
 * Gathers stateless game helpers behind a singleton instance. These are lookups between area
 * indices and animal and color pairs, fixed remapping tables for numbers and positions, a random
 * T_SC_Result builder, vector projection, and byte and int conversion. It also has text dumps of
 * network result structures for debugging. The switch-based lookups log an error and return a
 * fallback value on input outside their tables rather than throwing. The Print overloads build on
 * one another: the result and station dumps call the THistory overload for each history entry and
 * format their arrays through HNNetToolKit.
 */
using UnityEngine;
using System;
using System.Text;
using Tools;
namespace Forest
{
    public class Toolkit : HNSingleton<Toolkit>
    {
        /// <summary>
        /// Converts degrees to radians by multiplying by π/180; for example 180 gives π and 90
        /// gives about 1.5708.
        /// </summary>
        public float AngleToRadian(float ang)
        {
            return ang * Mathf.PI / 180.0f;
        }

        /// <summary>
        /// Maps a ColorType to a Unity color; none shows as gray, and any value outside the four
        /// listed cases logs an error and falls back to white.
        /// </summary>
        public Color TypeToColor(ColorType c)
        {
            Color color = Color.white;
            switch (c)
            {
                case ColorType.none:
                    color = Color.gray;
                    break;
                case ColorType.red:
                    color = Color.red;
                    break;
                case ColorType.yellow:
                    color = Color.yellow;
                    break;
                case ColorType.green:
                    color = Color.green;
                    break;
                default:
                    Debug.LogError("no find type->" + c.ToString());
                    color = Color.white;
                    break;
            }
            return color;
        }
        /// <summary>
        /// Splits the twelve area indices into blocks of three per animal: 0–2 lion, 3–5 panda, 6–8
        /// monkey, 9–11 rabbit, so area 7 gives monkey. Anything else, negatives included, logs an
        /// error and returns Animal.none.
        /// </summary>
        public Animal GetResultAnimal(int area)
        {
            switch (area)
            {
                case 0:
                case 1:
                case 2:
                    return Animal.lion;
                case 3:
                case 4:
                case 5:
                    return Animal.panda;
                case 6:
                case 7:
                case 8:
                    return Animal.monkey;
                case 9:
                case 10:
                case 11:
                    return Animal.rabbit;
            }
            Debug.LogError("no find animal:" + area);
            return Animal.none;
        }
        /// <summary>
        /// Cycles colors with period three across the same twelve areas: area mod 3 of 0 is red, 1
        /// is yellow, 2 is green, so area 7 gives yellow. With GetResultAnimal this gives each area
        /// one animal and color pair. Out-of-range areas log an error and return ColorType.none.
        /// </summary>
        public ColorType GetResultColor(int area)
        {
            switch (area)
            {
                case 0:
                case 3:
                case 6:
                case 9:
                    return ColorType.red;
                case 1:
                case 4:
                case 7:
                case 10:
                    return ColorType.yellow;
                case 2:
                case 5:
                case 8:
                case 11:
                    return ColorType.green;
            }
            Debug.LogError("no find color:" + area);
            return ColorType.none;
        }
        /// <summary>
        /// Builds an area code from an animal and a color in its own order: rabbit 0–2, monkey 3–5,
        /// panda 6–8, lion 9–11, with red, green, yellow inside each block. For example, monkey
        /// plus green gives 4. GetResultAnimal and GetResultColor order areas differently, and
        /// there area 4 reads as panda and yellow.
        /// </summary>
        public int ToAreaCode(Animal animal, ColorType colortype)
        {
            // Stays -1 when the animal or color matches no case, such as Animal.none or
            // ColorType.none; unlike the other lookups, nothing is logged.
            int temp = -1;
            switch (animal)
            {
                case Animal.rabbit:
                    switch (colortype)
                    {
                        case ColorType.red:
                            temp = 0;
                            break;
                        case ColorType.green:
                            temp = 1;
                            break;
                        case ColorType.yellow:
                            temp = 2;
                            break;
                    }
                    break;
                case Animal.monkey:
                    switch (colortype)
                    {
                        case ColorType.red:
                            temp = 3;
                            break;
                        case ColorType.green:
                            temp = 4;
                            break;
                        case ColorType.yellow:
                            temp = 5;
                            break;
                    }
                    break;
                case Animal.panda:
                    switch (colortype)
                    {
                        case ColorType.red:
                            temp = 6;
                            break;
                        case ColorType.green:
                            temp = 7;
                            break;
                        case ColorType.yellow:
                            temp = 8;
                            break;
                    }
                    break;
                case Animal.lion:
                    switch (colortype)
                    {
                        case ColorType.red:
                            temp = 9;
                            break;
                        case ColorType.green:
                            temp = 10;
                            break;
                        case ColorType.yellow:
                            temp = 11;
                            break;
                    }
                    break;

            }

            return temp;
        }


        /// <summary>
        /// Remaps a number 1–11 through a fixed table: 1 gives 0, 2 gives 22, then results fall by
        /// two or three per step, down to 11 giving 2. Any other number logs an error and returns
        /// 1.
        /// </summary>
        public int NumToPosition(int Num)
        {
            int temp = 1;
            switch (Num)
            {
                case 1:
                    temp = 0;
                    break;
                case 2:
                    temp = 22;
                    break;

                case 3:
                    temp = 20;
                    break;
                case 4:
                    temp = 18;
                    break;
                case 5:
                    temp = 15;
                    break;
                case 6:
                    temp = 13;
                    break;
                case 7:
                    temp = 11;
                    break;
                case 8:
                    temp = 9;
                    break;
                case 9:
                    temp = 7;
                    break;
                case 10:
                    temp = 4;
                    break;
                case 11:
                    temp = 2;
                    break;
                default:
                    Debug.LogError("no find num:" + Num);
                    temp = 1;
                    break;
            }
            return temp;
        }

        /// <summary>
        /// Maps a position 0–23 through a fixed table. Positions 0–6 and 18–23 come back unchanged,
        /// 7–11 move up twelve to 19–23, and 12–17 move down twelve to 0–5. So 9 gives 21 and 14
        /// gives 2. Out-of-range input logs an error and returns 0.
        /// </summary>
        public int GetOppositePosition(int position)
        {
            int temp = 0;
            switch (position)
            {
                case 0:
                case 1:
                case 2:
                case 3:
                case 4:
                case 5:
                case 6:
                    temp = position;
                    break;
                case 7:
                    temp = 19;
                    break;
                case 8:
                    temp = 20;
                    break;
                case 9:
                    temp = 21;
                    break;
                case 10:
                    temp = 22;
                    break;
                case 11:
                    temp = 23;
                    break;
                case 12:
                    temp = 0;
                    break;
                case 13:
                    temp = 1;
                    break;
                case 14:
                    temp = 2;
                    break;
                case 15:
                    temp = 3;
                    break;
                case 16:
                    temp = 4;
                    break;
                case 17:
                    temp = 5;
                    break;
                case 18:
                    temp = 18;
                    break;
                case 19:
                case 20:
                case 21:
                case 22:
                case 23:
                    temp = position;
                    break;

                default:
                    Debug.LogError("no find position:" + position);
                    break;
            }
            return temp;
        }
        /// <summary>
        /// Fills a new T_SC_Result with random values: step type 1, a result count, per-result
        /// finger and stop values, and a set of win areas.
        /// </summary>
        public T_SC_Result GeneralResult()
        {
            System.Random rand = new System.Random();
            T_SC_Result result = new T_SC_Result();

            result.bySetpType = 1;
            // rand.Next(10) returns 0–9, so the count is 1–10. The loop below writes that many
            // entries of byFinger and byStopRunAinamalNum, each in 0–23.
            result.byResultNum = (byte)(rand.Next(10) + 1);
            for (int i = 0; i < result.byResultNum; i++)
            {
                result.byFinger[i] = (byte)rand.Next(24);
                result.byStopRunAinamalNum[i] = (byte)rand.Next(24);
            }
            // Next's upper bound is exclusive, giving 0 to byResultNum − 1 win areas, so a result
            // count of 1 always yields zero win areas.
            result.ByWinAreaNum = (byte)rand.Next(result.byResultNum);

            for (int i = 0; i < result.ByWinAreaNum; i++)
            {
                // Each win area is 1–11 because Next(11) returns 0–10.
                result.bywinArea[i] = (byte)(rand.Next(11) + 1);
            }
            return result;
        }
        /// <summary>
        /// Widens a byte to int; every byte value 0–255 fits.
        /// </summary>
        public int ByteToInt(byte b)
        {
            return Convert.ToInt32(b);
        }
        /// <summary>
        /// Convert.ToByte throws OverflowException for values below 0 or above 255 instead of
        /// wrapping as a plain (byte) cast would.
        /// </summary>
        public byte IntToByte(int i)
        {
            return Convert.ToByte(i);
        }

        /// <summary>
        /// Projects u onto v as (u·v / |v|²)·v, the part of u along v's direction. For u = (3, 4,
        /// 0) and v = (2, 0, 0), the dot is 6 and |v|² is 4, giving (3, 0, 0). A zero v divides
        /// zero by zero and yields NaN components.
        /// </summary>
        public Vector3 shadowVector(Vector3 u, Vector3 v)
        {
            Vector3 shadowv = Vector3.Dot(u, v) / v.sqrMagnitude * v;

            return shadowv;
        }
        /// <summary>
        /// Same projection for 2D vectors, with the same NaN result when v is zero.
        /// </summary>
        public Vector2 shadowVector(Vector2 u, Vector2 v)
        {
            Vector2 shadowv = Vector2.Dot(u, v) / v.sqrMagnitude * v;

            return shadowv;
        }

        /// <summary>
        /// Renders a T_SC_Result as multi-line text. Scalar fields come first, then each byte array
        /// formatted by HNNetToolKit under its own header, then one line per history entry through
        /// the THistory overload.
        /// </summary>
        public string Print(T_SC_Result result)
        {
            StringBuilder strbuilder = new StringBuilder();
            strbuilder.AppendLine("-----------T_SC_Result---------------");
            strbuilder.AppendLine("bySetpType:" + result.bySetpType);
            strbuilder.AppendLine("byResultNum:" + result.byResultNum);
            strbuilder.AppendLine("bySelectNum:" + result.bySelectNum);
            strbuilder.AppendLine("byMultiple:" + result.byMultiple);
            strbuilder.AppendLine("ByWinAreaNum:" + result.ByWinAreaNum);
            strbuilder.AppendLine("byHistoryLen:" + result.byHistoryLen);
            strbuilder.AppendLine("-----------------byfirstAnimal--------------------");
            strbuilder.AppendLine(HNNetToolKit.Instance.Print<byte>(result.byfirstAnimal));
            strbuilder.AppendLine("-----------------byStopRunAinamalNum--------------------");
            strbuilder.AppendLine(HNNetToolKit.Instance.Print<byte>(result.byStopRunAinamalNum));
            strbuilder.AppendLine("-----------------byFinger--------------------");
            strbuilder.AppendLine(HNNetToolKit.Instance.Print<byte>(result.byFinger));
            strbuilder.AppendLine("-----------------bywinArea--------------------");
            strbuilder.AppendLine(HNNetToolKit.Instance.Print<byte>(result.bywinArea));
            strbuilder.AppendLine("--------------THistory-----------------");
            // Reads tHistory.Length directly, so a null tHistory throws here.
            for (int i = 0; i < result.tHistory.Length; i++)
            {
                THistory th = result.tHistory[i];
                strbuilder.AppendLine(Print(th));
            }
            strbuilder.AppendLine("-----------------byResultAnimal--------------------");
            strbuilder.AppendLine(HNNetToolKit.Instance.Print<byte>(result.byResultAnimal));
            strbuilder.AppendLine("-----------------byResultColor--------------------");
            strbuilder.AppendLine(HNNetToolKit.Instance.Print<byte>(result.byResultColor));
            return strbuilder.ToString();
        }

        /// <summary>
        /// Formats one history entry on a single line as bracketed name:value pairs ending in "],",
        /// so consecutive entries read like a list.
        /// </summary>
        public string Print(THistory th)
        {
            StringBuilder strbuilder = new StringBuilder();
            strbuilder.Append("[");
            strbuilder.Append("byChildStep:").Append(th.byChildStep).Append(",");
            strbuilder.Append("byHistoryPic:").Append(th.byHistoryPic).Append(",");
            strbuilder.Append("byMultiple:").Append(th.byMultiple).Append(",");
            strbuilder.Append("],");

            return strbuilder.ToString();
        }


        /// <summary>
        /// Dumps a T_SC_GameFinishResult between Begin and End markers: the color and animal
        /// arrays, then the point and money fields. The leading blank line separates it from
        /// earlier log text.
        /// </summary>
        public string Print(T_SC_GameFinishResult result)
        {
            StringBuilder strbuilder = new StringBuilder();
            strbuilder.AppendLine();
            strbuilder.AppendLine("---------------T_SC_GameFinishResult-----------------------Begin:");
            strbuilder.AppendLine("-----------------byColor--------------------");
            strbuilder.AppendLine(HNNetToolKit.Instance.Print<byte>(result.byColor));
            strbuilder.AppendLine("-----------------byAnimal--------------------");
            strbuilder.AppendLine(HNNetToolKit.Instance.Print<byte>(result.byAnimal));
            strbuilder.AppendLine("Point:" + result.Point);
            strbuilder.AppendLine("i64dNoteMoney:" + result.i64dNoteMoney);
            strbuilder.AppendLine("i64dWinMoney:" + result.i64dWinMoney);
            strbuilder.AppendLine("iOwerNote:" + result.iOwerNote);
            strbuilder.AppendLine("iOwerMoney:" + result.iOwerMoney);
            strbuilder.AppendLine("---------------T_SC_GameFinishResult-----------------------End:");
            return strbuilder.ToString();
        }


        /// <summary>
        /// Unlike the string-returning overloads, this sends each line to Print(string) and returns
        /// nothing.
        /// </summary>
        public void Print(T_Client_Result result)
        {     
            Print("---------------T_Client_Result-----------------------Begin:");
            Print("-----------------ColorOrder--------------------");
            HNNetToolKit.Instance.Print<byte>(result.ColorOrder);
            Print("-----------------AnimalOrder--------------------");
            HNNetToolKit.Instance.Print<byte>(result.AnimalOrder);
            Print("Index:" + result.Index);
            Print("FingerPosition:" + result.FingerPosition);
            Print("AnimalType:" + result.AnimalType);
            Print("ColorType:" + result.ColorType);
            Print("---------------T_Client_Result-----------------------End:");

        }
        
        /// <summary>
        /// Dumps the timing, limit and rate fields of a T_SC_GameStationBase, then the int and byte
        /// arrays inline after their labels, then each history entry via the THistory overload.
        /// </summary>
        public string Print(T_SC_GameStationBase basestation)
        {
            StringBuilder strbuilder = new StringBuilder();
            strbuilder.AppendLine();
            strbuilder.AppendLine("-----------T_SC_GameStationBase---------------");
            strbuilder.AppendLine("byBetTime:" + basestation.byBetTime);
            strbuilder.AppendLine("byBeginTime:" + basestation.byBeginTime);
            strbuilder.AppendLine("byPlayTime:" + basestation.byPlayTime);
            strbuilder.AppendLine("byRestTime:" + basestation.byRestTime);
            strbuilder.AppendLine("byWaitTime:" + basestation.byWaitTime);
            strbuilder.AppendLine("iAreaNoteLimit:" + basestation.iAreaNoteLimit);
            strbuilder.AppendLine("iRateBet:" + basestation.iRateBet);
            strbuilder.AppendLine("iRateMoney:" + basestation.iRateMoney);
            strbuilder.AppendLine("HistoryLength:" + basestation.HistoryLength);
            strbuilder.AppendLine("byRunRestTime:" + basestation.byRunRestTime);
            strbuilder.AppendLine("byRunRound:" + basestation.byRunRound);
            strbuilder.AppendLine("iNoteValue:" + HNNetToolKit.Instance.Print<int>(basestation.iNoteValue));
            strbuilder.AppendLine("iMultiplying:" + HNNetToolKit.Instance.Print<int>(basestation.iMultiplying));
            strbuilder.AppendLine("byColor:" + HNNetToolKit.Instance.Print<byte>(basestation.byColor));
            strbuilder.AppendLine("byAnimal:" + HNNetToolKit.Instance.Print<byte>(basestation.byAnimal));
            strbuilder.AppendLine("--------------THistory-----------------");
            for (int i = 0; i < basestation.tHistory.Length; i++)
            {
                THistory th = basestation.tHistory[i];
                strbuilder.AppendLine(Print(th));
            }
            strbuilder.AppendLine();
            return strbuilder.ToString();
        }

        public void Print(string str)
        {
        }
        /// <summary>
        /// Logs entry into a state-machine state using the state's ToString, passing this class and
        /// method name to HNLogger as tags.
        /// </summary>
        public void PrintEnterState(State<SystemControl> State)
        {
            HNLogger.Log("状态机进入状态：" + State.ToString(), "Toolkit", "PrintEnterState");
        }
    }
}
