/*
 * Converts primitive values, colors and strings to and from uppercase hexadecimal text, and parses
 * fixed-width hex fields taken from a longer string. Numbers go through BitConverter bytes. On
 * little-endian machines, the bytes are written in reverse order and read back from the end, so
 * the text always puts the most significant digit first. Strings become four hex digits for each
 * char. The methods that build strings share one StringBuilder and take a lock on it. GetHexLen
 * gives the field width that each TryCut method passes to ExString.Cut before parsing the piece,
 * and the method falls back to a caller default when parsing throws.
 */
using System;
using System.Collections.Generic;
using System.Text;
using TorsaRen.Extend.Collections;

namespace TorsaRen.Extend
{
    public static class ExConvertHex
    {
        /// <summary>
        /// int 4位(1个hex)转字符
        /// </summary>
        private const string Int4ToChar = "0123456789ABCDEF";

        /// <summary>
        /// 复用，线程安全
        /// </summary>
        private static StringBuilder TBuf = new StringBuilder();



        /// <summary>
        /// ????byte[] hex
        /// </summary>
        public static string ByteArrToHexStr(byte[] value)
        {
            // ByteArrToHexStr, GetHexStr(string) and HexStrToString all lock this same buffer, so
            // only one of them uses it at a time. The buffer is cleared before each use.
            lock (TBuf)
            {
                TBuf.Remove(0, TBuf.Length);

                int i;
                // For example, Int32 0x12345678 gives the bytes 78 56 34 12 on a little-endian
                // machine. Reading them from the end appends "12345678".
                if (BitConverter.IsLittleEndian)
                {
                    for (i = value.Length - 1; i >= 0; i--)
                    {
                        // Each byte becomes two digits: value/16 is the high nibble and value%16
                        // is the low one. For example, 171 gives 10 and 11, which is "AB".
                        TBuf.Append(Int4ToChar[value[i] / 16]);
                        TBuf.Append(Int4ToChar[value[i] % 16]);
                    }
                }
                else
                {
                    for (i = 0; i < value.Length; i++)
                    {
                        TBuf.Append(Int4ToChar[value[i] / 16]);
                        TBuf.Append(Int4ToChar[value[i] % 16]);
                    }
                }
                return TBuf.ToString();
            }
        }

        /// <summary>
        /// +hex数字char to byte
        /// </summary>
        private static byte HexCharToByte(char c)
        {
            // Input must be '0'–'9' or uppercase 'A'–'F', matching the digits written by
            // Int4ToChar. No check is made, so any other char gives a value outside 0–15 without
            // an error.
            return unchecked((byte)((c >= '0' && c <= '9') ? (c - '0') : (c - 'A' + 10)));
        }

        /// <summary>
        /// ??hex?byte[]
        /// </summary>
        private static byte[] HexStrToByteArr(string HexStr)
        {
            // Two digits make one byte, and an odd trailing digit is ignored.
            byte[] ret = new byte[HexStr.Length / 2];

            // On little-endian machines the first digit pair goes to the last byte. For example,
            // "1234" gives ret[1]=0x12 and ret[0]=0x34, and BitConverter reads these bytes back as
            // 0x1234.
            for (int i = 0; i < ret.Length; i++)
                ret[BitConverter.IsLittleEndian ? ret.Length - i - 1 : i] = (byte)(HexCharToByte(HexStr[i * 2]) * 16 + HexCharToByte(HexStr[i * 2 + 1]));

            return ret;
        }

        /// <summary>
        /// 以0右对齐，截取最高位补齐位数
        /// </summary>
        public static string UniformHexNumStr(string Value , Int16 Len)
        {
            // Left-pads with '0' and keeps the last Len characters. For example, "ABC" with Len 4
            // becomes "0ABC", and "123456" with Len 4 becomes "3456". A null Value becomes Len
            // zeros.
            if (Value == null || Value.Length != Len)
            {
                string ret = new string('0', Len) + Value;
                return ret.Substring(ret.Length - Len, Len);
            }
            else
                return Value;
        }

