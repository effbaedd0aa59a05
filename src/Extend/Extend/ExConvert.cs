using System;

namespace TorsaRen.Extend.Extend
{
    /// <summary>
    /// 类型转换，失败时返回默认值
    /// </summary>
    public static class ExConvert
    {
        public static Int16 TryToInt16(string value, Int16 defaultValue)
        {
            Int16 result;
            return Int16.TryParse(value, out result) ? result : defaultValue;
        }

        /// <summary>
        /// A null or DBNull value, or one that is no whole number in Int32's range, gives defaultValue.
        /// </summary>
        public static Int32 TryToInt32(this object value, Int32 defaultValue)
        {
            try
            {
                return value == null || value is DBNull ? defaultValue : Convert.ToInt32(value);
            }
            catch (Exception)
            {
                return defaultValue;
            }
        }

        public static Int64 TryToInt64(string value, Int64 defaultValue)
        {
            Int64 result;
            return Int64.TryParse(value, out result) ? result : defaultValue;
        }

        /// <summary>
        /// Whole numbers, enums, chars and booleans convert as Convert.ToUInt64 does; null,
        /// negative, fractional and other values give defaultValue.
        /// </summary>
        public static UInt64 TryToUInt64(object value, UInt64 defaultValue)
        {
            try
            {
                if ((value is float || value is double || value is decimal) && Convert.ToDecimal(value) % 1 != 0)
                {
                    return defaultValue;
                }
                return value == null ? defaultValue : Convert.ToUInt64(value);
            }
            catch (Exception)
            {
                return defaultValue;
            }
        }

        /// <summary>
        /// "0" and "false" (any case) are false, any other text true; null or empty gives defaultValue.
        /// </summary>
        public static bool TryToBoolean(this string value, bool defaultValue)
        {
            if (string.IsNullOrEmpty(value) || value.Trim() == "")
            {
                return defaultValue;
            }
            string s = value.Trim();
            return !(s == "0" || s.Equals("false", StringComparison.OrdinalIgnoreCase));
        }
    }
}
