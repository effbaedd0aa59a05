/*
 * Converts lists of primitive values to and from one concatenated hex string, delegating each
 * single item to ExConvertHex. The encoders call ExConvertHex.GetHexStr on each item in list order
 * and join the results with no separator. The decoders go the other way: they cut the string into
 * fixed-width chunks from the start and parse each chunk with the matching ExConvertHex method.
 * Because there are no separators, a decoder only recovers the list when every item was written
 * with exactly the chunk width it reads.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace TorsaRen.Extend {
    /// <summary>
    /// 列表扩展方法工具，一般方法用于串接
    /// </summary>
    public static class ExBuildListWithHexChar {
        /// <summary>
        /// 将列表项目转化为16进制的字符串连接形式
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static string GetHexStr(IList<bool> value) {
            // An empty list gives an empty string; a null list throws when the foreach starts.
            StringBuilder build = new StringBuilder();
            foreach (var item in value) {
                build.Append(ExConvertHex.GetHexStr(item));
            }
            return build.ToString();
        }

        public static string GetHexStr(IList<char> value) {
            StringBuilder build = new StringBuilder();
            foreach (var item in value) {
                build.Append(ExConvertHex.GetHexStr(item));
            }
            return build.ToString();
        }

        public static string GetHexStr(IList<double> value) {
            StringBuilder build = new StringBuilder();
            foreach (var itemValue in value) {
                double item = (double)itemValue;
                build.Append(ExConvertHex.GetHexStr(item));
            }
            return build.ToString();
        }

        public static string GetHexStr(IList<float> value) {
            StringBuilder build = new StringBuilder();
            foreach (var itemValue in value) {
                float item = (float)itemValue;
                build.Append(ExConvertHex.GetHexStr(item));
            }
            return build.ToString();
        }

        public static string GetHexStr(IList<short> value) {
            StringBuilder build = new StringBuilder();
            foreach (var item in value) {
                build.Append(ExConvertHex.GetHexStr(item));
            }
            return build.ToString();
        }

        public static string GetHexStr(IList<int> value) {
            StringBuilder build = new StringBuilder();
            foreach (var item in value) {
                build.Append(ExConvertHex.GetHexStr(item));
            }
            return build.ToString();
        }

        public static string GetHexStr(IList<long> value) {
            StringBuilder build = new StringBuilder();
            foreach (var item in value) {
                build.Append(ExConvertHex.GetHexStr(item));
            }
            return build.ToString();
        }

        public static string GetHexStr(IList<ushort> value) {
            StringBuilder build = new StringBuilder();
            foreach (var item in value) {
                build.Append(ExConvertHex.GetHexStr(item));
            }
            return build.ToString();
        }

        public static string GetHexStr(IList<uint> value) {
            StringBuilder build = new StringBuilder();
            foreach (var item in value) {
                build.Append(ExConvertHex.GetHexStr(item));
            }
            return build.ToString();
        }

        public static string GetHexStr(IList<ulong> value) {
            StringBuilder build = new StringBuilder();
            foreach (var item in value) {
                build.Append(ExConvertHex.GetHexStr(item));
            }
            return build.ToString();
        }

        public static IList<bool> HexStrToBooleanList(string HexStr) {
            IList<bool> list = new List<bool>();
            // Reads 2 characters per item. The loop stops once fewer than a full chunk remain, so
            // a trailing partial chunk is dropped without error; for example "0100A" gives two
            // items and ignores "A". An empty string gives an empty list, and a null string throws
            // on Length.
            for (int len = 0x02, i = 0; i + len <= HexStr.Length; i += len) {
                list.Add(ExConvertHex.HexStrToBoolean(HexStr.Substring(i, len)));
            }
            return list;
        }

        public static IList<char> HexStrToCharList(string HexStr) {
            IList<char> list = new List<char>();
            // Reads 4 characters per item; any leftover tail shorter than 4 is ignored.
            for (int len = 0x04, i = 0; i + len <= HexStr.Length; i += len) {
                list.Add(ExConvertHex.HexStrToChar(HexStr.Substring(i, len)));
            }
            return list;
        }

        public static IList<double> HexStrToDoubleList(string HexStr) {
            IList<double> list = new List<double>();
            // Reads 16 characters per item; for example a 40-character string gives two items from
            // positions 0 and 16, and the last 8 characters are dropped.
            for (int len = 0x10, i = 0; i + len <= HexStr.Length; i += len) {
                list.Add(ExConvertHex.HexStrToDouble(HexStr.Substring(i, len)));
            }
            return list;
        }

        public static IList<float> HexStrToFloatList(string HexStr) {
            IList<float> list = new List<float>();
            // Reads 8 characters per item; a leftover tail shorter than 8 is ignored.
            for (int len = 0x08, i = 0; i + len <= HexStr.Length; i += len) {
                list.Add(ExConvertHex.HexStrToFloat(HexStr.Substring(i, len)));
            }
            return list;
        }

        public static IList<short> HexStrToInt16List(string HexStr) {
            IList<short> list = new List<short>();
            // Reads 4 characters per item; for example "ABCDE" yields one value from "ABCD", and
            // "E" is dropped.
            for (int len = 0x04, i = 0; i + len <= HexStr.Length; i += len) {
                list.Add(ExConvertHex.HexStrToInt16(HexStr.Substring(i, len)));
            }
            return list;
        }

        public static IList<int> HexStrToInt32List(string HexStr) {
            IList<int> list = new List<int>();
            // Reads 8 characters per item; a leftover tail shorter than 8 is ignored.
            for (int len = 0x08, i = 0; i + len <= HexStr.Length; i += len) {
                list.Add(ExConvertHex.HexStrToInt32(HexStr.Substring(i, len)));
            }
            return list;
        }

        public static IList<long> HexStrToInt64List(string HexStr) {
            IList<long> list = new List<long>();
            // Reads 16 characters per item; a leftover tail shorter than 16 is ignored.
            for (int len = 0x10, i = 0; i + len <= HexStr.Length; i += len) {
                list.Add(ExConvertHex.HexStrToInt64(HexStr.Substring(i, len)));
            }
            return list;
        }

        public static IList<ushort> HexStrToUInt16List(string HexStr) {
            IList<ushort> list = new List<ushort>();
            // Reads 4 characters per item; a leftover tail shorter than 4 is ignored.
            for (int len = 0x04, i = 0; i + len <= HexStr.Length; i += len) {
                list.Add(ExConvertHex.HexStrToUInt16(HexStr.Substring(i, len)));
            }
            return list;
        }

        public static IList<uint> HexStrToUInt32List(string HexStr) {
            IList<uint> list = new List<uint>();
            // Reads 8 characters per item; a leftover tail shorter than 8 is ignored.
            for (int len = 0x08, i = 0; i + len <= HexStr.Length; i += len) {
                list.Add(ExConvertHex.HexStrToUInt32(HexStr.Substring(i, len)));
            }
            return list;
        }

        public static IList<ulong> HexStrToUInt64List(string HexStr) {
            IList<ulong> list = new List<ulong>();
            // Reads 16 characters per item; a leftover tail shorter than 16 is ignored.
            for (int len = 0x10, i = 0; i + len <= HexStr.Length; i += len) {
                list.Add(ExConvertHex.HexStrToUInt64(HexStr.Substring(i, len)));
            }
            return list;
        }

    }
}