        /// <summary>
        /// string to hex str 2个字节（1个unicode 编码的1个char）转4位 hex
        /// </summary>
        public static string GetHexStr(this string value)
        {
            // A null or empty input is returned as it is, without taking the lock.
            if (string.IsNullOrEmpty(value))
            {
                return value;
            }

            lock (TBuf)
            {
                TBuf.Remove(0,TBuf.Length);

                int c;
                foreach (char obje in value)
                {
                    c = (int)obje;
                    // Each 16-bit char is split into four nibbles from high to low. For example,
                    // 'A' (0x41) becomes "0041".
                    TBuf.Append(Int4ToChar[(c & 0xf000) >> 12]);
                    TBuf.Append(Int4ToChar[(c & 0xf00) >> 8]);
                    TBuf.Append(Int4ToChar[(c & 0xf0) >> 4]);
                    TBuf.Append(Int4ToChar[c & 0xf]);
                }
                return TBuf.ToString();
            }
        }

        /// <summary>
        /// hex to string，hex长度：4的倍数
        /// </summary>
        public static string HexStrToString(this string HexStr)
        {
            if (string.IsNullOrEmpty(HexStr))
            {
                return HexStr;
            }

            lock (TBuf)
            {
                TBuf.Remove(0, TBuf.Length);

                // Idx counts the digits read and ProCode builds up their value. Every fourth
                // digit, one char is emitted and ProCode is reset. For example, "00410042" gives
                // "AB". A trailing group of one to three digits is dropped.
                uint Idx = 0;
                uint ProCode = 0;
                foreach (char obj in HexStr)
                {
                    Idx++;
                    ProCode = ProCode << 4;
                    ProCode += ExConvertHex.HexCharToByte(obj);

                    if (Idx % 4 == 0)
                    {
                        TBuf.Append((char)ProCode);
                        ProCode = 0;
                    }
                }
                return TBuf.ToString();
            }
        }

        #region "Get HexStr"

        /// <summary>
        /// ???Color???，??ToArgb()
        /// </summary>
        /// <param name="value">?????</param>
        public static string GetHexStr(System.Drawing.Color value) { return GetHexStr(value.ToArgb()); }

        /// <summary>
        /// ???Boolean??hex
        /// </summary>
        public static string GetHexStr(bool value) { return ByteArrToHexStr(BitConverter.GetBytes(value)); }
        /// <summary>
        /// ???Char??hex
        /// </summary>
        public static string GetHexStr(char value) { return ByteArrToHexStr(BitConverter.GetBytes(value)); }
        /// <summary>
        /// ???Double??hex
        /// </summary>
        public static string GetHexStr(double value) { return ByteArrToHexStr(BitConverter.GetBytes(value)); }
        /// <summary>
        /// ???Single??hex
        /// </summary>
        public static string GetHexStr(float value) { return ByteArrToHexStr(BitConverter.GetBytes(value)); }
        /// <summary>
        /// ???int16??hex
        /// </summary>
        public static string GetHexStr(Int16 value) { return ByteArrToHexStr(BitConverter.GetBytes(value)); }
        /// <summary>
        /// ???int32??hex
        /// </summary>
        public static string GetHexStr(this Int32 value) { return ByteArrToHexStr(BitConverter.GetBytes(value)); }
        /// <summary>
        /// ???int64??hex
        /// </summary>
        public static string GetHexStr(Int64 value) { return ByteArrToHexStr(BitConverter.GetBytes(value)); }
        /// <summary>
        /// ???uint16??hex
        /// </summary>
        public static string GetHexStr(UInt16 value) { return ByteArrToHexStr(BitConverter.GetBytes(value)); }
        /// <summary>
        /// ???uint32??hex
        /// </summary>
        /// <returns>hex</returns>
        public static string GetHexStr(UInt32 value) { return ByteArrToHexStr(BitConverter.GetBytes(value)); }
        /// <summary>
        /// ???uint64??hex
        /// </summary>
        public static string GetHexStr(UInt64 value) { return ByteArrToHexStr(BitConverter.GetBytes(value)); }

        #endregion

        #region "HexStr To"

        /// <summary>
        /// hex??Color
        /// </summary>
        /// <param name="HexStr">hex str</param>
        /// <returns>color</returns>
        public static System.Drawing.Color HexStrToColor(string HexStr)
        {
            // There is no padding here. The text must hold at least 8 digits, because ToInt32
            // needs 4 bytes, and the result is read as an ARGB value.
            int value = BitConverter.ToInt32(HexStrToByteArr(HexStr), 0);
            return System.Drawing.Color.FromArgb(value);
        }

