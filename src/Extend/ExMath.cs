/*
 * Integer helpers for keeping a value in an inclusive range and for reading or replacing one
 * decimal digit of a long, where site 0 is the units digit, 1 the tens, and so on.
 */
using System;

namespace TorsaRen.Extend
{
    /// <summary>
    /// 数学方面的扩展
    /// </summary>
    public static class ExMath
    {
        /// <summary>
        /// 将一个数值限制在某个范围内，超过最大或最小值时取默认值
        /// </summary>
        /// <param name="Value">要限制的值</param>
        /// <param name="Min">最小值</param>
        /// <param name="Max">最大值</param>
        /// <param name="Default">默认值</param>
        /// <returns>返回限制后的值</returns>
        public static int Bound(int Value, int Min, int Max, int Default)
        {
            // An out-of-range value is replaced by Default, not clamped: Bound(15, 0, 10, -1)
            // returns -1. If Min exceeds Max, every value returns Default.
            if (Value >= Min && Value <= Max)
            {
                return Value;
            }
            else
            {
                return Default;
            }
        }
        /// <summary>
        /// 将一个数值限制在某个范围内，超过最大或最小值时取最大或最小值
        /// </summary>
        /// <param name="Value">要限制的值</param>
        /// <param name="Min">最小值</param>
        /// <param name="Max">最大值</param>
        /// <returns>返回限制后的值</returns>
        public static int Bound(int Value, int Min, int Max)
        {
            // Min is tested first, so if Min exceeds Max, values below Min give Min and all others
            // give Max. Bound(15, 0, 10) returns 10.
            if (Value < Min)
            {
                return Min;
            }
            if (Value > Max)
            {
                return Max;
            }
            return Value;
        }
        /// <summary>
        /// 取一个整数的小数第m位上的数
        /// </summary>
        /// <param name="value">要取的值</param>
        /// <param name="site">位</param>
        /// <returns>对应位上的数，例如GetDecimalBit(12345, 1) = 4</returns>
        public static int GetDecimalBit(long value, int site)
        {
            if (site < 0 || site > 16)
            {
                throw new Exception("sit必须在0--16间");
            }
            long b = 1;
            for (int i = 0; i < site; i++)
            {
                b = b * 10;
            }
            // b is 10 to the power site. For 12345 with site 1, b is 10, 12345 % 100 is 45, and 45
            // / 10 is 4; negative values give negative digits, because % keeps the sign.
            return (int)(value % (b * 10) / b);
        }
        /// <summary>
        /// 取一个整数的小数第m位上设置值，
        /// </summary>
        /// <param name="value">要取的值</param>
        /// <param name="site">位</param>
        /// <param name="bitValue">0~9的数字</param>
        /// <returns>例如SetDecimalBit(12345, 1, 3) = 12335</returns>
        public static long SetDecimalBit(long value, int site, int bitValue)
        {
            if (site < 0 || site > 16)
            {
                throw new Exception("sit必须在0--16间");
            }
            if (bitValue < 0 || bitValue > 9)
            {
                throw new Exception("bitValue必须在0--9");
            }

            long b = 1;
            for (int i = 0; i < site; i++)
            {
                b = b * 10;
            }
            // Keeps the digits above site, puts bitValue at site and keeps the digits below:
            // 12345, site 1, 3 gives 12300 + 30 + 5 = 12335.
            return value / (b * 10) * (b * 10) + bitValue * b + value % b;
        }
    }
}
