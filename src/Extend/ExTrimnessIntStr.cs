using System;
using TorsaRen.Extend.Extend;

namespace TorsaRen.Extend
{
    /// <summary>
    /// 类型转换处理类
    /// </summary>
    public static class ExTrimnessIntStr
    {
        /// <summary>
        /// Each width fits the longest text of its type including the minus sign, e.g. "-32768" is
        /// 6 characters and "-2147483648" is 11.
        /// </summary>
        private const int cInt16StrLength = 6;
        private const int cInt32StrLength = 11;
        private const int cInt64StrLength = 20;

        /// <summary>
        /// 获取 Int16 格式化字符串的长度
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static int Length(this Int16 value)
        {
            return cInt16StrLength;
        }

        /// <summary>
        /// 获取 Int32 格式化字符串的长度
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static int Length(Int32 value)
        {
            return cInt32StrLength;
        }

        /// <summary>
        /// 获取 Int64 格式化字符串的长度
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static int Length(Int64 value)
        {
            return cInt64StrLength;
        }

        /// <summary>
        /// 将指定的数值转换为格式化字符串
        /// </summary>
        /// <param name="value"></param>
        /// <param name="fillZero">true 对数值进行 '0' 填充，长度 6 位（负数含符号）</param>
        /// <returns></returns>
        public static string ToString(Int16 value, bool fillZero)
        {
            // With fillZero, a negative number puts its sign in front and fills only the remaining
            // width, so the result stays 6 characters, e.g. -5 is passed on as "5" with width 5.
            if (fillZero)
            {
                if (value >= 0)
                {
                    return ExString.ToUniformString(value.ToString(), cInt16StrLength, '0');
                }
                else
                {
                    // For Int16, -value is computed as int, so -32768 becomes 32768 without
                    // wrapping.
                    return "-" + ExString.ToUniformString((-value).ToString(), cInt16StrLength - 1, '0');
                }
            }
            else
            {
                // Without fillZero, the sign stays part of the text and the fill character is a
                // space.
                return ExString.ToUniformString(value.ToString(), cInt16StrLength, ' ');
            }
        }

        /// <summary>
        /// 将指定的数值转换为格式化字符串
        /// </summary>
        /// <param name="value"></param>
        /// <param name="fillZero">true 对数值进行 '0' 填充，长度 11 位（负数含符号）</param>
        /// <returns></returns>
        public static string ToString(Int32 value, bool fillZero)
        {
            if (fillZero)
            {
                if (value >= 0)
                {
                    return ExString.ToUniformString(value.ToString(), cInt32StrLength, '0');
                }
                else
                {
                    return "-" + ExString.ToUniformString((-value).ToString(), cInt32StrLength - 1, '0');
                }
            }
            else
            {
                return ExString.ToUniformString(value.ToString(), cInt32StrLength, ' ');
            }
        }

        /// <summary>
        /// 将指定的数值转换为格式化字符串
        /// </summary>
        /// <param name="value"></param>
        /// <param name="fillZero">true 对数值进行 '0' 填充，长度 20 位（负数含符号）</param>
        /// <returns></returns>
        public static string ToString(Int64 value, bool fillZero)
        {
            if (fillZero)
            {
                if (value >= 0)
                {
                    return ExString.ToUniformString(value.ToString(), cInt64StrLength, '0');
                }
                else
                {
                    return "-" + ExString.ToUniformString((-value).ToString(), cInt64StrLength - 1, '0');
                }
            }
            else
            {
                return ExString.ToUniformString(value.ToString(), cInt64StrLength, ' ');
            }
        }

        /// <summary>
        /// 将指定的数值转换为格式化字符串
        /// </summary>
        /// <param name="value"></param>
        /// <returns>不填充字符串</returns>
        public static string ToString(Int16 value)
        {
            return ToString(value, false);
        }

        /// <summary>
        /// 将指定的数值转换为格式化字符串
        /// </summary>
        /// <param name="value"></param>
        /// <returns>不填充字符串</returns>
        public static string ToString(Int32 value)
        {
            return ToString(value, false);
        }

        /// <summary>
        /// 将指定的数值转换为格式化字符串
        /// </summary>
        /// <param name="value"></param>
        /// <returns>不填充字符串</returns>
        public static string ToString(Int64 value)
        {
            return ToString(value, false);
        }

        /// <summary>
        /// 将指定的字符串转换为数值
        /// </summary>
        /// <param name="strValue"></param>
        /// <returns></returns>
        public static Int16 ToInt16(string strValue)
        {
            return Convert.ToInt16(strValue.Trim());
        }

        /// <summary>
        /// 将指定的字符串转换为数值
        /// </summary>
        /// <param name="strValue"></param>
        /// <returns></returns>
        public static Int32 ToInt32(string strValue)
        {
            return Convert.ToInt32(strValue.Trim());
        }

        /// <summary>
        /// 将指定的字符串转换为数值
        /// </summary>
        /// <param name="strValue"></param>
        /// <returns></returns>
        public static Int64 ToInt64(string strValue)
        {
            return Convert.ToInt64(strValue.Trim());
        }

        /// <summary>
        /// 将指定的字符串转换为数值，失败时返回默认值
        /// </summary>
        /// <param name="strValue"></param>
        /// <returns></returns>
        public static Int16 TryToInt16(this string strValue, Int16 defaultValue)
        {
            return ExConvert.TryToInt16(strValue.Trim(), defaultValue);
        }

        /// <summary>
        /// 将指定的字符串转换为数值，失败时返回默认值
        /// </summary>
        /// <param name="strValue"></param>
        /// <returns></returns>
        public static Int32 TryToInt32(this string strValue, Int32 defaultValue)
        {
            return ExConvert.TryToInt32(strValue.Trim(), defaultValue);
        }

        /// <summary>
        /// 将指定的字符串转换为数值，失败时返回默认值
        /// </summary>
        /// <param name="strValue"></param>
        /// <returns></returns>
        public static Int64 TryToInt64(this string strValue, Int64 defaultValue)
        {
            return ExConvert.TryToInt64(strValue.Trim(), defaultValue);
        }
    }
}