        /// <summary>
        /// hex??boolean
        /// </summary>
        /// <param name="HexStr">hex str</param>
        /// <returns>boolean</returns>
        public static bool HexStrToBoolean(string HexStr) { return BitConverter.ToBoolean(HexStrToByteArr(HexStr), 0); }

        /// <summary>
        /// hex??char
        /// </summary>
        /// <param name="HexStr">hex str</param>
        /// <returns>char</returns>
        public static char HexStrToChar(string HexStr) { return BitConverter.ToChar(HexStrToByteArr(HexStr), 0); }

        /// <summary>
        /// hex??double
        /// </summary>
        /// <param name="HexStr">hex str</param>
        /// <returns>double</returns>
        public static double HexStrToDouble(string HexStr) { return BitConverter.ToDouble(HexStrToByteArr(HexStr), 0); }

        /// <summary>
        /// hex??float
        /// </summary>
        /// <param name="HexStr">hex str</param>
        /// <returns>float</returns>
        public static float HexStrToFloat(string HexStr) { return BitConverter.ToSingle(HexStrToByteArr(HexStr), 0); }

        /// <summary>
        /// hex??int16
        /// </summary>
        /// <param name="HexStr">hex str</param>
        /// <returns>int16</returns>
        public static Int16 HexStrToInt16(string HexStr)
        {
            // The text is padded or trimmed to exactly 4 digits, or 2 bytes. For example, "FF"
            // becomes "00FF", which is 255, and "FFFF" gives -1.
            HexStr = UniformHexNumStr(HexStr, 4);

            return BitConverter.ToInt16(HexStrToByteArr(HexStr), 0);
        }

        /// <summary>
        /// hex??int32
        /// </summary>
        /// <param name="HexStr">hex str</param>
        /// <returns>int32</returns>
        public static Int32 HexStrToInt32(string HexStr)
        {
            // The text is padded or trimmed to 8 digits, so it always fills the 4 bytes that
            // ToInt32 reads.
            HexStr = UniformHexNumStr(HexStr,8);

            return BitConverter.ToInt32(HexStrToByteArr(HexStr), 0);
        }

        /// <summary>
        /// hex??int64
        /// </summary>
        /// <param name="HexStr">hex str</param>
        /// <returns>int64</returns>
        public static Int64 HexStrToInt64(string HexStr)
        {
            // The text is padded or trimmed to 16 digits, or 8 bytes. Higher digits beyond 16 are
            // dropped.
            HexStr = UniformHexNumStr(HexStr, 16);
            return BitConverter.ToInt64(HexStrToByteArr(HexStr), 0);
        }

        /// <summary>
        /// hex??uint16
        /// </summary>
        /// <param name="HexStr">hex str</param>
        /// <returns>uint16</returns>
        public static UInt16 HexStrToUInt16(string HexStr)
        {
            // The same 4-digit rule as Int16, so "FFFF" gives 65535 here.
            HexStr = UniformHexNumStr(HexStr, 4);

            return BitConverter.ToUInt16(HexStrToByteArr(HexStr), 0);
        }

        /// <summary>
        /// hex??uint32
        /// </summary>
        /// <param name="HexStr">hex str</param>
        /// <returns>uint32</returns>
        public static UInt32 HexStrToUInt32(string HexStr)
        {
            // The text is padded or trimmed to 8 digits before conversion.
            HexStr = UniformHexNumStr(HexStr, 8);

            return BitConverter.ToUInt32(HexStrToByteArr(HexStr), 0);
        }

        /// <summary>
        /// hex??uint64
        /// </summary>
        /// <param name="HexStr">hex str</param>
        /// <returns>uint64</returns>
        public static UInt64 HexStrToUInt64(string HexStr)
        {
            // The text is padded or trimmed to 16 digits before conversion.
            HexStr = UniformHexNumStr(HexStr, 16);

            return BitConverter.ToUInt64(HexStrToByteArr(HexStr), 0);
        }

        #endregion

        #region "Get Default Length"

        /// <summary>
        /// ???Color?????hex??
        /// </summary>
        public static int GetHexLen(System.Drawing.Color value) { return GetHexLen(0); }

        /// <summary>
        /// ???bool?????hex??
        /// </summary>
        public static int GetHexLen(bool value) { return 2; }
        /// <summary>
        /// ???char?????hex??
        /// </summary>
        public static int GetHexLen(char value) { return 4; }
        /// <summary>
        /// ???double?????hex??
        /// </summary>
        public static int GetHexLen(double value) { return 16; }
        /// <summary>
        /// ???float?????hex??
        /// </summary>
        public static int GetHexLen(float value) { return 8; }
        /// <summary>
        /// ???int16?????hex??
        /// </summary>
        public static int GetHexLen(Int16 value) { return 4; }
        /// <summary>
        /// ???int32?????hex??
        /// </summary>
        public static int GetHexLen(this Int32 value) { return 8; }
        /// <summary>
        /// ???int64?????hex??
        /// </summary>
        public static int GetHexLen(Int64 value) { return 16; }
        /// <summary>
        /// ???uint16?????hex??
        /// </summary>
        public static int GetHexLen(UInt16 value) { return 4; }
        /// <summary>
        /// ???uint32?????hex??
        /// </summary>
        public static int GetHexLen(UInt32 value) { return 8; }
        /// <summary>
        /// ???uint64?????hex??
        /// </summary>
        public static int GetHexLen(UInt64 value) { return 16; }

        /// <summary>
        /// ???String?????hex??(?16??)
        /// </summary>
        public static int GetHexLen(string value)
        {
            // A null string takes up no hex width.
            if (value == null)
                return 0;

            // Each char takes four digits, which matches what GetHexStr(string) produces.
            return value.Length * 4;
        }

        #endregion

        #region "Try Cut"

        /// <summary>
        /// ?hex?????????????string?Color
        /// </summary>
        /// <param name="HexStr">hex</param>
        /// <param name="Default">??????</param>
        /// <returns>???color</returns>
        public static System.Drawing.Color TryCutColor(ref string HexStr, System.Drawing.Color Default)
        {
            // The Color width comes from GetHexLen(Color), which gives the Int32 width of 8
            // digits. Cut is called outside the try, so an exception from it reaches the caller,
            // and only parse failures return Default.
            string str = ExString.Cut(ref HexStr, ExConvertHex.GetHexLen(Default));
            try
            {
                return ExConvertHex.HexStrToColor(str);
            }
            catch
            {
                // Any exception while parsing, such as a piece that is too short, returns Default.
                return Default;
            }
        }

        /// <summary>
        /// ?hex?????????????string?boolean
        /// </summary>
        /// <param name="HexStr">hex</param>
        /// <param name="Default">??????</param>
        /// <returns>???boolean</returns>
        public static bool TryCutBoolean(ref string HexStr, bool Default)
        {
            // The field is 2 digits, or one byte. BitConverter.ToBoolean gives true for any byte
            // that is not zero.
            string str = ExString.Cut(ref HexStr, ExConvertHex.GetHexLen(Default));
            try
            {
                return ExConvertHex.HexStrToBoolean(str);
            }
            catch
            {
                return Default;
            }
        }

        /// <summary>
        /// ?hex?????????????string?Char
        /// </summary>
        /// <param name="HexStr">hex</param>
        /// <param name="Default">??????</param>
        /// <returns>???char</returns>
        public static char TryCutChar(ref string HexStr, char Default)
        {
            // The field is 4 digits. The piece is not padded, so fewer than 4 digits throws and
            // Default is returned.
            string str = ExString.Cut(ref HexStr, ExConvertHex.GetHexLen(Default));
            try
            {
                return ExConvertHex.HexStrToChar(str);
            }
            catch
            {
                return Default;
            }
        }

        /// <summary>
        /// ?hex?????????????string?Double
        /// </summary>
        /// <param name="HexStr">hex</param>
        /// <param name="Default">??????</param>
        /// <returns>???double</returns>
        public static double TryCutDouble(ref string HexStr, double Default)
        {
            string str = ExString.Cut(ref HexStr, ExConvertHex.GetHexLen(Default));
            try
            {
                return ExConvertHex.HexStrToDouble(str);
            }
            catch
            {
                return Default;
            }
        }

        /// <summary>
        /// ?hex?????????????string?float
        /// </summary>
        /// <param name="HexStr">hex</param>
        /// <param name="Default">??????</param>
        /// <returns>???float</returns>
        public static float TryCutFloat(ref string HexStr, float Default)
        {
            // The field is 8 digits. A shorter piece fails in ToSingle and Default is returned.
            string str = ExString.Cut(ref HexStr, ExConvertHex.GetHexLen(Default));
            try
            {
                return ExConvertHex.HexStrToFloat(str);
            }
            catch
            {
                return Default;
            }
        }

        /// <summary>
        /// ?hex?????????????string?Int16
        /// </summary>
        /// <param name="HexStr">hex</param>
        /// <param name="Default">??????</param>
        /// <returns>???Int16</returns>
        public static Int16 TryCutInt16(ref string HexStr, Int16 Default)
        {
            // HexStrToInt16 pads the piece, so a short or null piece parses as a smaller number,
            // or as 0 for null, rather than falling back to Default.
            string str = ExString.Cut(ref HexStr, ExConvertHex.GetHexLen(Default));
            try
            {
                return ExConvertHex.HexStrToInt16(str);
            }
            catch
            {
                return Default;
            }
        }

        /// <summary>
        /// ?hex?????????????string?32
        /// </summary>
        /// <param name="HexStr">hex</param>
        /// <param name="Default">??????</param>
        /// <returns>???Int32</returns>
        public static Int32 TryCutInt32(ref string HexStr, Int32 Default)
        {
            // The field is 8 digits. As with Int16, padding means a short piece still gives a
            // number.
            string str = ExString.Cut(ref HexStr, ExConvertHex.GetHexLen(Default));
            try
            {
                return ExConvertHex.HexStrToInt32(str);
            }
            catch
            {
                return Default;
            }
        }

        /// <summary>
        /// ?hex?????????????string?Int64
        /// </summary>
        /// <param name="HexStr">hex</param>
        /// <param name="Default">??????</param>
        /// <returns>???Int64</returns>
        public static Int64 TryCutInt64(ref string HexStr, Int64 Default)
        {
            // The field is 16 digits, and a short piece is padded rather than rejected.
            string str = ExString.Cut(ref HexStr, ExConvertHex.GetHexLen(Default));
            try
            {
                return ExConvertHex.HexStrToInt64(str);
            }
            catch
            {
                return Default;
            }
        }

        /// <summary>
        /// ?hex?????????????string?uInt16
        /// </summary>
        /// <param name="HexStr">hex</param>
        /// <param name="Default">??????</param>
        /// <returns>???uInt16</returns>
        public static UInt16 TryCutUInt16(ref string HexStr, UInt16 Default)
        {
            // The field is 4 digits, and a short piece is padded rather than rejected.
            string str = ExString.Cut(ref HexStr, ExConvertHex.GetHexLen(Default));
            try
            {
                return ExConvertHex.HexStrToUInt16(str);
            }
            catch
            {
                return Default;
            }
        }

        /// <summary>
        /// ?hex?????????????string?UInt32
        /// </summary>
        /// <param name="HexStr">hex</param>
        /// <param name="Default">??????</param>
        /// <returns>???UInt32</returns>
        public static UInt32 TryCutUInt32(ref string HexStr, UInt32 Default)
        {
            // The field is 8 digits, and a short piece is padded rather than rejected.
            string str = ExString.Cut(ref HexStr, ExConvertHex.GetHexLen(Default));
            try
            {
                return ExConvertHex.HexStrToUInt32(str);
            }
            catch
            {
                return Default;
            }
        }

        /// <summary>
        /// /?hex?????????????string?uint64
        /// </summary>
        /// <param name="HexStr">hex</param>
        /// <param name="Default">??????</param>
        /// <returns>???uint64</returns>
        public static UInt64 TryCutUInt64(ref string HexStr, UInt64 Default)
        {
            // The field is 16 digits, and a short piece is padded rather than rejected.
            string str = ExString.Cut(ref HexStr, ExConvertHex.GetHexLen(Default));
            try
            {
                return ExConvertHex.HexStrToUInt64(str);
            }
            catch
            {
                return Default;
            }
        }

        #endregion

    }
}
